/*
 * Shield throws always shoot as charged, and any charged throw flags the Spartan's shield as
 * thrown.
 */
using UnityEngine;

public class WeaponSpartan : WeaponSocket
{
	protected override void WeaponSpecificShoot (Weapon weapon)
	{
		
		// This cast throws if the character is not a Spartan.
		Spartan spartan = (Spartan)character;
		
		weapon.player = character as Spartan;
		
		//If the thrown element is a shield
		if (weapon.GetType () == typeof(SpartanShield)) {
			weapon.Shoot (character.shootPointAngle, true, true, true, character.statusEffects.defending);
		} 
		else {
			weapon.Shoot (character.shootPointAngle, charged, true, true, character.statusEffects.defending);
		}

		if (charged) {
			spartan.FlagThrowShield ();
		}
	}
}
