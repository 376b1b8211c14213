/*
 * A throwable spear that works in fire or ice mode, as chosen by isFire. Each hit tags the
 * character with the spear's element. A second hit of the same element on an already tagged
 * character triggers that element's effect: a burn and, if charged, a delayed area explosion for
 * fire; a slow, or a deep freeze if charged, for ice. Hits, obstacles and shatters all call Bounce
 * instead of sticking. BounceCR breaks the spear into shatter pieces, waits for the Stuck
 * animation to finish and then calls ResetWeapon.
 */
using System.Collections;
using UnityEngine;

public class FrostfireSpear : Weapon {
	/// <summary>
	/// isFire selects the element for aura colours, tags and hit effects; the Fire and Ice groups
	/// below hold each mode's tuning.
	/// </summary>
	[Header ("---Weapon Specific---")]
	public bool isFire;

	[Space]
	[Header ("Fire")]
	public float fireExplosionRadius = 15;
	public GameObject combustionExplosionPrefab;
	public int fireExplosionDamage = 3;
	public float fireExplosionPushBackForce = 150;
	public Color fireChargedAuraColor;
	public Color fireAuraColor;

	[Space]
	[Header ("Ice")]
	public float iceExplosionRadius = 15;
	public Color iceChargedAuraColor;
	public Color iceAuraColor;

	[Space]
	[Header ("Common")]
	public GameObject onDestroyExplosionPrefab;

	[Space]
	[Header ("Effects")]
	public ParticleSystem smokeEmitter;
	public ParticleSystem bitsEmitter;
	public TrailRenderer frostfireTrail;
	public GameObject shatterParticlesPrefab;
	public AuraFX auraFx;

	[Space]
	[Header ("specific audio")]
	public AudioClip sndDeepFreeze;
	public AudioClip sndIgnite;

	[HideInInspector]
	public bool followPlayer = true;

	[HideInInspector]
	public bool isAmmoSlot;

	public override void Start() {
		base.Start();
		weaponDamageType = WeaponDamageType.Damage | WeaponDamageType.Deflectable;
		if (spiralCone)
			spiralCone.gameObject.SetActive(false);
		isCritical = false;
	}

	/// <summary>
	/// While the spear follows the player or sits in an ammo slot, weaponBornTime is refreshed
	/// every frame before base.Update. So it holds the current time until the spear is released.
	/// </summary>
	protected override void Update() {
		if ((followPlayer || isAmmoSlot))
			weaponBornTime = Time.time;

		base.Update();
	}

	/// <summary>
	/// The aura colour is picked after base.Shoot from two flags, element and charge. A charged
	/// shot also turns off crits and headshots and shows the spiral cone that Start hid.
	/// </summary>
	public override void Shoot(float angle, bool isCharged, bool applyForce, bool multiplySpeed, bool isOnDefense) {
		base.Shoot(angle, isCharged, applyForce, multiplySpeed, isOnDefense);
		if (isCharged) {
			if (isFire)
				auraFx.auraColor = fireChargedAuraColor;
			else
				auraFx.auraColor = iceChargedAuraColor;
			isCritical = false;
			canHeadshot = false;
			if (spiralCone)
				spiralCone.gameObject.SetActive(true);
		} else if (isFire)
			auraFx.auraColor = fireAuraColor;
		else
			auraFx.auraColor = iceAuraColor;
	}

	public void ToggleFrostFireEffects (bool active) {
		frostfireTrail.gameObject.SetActive(active);
		tipParticleSystem.gameObject.SetActive(active);
		smokeEmitter.gameObject.SetActive(active);
		bitsEmitter.gameObject.SetActive(active);
		auraFx.gameObject.SetActive(active);
	}

	public override void OnHit(Character characterHit, float timeToDestroy) {
		Bounce();
	}

	/// <summary>
	/// The tag is checked before AddTag runs, so a first hit only starts the tag timer. For
	/// example, a fire hit on an untagged character starts the timer and tags it fire, and a second
	/// fire hit then reaches FireXEffect. An ice hit on a fire-tagged character starts the ice
	/// timer, and AddTag then swaps the tag to ice.
	/// </summary>
	public override void OnHitConsequence(Character characterHit, float timeToDestroy) {
		if (isFire) {
			if (characterHit.statusEffects.taggedFire)
				FireXEffect(characterHit);
			else
				characterHit.StartFrostfireTagTimer(true);
		} else {
			if (characterHit.statusEffects.taggedIce)
				IceXEffect(characterHit);
			else
				characterHit.StartFrostfireTagTimer(false);
		}

		AddTag(characterHit);
	}

	/// <summary>
	/// A Knight's block resets the spear directly; any other blocker makes it bounce.
	/// </summary>
	public override void OnBlock (Character character) {
		Knight knight = character as Knight;
		if (knight == null)
			Bounce();
		else
			ResetWeapon();
	}

	/// <summary>
	/// The burn is applied on every fire trigger, while the explosion needs a charged spear. The
	/// explosion is centred on the spear tip, and the character's centre is used only to place the
	/// text.
	/// </summary>
	void FireXEffect(Character charHit) {
		charHit.Burn(3, player);
		if (isCharged) {
			StartCoroutine(DoExplosion(charHit.charCenter.position));
		}
	}

	IEnumerator DoExplosion (Vector3 charPos) {

		VFXManager.instance.PlayAoeTelegraph(VFXManager.aoeTelegraph.GENERIC, spearTip.position, 0, fireExplosionRadius, fireExplosionRadius);

		// The text sits 30 units along x past the character, away from the spear. For example, a
		// spear to the left of the character has a positive normalized x, so the text lands 30
		// units to the character's right.
		Vector3 wepToChar = charPos - transform.position;
		Vector3 textPos = new Vector3(charPos.x + wepToChar.normalized.x * 30, charPos.y, charPos.z);

		StageManager.instance.stageUI.combatTextDisplayer.DisplayCombatAnimation(textPos, CombatText.CombatTextAnimation.IGNITE);

		// The telegraph and text play at once, and sound, visuals and damage follow after 0.15 s.
		// The spear tip's position is read again after this wait.
		yield return new WaitForSeconds(0.15f);

		SoundManager.instance.PlaySingleSfx(1, false, sndIgnite, 1, 1);
		VFXManager.instance.PlayEffect(VFXManager.effects.SHOCKWAVE_SPARTAN_SHIELD, spearTip.position, 0);

		FPPoolObject obj = FPPoolManager.instance.GetObject(combustionExplosionPrefab);
		obj.transform.parent = VFXManager.instance.transform;
		obj.transform.position = spearTip.position;

		Character[] charsInRadius = StageManager.instance.GetCharactersInRadius(spearTip.position, fireExplosionRadius, fireExplosionRadius);
		foreach (Character character in charsInRadius) {
			// Knockback points from the spear to each character and is normalized, then scaled by
			// fireExplosionPushBackForce. With the default 150, every character in the radius is
			// pushed at 150 whatever its distance.
			Vector2 force = new Vector2(character.transform.position.x - transform.position.x, character.transform.position.y - transform.position.y);
			if (character.CanTakeDamage(Character.HitType.KNOCKBACK))
				character.GotHit(false, fireExplosionDamage, force.normalized * fireExplosionPushBackForce, Character.HitType.KNOCKBACK, false, true, this, player, 0f, DamageType.Type.FIRE);

		}
	}

	/// <summary>
	/// Shows a combat animation at pos after a 0.1 s delay.
	/// </summary>
	public IEnumerator DelayedAnimText (CombatText.CombatTextAnimation animType, Vector3 pos) {
		yield return new WaitForSeconds(0.1f);
		StageManager.instance.stageUI.combatTextDisplayer.DisplayCombatAnimation(pos, animType);
	}

	void IceXEffect(Character charHit) {
		if (!isCharged) {
			charHit.Slow(2.8f, new Vector2(0.4f, 0.8f));
		} else {
			charHit.DeepFreeze(1f, 2.8f, new Vector2(0.3f, 0.8f));
			SoundManager.instance.PlaySingleSfx(1, false, sndDeepFreeze, 1, 1);

			Vector3 wepToChar = charHit.charCenter.position - transform.position;
			Vector3 textPos = new Vector3(charHit.charCenter.position.x + wepToChar.normalized.x * 30, charHit.charCenter.position.y, charHit.charCenter.position.z);
			// This is started on VFXManager rather than on the spear, so StopAllCoroutines in
			// ResetWeapon does not cancel the FROZEN text.
			VFXManager.instance.StartCoroutine(DelayedAnimText(CombatText.CombatTextAnimation.FROZEN, textPos));
		}
	}

	public override void SetStuck(Character character, Obstacle obstacle) {
		Bounce();
	}

	public override void Shatter () {
		Bounce(true);
	}

	public override IEnumerator BounceCR(bool fromWeapon) {
		anim.SetBool("Stuck", true);
		SoundManager.instance.PlaySfxWepVsObstacle(1, wepClass, ObstacleClass.ROCK, 1, 1);
		isHarmful = false;
		auraFx.gameObject.SetActive(false);
		EnableColliders (false);
		DestroyEffects();
		if (shadow)
			shadow.enabled = false;
		body.velocity = Vector2.zero;
		body.angularVelocity = 0;
		Camera.main.Shake(0.7f, 0.7f, 0.2f);
		if (body)
			body.isKinematic = true;

		FPPoolObject exp = FPPoolManager.instance.GetObject(onDestroyExplosionPrefab);
		exp.transform.position = wepSprite.transform.position;
		// Impact speed is the position change since lastWeaponPosition. Force is ten times its
		// length; for example, a 3-unit move gives a force of 30.
		Vector2 speedAtImpact = transform.position.xy() - lastWeaponPosition.xy();
		float angle = FPMath.AngleFromVector2(speedAtImpact) + (90 * player.facingTargetDirection);
		float force = speedAtImpact.magnitude * 10.0f;
		// The upper bound of Random.Range for ints is exclusive, so a charged spear throws 5 to 7
		// shards and an uncharged one throws 3 to 5.
		int range = isCharged ? Random.Range(5, 8) : Random.Range(3, 6);
		if (shatterParticlesPrefab != null) {
			for (int i = 0; i < range; ++i) {
				Vector3 randPos = new Vector3(wepSprite.transform.position.x + Random.Range(-7.0f, 7.0f), wepSprite.transform.position.y + Random.Range(-4.0f, 10.0f), transform.position.z);
				// Each shard gets an angle window of 60 to 150 degrees past the impact angle,
				// mirrored by facing direction. With a force of 30, a charged shard's force range
				// is 66 to 114 and an uncharged one's is 37.5 to 75.
				Vector2 randAngle = new Vector2(angle + (60 * -player.facingTargetDirection), angle + (150 * -player.facingTargetDirection));
				Vector2 randForce = new Vector2(force * (isCharged ? 2.2f : 1.25f), force * (isCharged ? 3.8f : 2.5f));
				var o = Instantiate(shatterParticlesPrefab, randPos, Quaternion.identity);
				o.GetComponent<ShadowObj>().ShootProjectile(randAngle, randForce, 3.0f);
				yield return new WaitForSeconds(Random.Range(0.005f, 0.015f));
			}
		}

		// First waits until the animator has entered Base.Stuck, then until that state is 99
		// percent done, before the reset.
		var stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		while (!stateInfo.IsName("Base.Stuck")) {
			stateInfo = anim.GetCurrentAnimatorStateInfo(0);
			yield return null;
		}

		while (stateInfo.IsName("Base.Stuck") && stateInfo.normalizedTime < 0.99f) {
			stateInfo = anim.GetCurrentAnimatorStateInfo(0);
			yield return null;
		}

		ResetWeapon();
		yield return null;
	}
	/// <summary>
	/// Fire and ice tags are kept exclusive: setting one clears the other.
	/// </summary>
	void AddTag (Character character) {
		if (isFire) {
			character.statusEffects.taggedIce = false;
			character.statusEffects.taggedFire = true;
		} else {
			character.statusEffects.taggedFire = false;
			character.statusEffects.taggedIce = true;
		}
	}

	public override void ResetWeapon(float timeToDestroy = 0) {
		// isDestroyed holds the destroy coroutine once started, so repeat calls do nothing.
		if (isDestroyed != null)
			return;
		if (player) {
			// weaponsThatHit survives only while resets come from weapons in it; a reset of any
			// weapon not in the list clears it. The achievement needs at least 3 entries, player 1
			// and online play.
			Weapon w = player.weaponsThatHit.Find(x => x == this);
			if (w) {
				if (player.weaponsThatHit.Count >= 3 && player.pInfo.playerNumber == 1 && GameManager.instance.isOnlinePlayAchievement)
					AchievementsManager.Unlock(AchievementConfig.Achievements.IM_COUNTING_ON_YOU);
			} else
				player.weaponsThatHit.Clear();
		}
		isHarmful = false;

		// All coroutines on the spear are stopped, including BounceCR and a pending DoExplosion,
		// and the bounceCR handle is cleared to match.
		StopAllCoroutines();
		bounceCR = null;
		// Ammo-slot spears are never destroyed here.
		if (!isAmmoSlot)
			isDestroyed = StartCoroutine(DestroyWeaponCR(timeToDestroy));
	}
}
