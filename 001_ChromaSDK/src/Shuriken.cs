/*
 * Sets up a plain thrown weapon on Start as damaging, deflectable and non-critical.
 */
using UnityEngine;

public class Shuriken : Weapon {
    public Shuriken() {
    }

    public override void Start() {
        base.Start();
        weaponDamageType = WeaponDamageType.Damage | WeaponDamageType.Deflectable;
        isCritical = false;
    }
}
