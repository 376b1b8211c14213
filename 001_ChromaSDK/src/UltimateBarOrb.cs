/*
 * Moves an orb from a player portrait to an ultimate bar point. StartBlob sets its target, team,
 * speed and launch angle. Update first shoots the orb outward and slows it down. It then steers
 * the orb toward its target and speeds it up. When the orb gets close, it raises the static
 * OnPointReached event for its team and destroys itself.
 */
using UnityEngine;

public class UltimateBarOrb : MonoBehaviour 
{
	public delegate void PointReached(int teamNumber);
	public static event PointReached OnPointReached;
	private RectTransform transformToGo;
	private Vector3 positionToGo;
	private float _velocity;
	private int _teamNumber;

	private float _lerpSpeed = 1.5f;
	private float _speed = 15;
	private float _friction = 0.75f;
	private bool _isInitialBurst = true;

	public void StartBlob(Vector3 posToGo, int teamNumber, int startAngle)
	{
		positionToGo = posToGo;
		_teamNumber = teamNumber;
		// The integer overloads give a turn rate of 10..19 and a speed of 100..224.
		_lerpSpeed = Random.Range(10,20);
		_speed = Random.Range(100, 225);
		transform.localRotation = Quaternion.Euler(0f, 0f, startAngle);
		float randomScale = Random.Range(0.08f, 0.13f);
		transform.localScale = new Vector3(randomScale, randomScale, 1);
		_velocity = _speed;
	}

	void Update() 
	{
		if (_isInitialBurst)
		{
			transform.position += transform.right * Time.deltaTime * _velocity;
			// Friction acts per frame, not per second. A speed of 100 falls below 5 after 11
			// frames (100 × 0.75^11 ≈ 4.2).
			_velocity *= _friction;
			if (_velocity < 5)
			{
				_isInitialBurst = false;
			}
			return;
		}

		if (_velocity < 50)
		{
			// Homing starts below 5 and adds _speed/100 per second, for example 1 to 2.24, until
			// the speed reaches 50.
			_velocity += (_speed / 100) * Time.deltaTime;
		}
		
		Vector2 positionDiff = new Vector2(positionToGo.x - transform.position.x, positionToGo.y - transform.position.y);

		float requiredAngle = FPMath.ClampAngle(FPMath.AngleFromVector2(positionDiff));
		float curAngle 		= FPMath.ClampAngle(this.transform.eulerAngles.z);
		float newAngle 		= Mathf.LerpAngle(curAngle, requiredAngle, _lerpSpeed * Time.deltaTime);  
		transform.localRotation = Quaternion.Euler(0f, 0f, newAngle);
		// This step is per frame and is not multiplied by deltaTime.
		transform.position += (transform.right * _velocity);

		// The distance was measured before this frame's move, in x and y only.
		if (positionDiff.magnitude < 10)
		{
			if (OnPointReached != null) OnPointReached(_teamNumber);
			Destroy(gameObject);
		}
	}
}
