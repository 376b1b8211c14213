using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponViking : WeaponSocket {
	[HideInInspector]
	public List<Axe> chargedAxes = new List<Axe> ();
	
	float timeSinceChargedShot;

	public override void Start () {
		base.Start ();
		timeSinceChargedShot = Time.time;
	}
	
	protected override IEnumerator WaitAndSpawnShot (string name, float shootDelay)
	{
		yield return new WaitForSeconds (shootDelay);
		
		// add stat: fired shot
		character.pInfo.AddStat (PlayerInfo.PlayerStats.SHOT_COUNT, 1);
		
		// shoot right axe
		SpawnShot (name);
		
		// if charged skill -> shoot left axe
		if (charged) {
			// The offhand axe shares the name with a suffix so the two network objects stay apart.
			SpawnShot (name + "_Offhand");
		}
	}

	protected override bool _HandleOnPlayerSpecialButtonPressed (ref string networkData)
	{
		Axe axe;
		
		// Special
		if (!character.IsAfterSpecialUsable ()) {
			return false;
		}
		
		// Each axe is paired with the other axe: index 0 gets 1, and others get 0. This assumes at
		// least two axes; with exactly one, index 1 is out of range.
		for (int i = 0; i < chargedAxes.Count; i++) {
			axe = chargedAxes [i == 0 ? 1 : 0];
			chargedAxes [i].DoSpecial (axe);
		}
		
		return true;
	}

	protected override void WeaponSpecificShoot (Weapon weapon)
	{
		//Purge invalid and inactive axes
		chargedAxes.RemoveAll (item => item == null || !item.isHarmful);
		
		//If this is a charged axe
		if (charged) {
			Axe axe = (Axe)weapon;
			
			//If this axe is spawned less than a sec from last spawn we mark it as not left handed
			if (Time.time - timeSinceChargedShot < 1f) {
				axe.isLeftAxe = false;
			}
			
			timeSinceChargedShot = Time.time;
			axe.isCritical = false;
			
			chargedAxes.Add (axe);
		}
		
		
		base.WeaponSpecificShoot (weapon);
	}
}
