/*
 * Runs a two-leg dash attack in which this weapon object moves and drags the ninja along with it
 * each step. Dash starts DashRoutine together with a five-second timeout coroutine. DashRoutine
 * corrects the target for walls, lerps out to it, then lerps back along a return path tilted by
 * vertical input. The normal ending and the timeout both finish in ResetWeapon. Blocks, obstacles
 * and shatters call Bounce; the overridden BounceCR knocks the weapon back, teleports it to the
 * dash origin and shows a stun. Shared fields carry the state between these paths: dashState picks
 * slash effects, charactersHitByDash limits repeat hits, and leaveTrail drives the ghost sprites
 * in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NinjaDash : Weapon {
    /// <summary>
    /// NONE outside a dash, IN during the outward leg and OUT during the return leg; OnHit uses it
    /// to choose the slash effect.
    /// </summary>
    private enum DashState { NONE, IN, OUT }

    [Header("Wep Specific")]
    public GameObject ninjaDashPointPrefab;
    public Color ghostsColor;

    [Space]
    [Header("Effects")]

    public GameObject slashInPrefab;
    public GameObject slashOutPrefab;
    public AudioClip slashInSfx;
    public AudioClip slashOutSfx;
    public GameObject dashPointerPrefab;
    /// <summary>
    /// Assigned at the start of DashRoutine; Update checks it for null before spawning ghosts.
    /// </summary>
    Ninja ninja;
    /// <summary>
    /// Weapon position when the dash begins: the first leg lerps from it, BounceCR teleports back
    /// to it, and the sign of its x decides which bounce limit applies.
    /// </summary>
    Vector3 originalPosition;
    DashState dashState = DashState.NONE;


    // Ghost trail things
    bool leaveTrail = false;
    /// <summary>
    /// Displacement over the last frame; BounceCR pushes the weapon opposite to it.
    /// </summary>
    Vector2 deltaMovement;
    Vector2 lastPos;
    /// <summary>
    /// The first ghost appears after 0.04 s, and each later one about 0.02 s plus one frame after
    /// the one before.
    /// </summary>
    float ghostTimer = 0.04f;


    /// <summary>
    /// Critical damage dealt by OnHit to a death-marked character that has the ninja's dash kunai
    /// stuck in it.
    /// </summary>
    public int deathMarkDamage = 9;

    Vector3 target;

    //Debug
    Vector3 line;
    GameObject dashPositionIndicator;
    /// <summary>
    /// A non-null value means a dash is in progress, and Dash ignores new requests while it is set.
    /// </summary>
    Coroutine _dashRoutine;
    Coroutine _dashRoutineTimeout;

    [Tooltip("time for 100points dist")]
    public float dashSpeed = 0.5f;
    /// <summary>
    /// Degrees per second of full vertical input added to the return-leg angle.
    /// </summary>
    public float inputAngleInfluence = 60;
    /// <summary>
    /// Radius used by every wall circle cast and overlap test in the correction code.
    /// </summary>
    public float colRadius = 7.5f;


    /// <summary>
    /// Preview markers created as children of this weapon; dashPointsPos holds their destinations,
    /// one for each eighth of the path.
    /// </summary>
    List<GameObject> dashPoints = new List<GameObject>();
    List<Vector3> dashPointsPos = new List<Vector3>();

    public override void Awake() {
        base.Awake();
        EnableColliders(true);
        // WeaponCollision only shatters or clashes while this flag is set.
        isCharged = true;
    }
    protected override void Update() {
        base.Update();
        if (leaveTrail) {
            if (ghostTimer <= 0 && ninja != null) {
                // A ghost copy of the weapon sprite is tinted with ghostsColor and handed two
                // timing values.
                GameObject g = Instantiate(ninja.charEffects.ghostTrailPrefab) as GameObject;
                CharacterGhostTrail c = g.GetComponent<CharacterGhostTrail>();
                var color = ghostsColor;
                c.SetUp(wepSprite, color, .15f, .05f);
                ghostTimer = .02f;
            } else {
                ghostTimer -= Time.deltaTime;
            }
        }
        // lastPos is stored after the subtraction, so the next frame measures movement from this
        // frame's position.
        deltaMovement = transform.position.xy() - lastPos;
        lastPos = transform.position;
    }

    public override bool ObstacleCollision(Obstacle obstacle) {
        base.ObstacleCollision(obstacle);
        // During the Base.Start windup an obstacle contact is ignored and reported as not handled.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base.Start")) {
            return false;
        }

        if (obstacle != null) {
            // The obstacle receives the weapon's current velocity before the weapon bounces away.
            obstacle.collisionFromPlayer(body.velocity);
        }
        Bounce(false);
        return true;
    }
    public override void OnHit(Character characterHit, float timeToDestroy) {
        if (characterHit != null) {
            GameObject slash = null;
            // A pooled slash effect is placed on the hit character's centre for the leg in
            // progress; none is spawned in NONE.
            if (dashState == DashState.IN) {
                slash = FPPoolManager.instance.GetObject(slashInPrefab).gameObject;
            } else if (dashState == DashState.OUT) {
                slash = FPPoolManager.instance.GetObject(slashOutPrefab).gameObject;
            }
            if (slash != null) {
                slash.transform.position = characterHit.charCenter.position;
            }
        }
        // Death-mark combo: a critical FIRE hit lands only when the kunai is stuck in this same
        // character and it can take a critical, and then the kunai is reset.
        if (characterHit.statusEffects.deathMarked) {
            if (ninja.dashKunai.stuckOnPlayer != null) {
                if (ninja.dashKunai.stuckOnPlayer == characterHit) {
                    if (characterHit.CanTakeDamage(Character.HitType.CRITICAL)) {
                        characterHit.GotHit(false, deathMarkDamage, Vector2.zero, Character.HitType.CRITICAL, false, false, null, player, 0f, DamageType.Type.FIRE, false);
                        if (ninja.dashKunai) {
                            ninja.dashKunai.ResetWeapon();
                        }
                    }
                }
            }
        }
    }

    List<Character> charactersHitByDash = new List<Character>();
    /// <summary>
    /// This runs on every frame of overlap, so TestPlayerCollision must filter out characters
    /// already hit.
    /// </summary>
    public override void OnTriggerStay2D(Collider2D other) {
        base.OnTriggerStay2D(other);
        if (other.tag == "PlayerHitBody" || other.tag == "PlayerHitHead") {
            if (hasCollisionPlayer) {
                TestPlayerCollision(other);
            }
        }
    }
    /// <summary>
    /// Each character passes to the base hit test at most once until the list is cleared when the
    /// return leg begins.
    /// </summary>
    protected override void TestPlayerCollision(Collider2D other) {
        Character hittedCharacter = other.GetComponentInParent<Character>();
        bool playerAlreadyHit = CheckIfPlayerAlreadyHitForDashState(hittedCharacter);
        if (playerAlreadyHit) {
            return;
        }
        charactersHitByDash.Add(hittedCharacter);
        base.TestPlayerCollision(other);
    }
    /// <summary>
    /// A linear scan that gives the same result as a Contains check.
    /// </summary>
    bool CheckIfPlayerAlreadyHitForDashState(Character characterHit) {
        bool alreadyHit = false;
        foreach (Character c in charactersHitByDash) {
            if (c == characterHit) {
                alreadyHit = true;
            }
        }
        return alreadyHit;
    }

    public override void OnDestroy() {
        base.OnDestroy();
        // In the freeze-shoot state the weapon is hidden and the ninja's dash effects are ended.
        if (ninja.pInfo.isFreezeShoot) {
            gameObject.SetActive(false);
            ninja.DashEffects(false);
        }

        // If the ninja ends on the other side (team 1 at x > 0 or team 2 at x < 0), it is moved to
        // the spawn point object found by name, e.g. team 1 player 2 gives "spT1.2"; nothing moves
        // if no such object exists.
        if ((ninja.transform.position.x < 0 && ninja.pInfo.team == 2) ||
            (ninja.transform.position.x > 0 && ninja.pInfo.team == 1)) {
            string spStr = "spT" + ninja.pInfo.team + "." + ninja.pInfo.playerNumberOnTeam;
            var sp = GameObject.Find(spStr);
            if (sp != null) {
                ninja.transform.position = sp.transform.position;
            }
        }
    }
    /// <summary>
    /// Left empty, so this weapon never becomes stuck.
    /// </summary>
    public override void SetStuck(Character character, Obstacle obstacle) {
    }
    /// <summary>
    /// Does not call the base shatter; the dash weapon bounces instead.
    /// </summary>
    public override void Shatter() {
        Bounce(false);
    }
    public override void OnBlock(Character character) {
        // The dash coroutine is stopped first so it stops moving the weapon while the bounce runs.
        if (_dashRoutine != null) {
            StopCoroutine(_dashRoutine);
        }
        Bounce(false);
    }
    public override void OnTriggerEnter2D(Collider2D other) {
        var stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // Another weapon touching during the stagger of a running bounce cancels the stun: the
        // bounce stops, the stun display is hidden and the weapon resets without finishing the
        // teleport.
        if (bounceCR != null &&
            other.tag == "Weapon" &&
            stateInfo.IsName("Base.Staggered")) {
            StopCoroutine(bounceCR);
            ninja.DashEffects(false);
            ninja.healthBar.GetComponentInChildren<StatusEffectsDisplayer>().stunnedAnim.gameObject.SetActive(false);
            ninja.healthBar.GetComponentInChildren<StatusEffectsDisplayer>().stunnedAnim.Stop();
            ResetWeapon();
        } else {
            base.OnTriggerEnter2D(other);
        }
    }
    public override bool WeaponCollision(Weapon weapon, bool sound = true) {
        // Recorded before any check so that weaponHit is set even when the network check rejects
        // the collision.
        weaponHit = weapon;
        if (RemoteCtrlSE.networkEnable && !HandleNetworkConditions(weapon)) {
            return false;
        }

        // Charged beats uncharged by shattering it. Two charged weapons both bounce. If this
        // weapon is not charged, nothing happens, but the method still returns true.
        if (isCharged && !weapon.isCharged) {
            weapon.Shatter();
        } else if (isCharged && weapon.isCharged) {
            Bounce(true);
            weapon.Bounce(true);
            if (sound) {
                SoundManager.instance.PlaySfxWepVsWep(1, wepClass, weapon.wepClass);
            }

            // The impact and clash effects are spawned only when no existing clone is found by
            // name, which keeps simultaneous clashes from stacking duplicates.
            var obj = GameObject.Find(impactBigEffect.gameObject.name + "(Clone)");
            if (!obj) {
                Instantiate(impactBigEffect, spearTip.transform.position, Quaternion.identity);
            }
            var emitter = GameObject.Find(VFXManager.instance.wepVsWepClashPrefab.gameObject.name + "(Clone)");
            if (!emitter) {
                VFXManager.instance.PlayEffect(VFXManager.effects.WEP_VS_WEP_CLASH, spearTip.position);
            }

        }

        return true;
    }


    #region dash routines
    public override IEnumerator BounceCR(bool fromWeapon) {
        if (ninja.dashKunai) {
            ninja.dashKunai.ResetWeapon();
        }

        isHarmful = false;
        _trailRenderer.gameObject.SetActive(false);
        // Stops the dash so that only the bounce moves the weapon from here on.
        StopCoroutine(_dashRoutine);
        // Knockback is 200 units of impulse straight back along the last frame's movement; for
        // example, moving right gives a push to the left.
        Vector2 newForce = deltaMovement.normalized * -1 * 200;

        yield return null;
        body.velocity = Vector2.zero;
        body.AddForce(newForce, ForceMode2D.Impulse);

        anim.SetTrigger("Stagger");
        leaveTrail = false;

        ninja.pInfo.FreezeMovement(true);


        AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // Until the animator reaches Base.Teleport, velocity decays by 12% each frame while the
        // ninja keeps following.
        while (!stateInfo.IsName("Base.Teleport")) {
            MakePlayerFollow(ninja);
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            body.velocity *= .88f;
            yield return null;
        }
        //Dont teleport in enemy Wall
        if ((originalPosition.x > 0 && transform.position.x > 45f) ||
           (originalPosition.x < 0 && transform.position.x < -45f)) {
            ninja.DashEffects(false);
            ResetWeapon();
            yield break;
        }

        body.velocity = Vector2.zero;

        // The jump back to originalPosition happens at 35% of the Teleport animation.
        while (stateInfo.IsName("Base.Teleport") && stateInfo.normalizedTime < 0.35f) {
            MakePlayerFollow(ninja);
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            yield return null;
        }

        transform.position = originalPosition;

        if (dashPositionIndicator != null) {
            Destroy(dashPositionIndicator);
        }

        while (!stateInfo.IsName("Base.Staggered")) {
            MakePlayerFollow(ninja);
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            yield return null;
        }

        // Harm stays off and the ninja's colliders are turned back on before the stun display
        // plays until the Staggered animation is 99% done.
        isHarmful = false;
        ninja.SetHarmless(false);
        ninja.ToggleColliders(true);

        ninja.healthBar.GetComponentInChildren<StatusEffectsDisplayer>().stunnedAnim.gameObject.SetActive(true);
        ninja.healthBar.GetComponentInChildren<StatusEffectsDisplayer>().stunnedAnim.Play();
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        while (stateInfo.IsName("Base.Staggered") && stateInfo.normalizedTime < 0.99) {
            MakePlayerFollow(ninja);
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            yield return null;
        }
        ninja.healthBar.GetComponentInChildren<StatusEffectsDisplayer>().stunnedAnim.gameObject.SetActive(false);
        ninja.healthBar.GetComponentInChildren<StatusEffectsDisplayer>().stunnedAnim.Stop();

        ninja.DashEffects(false);
        ResetWeapon();
    }
    public void Dash(Ninja _ninja, Vector3 target) {
        // Requests made while a dash runs are dropped; each accepted dash gets its own 5-second
        // timeout.
        if (_dashRoutine == null) {
            _dashRoutine = StartCoroutine(DashRoutine(_ninja, target));
            _dashRoutineTimeout = StartCoroutine(DashRoutineTimeoutCR(5));
        }
    }
    IEnumerator DashRoutineTimeoutCR(float t) {
        yield return new WaitForSeconds(t);
        // If the dash is still running after t seconds, it is ended forcibly with the same cleanup
        // DashRoutine does at its end. The timeout handle is cleared in every case.
        if (_dashRoutine != null) {
            StopCoroutine(_dashRoutine);
            _dashRoutine = null;

            foreach (var item in dashPoints) {
                item.SetActive(false);
            }
            anim.SetTrigger("DashEnd");
            isHarmful = false;
            leaveTrail = false;
            Destroy(dashPositionIndicator);
            _trailRenderer.gameObject.SetActive(false);
            dashState = DashState.NONE;
            if (ninja.dashKunai) {
                ninja.dashKunai.ResetWeapon();
            }
            ninja.DashEffects(false);
            ResetWeapon();
        }
        _dashRoutineTimeout = null;
    }
    public IEnumerator DashRoutine(Ninja _ninja, Vector3 t) {

        // A pointer marks the player's starting position until the dash or bounce destroys it.
        dashPositionIndicator = Instantiate(dashPointerPrefab) as GameObject;
        dashPositionIndicator.transform.position = player.transform.position;
        dashPositionIndicator.transform.localScale = wepSprite.transform.localScale;

        ninja = _ninja;
        target = new Vector3(t.x, t.y, t.z);
        startPoint = target;

        // The target is moved inside the arena first, and both legs use this corrected point.
        target = CalculateOffsetedInitialTarget(transform.position, target, colRadius);
        firstTargetCorrected = target;

        Vector3 direction = target.xy() - transform.position.xy();
        originalPosition = transform.position;

        ninja.DashEffects(true);

        //Spawnpoints
        int maxPoints = 8;
        // Eight marker positions are spread evenly along the path; for example, a path of (160,0)
        // gives x offsets of 20, 40, up to 160.
        for (int i = 1; i <= maxPoints; i++) {
            var point = Instantiate(ninjaDashPointPrefab, transform) as GameObject;
            dashPoints.Add(point);
            point.transform.position = ninja.charCenter.position;
            var pos = transform.position + direction * i / maxPoints;
            dashPointsPos.Add(pos);
        }

        AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // Waits for the animator to enter Base.Start, checking at each physics step.
        while (!stateInfo.IsName("Base.Start")) {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            yield return new WaitForFixedUpdate();
        }
        // During the windup the markers fly from the ninja's centre to their slots at 500 units/s
        // plus 20% of the remaining gap. Each marker's opacity is 1 minus remaining distance over
        // its slot distance, so it fades in as it arrives; the 0.01 floor keeps opacity just below
        // 1 on arrival.
        while (stateInfo.IsName("Base.Start")) {
            for (int i = 0; i < dashPoints.Count; i++) {
                var point = dashPoints[i].transform;
                var _dir = (point.position - (Vector3)dashPointsPos[i]).xy();
                float totalDist = direction.xy().magnitude * ((i + 1) / (float)maxPoints);
                float pointDist = _dir.magnitude != 0 ? _dir.magnitude : .01f;
                point.GetComponent<SpriteRenderer>().SetOpacity(1 - (pointDist / totalDist));
                point.position = Vector3.MoveTowards(point.position, dashPointsPos[i], 500 * Time.deltaTime + pointDist * .2f);
            }

            MakePlayerFollow(ninja);
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            // The Dash trigger is set on each step once Start is 99% done, until the state changes
            // and the loop exits.
            if (stateInfo.normalizedTime > 0.99f) {
                anim.SetTrigger("Dash");
            }
            yield return new WaitForFixedUpdate();
        }

        dashState = DashState.IN;
        float offset = 0f;
        // Play sound instantly when swing triggers
        SoundManager.instance.PlaySingleSfx(1, false, slashInSfx);
        SoundManager.instance.RandomizeSfx(1, false, 1f, 1f, 0f, ninja.sounds.sndDashIn);

        foreach (var item in dashPoints) {
            item.SetActive(false);
        }

        float initialDist = direction.xy().magnitude;
        float dist = initialDist;
        float lerpTime = 0;
        float dashTime = dashSpeed * (direction.xy().magnitude / 100);

        leaveTrail = true;


        // Each leg ends within 3 units of its target rather than at exact arrival.
        while (dist > 3f) {
            // Progress grows by the frame time plus a term proportional to the remaining distance,
            // divided by dashTime, and SmoothStep eases it; e.g. dist 200, dashTime 1 and
            // deltaTime 0.02 add 0.02 + 0.04 = 0.06.
            lerpTime += (Time.deltaTime + dist * .0002f) / dashTime;

            Vector3 pos = Vector3.Lerp(originalPosition, target, Mathf.SmoothStep(0, 1, lerpTime));

            transform.position = pos;
            MakePlayerFollow(ninja);

            dist = (target - transform.position).xy().magnitude;
            // Influence Offset
            offset += ninja.moveInput.y * inputAngleInfluence * Time.deltaTime;
            line = transform.position + (target - transform.position);
            yield return new WaitForFixedUpdate();
        }
        dashState = DashState.OUT;
        
        // Characters hit on the way out can be hit again on the return.
        charactersHitByDash.Clear();

        SoundManager.instance.PlaySingleSfx(1, false, slashOutSfx);
        SoundManager.instance.RandomizeSfx(1, false, 1f, 1f, 0f, ninja.sounds.sndDashOut);

        ninja.pInfo.FreezeMovement(true);

        // The return heads opposite the outward direction, rotated by the input offset and
        // mirrored by the facing sign.
        float returnAngle = FPMath.AngleFromVector2(-direction.xy());
        returnAngle += offset * ninja.facingTargetDirection;

        // The length is the x distance from the origin divided by the cosine of the angle, so the
        // horizontal travel back stays the same: 160 units at 20° from horizontal gives about 170.
        // Abs discards the sign, so the angle alone sets the heading.
        float correctMagnitudeForInitialX = (transform.position.x - originalPosition.x) / Mathf.Cos(returnAngle * Mathf.Deg2Rad);
        direction = FPMath.Vector2FromAngle(returnAngle) * Mathf.Abs(correctMagnitudeForInitialX);

        target = CalculateEndDashTarget(target, direction);
        dist = (target - transform.position).xy().magnitude;
        // Mirrors the sprite horizontally for the return leg.
        wepSprite.transform.localScale = new Vector3(-wepSprite.transform.localScale.x, wepSprite.transform.localScale.y, wepSprite.transform.localScale.z);
        Vector3 firstTarget = transform.position;
        lerpTime = 0;
        dashTime = dashSpeed * (direction.xy().magnitude / 100);
        anim.SetTrigger("Dash");
        // Harm is switched on only for the return leg.
        isHarmful = true;
        while (dist > 3f) {
            lerpTime += (Time.deltaTime + dist * .0002f) / dashTime;

            Vector3 pos = Vector3.Lerp(firstTarget, target, Mathf.SmoothStep(0, 1, lerpTime));

            transform.position = pos;

            MakePlayerFollow(ninja);

            dist = (target - transform.position).xy().magnitude;
            line = transform.position + (target - transform.position);

            yield return new WaitForFixedUpdate();
        }
        anim.SetTrigger("DashEnd");
        isHarmful = false;
        leaveTrail = false;

        Destroy(dashPositionIndicator);
        _trailRenderer.gameObject.SetActive(false);

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // After DashEnd, the routine waits for Base.End, then plays it to 99% with the ninja
        // following before it cleans up.
        while (!stateInfo.IsName("Base.End")) {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            yield return new WaitForFixedUpdate();
        }

        dashState = DashState.NONE;

        if (ninja.dashKunai) {
            ninja.dashKunai.ResetWeapon();
        }

        while (stateInfo.IsName("Base.End") && stateInfo.normalizedTime < 0.99f) {
            MakePlayerFollow(ninja);
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            yield return new WaitForFixedUpdate();
        }

        ninja.DashEffects(false);

        // The handle is cleared before the timeout is stopped, so the timeout coroutine could no
        // longer find a running dash.
        _dashRoutine = null;

        if (_dashRoutineTimeout != null) {
            StopCoroutine(_dashRoutineTimeout);
            _dashRoutineTimeout = null;
        }

        ResetWeapon();
    }

    void MakePlayerFollow(Ninja n) {
        // Puts the ninja's charCenter onto the weapon position while keeping the offset between
        // the ninja's transform and its centre.
        n.transform.position = base.transform.position + (n.transform.position - n.charCenter.position);
    }

    #endregion

    #region DashRayCastCorrection
    /// <summary>
    /// Intermediate results of the wall corrections kept for inspection; they are written by the
    /// two target calculations.
    /// </summary>
    Vector3 impactPoint;
    Vector3 projectedPoint;
    Vector3 firstTargetCorrected;
    Vector3 dashStartPointCorrected;
    Vector3 firstRayPoint;
    /// <summary>
    /// By default the end target is t + dir. A circle cast along dir from the current position
    /// finds the nearest "Wall" hit, and on such a hit the target is slid along the wall instead.
    /// </summary>
    Vector3 CalculateEndDashTarget(Vector3 t, Vector3 dir) {
        Vector3 babyTarget = t + dir;
        Vector2 position = transform.position.xy();
        float sizeExtra = 0f;

        var hitsCircle = Physics2D.CircleCastAll(position, colRadius, dir.xy().normalized, dir.magnitude + sizeExtra, LayerMask.GetMask("Default"));
        RaycastHit2D hitObstacle = new RaycastHit2D();
        float minDist = 10000;
        for (int i = 0; i < hitsCircle.Length; i++) {
            RaycastHit2D hit = hitsCircle[i];
            if (hit.collider.tag == "Wall" && hit.distance < minDist) {
                minDist = hit.distance;
                hitObstacle = hit;
            }
        }
        if (hitObstacle.collider != null) {
            if (hitObstacle.collider.tag == "Obstacle") {
                return babyTarget;
            } else if (hitObstacle.collider.tag == "Wall") {
                impactPoint = hitObstacle.point.xyz(0);
                Vector2 upPointDash = position + Vector2.up * colRadius;
                Vector2 downPointDash = position - Vector2.up * colRadius;
                Vector2 upPointTarget = upPointDash + dir.xy();
                Vector2 downPointTarget = downPointDash + dir.xy();

                // The target is projected onto the wall tangent through the hit point, then pushed
                // 20 units off along the normal. For example, a hit at (100,0) with normal (0,1)
                // and an intended target of (130,-40) gives (130,20).
                Vector2 normal = hitObstacle.normal;
                Vector2 projectedVector = FPMath.Vector2FromAngle(FPMath.AngleFromVector2(normal) + 90f);
                Vector2 distToImpactier = babyTarget.xy() - hitObstacle.point;
                float wLocal = Vector2.Dot(distToImpactier, projectedVector.normalized);

                float distOfset = 20;
                projectedPoint = hitObstacle.point + projectedVector * wLocal;
                projectedPoint = projectedPoint + normal.xyz(0) * distOfset;
                babyTarget = projectedPoint;
            }
        }
        return babyTarget;
    }
    public override void ResetWeapon(float timeToDestroy = 0.0f) {
        // Unlocks an achievement if this weapon is already among the player's hitting weapons, the
        // list holds 3 or more, and player 1 is in online achievement play. If the weapon is not
        // in the list, the list is cleared.
        if (player) {
            var weaponFound = player.weaponsThatHit.Find(x => x == this);
            if (weaponFound) {
                if (player.weaponsThatHit.Count >= 3) {
                    if (player.pInfo.playerNumber == 1) {
                        if (GameManager.instance.isOnlinePlayAchievement) {
                            AchievementsManager.Unlock(AchievementConfig.Achievements.IM_COUNTING_ON_YOU);
                        }
                    }
                }
            } else {
                player.weaponsThatHit.Clear();
            }
        }
        if (dashPositionIndicator != null) {
            Destroy(dashPositionIndicator);
        }
        RemoveStuck();
        // The destroy coroutine starts only once, however many times a reset is requested.
        if (isDestroyed == null) {
            isDestroyed = StartCoroutine(DestroyWeaponCR(timeToDestroy));
        }
    }

    public Vector3 CalculateOffsetedInitialTarget(Vector3 ninjaStartPos, Vector3 target, float colRadius) {
        // When the start circle already overlaps a wall, the averaged contact point of a
        // zero-length cast is used to push the cast origin inward. Only the cast origin changes;
        // the weapon itself does not move.
        if (CircleCastHitWall(ninjaStartPos, colRadius)) {
            var hits = Physics2D.CircleCastAll(ninjaStartPos, colRadius, Vector2.zero, 0, LayerMask.GetMask("Default"));
            Vector2 sumPoints = Vector2.zero;
            if (hits.Length > 0) {
                float x = 0;
                float y = 0;
                foreach (var item in hits) {
                    x += item.point.x;
                    y += item.point.y;
                }
                sumPoints = new Vector2(x / hits.Length, y / hits.Length);
                ninjaStartPos = CalculatePointInsideArena(ninjaStartPos, sumPoints, colRadius);
                dashStartPointCorrected = ninjaStartPos;
            }
        }
        var calcTarget = CalculatePointInsideArena(ninjaStartPos, target, colRadius);
        return calcTarget;
    }
    /// <summary>
    /// Casts from start toward end and keeps only "Wall" hits whose normal faces the world origin.
    /// If the end lies more than 5 units behind the averaged wall line, it snaps to the averaged
    /// hit point. It then steps out along the averaged normal while still overlapping a wall.
    /// </summary>
    public static Vector3 CalculatePointInsideArena(Vector3 startPos, Vector3 endPos, float colRadius) {
        var dir = (endPos - startPos).xy();
        Vector3 pointInsideArena = endPos;
        var collidersNormal = new List<Vector2>();
        var collidersPoint = new List<Vector2>();

        Vector2 upPoint = startPos.xy() + Vector2.up * colRadius;
        Vector2 downPoint = startPos.xy() - Vector2.up * colRadius;
        Vector2 upPointEnd = upPoint + dir;
        Vector2 downPointEnd = downPoint + dir;

        var hits = Physics2D.CircleCastAll(startPos, colRadius, dir.normalized, dir.magnitude, LayerMask.GetMask("Default"));
        int h = 0;
        foreach (var hit in hits) {
            if (hit.collider.tag == "Wall") {
                Vector2 distHitFromCenter = Vector2.zero - hit.point;
                Vector2 normalHit = hit.normal;
                float wLocal = Vector2.Dot(distHitFromCenter, normalHit);
                if (wLocal > 0) {
                    collidersNormal.Add(normalHit);
                    collidersPoint.Add(hit.point);
                }
            }
            h++;
        }

        Vector2 sumPoints = Vector2.zero;
        if (collidersPoint.Count > 0) {
            float x = 0;
            float y = 0;
            foreach (var item in collidersPoint) {
                x += item.x;
                y += item.y;
            }
            sumPoints = new Vector2(x / collidersPoint.Count, y / collidersPoint.Count);
        }
        if (collidersNormal.Count > 0) {
            float x = 0;
            float y = 0;
            foreach (var item in collidersNormal) {
                x += item.x;
                y += item.y;
            }
            Vector2 wallNormal = new Vector2(x / collidersNormal.Count, y / collidersNormal.Count);
            Vector2 centerToHitPoint = pointInsideArena.xy() - sumPoints;
            float wLocal = Vector2.Dot(centerToHitPoint, wallNormal);
            if (wLocal < 0 && Mathf.Abs(wLocal) > 5) {
                pointInsideArena += sumPoints.xyz(0) - pointInsideArena;
            }
            // Steps are two radii long, e.g. 15 with a radius of 7.5. The loop breaks after the
            // sixth step, so it moves the point at most 90 units.
            float subDist = colRadius * 2;
            int max = 0;
            while (CircleCastHitWall(pointInsideArena, colRadius)) {
                pointInsideArena += wallNormal.xyz(0).normalized * subDist;
                max++;
                if (max > 5) {
                    break;
                }
            }
        }
        return pointInsideArena;
    }
    /// <summary>
    /// An overlap test rather than a sweep: it returns true if any Default-layer collider within
    /// the radius is tagged "Wall".
    /// </summary>
    public static bool CircleCastHitWall(Vector3 pos, float colRadius) {

        var hits = Physics2D.OverlapCircleAll(pos, colRadius, LayerMask.GetMask("Default"));
        foreach (var item in hits) {
            if (item.tag == "Wall") {
                return true;
            }
        }
        return false;
    }
    #endregion
}
