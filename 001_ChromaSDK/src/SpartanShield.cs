/*
 * Runs a thrown shield that flies, ricochets off solid colliders, fades out, homes back to its
 * Spartan owner, and can set off one shockwave per throw. At start it records the non-trigger
 * colliders it overlaps and keeps its physics collider off until that list empties or 1.5 s pass;
 * it then sets the list to null, and the rest of the class reads null as "start-up over".
 * WeaponSpecificUpdates damps the flight each call. Once the shield is slow and has bounced at
 * least once, it starts FadeToReturn, which blinks the sprite and then runs ReturnToSpartan and
 * ResetWeapon. SpecialBtnPressed starts ProcessShockwave, and shockwaveState then gates fading,
 * slow-motion velocity scaling and animation speed. BounceCR drops the shield in an arc to its
 * shadow and then chains into ReturnToSpartan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class SpartanShield : Weapon
{   
    [Header("--- Bounces ---")]
    public int numberOfBouncesToStop = 5;
    
    [Header("---Shockwave---")]
    public float shockwaveRadius = 45f;
    public int shockwaveDamage = 6;

    /// <summary>
    /// Non-trigger colliders overlapping the shield during start-up. UpdateColliderAtStart sets it
    /// to null, and null means start-up is over for OnTriggerEnter2D, OnTriggerExit2D,
    /// EnableColliders and the fade check.
    /// </summary>
    private List<Collider2D> colliders = new List<Collider2D>();
    /// <summary>
    /// Counts ricochets and blocks. Both the slow fade and catching by the owner require it to be
    /// above zero.
    /// </summary>
    private int _numberOfBounces;
    /// <summary>
    /// False while slow motion has scaled the velocity down. ProcessSlowMotion restores the stored
    /// velocity once when time is back to 1 and then sets this to true again.
    /// </summary>
    private bool hasFixedAfterSlowMo = true;
    private ShockWaveState shockwaveState;
    public AudioClip explosionSfx;
    public float shockWaveForce;
    public ParticleSystem fireTrail;
    public GameObject shockwaveShieldAnimationPrefab;
    private Spartan _spartan;
    [HideInInspector]
    public Spartan spartan
    {
        // Resolves lazily from the player's Spartan component and caches it. It stays null while
        // player is null or has no Spartan component.
        get
        {
            if (_spartan == null)
            {
                if (player != null)
                {
                    _spartan = player.GetComponent<Spartan>();
                }
            }
            return _spartan;
        }
        set
        {
            _spartan = value;
        }
    }
    private float _step;

    public AudioClip ricochetSound;
    public Sprite pointingArrow;
    public TrailRenderer_Base trail;

    /// <summary>
    /// Stages of ProcessShockwave, in order. This class sets NO_SHOCKWAVE only in Start, so a throw
    /// can shockwave at most once.
    /// </summary>
    public enum ShockWaveState
    {
        NO_SHOCKWAVE, SHOCKWAVE_DECELERATING, SHOCKWAVE_ANIMATING, IS_SHOCKWAVING, HAS_DONE_SHOCKWAVE
    };

    public override void Start ()
	{
        base.Start();
        // Runs the start-up collider window alongside normal play. physicCollider stays disabled
        // until it ends.
        StartCoroutine(UpdateColliderAtStart());
        shockwaveState = ShockWaveState.NO_SHOCKWAVE;
        // Clears only the same-team reaction bit and leaves the other flags as they are.
        triggerFlags &= ~TriggerFlags.CollisionReactionSameTeam;
        weaponDamageType = WeaponDamageType.Damage | WeaponDamageType.Stun | WeaponDamageType.Deflectable;
        isCritical = false;
	}

    public override void WeaponSpecificUpdates()
    {
        _step += Time.deltaTime;
        // Scales GetVelocity's result by 0.98 on each call, so 300 becomes 294. The decay is per
        // call, not per second.
        body.velocity = GetVelocity() * 0.98f;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        shadow.transform.rotation = Quaternion.Euler(0, 0, 0);

        float velocityMagnitude = body.velocity.magnitude;
		if(currentState != State.Returning)
        {
            // The shadow drops below the shield in proportion to speed, capped at 18 units: speed
            // 100 gives 10, and 180 or more gives 18. This is skipped while returning.
            float shadowOffset = Mathf.Min(velocityMagnitude / 10, 18);
            shadow.transform.position = new Vector3(shadow.transform.position.x, (transform.position.y - shadowOffset), shadow.transform.position.z);
        }

        Vector2 n = body.velocity.normalized;
        float currAngle = 0;
        // Near-zero velocity does not re-aim the tip. Atan2(x, y) measures from +Y, so moving
        // right (1,0) gives 90 and a tip rotation of 180.
        if(velocityMagnitude > 5)
        {
            currAngle = Mathf.Atan2(n.x, n.y);
            currAngle *= Mathf.Rad2Deg;
            if (tipParticleSystem != null)
            {
                tipParticleSystem.transform.rotation = Quaternion.Euler(currAngle + 90, 90, 0);
            }
        }
        if (tipParticleSystem)
        {
            if (velocityMagnitude > 20)
            {
                // Emission scales with speed: speed 160 gives 20, and it is capped at 50 from
                // speed 400 up. At speed 20 or below it stops.
                tipParticleSystem.SetEmissionRate(Mathf.Min(velocityMagnitude / 8, 50));
            }
            else
            {
                tipParticleSystem.SetEmissionRate(0);
            }
        }

        // All of these must hold: speed below 50 scaled by timeScale (for example below 25 at half
        // speed), still Running, start-up window over, timeScale above 0.25, at least one bounce,
        // and more than 0.25 s since spawn. FadeToReturn switches the state to Returning, so this
        // does not fire again on the next call.
        if (velocityMagnitude < 50 * Time.timeScale && currentState == State.Running && colliders == null && Time.timeScale > 0.25f && _numberOfBounces > 0 && Time.time - weaponBornTime > 0.25f)  // if deactivated in order to be reattached in ResetWeapon, here we check current state
        {
            isHarmful = false;
            // fade
            if (shockwaveState == ShockWaveState.NO_SHOCKWAVE)
            {
                wepSprite.SetOpacity(0.5f);
                StartCoroutine(FadeToReturn());
            }
        }

        if (!anim.GetBool("Stuck"))
        {
            if (shockwaveState == ShockWaveState.NO_SHOCKWAVE || shockwaveState == ShockWaveState.SHOCKWAVE_DECELERATING)
            {
                // Animation speed tracks flight speed relative to baseSpeed/100, so flying at
                // exactly baseSpeed gives 100. This is left alone once the shockwave animation
                // begins, which sets anim.speed to 1.
                anim.speed = velocityMagnitude / (baseSpeed / 100);
            }
        }
    }

    /// <summary>
    /// While slowed, the remembered velocity is scaled by timeScale. previousVelocity is only
    /// captured when it is zero, so it keeps the real-time velocity, and OnCollisionEnter2D and
    /// OnBlock update it during slow motion. The velocity is left alone once a shockwave is
    /// running, because ProcessShockwave drives it.
    /// </summary>
    public override void ProcessSlowMotion()
    {
        if (Time.timeScale < 1)
        {
            if (previousVelocity == Vector2.zero)
            {
                previousVelocity = body.velocity;
            }
            hasFixedAfterSlowMo = false;
            if (shockwaveState == ShockWaveState.NO_SHOCKWAVE)
            {
                body.velocity = previousVelocity * Time.timeScale;
            }
            if (!anim.GetBool("SlowMo"))
            {
                anim.SetBool("SlowMo", true);
            }
        }
        else
        {
            if (!hasFixedAfterSlowMo)
            {
                if (shockwaveState == ShockWaveState.NO_SHOCKWAVE)
                {
                    body.velocity = previousVelocity;
                }
                hasFixedAfterSlowMo = true;
            }
            if (anim.GetBool("SlowMo"))
            {
                anim.SetBool("SlowMo", false);
            }
        }
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        // add to colliders at the start of the game
        if (colliders != null)
        {
            // Only non-trigger colliders are tracked, so trigger volumes never hold the start-up
            // window open.
            if (!other.isTrigger)
            {
                colliders.Add(other);
            }
        }
        else
        {
            if (other.tag == "PlayerHitBody" || other.tag == "PlayerHitHead")
            {
                // Catching needs the player-reaction flag, at least one bounce and 0.5 s since
                // spawn, so a fresh throw is not caught straight away by its thrower.
                if ((triggerFlags & TriggerFlags.CollisionReactionPlayer) != 0 && _numberOfBounces > 0 && Time.time - weaponBornTime > 0.5f)
                {
                    Character col = other.GetComponentInParent<Character>();
                    // Only the owning Spartan catches. Other characters fall through to the base
                    // hit handling below.
                    if (player == col && player == spartan)
                    {
                        if (!spartan.hasShield)
                        {
                            spartan.CatchShield(currentState == State.Returning, this);
                        }
                        ResetWeapon();
                        // Returns early so the base hit logic does not also run on the owner.
                        return;
                    }
                }
            }
            base.OnTriggerEnter2D(other);
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (colliders == null)
        {
            return;
        }

        // Removing entries drains the list that UpdateColliderAtStart waits on.
        colliders.Remove(other);
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        // sfx etc
        _numberOfBounces++;
        SoundManager.instance.PlaySingleSfxWithPitch(0.45f, ricochetSound, _numberOfBounces);
        Instantiate(smokePrefab, new Vector3(spearTip.transform.position.x, spearTip.transform.position.y + 10, spearTip.transform.position.z), Quaternion.identity);
        
        // calculate angle
        var contactPoints = new List<Vector2>();
        foreach (var contact in coll.contacts)
        {
            contactPoints.Add(contact.normal);
        }
        float sumX = 0f, sumY = 0f;
        foreach (var point in contactPoints)
        {
            sumX += point.x;
            sumY += point.y;
        }
        var averageContactPoint = new Vector2(sumX / contactPoints.Count, sumY / contactPoints.Count);

        Vector2 currentVelo = previousVelocity.normalized;
        // Prefers the speed remembered for slow motion, so a slowed shield bounces with its
        // real-time speed.
        float velocity = previousVelocity != Vector2.zero ? previousVelocity.magnitude : body.velocity.magnitude;

        // set velocity to 0 just to make sure bounce is natural..
        body.velocity = new Vector2(0, 0);

        // Mirrors the direction across the dominant normal axis. With normal (0.8,0.4), direction
        // (0.6,-0.8) becomes (-0.6,-0.8). If previousVelocity is zero, its normalized value is
        // zero and so is the impulse.
        if (Mathf.Abs(averageContactPoint.x) > Mathf.Abs(averageContactPoint.y))
            currentVelo.x *= -1;
        else
            currentVelo.y *= -1;

        // Each ricochet keeps 95% of the speed, so 400 becomes 380.
        velocity *= 0.95f;
        Vector2 finalVelocity = currentVelo * velocity;
        body.AddForce(finalVelocity, ForceMode2D.Impulse);

        // keep the bounced velocity for slow motion
        if (Time.timeScale < 1)
        {
            previousVelocity = finalVelocity;
        }
    }

    /// <summary>
    /// Returns true only when the base check passes, no shockwave has happened yet on this throw,
    /// and the shield is still harmful.
    /// </summary>
    public override bool SpecialBtnPressed()
    {
        if (!base.SpecialBtnPressed())
        {
            return false;
        }
        if (shockwaveState != ShockWaveState.NO_SHOCKWAVE)
        {
            return false;
        }
        if (!isHarmful)
        {
            return false;
        }
        StartCoroutine(ProcessShockwave());
        return true;
    }

    IEnumerator ProcessShockwave()
    {
        // Makes further SpecialBtnPressed calls return false.
        isHarmful = false;
        float palyerFallSpeedAdjust = 20;
        shockwaveState = ShockWaveState.SHOCKWAVE_DECELERATING;
        Vector3 lastPos = transform.position;

        float dangerRadius = 60;
        // Inside the loop, each frame repeats this call at the previous position with -20 and then
        // at the new position with +20, so the area is re-registered where the shield now is. The
        // -20 after the hits pairs with the last +20.
        Weapon.SetDangerArea(this, lastPos, dangerRadius, 20, 0);

        float friction = 0.9f;
        
        while (shockwaveState == ShockWaveState.SHOCKWAVE_DECELERATING)
        {
            Weapon.SetDangerArea(this, lastPos, dangerRadius, -20, 0);
            Vector3 tmp = body.velocity;

            if(body.velocity.magnitude > 45)
            {
                // Friction is scaled by timeScale: at timeScale 1 it removes 10% per frame (200
                // becomes 180), at 0.5 only 5%. Once speed is 45 or below, the state advances and
                // the loop ends.
                body.velocity *= (1 - ((1 - friction) * Time.timeScale ));
            }
            else
            {
                shockwaveState = ShockWaveState.SHOCKWAVE_ANIMATING;
            }

            lastPos = transform.position;
            Weapon.SetDangerArea(this, lastPos, dangerRadius, palyerFallSpeedAdjust, 0);
            yield return null;

        }
        anim.speed = 1;
        anim.SetBool("Shockwave", true);
        SoundManager.instance.PlaySingleSfx(1, false, explosionSfx, 1, 1);

        AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // Setting the bool does not switch the animator state in the same frame, so this waits
        // until it actually reports Shockwave, damping speed by 10% per frame above 3.
        while(!stateInfo.IsName("Base.Shockwave"))
        {
            if (body.velocity.magnitude > 3)
            {
                body.velocity *= friction;
            }
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            yield return null;
        }

        VFXManager.instance.PlayAoeTelegraph(VFXManager.aoeTelegraph.GENERIC, transform.position, 0, shockwaveRadius, shockwaveRadius);

        while (stateInfo.IsName("Base.Shockwave"))
        {
            // Clearing the bool near the end lets the animator leave the state, which ends this
            // loop.
            if (stateInfo.normalizedTime >= 0.99f)
            {
                anim.SetBool("Shockwave", false);
            }
            if (body.velocity.magnitude > 3)
            {
                body.velocity *= friction;
            }
            else
            {
                body.velocity = Vector2.zero;
            }
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            yield return null;
        }

        shockwaveState = ShockWaveState.IS_SHOCKWAVING;
        // Hits use KNOCKBACK while the shockwave is active. WEP_HIT is restored at the end.
        weaponHitType = Character.HitType.KNOCKBACK;
        Bounce(true);

        VFXManager.instance.PlayEffect(VFXManager.effects.SHOCKWAVE_SPARTAN_SHIELD, transform.position, 0);

        FPPoolObject shockWave = FPPoolManager.instance.GetObject(this.shockwaveShieldAnimationPrefab);
        shockWave.transform.parent = VFXManager.instance.transform;
        shockWave.transform.position = transform.position;

        // Each character is hit at most once per shockwave, and the owning player is skipped.
        // Characters that cannot take KNOCKBACK are not recorded, so they are checked again next
        // frame.
        List<Character> charactersAlreadyHit = new List<Character>();

        float timeOut = 0.15f;
        // The radius is rechecked every frame for 0.15 s of scaled time, so characters entering
        // during that window are hit too.
        while(timeOut > 0)
        {
            Character[] charsInRadius = StageManager.instance.GetCharactersInRadius(transform.position, shockwaveRadius, shockwaveRadius);
            foreach (Character character in charsInRadius)
            {
                Vector2 distToChar = new Vector2(character.transform.position.x - transform.position.x, character.transform.position.y - transform.position.y);
                if ((charactersAlreadyHit.Find(x => x == character) != null) || (character == player))
                {
                    continue;
                }
                else
                {
                    if (character.CanTakeDamage(Character.HitType.KNOCKBACK))
                    {
                        // The knockback points from the shield to the character, times
                        // shockWaveForce. A character straight to the right gets (shockWaveForce,
                        // 0).
                        character.GotHit(false, shockwaveDamage, distToChar.normalized * shockWaveForce, Character.HitType.KNOCKBACK, false, true, null, player);
                        charactersAlreadyHit.Add(character);
                    }
                }
            }
            timeOut -= Time.deltaTime;
            yield return null;
        }

        Weapon.SetDangerArea(this, lastPos, dangerRadius, -20, 0);
        shockwaveState = ShockWaveState.HAS_DONE_SHOCKWAVE;
        weaponHitType = Character.HitType.WEP_HIT;
    }

    public override void Shoot(float angle, bool isCharged, bool applyForce, bool multiplySpeed, bool isOnDefense)
    {
        // Always passes isCharged as true and multiplySpeed as false, whatever the caller gave.
        base.Shoot(angle, true, applyForce, false, isOnDefense);
    }

    /// <summary>
    /// Waits one physics step so trigger enters can fill colliders. It then waits until
    /// OnTriggerExit2D empties the list or 1.5 s pass, and only then enables the physics collider.
    /// </summary>
    System.Collections.IEnumerator UpdateColliderAtStart()
    {
        yield return new WaitForFixedUpdate();
        float startTime = Time.time;
        if (colliders != null)
        {
            if (colliders.Count > 0)
            {
                while (colliders.Count > 0 && Time.time - startTime < 1.5f)
                {
                    yield return null;
                }
            }
        }
        colliders = null;
        physicCollider.enabled = true;
    }

    public override void EnableColliders(bool b)
    {
        base.EnableColliders(b);
        // Only acts when enabling. Disabling is left to the base.
        if (b && physicCollider)
        {
            // make physic collider disabled while colliders is not disabled
            if (colliders == null)
            {
                physicCollider.enabled = true;
            }
            else
            {
                physicCollider.enabled = false;
            }
        }
    }

    /// <summary>
    /// Kicks the shield up and back, then applies 525 units/s² of downward pull and 6% horizontal
    /// drag per frame. It lands once it is within 17 units of its shadow and falling faster than
    /// 100, then returns to the Spartan.
    /// </summary>
    public override IEnumerator BounceCR(bool fromWeapon)
    {
        isHarmful = false;
        EnableColliders(false);
        fireTrail.StopFP();
        Vector3 shadowOriginalPos = shadow.transform.position;
        anim.SetBool("Stuck", true);
        wepSprite.SetOpacity(1f);
        DestroyEffects();
        // 180 when the player faces direction 1, otherwise 0. The spark and the hit effect are
        // both turned by it.
        float angleIncrement = (player.facingTargetDirection == 1) ? 180 : 0;

        GameObject spark = GameObject.Instantiate(impactSparkEffect, spearTip.transform.position, Quaternion.identity);
        ParticleSystem splatter = spark.GetComponentInChildren<ParticleSystem>();

        splatter.transform.rotation = Quaternion.Euler(0, 0, transform.rotation.z + angleIncrement);
        ParticleSystem spPs = spark.GetComponent<ParticleSystem>();
        float sparkAngle = angleIncrement == 0 ? 0 : 180;
        spPs.startRotation = (sparkAngle * Mathf.Rad2Deg);

        GameObject eff = VFXManager.instance.PlayEffect(VFXManager.effects.HIT_OBSTACLE_VFX, spearTip.transform.position, transform.eulerAngles.z + angleIncrement);
        eff.transform.localScale = new Vector3(eff.transform.localScale.x * 0.7f, eff.transform.localScale.y * 0.7f, eff.transform.localScale.z);

        Vector2 dirToChar = transform.position - player.charCenter.transform.position;
        Vector2 velocityToUse = this.body.velocity.magnitude > 3 ? this.body.velocity : new Vector2(Mathf.Sign(dirToChar.x) * 250, 200);
        
        body.velocity = new Vector2(velocityToUse.x * -0.5f, Mathf.Abs(velocityToUse.magnitude) * 0.6f);

        float distToShadow = Vector2.Distance(transform.position, shadow.transform.position);

        // Puts the landing height 18 units below the shield when the shadow is already too close.
        if (distToShadow <= 17)
        {
            shadow.transform.position = new Vector3(shadow.transform.position.x, transform.position.y - 18, shadow.transform.position.z);
            shadowOriginalPos = shadow.transform.position;
            distToShadow = Vector2.Distance(transform.position, shadow.transform.position);
        }

        while (distToShadow > 17 || body.velocity.y > -100)
        {
            body.velocity = new Vector2(body.velocity.x * 0.94f, body.velocity.y - 525 * Time.deltaTime);
            // The shadow follows x but stays at the ground height.
            shadow.transform.position = new Vector3(transform.position.x, shadowOriginalPos.y, transform.position.z);
            distToShadow = Vector2.Distance(transform.position, shadow.transform.position);
            yield return null;
        }

        yield return ReturnToSpartan();
    }

    /// <summary>
    /// Moves straight at 275 units/s toward the Spartan's centre with colliders off, until within
    /// 25 units, then resets the weapon.
    /// </summary>
    public IEnumerator ReturnToSpartan()
    {
        EnableColliders(false);
        anim.SetBool("Stuck", false);

        wepSprite.SetOpacity(0.5f);
        Vector2 distToSpartan = new Vector2(spartan.charCenter.position.x - transform.position.x, spartan.charCenter.position.y - transform.position.y);

        while (distToSpartan.magnitude > 25)
        {
            transform.position = Vector3.MoveTowards(transform.position, spartan.charCenter.position, Time.deltaTime * 275);
            distToSpartan = new Vector2(spartan.charCenter.position.x - transform.position.x, spartan.charCenter.position.y - transform.position.y);
            yield return null;
        }
        ResetWeapon();
    }

    public override void OnHit(Character characterHit, float timeToDestroy)
    {
        // Any character hit ends the flight in a Bounce. timeToDestroy is not used.
        Bounce(true);        
    }

    /// <summary>
    /// A block by a non-Knight mirrors the stored velocity's x, counts as a bounce and re-enables
    /// the colliders. In slow motion only previousVelocity changes, and ProcessSlowMotion applies
    /// it. A Knight destroys the shield, and OnDestroy then hands it back to the Spartan.
    /// </summary>
    public override void OnBlock(Character character)
    {
        Knight _knight = character as Knight;
        if (_knight == null)
        {
            this.Show();
            this.EnableColliders(false);
            isHarmful = false;
            if (Time.timeScale < 1)
            {
                previousVelocity = new Vector2(-previousVelocity.x, previousVelocity.y);
            }
            else
            {
                Vector2 vec = new Vector2(-previousVelocity.x, previousVelocity.y);
                body.velocity = vec;
            }
            _numberOfBounces++;
            this.EnableColliders(true, 0f);
        }
        else
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    protected override void DestroyEffects()
    {
        base.DestroyEffects();
        if (tipParticleSystem)
        {
            Destroy(tipParticleSystem.gameObject);
        }
    }
    
    public override void ResetWeapon(float timeToDestroy = 0)
    {
        // Gives the shield back first if the Spartan is not holding one.
        if (spartan && !spartan.hasShield)
        {
            spartan.CatchShield(true, this);
        }
        base.ResetWeapon(timeToDestroy);
    }

    public override void Show()
    {
        base.Show();
        if (trail)
        {
            trail.enabled = true;
        }
    }

    public override void Hide()
    {
        // Stops the blink coroutine so it cannot toggle the sprite after hiding.
        if (blinkOutCR != null)
        {
            StopCoroutine(blinkOutCR);
            blinkOutCR = null;
        }
        base.Hide();
        if (trail)
        {
            trail.enabled = false;
        }
    }

    /// <summary>
    /// Hands the shield back to its Spartan, unless another SpartanShield belongs to a different
    /// player but resolves to the same Spartan.
    /// </summary>
    public override void OnDestroy()
    {
        if (spartan)
        {
            bool catchShield = true;
            var wep = FindObjectsOfType<SpartanShield>();
            foreach(var s in wep)
            {
                if(s.player != spartan && s.spartan == spartan)
                {
                    catchShield = false;
                    break;
                }
            }
            if (catchShield)
            {
                spartan.CatchShield(true, this);
            }
        }
    }

    public IEnumerator FadeToReturn()
    {
        // Setting Returning first stops WeaponSpecificUpdates from restarting this fade and from
        // moving the shadow.
        currentState = State.Returning;
        yield return BlinkOut(false);
        yield return ReturnToSpartan();
    }

    /// <summary>
    /// After timeToDisapear seconds, toggles the sprite with an interval starting at 0.25 s and
    /// shrinking 10% each time until 0.05 s or less. That is 16 toggles over about 2 s, and the
    /// sprite always ends visible.
    /// </summary>
    public override IEnumerator BlinkOut(bool resetWeapon)
    {
        float blinkRate = 0.25f;
        float blinkStart = timeToDisapear;
        yield return new WaitForSeconds(blinkStart);
        while (blinkRate > 0.05f)
        {
            wepSprite.enabled = !wepSprite.enabled;
            yield return new WaitForSeconds(blinkRate);
            blinkRate -= (blinkRate * (0.1f));
        }
        wepSprite.enabled = true;
        blinkOutCR = null;
        if (resetWeapon)
        {
            ResetWeapon();
        }
    }

    public override bool networkPositionEstimation
    {
        get
        {
            return false;
        }
    }

    public override float networkInterpolationSpeed
    {
        get
        {
            return 0.9f;
        }
    }

    public override bool invisibleUntilNetwork
    {
        get
        {
            return true;
        }
    }
}
