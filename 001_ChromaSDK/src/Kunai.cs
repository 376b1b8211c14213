/*
 * A kunai that sticks to characters it hits and death-marks them until it is removed or reset.
 * While stuck on a player, it keeps a fixed offset from that player's centre, captured on the
 * first frame. A mark animation shows when the kunai is stuck and unused, and on the side of x = 0
 * behind the owner's facing. BlinkOut fades its sprite, shadow and cloth after part of its
 * lifetime, and Show and Hide switch the smoke.
 */
using UnityEngine;
using System.Collections;

public class Kunai : Weapon {
	[HideInInspector]
	public bool usedForDash;
	[Header ("Wep Specific")]
	public ParticleSystem smoke;
	public Animator markAnim;
	public Animator clothAnim;

	/// <summary>
	/// Offset from the stuck player's centre; null means it will be recaptured on the next follow.
	/// </summary>
	private Vector3? pOffset;

	public override void Start() {
		base.Start();
		weaponDamageType = WeaponDamageType.Damage | WeaponDamageType.Deflectable;
		isCritical = false;
	}
		
	protected override void Update() {
		base.Update();
		FollowStuckPlayer();
	}

	/// <summary>
	/// Dash is set true only when the kunai is dashable and not stuck on a player. When it is
	/// dashable but stuck on a player, the flag is left as it was.
	/// </summary>
	public override void WeaponSpecificUpdates () {
		base.WeaponSpecificUpdates();
		if (IsKunaiDashable()) {
			if (stuckOnPlayer == null)
				markAnim.SetBool("Dash", true);
		} else
			markAnim.SetBool("Dash", false);
	}

	public override IEnumerator BounceCR(bool fromWeapon) {
		anim.SetBool("Single", true);
		yield return base.BounceCR(fromWeapon);
	}

	public override void SetStuck(Character character, Obstacle obstacle) {
		base.SetStuck(character, obstacle);
		clothAnim.SetBool("Stuck", true);
		clothAnim.transform.rotation = Quaternion.Euler(0, 0, 0);
		body.velocity = Vector2.zero;
		// Clearing the offset makes FollowStuckPlayer measure it again from the new stuck
		// position.
		pOffset = null;
		// The kunai is shifted by the x gap between the tip and the character's centre, and moved
		// to the centre's y. So the tip lines up with the character's centre.
		if (character != null) {
			float xDiff = character.charCenter.position.x - spearTip.transform.position.x;
			transform.position = new Vector3(transform.position.x + xDiff, character.charCenter.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// The character is fetched before the base call, so the mark can still be cleared whatever the
	/// base does with stuckOn.
	/// </summary>
	public override void RemoveStuck () {
		Character c = null;
		if (stuckOn != null)
			c = stuckOn.GetComponent<Character>();
		base.RemoveStuck();
		if (c && c.statusEffects.deathMarked)
			c.statusEffects.deathMarked = false;
	}

	void FollowStuckPlayer () {
		if (stuckOnPlayer != null) { 
			if (pOffset == null)
				pOffset = transform.position - stuckOnPlayer.charCenter.position;
			transform.position = stuckOnPlayer.charCenter.position + pOffset.Value;
		}
	}

	public override void OnHit(Character characterHit, float timeToDestroy) {
		SetStuck(characterHit, null);
	}

	public override void OnHitConsequence (Character characterHit, float timeToDestroy) {
		base.OnHitConsequence(characterHit, timeToDestroy);
		characterHit.statusEffects.deathMarked = true;
	}

	public override void ResetWeapon(float timeToDestroy = 0) {
		if (stuckOnPlayer != null)
			stuckOnPlayer.statusEffects.deathMarked = false;
		base.ResetWeapon(timeToDestroy);
	}

	/// <summary>
	/// Facing left (-1) needs x of at least 0, and facing right needs x of at most 0. For example,
	/// an owner facing right with the kunai at x = -20 is dashable, but at x = 50 it is not.
	/// </summary>
	public bool IsKunaiDashable () {
		if (!isStuck)
			return false;
		if (usedForDash)
			return false;
		if (player.facingTargetDirection == -1) {
			if (transform.position.x < 0)
				return false;
		} else {
			if (transform.position.x > 0)
				return false;
		}

		return true;
	}

	public override IEnumerator BlinkOut(bool resetWeapon) {
		// Fading starts after 60 percent of timeToDisapear; for example, 5 becomes 3 s. The sprite
		// and cloth lose 0.8 alpha per second, about 1.25 s from full, and the shadow loses only
		// 0.35, so it is still partly visible when the loop ends.
		float blinkStart = timeToDisapear * 0.6f;

		yield return new WaitForSeconds(blinkStart);

		var cloth = clothAnim.GetComponent<SpriteRenderer>();
		while (wepSprite.color.a > 0) {
			wepSprite.SetOpacity(wepSprite.color.a - (Time.deltaTime * 0.8f));
			shadow.SetOpacity(shadow.color.a - (Time.deltaTime * 0.35f));
			cloth.SetOpacity(cloth.color.a - (Time.deltaTime * 0.8f));
			yield return null;
		}
		wepSprite.enabled = true;

		blinkOutCR = null;

		if (resetWeapon)
			ResetWeapon();
	}

	public override void Show () {
		base.Show();
		if (smoke)
			smoke.EnableEmission(true);
	}

	public override void Hide () {
		base.Hide();
		if (smoke)
			smoke.EnableEmission(false);
	}
}
