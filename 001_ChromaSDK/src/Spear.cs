/*
 * Makes a spear deflectable, keeps its tip particles aligned when the sprite is flipped, and
 * answers blocks: a non-Knight block shatters a charged spear or bounces it, and a Knight block
 * resets it.
 */
using UnityEngine;

public class Spear : Weapon
{
    public override void Start()
	{
		base.Start ();
        weaponDamageType = WeaponDamageType.Damage | WeaponDamageType.Deflectable;
	}

    public override void WeaponSpecificUpdates()
    {
        if(transform.localScale.x < 0)
        {
            if (tipParticleSystem)
            {
                tipParticleSystem.transform.rotation = Quaternion.Euler(-(transform.eulerAngles.z + 180), 90, 0);
            }
        }
    }

    public override void OnBlock(Character character)
    {
        // Shown first so the spear is visible whichever branch runs.
        Show();
        Knight _knight = character as Knight;
        if (_knight == null)
        {
            if (isCharged)
            {
                Shatter();
            }
            else
            {
                Bounce(true);
            }
        }
        else
        {
            ResetWeapon();
        }
    }
}
