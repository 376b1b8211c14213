/*
 * A weapon that throws a ChainHook. Shoot fires the chain. WeaponSpecificUpdates pins the chain
 * start to the barbarian's hook point and holds the tip on a stuck character or at the recorded
 * fire-end point. Retract pulls the hook back either at once or after a timer. Sticking schedules
 * an automatic retract after autoRetractTimer, while the special button yanks a stuck character
 * toward the start and retracts at once. currentState goes from Running in Shoot, to Returning in
 * Retract, to Idle in the retract callback, and retractTimerCR holds the one pending timed
 * retract.
 */
using System.Collections;
using UnityEngine;

public class Hook : Weapon {
    public ChainHook chainHook;
    public float autoRetractTimer = 3f;
    public float damageOnRetract = 3.5f;
    public float grabTime = 3f;
    private Barbarian barbarian;
    private Coroutine retractTimerCR = null;
    public AudioClip hookRectactSfx;
    private Vector3? lastCharPos, lastStuckPos;

    public override void Start() {
        base.Start();
        weaponDamageType = WeaponDamageType.Impairing | WeaponDamageType.Slow;
        // The slow lasts as long as the automatic retract delay.
        slowDuration = autoRetractTimer;
        isHarmful = false;
        deleteWeaponWithTime = 0f;
    }

    public override void WeaponSpecificUpdates() {
        // An explicit cast, so a player that is not a Barbarian throws here.
        if (barbarian == null) barbarian = (Barbarian) player;
        chainHook.hookStart.transform.position = barbarian.hookPosition.position;

        // While the hook is not shooting, the tip follows the hand unless an animation such as
        // retraction is moving it.
        if (!chainHook.isShooting) {
            if (!chainHook.isAnimatingShot) {
                chainHook.hookTip.transform.position = barbarian.hookPosition.position;
            }
            return;
        }
        float tSize = wepSprite.bounds.size.x;

        if (stuckOnPlayer) {
            Vector3 pointOfChar = stuckOnPlayer.charCenter.transform.position;
            chainHook.hookTip.transform.position = pointOfChar;
        } else if (!chainHook.isAnimatingShot) {
            if (lastCharPos != null) {
                // The previous danger line is sent again with -20 before the new one is sent with
                // 20.
                SetDangerLine(this, lastCharPos.Value, lastStuckPos.Value, 20, -20, 0);
            }
            Vector3 pointToReach = chainHook.posAtFireEnd.Value;
            chainHook.hookTip.transform.position = pointToReach;
            lastCharPos = player.transform.position;
            lastStuckPos = pointToReach;
            SetDangerLine(this, lastCharPos.Value, lastStuckPos.Value, 20, 20, 0);
        }
    }

    public Vector2 GetHookPullDirection() {
        return chainHook.hookTip.transform.position.xy() - chainHook.hookStart.transform.position.xy();
    }

    public override bool SpecialBtnPressed() {
        if (!base.SpecialBtnPressed()) return false;
        if (currentState == State.Returning) return false;
        if (stuckOnPlayer) {
            var dir = GetHookPullDirection();
            // The impulse runs along the negated pull direction, from the tip back toward the
            // start, scaled by the target's recoilResistance times 1700.
            stuckOnPlayer.body.AddForce(-dir.normalized * stuckOnPlayer.recoilResistance * 1700f, ForceMode2D.Impulse);
            SoundManager.instance.PlaySingleSfx(1, false, hookRectactSfx, 1f, 1f);
            StartCoroutine(ProcessStuckPlayerPullFromHook());
        }

        // Forced past any pending timer and asked to be harmful, but Retract still deactivates the
        // weapon while a character is stuck.
        Retract(true, true);
        return true;
    }

    /// <summary>
    /// Characters take baseDamage, times chargeMultiplierDamage when charged, or damageOnRetract
    /// while returning; obstacles take obstaclesDamage; anything else takes 0. Defending at throw
    /// time then scales the result, so 10 with a 0.5 mitigation gives 5, and the oneShot mod
    /// overrides everything with 500.
    /// </summary>
    public override float CalculateDamage(MonoBehaviour target) {
        float dmg = 0;
        if (target as Character) {
            float mult = isCharged ? chargeMultiplierDamage : 1f;
            dmg = baseDamage * mult;

            if (currentState == State.Returning) dmg = damageOnRetract;
        } else if (target as Obstacle) {
            dmg = obstaclesDamage;
        }

        if (charWasDefendingWhenShoot) dmg *= player.onDefenseDamageDoneMitigation;

        if (WelneBex.Twitch.instance.twitchInteraction.twitchMods.oneShot) dmg = 500;

        return dmg;
    }

    protected virtual IEnumerator ProcessStuckPlayerPullFromHook() {
        // Captured up front so that later changes to stuckOnPlayer during the retract do not
        // affect this sequence.
        var stuckPlayer = stuckOnPlayer;
        stuckPlayer.DisableSlow();
        stuckPlayer.statusEffects.immobile = true;
        stuckPlayer.statusEffects.vulnerable = true;
        NetworkObject nobj = GetComponent<NetworkObject>();
        if (nobj) nobj.enabled = false;

        // The target is immobile for 1 s, with this NetworkObject disabled meanwhile, and stays
        // vulnerable for another 1.1 s.
        yield return new WaitForSeconds(1f);
        stuckPlayer.statusEffects.immobile = false;
        if (nobj) nobj.enabled = true;

        //Wait for next hit
        yield return new WaitForSeconds(1f + .1f);
        stuckPlayer.statusEffects.vulnerable = false;
    }


    public override void Shoot(float angle, bool _isCharged, bool applyForce, bool multiplySpeed, bool isOnDefense) {
        // Cancels a pending timed retract so that an older timer cannot pull back the new shot.
        if (retractTimerCR != null) {
            StopCoroutine(retractTimerCR);
            retractTimerCR = null;
        }
        currentState = State.Running;
        isCharged = true;
        isCritical = false;

        charWasDefendingWhenShoot = isOnDefense;

        ActivateWeapon();
        chainHook.FireHookChain(angle);
        SoundManager.instance.RandomizeSfx(1, false, .9f, 1.1f, 0, sounds.sndThrowCharged);
    }

    /// <summary>
    /// On bouncing off, the hook turns harmless, its colliders go off, sparks and hit effects play
    /// mirrored by the player's facing, growth stops, and the chain's wiggle runs to completion,
    /// which ends in a retract.
    /// </summary>
    public override IEnumerator BounceCR(bool fromWeapon) {
        isHarmful = false;

        EnableColliders(false);
        float angleIncrement = player.facingTargetDirection == 1 ? 180 : 0;
        var spark = Instantiate(impactSparkEffect, spearTip.transform.position, Quaternion.identity);
        var splatter = spark.GetComponentInChildren<ParticleSystem>();
        splatter.transform.rotation = Quaternion.Euler(0, 0, transform.rotation.z + angleIncrement);
        var spPs = spark.GetComponent<ParticleSystem>();
        var sparkAngle = angleIncrement == 0 ? 0 : 180;
        spPs.startRotation = sparkAngle * Mathf.Deg2Rad;
        var eff = VFXManager.instance.PlayEffect(VFXManager.effects.HIT_OBSTACLE_VFX, spearTip.transform.position, transform.eulerAngles.z + angleIncrement);

        eff.transform.localScale = new Vector3(eff.transform.localScale.x * 0.7f, eff.transform.localScale.y * 0.7f, eff.transform.localScale.z);
        chainHook.canGrow = false;
        yield return chainHook.WiggleChainCR();
        bounceCR = null;
    }

    /// <summary>
    /// With t = 0 it retracts now: it cancels the timer, clears a stuck character's hooked and slow
    /// states, sets Returning and starts the chain retract, whose callback returns to Idle and
    /// clears the stuck target. With a positive t it only starts RetractTimerCR. Without force it
    /// does nothing while a timer is pending. The danger line is cleared and the pull voice plays
    /// in both cases.
    /// </summary>
    private void Retract(bool force = false, bool harmful = false, float t = 0f) {
        if (retractTimerCR != null && !force) return;
        if (lastCharPos != null) {
            SetDangerLine(this, lastCharPos.Value, lastStuckPos.Value, 20, -20, 0);
            lastCharPos = null;
            lastStuckPos = null;
        }
        SoundManager.instance.PlaySingleSfx(1, false, player.sounds.sndVoiceHookPull[0], .9f, 1.1f);

        if (t == 0) {
            if (retractTimerCR != null) {
                StopCoroutine(retractTimerCR);
                retractTimerCR = null;
            }

            if (stuckOnPlayer != null) {
                stuckOnPlayer.statusEffects.hooked = false;
                stuckOnPlayer.DisableSlow();
            }

            currentState = State.Returning;
            if (harmful && !stuckOnPlayer)
                ActivateWeapon();
            else
                DeactivateWeapon();

            chainHook.RetractHookChain(() => {
                currentState = State.Idle;
                RemoveStuck();
                isHarmful = false;
            });
        } else {
            retractTimerCR = StartCoroutine(RetractTimerCR(t));
        }
    }

    IEnumerator RetractTimerCR(float t) {
        yield return new WaitForSeconds(t);
        // Cleared before calling Retract so that its own pending timer does not reject the
        // unforced call.
        retractTimerCR = null;
        Retract(false, true, 0);
    }

    public override void ResetWeapon(float timeToDestroy = 0f) {
        chainHook.isAnimatingShot = false;
        Retract(true);
    }

    protected override void OnStuck(Character character, Obstacle obstacle) {
        chainHook.posAtFireEnd = null;
        chainHook.canGrow = false;

        // A character at 0 HP or below is released at once by a forced retract; anything else
        // waits autoRetractTimer. The StuckOnChar animator float is 1 for characters and -1
        // otherwise.
        var t = autoRetractTimer;
        bool forceReturn = false;
        if (character) {
            if (character.currentHP <= 0) {
                forceReturn = true;
                t = 0;
            }

            anim.SetFloat("StuckOnChar", 1);
        } else {
            anim.SetFloat("StuckOnChar", -1);
        }
        Retract(forceReturn, false, t);
    }

    public override void OnHit(Character characterHit, float timeToDestroy) {
        // On the way out, a hit sticks the hook to the character and marks it hooked; on the way
        // back, a hit only deactivates the weapon.
        if (currentState != State.Returning) {
            SetStuck(characterHit, null);
            characterHit.statusEffects.hooked = true;
        } else {
            DeactivateWeapon();
        }
    }

    public override void ConfirmHit(Character character) {
        stuck = StuckType.CHARACTER;
        stuckOn = character.gameObject;
    }

    public override void DenyHit(Character character) {
        // The stick is undone only for the current stuck target, but a forced retract follows
        // either way.
        if (stuck == StuckType.CHARACTER && character == stuckOnPlayer) {
            character.DisableSlow();
            stuck = StuckType.NOT_STUCK;
            stuckOn = null;
        }

        Retract(true);
    }

    /// <summary>
    /// Slowing and the collision reactions below apply only while the hook is not returning.
    /// </summary>
    public override bool isWeaponSlow {
        get { return (weaponDamageType & WeaponDamageType.Slow) != 0 && !(currentState == State.Returning); }
    }

    public override bool hasCollisionObstacles {
        get { return (triggerFlags & TriggerFlags.CollisionReactionObstacles) != 0 && currentState != State.Returning; }
    }

    public override bool hasCollisionWeapons {
        get { return (triggerFlags & TriggerFlags.CollisionReactionWeapons) != 0 && currentState != State.Returning; }
    }

    public override bool networkPositionEstimation { get { return false; } }

    public override float networkInterpolationSpeed { get { return 0.9f; } }

    public override bool invisibleUntilNetwork { get { return true; } }
}
