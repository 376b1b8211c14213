/*
 * A thrown knife whose bounce is a scripted flip-away rather than a stick. BounceCR disables harm
 * and colliders and spawns spark and obstacle-hit effects at the tip. It then launches the body
 * upward and, frame by frame, spins, shrinks and fades the sprite until it is nearly transparent,
 * and finally calls ResetWeapon.
 */
using System.Collections;
using UnityEngine;

public class Knife : Weapon {
	[HideInInspector]
	public float startAngle;

	public override void Start() {
		base.Start();
		weaponDamageType = WeaponDamageType.Damage | WeaponDamageType.Deflectable;
	}

	/// <summary>
	/// When the knife is mirrored (negative x scale), the tip particles are re-rotated so they
	/// point along the flipped blade.
	/// </summary>
	public override void WeaponSpecificUpdates() {
		if (transform.localScale.x < 0 && tipParticleSystem)
			tipParticleSystem.transform.rotation = Quaternion.Euler(-(transform.eulerAngles.z + 180.0f), 90, 0);
	}

	public override void OnTriggerStay2D(Collider2D other) {
		base.OnTriggerStay2D(other);
	}

	public override void SetStuck(Character character, Obstacle obstacle) {
		base.SetStuck(character, obstacle);
	}

	public override IEnumerator BounceCR(bool fromWeapon) {
		anim.SetBool("Single", true);
		EnableColliders(false);
		isHarmful = false;
		if (shadow)
			shadow.enabled = false;
		anim.SetBool("Charged", false);
		DestroyEffects();

		// angleIncrement is 180 when facing right (1) and 0 otherwise. sparkAngle ends up equal to
		// it.
		float angleIncrement = player.facingTargetDirection == 1 ? 180 : 0; 
		GameObject spark = Instantiate(impactSparkEffect, spearTip.transform.position, Quaternion.identity);
		var splatter = spark.GetComponentInChildren<ParticleSystem>();
		splatter.transform.rotation = Quaternion.Euler(0, 0, transform.rotation.z + angleIncrement);
		ParticleSystem spPs = spark.GetComponent<ParticleSystem>();
		float sparkAngle = angleIncrement == 0 ? 0 : 180;
		spPs.startRotation = sparkAngle * Mathf.Rad2Deg;
		var eff = VFXManager.instance.PlayEffect(VFXManager.effects.HIT_OBSTACLE_VFX, spearTip.transform.position, transform.eulerAngles.z + angleIncrement);
		eff.transform.localScale = new Vector3(eff.transform.localScale.x * 0.7f, eff.transform.localScale.y * 0.7f, eff.transform.localScale.z);

		float rotationPower = 15.0f;
		var alpha = wepSprite.color;

		// The horizontal velocity is reversed and scaled by 0.6, and the upward speed is set to
		// 150. For example, x = 200 becomes -120.
		body.velocity = new Vector2(body.velocity.x * -0.6f, 150);
		rotationPower *= 2.5f;

		// The loop is frame-based: alpha drops 0.0125 per frame, so a fully opaque sprite needs
		// about 64 frames to reach 0.2. Over that time the spin starts at 37.5 and decays 2
		// percent per frame, x velocity keeps 94 percent per frame, and y loses 5 times timeScale
		// per frame.
		while (wepSprite.color.a > 0.2f) {
			yield return new WaitForEndOfFrame();

			wepSprite.transform.Rotate(new Vector3(wepSprite.transform.rotation.x, wepSprite.transform.rotation.y, wepSprite.transform.rotation.z + rotationPower));
			wepSprite.transform.localScale = new Vector3(wepSprite.transform.localScale.x - 0.005f * Mathf.Sign(wepSprite.transform.localScale.x), wepSprite.transform.localScale.y - 0.005f, wepSprite.transform.localScale.z);
			alpha.a -= 0.0125f;
			wepSprite.color = alpha;

			rotationPower *= 0.98f;

			float gravity = 5.0f;
			body.velocity = new Vector2(body.velocity.x * 0.94f, body.velocity.y - gravity * Time.timeScale);
		}

		ResetWeapon();
		bounceCR = null;
	}
}
