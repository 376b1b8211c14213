/*
 * Gives the valkyrie a special that explodes stored spear trail patches one after another, then
 * drops the used patches and plays one explosion sound. OnPlayerHit deals special damage, at most
 * once per second to each character.
 */
using UnityEngine;
using System.Collections.Generic;


public class WeaponValkyrie : WeaponSocket 
{

	List<PlayerHit> playersHit = new List<PlayerHit>();	
	
	struct PlayerHit
	{
		public Character character;
		public float time;
	}
	
	[HideInInspector]
	public List<SpearTrailPatch> trailPatches = new List<SpearTrailPatch>();

	protected override bool _HandleOnPlayerSpecialButtonPressed (ref string networkData)
	{
		bool trailExploded = false;
		Valkyrie valkyrie = (Valkyrie)character;

		// Triggers all trails in sequence with increasing delay.
		float shootingStaggering = 0f;

		// Checked before AfterSpecialUsed, so an unusable special is not consumed.
		if (!character.IsAfterSpecialUsable ()) {
			return false;
		}

		character.healthBar.AfterSpecialUsed ();


		// Explode all trails
		foreach (SpearTrailPatch trailPatch in trailPatches) {
			// A patch explodes when its spear is gone or no longer harmful. The stagger grows for
			// every unused patch, so the third unused patch waits 0.0126 seconds.
			if (trailPatch.hasBeenUsed)
				continue;
			if (trailPatch.sourceWeapon == null) {
				trailExploded = true;
				trailPatch.SpecialUsed (shootingStaggering);
			} 
			else if (!trailPatch.sourceWeapon.isHarmful) {
				trailExploded = true;
				trailPatch.SpecialUsed (shootingStaggering);
			}
			
			// Increase shooting stagger
			shootingStaggering += 0.0063f;
		}
		
		// Remove unused trails
		trailPatches.RemoveAll (x => x.hasBeenUsed);

		// Play audio
		if (trailExploded) {
			SoundManager.instance.PlaySingleSfx (
					1,
					false,
					valkyrie.sounds.sndTrailExplosion [0],
					1,
					1);
		}

		return true;
	}
	
	public void OnPlayerHit (Character playerHit)
	{
		if (!playerHit.CanTakeDamage (Character.HitType.SPECIAL)) {
			return;
		}
		
		foreach (PlayerHit ph in playersHit) {
			// Hits on the same character within 1 second are ignored.
			if (ph.character == playerHit && Time.time - ph.time < 1.0f ) {
				return;
			}
		}
		
		playerHit.GotHit (false, ((Valkyrie)character).specialDamage, new Vector2 (0, 50), Character.HitType.SPECIAL, false, true, null, character, 0);
		
		PlayerHit newPlayerHit;
		newPlayerHit.character = playerHit;
		newPlayerHit.time = Time.time;
		playersHit.Add (newPlayerHit);
		
		// Records older than 5 seconds are pruned, which keeps the list short.
		playersHit.RemoveAll (oldPh => Time.time - oldPh.time > 5.0f);
	}
	
}
