/*
 * Standard arrow that deals damage and can be deflected. When mirrored it re-aims its tip
 * particles. When blocked it resets against a Knight; against anyone else it shatters if charged,
 * or bounces if not.
 */
using UnityEngine;

public class Arrow : Weapon
{
    public override void Start()
    {
        base.Start();
        weaponDamageType = (WeaponDamageType.Damage | WeaponDamageType.Deflectable);
    }

    public override void WeaponSpecificUpdates()
    {
        if (transform.localScale.x < 0f && tipParticleSystem)
        {
            tipParticleSystem.transform.rotation = Quaternion.Euler(-(transform.eulerAngles.z + 180f), 90f, 0f);
        }
    }

    public override void OnBlock(Character character)
    {
        // Show runs before every branch, so the arrow is visible whichever outcome follows.
        Show();
        var knight = character as Knight;
        if (knight == null)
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
