/*
 * Knight character that reflects deflectable weapons when it blocks. Start installs
 * Knight-specific moving, blocking and shooting states that manage a blocking stance. After the
 * base block handling, DoBlock spawns parry effects at the reflect point. It then clones the
 * incoming weapon at the shoot point, flips the clone, pushes it along the knight's aim, and hands
 * its ownership and network identity to this knight. The after-special is usable while the sword
 * lance is stuck and has not shocked yet.
 */
using UnityEngine;
using UnityEngine.Events;

public class Knight : Character
{
    public GameObject parryInVfx;
    public GameObject parryOutVfx;

    public Transform reflectPoint;

    public override void Start()
    {
        base.Start();

        DodgeBehaviour = new DodgeRoll();
        BlockBehaviour = new ShieldBlock();

        charStates.moving = new KnightMovingState();
        charStates.blocking = new KnightBlockingState();
        charStates.shooting = new KnightShootingState();
    }

    public override void DoBlock(Weapon weapon, float damage, Vector2 speedAtImpact)
    {
        base.DoBlock(weapon, damage, speedAtImpact);

        // Reflected speed is the weapon's base speed, times its charge multiplier when charged.
        // For example, base 10 with a multiplier of 1.5 gives 15.
        float wepSpeed = weapon.baseSpeed * (weapon.isCharged ? weapon.chargeMultiplierSpeed : 1f);

        if (weapon.isWeaponDeflectable)
        {
            // The clone is rotated 180 degrees unless the knight faces left (-1).
            float angleOffset = facingTargetDirection == -1 ? 0: 180;

            Quaternion currRot = Quaternion.Euler(0, 0, shootPointAngle + angleOffset);
            // The direction comes from the knight's current aim angle, not from the incoming path.
            Vector2 wepDirection = FPMath.Vector2FromAngle(shootPointAngle) * wepSpeed;
            // dirKnight points opposite the facing side. Its dot product with the centre-to-weapon
            // vector tells which side the weapon is on.
            Vector2 dirKnight = facingTargetDirection == 1 ? new Vector2(-1, 0) : new Vector2(1, 0);
            Vector2 dirWep = (Vector2)weapon.transform.position - (Vector2)charCenter.position;

            var tmpPos = reflectPoint.position;

            var inVfx = Instantiate(parryInVfx, wepSocket.transform);
            inVfx.transform.position = tmpPos;
            var offset = facingTargetDirection == 1? 0 : 180;
            // The in-effect follows the incoming weapon's rotation, turned 180 degrees when facing
            // left.
            inVfx.transform.rotation = Quaternion.Euler(0, 0, weapon.transform.eulerAngles.z + offset);

            // ------ OUTVFX ------
            var outVfx = Instantiate(parryOutVfx, wepSocket.transform);
            outVfx.transform.position = tmpPos;
            offset = facingTargetDirection == 1? 0 : 0;
            Quaternion outRot = Quaternion.Euler(0, 0, shootPointAngle + offset);
            outVfx.transform.rotation = outRot;
            float dot = Vector2.Dot(dirKnight, dirWep);

            // A weapon on the facing side or level with the centre (dot <= 0) flips the horizontal
            // push and the rotation. For example, when facing 1 with the weapon at +x, the dot is
            // negative.
            if (dot <= 0)
            {
                wepDirection.x = -wepDirection.x;
                currRot = Quaternion.Euler(0, 0, currRot.eulerAngles.z + 180);
            }

            // These flags are cleared on the original before Instantiate, so the cloned Axe does
            // not run its charged flight curve.
            if(weapon.GetType() == typeof(Axe) && weapon.isCharged)
            {
                Axe axe = weapon.GetComponent<Axe>();
                axe.isCharged = false;
                axe.canRunChargedCurve = false;
            }

            var reflectedWeapon = Instantiate(weapon, shootPoint.position, currRot, wepSocket.transform);
            reflectedWeapon.name = "R(" + weapon.name + ")";
            // Mirrors the x scale so the clone's sprite faces back.
            reflectedWeapon.transform.localScale = new Vector3(reflectedWeapon.transform.localScale.x * -1,
                                                               weapon.transform.localScale.y,
                                                               weapon.transform.localScale.z);

            // ForceMode2D.Force applies the push as a force over the physics step, not as an
            // impulse.
            reflectedWeapon.body.AddForce(wepDirection, ForceMode2D.Force);
            reflectedWeapon.player = this;
            reflectedWeapon.currentState = Weapon.State.Running;
            // Slow-motion and previous velocities keep their magnitudes but take the new
            // direction.
            reflectedWeapon.speedAtSlowMoStart = wepDirection.normalized * weapon.speedAtSlowMoStart.magnitude;
            reflectedWeapon.previousVelocity = weapon.previousVelocity.magnitude * wepDirection.normalized;

            // Tints the clone to mark it as reflected.
            reflectedWeapon.wepSprite.color = new Color(0.9647059f, 0.62352943f, 0.62352943f);

            var shield = reflectedWeapon.GetComponent<SpartanShield>();
            if(shield != null)
            {
                // A reflected Spartan shield keeps the original thrower; the cast requires that
                // weapon's player to be a Spartan.
                shield.spartan = (Spartan)weapon.player;
            }

            // A networked clone is forced visible, unstuck, collidable and harmful, and gets an ID
            // wrapped around the original's.
            if (reflectedWeapon.networkObject)
            {
                reflectedWeapon.currentState = Weapon.State.Running;
                reflectedWeapon.RemoveStuck();
                reflectedWeapon.Show();
                reflectedWeapon.wepSprite.SetOpacity(1);
                reflectedWeapon.EnableColliders(true);
                reflectedWeapon.isHarmful = true;

                reflectedWeapon.networkObject.networkID = "R(" + weapon.networkObject.networkID + ")";

                // Knight is the player who reflects it, so we update WEAPON networkOwner
                reflectedWeapon.networkObject.ownerPeerID = this.networkObject.ownerPeerID;
            }
        }
    }

    public override void CastUltimate()
    {
        base.CastUltimate();
    }

    //---ABILITIES METHODS (charge)---
    public override bool IsAfterSpecialUsable()
    {
        if(wepSocket.chargedWeaponInstance != null)
        {
            SwordLance sword = wepSocket.chargedWeaponInstance.GetComponent<SwordLance>();
            // Requires the charged weapon to carry a SwordLance component.
            return wepSocket.chargedWeaponInstance.isStuck && !sword.hasShocked;
        }

        return false;
    }
}
