/*
 * Drops an icicle from a random local height of 320 to 550 after a blinking shadow warning, lands
 * it, fades the shadow, then detaches the icicle and destroys the spawner. Start launches the
 * StartDescent coroutine, which runs Blink before the fall. Update destroys the spawner after 10
 * seconds in any case. As a DynamicObstacle it reports the bounds of its "AI" child collider and a
 * fixed weight of 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class IcicleSpawn : DynamicObstacle {
	public Icicle icicle;
	public SpriteRenderer shadow;
	public SpriteAnimation warningAnim;
	public RndGenerator rndGenerator;
	public float warningDuration = 1.5f;
	float timeBorn = 0f;

	public void Awake()
	{
		rndGenerator = new RndGenerator();
	}

	public void Start()
	{
		float y = rndGenerator.Range(320f, 550f);
		icicle.transform.localPosition = new Vector3(icicle.transform.localPosition.x , y, icicle.transform.localPosition.z);
		timeBorn = Time.time;
		StartCoroutine(StartDescent());
	}

	void Update()
	{
		if(Time.time - timeBorn > 10f)
		{
			Destroy(gameObject);
		}
	}

	public virtual IEnumerator Blink()
	{
		// Each blink lasts 5% of the remaining warning, which itself shrinks, so blinking speeds
		// up: 1.5 gives 0.075, then 1.425 gives about 0.071, until 0.5 is reached. Blink consumes
		// warningDuration.
		float blinkRate = warningDuration * 0.05f;

		while(warningDuration > 0.5f)
		{
			shadow.enabled = !shadow.enabled;
			yield return new WaitForSeconds(blinkRate);
			warningDuration -= blinkRate;
			blinkRate = warningDuration * 0.05f;
		}

		shadow.enabled = true;
	}

	IEnumerator StartDescent()
	{
		// The result is kept so the closing false notification is sent only if the spawn was
		// registered.
		bool notified = NotifyObstacleSpawn(true);
		yield return Blink();

		if(!icicle)
		{
			Destroy(gameObject);
			yield break;
		}

		BoxCollider2D coll = icicle.GetComponent<BoxCollider2D>();

		if(coll)
		{
			coll.enabled = false;
		}

		float gravity = rndGenerator.Range(12f, 20f);
		float speed = 0;
		float distToGround = icicle.transform.localPosition.y;
		warningAnim.Play();

		// Speed grows by gravity times frame time and is subtracted from world y each frame, so
		// the fall accelerates until local y reaches zero.
		while(distToGround > 0)
		{
			speed += gravity * Time.deltaTime;

			if(!icicle)
			{
				break;
			}

			icicle.transform.position = icicle.transform.position.Offset(0, -speed, 0);
			distToGround = icicle.transform.localPosition.y;
			yield return null;
		}

		// Snaps to local y 0 in case the last step overshot, then sets world z to world y for
		// depth.
		Vector3 lp = icicle.transform.localPosition;
		lp.y = 0;
		icicle.transform.localPosition = lp;

		lp = icicle.transform.position;
		lp.z = lp.y;
		icicle.transform.position = lp;

		if(coll)
		{
			coll.enabled = true;
		}

		if(icicle)
		{
			icicle.GroundImpact();
		}


		while(shadow.color.a > 0.05f)
		{
			shadow.SetOpacity(shadow.color.a - Time.deltaTime * 5f);
			yield return null;
		}

		shadow.enabled = false;
		if(notified) NotifyObstacleSpawn(false);

		// Detaching lets the icicle outlive the spawner's destruction.
		if(icicle != null)
			icicle.transform.parent = null;
		Destroy(gameObject);
	}

	#region implemented abstract members of DynamicObstacle

	public override Bounds? GetBounds ()
	{
		GameObject ai = gameObject.GetChildByName("AI");
		if (ai == null)
			return null;
		BoxCollider2D col = ai.GetComponent<BoxCollider2D> ();
		if (col == null)
			return null;
		return col.bounds;
	}

	public override float GetWeight ()
	{
		return 5f;
	}

	#endregion
}
