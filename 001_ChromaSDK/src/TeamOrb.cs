/*
 * Moves an orb between roam points, easing its heading toward the current target each physics
 * step, and keeps a shadow bobbing beneath it. When a character or weapon hits it, a coroutine
 * stops roaming and slides the orb in a direction derived from the hit velocity. The orb slows by
 * friction until its speed falls to 5, then roams again. Targets are chosen either at random,
 * never repeating the previous one, or in array order. A new target is chosen once the orb comes
 * within 10 units of the current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeamOrb : MonoBehaviour
{
	[HideInInspector] public Character characterThatGotMe;

	[Header("--- Properties ---")]
	public int HP;
	private float _hitCurrentSpeed;
	private Vector2 _impactVelocity;
	public int teamNumber;

	[Header("--- References ---")]
	public Transform orbObj;
	public Transform shadowObj;
	private float _shadowCosValue;
	public PowerUp recoverBlockPUP;
	public Transform[] pointsToRoam;
	private Vector3 _pointToMoveTo;
	private bool _isRoaming;
	public float turnSpeed = 10f;
	public float speed = 50f;
	public float hitSpeedMultiplier = 1.75f;
	public float friction = .97f;
	public bool hasRandomMovement = true;
	int _currentIndex = -1;

	private void Start()
	{
		StartMovement();
	}

	/// <summary>
	/// A rolling character or a weapon flings the roaming orb along its velocity.
	/// </summary>
	public void OrbHit(IPowerUpCollidable other)
	{
		Character character = other as Character;
		Weapon weapon = other as Weapon;
		// Hits that land while a fling is running are ignored, because _isRoaming stays false
		// until the fling ends.
		if (_isRoaming && (character != null || weapon != null))
			StartCoroutine(FlingFromHit(character != null ? character.body.velocity : weapon.body.velocity));
	}

	public void StartMovement()
	{
		SelectRandomPointToMove();
		_isRoaming = true;
	}

	void SelectRandomPointToMove()
	{
		int lastIndex = _currentIndex;
		// Draws again until the index differs from the last one, so the target never repeats; with
		// a single roam point that point is kept.
		while (_currentIndex == lastIndex && (pointsToRoam.Length > 1 || _currentIndex < 0)) {
			_currentIndex = Random.Range(0, pointsToRoam.Length);
		}
		_pointToMoveTo = pointsToRoam[_currentIndex].position;
	}
	void SelectNextPointToMove()
	{
		// Wraps to 0 after the last point; with 3 points the order is 0, 1, 2, 0.
		if (_currentIndex + 1 > pointsToRoam.Length - 1) {
			_currentIndex = 0;
		} else {
			_currentIndex++;
		}
		_pointToMoveTo = pointsToRoam[_currentIndex].position;
	}
	public void FixedUpdate()
	{
		// z is set to y plus 5 each step for depth ordering.
		orbObj.position = new Vector3(orbObj.position.x, orbObj.position.y, orbObj.position.y + 5);
		shadowObj.position = new Vector3(shadowObj.position.x, shadowObj.position.y, shadowObj.position.y + 5);

		if (_isRoaming)
		{
			Vector2 dir = new Vector2(_pointToMoveTo.x - orbObj.position.x, _pointToMoveTo.y - orbObj.transform.position.y);
			
			if (dir.magnitude < 10f)
			{
				if (hasRandomMovement) {
					SelectRandomPointToMove();
				} else {
					SelectNextPointToMove();
				}
			}
			
			float angle = FPMath.ClampAngle(FPMath.AngleFromVector2(dir));

			float currentAngle = FPMath.ClampAngle(orbObj.eulerAngles.z);
			// LerpAngle takes the shortest way round; turnSpeed times deltaTime is the fraction of
			// the remaining angle closed in this step.
			currentAngle = Mathf.LerpAngle(currentAngle, angle, turnSpeed * Time.deltaTime);

				orbObj.localRotation = Quaternion.Euler(0, 0, currentAngle);
				// Moves speed units along the current heading on each FixedUpdate.
				orbObj.position += orbObj.right * speed;
		}

		_shadowCosValue += Time.deltaTime;

		// The shadow's offset swings between -25 and -15 below the orb, one cycle every 2π
		// seconds.
		float shadowYOffset = Mathf.Cos(_shadowCosValue) * 5 - 20;
		shadowObj.position = new Vector3(orbObj.transform.position.x, orbObj.transform.position.y + shadowYOffset,
			orbObj.transform.position.z);

	}

	IEnumerator FlingFromHit(Vector2 hitVelocity)
	{
		_isRoaming = false;

		// Only a quarter of the hitter's velocity is used, and the orb's own heading velocity is
		// subtracted from it to get the bounce direction.
		hitVelocity *= .25f;

		Vector2 powerUpVelocity = FPMath.Vector2FromAngle(transform.localEulerAngles.z);
		powerUpVelocity *= speed;

		_impactVelocity = hitVelocity - powerUpVelocity;
		float newAngle = FPMath.AngleFromVector2(_impactVelocity);

		orbObj.localRotation = Quaternion.Euler(0, 0, newAngle);

		// For example, a hitter velocity of 400 becomes 100 after the quarter scaling, giving a
		// start speed of 175 with the default multiplier; each frame that speed is multiplied by
		// 0.97 until it is at or below 5.
		_hitCurrentSpeed = hitVelocity.magnitude * hitSpeedMultiplier;

		while (_hitCurrentSpeed > 5f)
		{
			orbObj.position += orbObj.right * _hitCurrentSpeed * Time.deltaTime;
			_hitCurrentSpeed *= friction;
			yield return null;
		}

		_isRoaming = true;
	}

}
