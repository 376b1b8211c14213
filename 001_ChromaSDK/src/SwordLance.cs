using System.Collections;
using UnityEngine;

public class SwordLance : Weapon {
	[Header ("--- Wep Specific ---")]
	private bool isImpaling;
	[HideInInspector]
	public bool hasShocked;
	public int impaleDamage = 3;
	public float shockRadius = 40;
	public GameObject impalePrefab;
	public GameObject piercePrefab;
	public AudioClip shockSfx;
	public AudioClip shockHitSfx;

	private Vector3? pOffset;

	public override void Start() {
		base.Start();
		weaponDamageType = WeaponDamageType.Damage | WeaponDamageType.Impale | WeaponDamageType.Deflectable;
	}

	public override void WeaponSpecificUpdates() {
		if (transform.localScale.x < 0 && tipParticleSystem)
			tipParticleSystem.transform.rotation = Quaternion.Euler(-(transform.eulerAngles.z + 180.0f), 90, 0);

		// Only for charged lances: PlayedStuck becomes 1 once the Stuck state is 99 percent played
		// and 0 in any other state.
		if (isCharged) {
			isCritical = false;

			var stateInfo = anim.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.IsName("Base.Stuck")) {
				if (stateInfo.normalizedTime > 0.99f)
					anim.SetFloat("PlayedStuck", 1);
			} else {
				anim.SetFloat("PlayedStuck", 0);
			}
		}
	}

	/// <summary>
	/// A non-Knight blocker shatters a charged lance or bounces an uncharged one; a Knight resets
	/// it.
	/// </summary>
	public override void OnBlock (Character character) {
		Knight knight = character as Knight;
		if (knight == null) {
			if (isCharged)
				Shatter();
			else
				Bounce(true);
		} else
			ResetWeapon();
	}

	/// <summary>
	/// A lance that sticks only when charged; uncharged contacts bounce or reset. A charged hit on
	/// a character runs WaitForImpale, which sticks to and follows the target for impaleDuration.
	/// If the target becomes impaled in that time, it blinks out and deals lightning damage;
	/// otherwise it resets. When stuck in an obstacle, the special button fires a one-time Shock
	/// that damages and stuns nearby enemies and resets after the Shock animation.
	/// </summary>
	public override void SetStuck(Character character, Obstacle obstacle) {
		if (isCharged) {
			// A charged stick marks a danger area that lasts one second longer than the lance's
			// remaining time to disappear.
			Weapon.SetDangerArea(this, transform.position, 60, 20, timeToDisapear + 1);
			base.SetStuck(character, obstacle);
		} else {
			Bounce(true);
		}
	}

	/// <summary>
	/// The base OnStuck runs only when stuckOnPlayer is unset.
	/// </summary>
	protected override void OnStuck (Character character, Obstacle obstacle) {
		if (stuckOnPlayer == null)
			base.OnStuck(character, obstacle);
	}

	/// <summary>
	/// Charged lances stick into obstacles instead of taking the base collision handling.
	/// </summary>
	protected override void OnCollideObstacle (Obstacle obstacle, float damage) {
		if (isCharged)
			SetStuck(null, obstacle);
		else
			base.OnCollideObstacle(obstacle, damage);
	}

	public override void OnHit(Character characterHit, float timeToDestroy) {
		if (isCharged)
			StartCoroutine(WaitForImpale(characterHit));
		else
			ResetWeapon(timeToDestroy);
	}

	/// <summary>
	/// The pierce effect sits 20 units past the tip along the shaft. It is parented to the target's
	/// centre and mirrored by the target's facing.
	/// </summary>
	IEnumerator WaitForImpale(Character characterHit) {
		SetStuck(characterHit, null);
		Vector3 dir = spearTip.position - transform.position;
		GameObject pierce = Instantiate(piercePrefab, spearTip.position + dir.normalized * 20, Quaternion.Euler(0, 0, FPMath.AngleFromVector2(dir.xy())), characterHit.charCenter);
		pierce.transform.localScale = new Vector3(characterHit.facingTargetDirection, pierce.transform.localScale.y, pierce.transform.localScale.z);
		float duration = impaleDuration;
		// Turns off harm for the impale window, so the stuck lance deals no further contact hits.
		isHarmful = false;
		isImpaling = true;

		// Checks impaled status once per frame and follows the target until impaleDuration runs
		// out.
		while (duration > 0) {
			if (characterHit.statusEffects.impaled) {
				GameObject impale = Instantiate(impalePrefab, spearTip.position + dir.normalized * 20, Quaternion.Euler(0, 0, FPMath.AngleFromVector2(dir.xy())), characterHit.charCenter);
				impale.transform.localScale = new Vector3(characterHit.facingTargetDirection, impale.transform.localScale.y, impale.transform.localScale.z);
				// The one-second timeToDisapear shortens BlinkOut, which then resets the lance
				// itself. That is why yield break skips the ResetWeapon below.
				timeToDisapear = 1;
				blinkOutCR = StartCoroutine(BlinkOut(true));
				// The check uses WEP_HIT, but the hit is dealt as CRITICAL lightning damage.
				if (characterHit.CanTakeDamage(Character.HitType.WEP_HIT)) {
					characterHit.GotHit(false, impaleDamage, Vector2.zero, Character.HitType.CRITICAL, false, false, null, player, 0f, DamageType.Type.LIGHTNING);
				}
				yield break;
			} else {
				FollowStuckPlayer();
				duration -= Time.deltaTime;
				yield return null;
			}
		}
		isImpaling = false;
		ResetWeapon();
	}

	void FollowStuckPlayer () {
		if (stuckOnPlayer != null) { 
			if (pOffset == null)
				pOffset = transform.position - stuckOnPlayer.charCenter.position;
			transform.position = stuckOnPlayer.charCenter.position + pOffset.Value;
		}
	}

	public override bool SpecialBtnPressed() {
		if (!base.SpecialBtnPressed())
			return false;

		// A shock needs a charged lance that is stuck but not on a player, which means stuck in an
		// obstacle. The method still returns true when no shock happens.
		if (isCharged && stuckOnPlayer == null && isStuck)
			Shock();

		return true;
	}

	void Shock () {
		// hasShocked makes Shock fire at most once per lance.
		if (hasShocked)
			return;
		wepSprite.enabled = true;
		VFXManager.instance.PlayAoeTelegraph(VFXManager.aoeTelegraph.SHOCK, transform.position, 0, shockRadius, shockRadius);
		hasShocked = true;
		anim.SetTrigger("Shock");
		SoundManager.instance.PlaySingleSfx(1, false, shockSfx, 1, 1);
		// Stopping the blink-out and restoring full opacity keep the lance visible while the Shock
		// animation plays.
		if (blinkOutCR != null)
			StopCoroutine(blinkOutCR);
		wepSprite.SetOpacity(1);

		Character[] charsInRadius = StageManager.instance.GetCharactersInRadius(transform.position, shockRadius, shockRadius);
		foreach (Character character in charsInRadius) {
			// Only characters on a team other than the owner's are hit. Each one that can take
			// knockback gets 3 damage and a 1.3 s stun.
			if (character.pInfo.team != player.pInfo.team) {
				Vector2 force = new Vector2(character.transform.position.x - transform.position.x, character.transform.position.y - transform.position.y);
				if (character.CanTakeDamage(Character.HitType.KNOCKBACK)) {
					SoundManager.instance.PlaySingleSfx(1, false, shockHitSfx, 1, 1);
					character.GotHit(false, 3f, Vector2.zero, Character.HitType.KNOCKBACK, false, true, this, player, 0f, DamageType.Type.LIGHTNING);
					character.Stun(1.3f);
				}
			}
		}
		StartCoroutine(WaitForShockEnd());
	}

	/// <summary>
	/// Waits for the animator to enter Base.Shock and then for 99 percent of it to play before
	/// resetting.
	/// </summary>
	IEnumerator WaitForShockEnd () {
		var stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		while (!stateInfo.IsName("Base.Shock")) {
			yield return null;
			stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		}
		while (stateInfo.normalizedTime < 0.99f) {
			yield return null;
			stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		}

		ResetWeapon();
	}

	/// <summary>
	/// Start always sets the Impale flag, so this is true only while charged.
	/// </summary>
	public override bool isWeaponImpale {
		get { return (weaponDamageType & WeaponDamageType.Impale) != 0 && isCharged; }
	}

	public override bool networkPositionEstimation { get { return false; } }
	public override bool invisibleUntilNetwork { get { return true; } }
}
