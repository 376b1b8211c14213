/*
 * Bomb arrow that sticks to a character or obstacle and explodes near the end of its Stuck
 * animation, damaging, knocking back and burning enemies within explosionRadius. SetStuck starts
 * WaitAndExplodeBomb, which marks a danger area, follows a stuck character by a fixed offset,
 * plays a telegraph halfway through and then calls ExplodeBomb. A parallel watcher cancels that
 * countdown and knocks the bomb away if the victim stumbles. A shatter (including a block by a
 * non-Knight) or a bounce also goes through ExplodeBomb, which ends in ResetWeapon. One special
 * press in flight splits the bomb into two perpendicular flame splinters after a delay, unless a
 * stuck countdown is pending by then.
 */
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class ArrowBomb : Weapon
{
    public GameObject superTrailPrefab;
    public GameObject splinterPrefab, explosionEffectPrefab, specialDivideExplosionPrefab, telegraphHorizontalPrefab, telegraphVerticalPrefab;

    /// <summary>
    /// Handle to the running WaitAndExplodeBomb. It is null when no stuck countdown is pending;
    /// StartSpecialTimer checks this before splitting, and the stumble watcher clears it after
    /// cancelling.
    /// </summary>
    Coroutine _explodeRoutine;
    /// <summary>
    /// Position passed to the +20 SetDangerArea call, kept so a cancelled countdown can undo it
    /// with the matching -20 call. It is set to null once undone, so the area is not removed twice.
    /// </summary>
    Vector3? _dangerAreaPos;
    public AudioClip bombExplosionBuildUpSfx, bombExplosionSfx;
    /// <summary>
    /// Offset from the stuck character's center, captured on the first follow frame and reused
    /// afterwards, so the bomb keeps its attachment point while the character moves.
    /// </summary>
    Vector3? pOffset;
    /// <summary>
    /// Set when the special timer starts, so later presses don't start a second split.
    /// </summary>
    bool hasUsedSpecial;

    [Header("---Wep Specific Vars---")]
    // stored in seconds here
    public float specialDelay = 0.2f;
    public int explosionDamage = 7;
    public int explosionForce = 1000;
    /// <summary>
    /// Used for both axes of the telegraph and of the character query.
    /// </summary>
    public float explosionRadius = 40f;

    public override void Start()
    {
        base.Start();

        weaponDamageType = (WeaponDamageType.Damage | WeaponDamageType.Impairing | WeaponDamageType.Deflectable);
        isCritical = false;

        // Spawns a separate trail object and hands it this weapon to follow.
        var superTrailObject = Instantiate(superTrailPrefab);
        var followTrail = superTrailObject.GetComponent<FollowWeaponTrail>();
        followTrail.weapon = this;
    }

    // Once per frame bullets stuff
    public override void WeaponSpecificUpdates()
    {
        if (transform.localScale.x < 0 && tipParticleSystem)
        {
            tipParticleSystem.transform.rotation = Quaternion.Euler(-(transform.eulerAngles.z + 180), 90, 0);
        }
    }

    public override void OnBlock(Character character)
    {
        Show();
        var knight = character as Knight;
        if (knight == null)
        {
            Shatter();
        }
        else
        {
            ResetWeapon();
        }
    }

    public override void Shatter()
    {
        // Shattering explodes at the tip without dealing damage.
        ExplodeBomb(false, spearTip.position);
    }

    public override IEnumerator BounceCR(bool fromWeapon)
    {
        // A bounce detonates with damage instead of deflecting; the single yield only makes this a
        // coroutine.
        ExplodeBomb(true, spearTip.position);
        yield return null;
    }

    public override void SetStuck(Character character, Obstacle obstacle)
    {
        base.SetStuck(character, obstacle);
        // When stuck on a character, the bomb shifts horizontally by the gap between the
        // character's center and the tip, so the tip lines up with the center's x.
        if (character != null)
        {
            var diffPosX = (character.charCenter.position.x - spearTip.transform.position.x);
            transform.position = new Vector3(transform.position.x + diffPosX,
                                                    transform.position.y,
                                                    transform.position.z);
        }
        // The countdown starts for obstacle sticks as well as character sticks.
        _explodeRoutine = StartCoroutine(WaitAndExplodeBomb());
        if (character != null)
        {
            // This watcher loops for the object's lifetime, but it only acts while _explodeRoutine
            // is non-null, so it idles after one cancel.
            StartCoroutine(CheckForStuckCharacterStumble(character));
        }
    }

    protected override void OnStuck(Character character, Obstacle obstacle)
    {
    }

    public override void OnHit(Character characterHit, float timeToDestroy)
    {
        // A character hit is treated as sticking to that character, which starts the countdown;
        // timeToDestroy is not used.
        SetStuck(characterHit, null);
    }

    IEnumerator CheckForStuckCharacterStumble(Character character)
    {
        while (true)
        {
            // Cancels only while the countdown is still pending, and removes the danger area with
            // the matching negative call.
            if (character.FSM.CurrentState == character.charStates.stumbling && _explodeRoutine != null)
            {
                StopCoroutine(_explodeRoutine);
                if (_dangerAreaPos.HasValue)
                {
                    SetDangerArea(this, _dangerAreaPos.Value, 70, -20);
                    _dangerAreaPos = null;
                }
                _explodeRoutine = null;

                StartCoroutine(BounceAwayFromStumble());
            }

            yield return null;
        }
    }

    /// <summary>
    /// Unsticks and deactivates the bomb, then each frame spins, shrinks and fades it while damping
    /// its velocity by 0.75, until alpha drops to 0.2. From full alpha that takes about 50 frames
    /// (0.8 / 0.016).
    /// </summary>
    IEnumerator BounceAwayFromStumble()
    {
        RemoveStuck();
        DeactivateWeapon();

        if (shadow)
        {
            shadow.enabled = false;
        }
        anim.SetBool("Stuck", false);
        DestroyEffects();

        var rotationPower = 30f;
        var alpha = wepSprite.color;

        // The launch velocity is a fixed up-and-left vector.
        body.velocity = new Vector2(-300f, 300f);

        while(wepSprite.color.a > 0.2f)
        {
            wepSprite.transform.Rotate(new Vector3(
                wepSprite.transform.rotation.x,
                wepSprite.transform.rotation.y,
                (wepSprite.transform.rotation.z) + rotationPower));

            // Mathf.Sign makes a mirrored (negative x) scale also shrink toward zero.
            wepSprite.transform.localScale = new Vector3(wepSprite.transform.localScale.x - 0.005f * Mathf.Sign(wepSprite.transform.localScale.x),
                                                              wepSprite.transform.localScale.y - 0.005f,
                                                              wepSprite.transform.localScale.z);

            alpha.a -= 0.016f;
            wepSprite.color = alpha;
            rotationPower *= 0.98f;
            body.velocity = new Vector2(body.velocity.x * 0.75f, body.velocity.y * 0.75f);
            yield return null;
        }

        ResetWeapon();
    }

    IEnumerator WaitAndExplodeBomb()
    {

        if (networkObject)
        {
            networkObject.notifyDestroy = false;
        }

        Vector3 posToExplodeAt;
        // A bomb stuck on an obstacle explodes at its own position; otherwise the tip position is
        // used.
        if (isStuck && stuckOnPlayer == null)
            posToExplodeAt = transform.position;
        else
            posToExplodeAt = spearTip.position;

        SetDangerArea(this, posToExplodeAt, 70, 20);
        _dangerAreaPos = posToExplodeAt;

        var stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // Waits for the animator to enter Stuck, following the character each frame in the
        // meantime.
        while (!stateInfo.IsName("Base.Stuck"))
        {
            yield return null;
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            FollowStuckPlayer();
        }

        var playedTelegraph = false;
        if (stateInfo.IsName("Base.Stuck"))
        {
            // Runs until 98% of the Stuck clip. Between 45% and 55% it plays the area telegraph
            // once and restarts the build-up sound whenever it is not already playing.
            while (stateInfo.normalizedTime < 0.98f)
            {
                if (stateInfo.normalizedTime > 0.45f && stateInfo.normalizedTime < 0.55f)
                {
                    if (!playedTelegraph)
                    {
                        VFXManager.instance.PlayAoeTelegraph(VFXManager.aoeTelegraph.GENERIC, posToExplodeAt, 0f,
                            explosionRadius, explosionRadius);
                        playedTelegraph = true;
                    }

                    if (!SoundManager.instance.isSingleSfxPlaying(bombExplosionBuildUpSfx))
                    {
                        SoundManager.instance.PlaySingleSfx(1f, false, bombExplosionBuildUpSfx);
                    }
                }
                yield return null;
                stateInfo = anim.GetCurrentAnimatorStateInfo(0);
                FollowStuckPlayer();
           }
        }

        // Clears the danger area and its saved position before detonating, so the stumble watcher
        // has nothing left to undo.
        SetDangerArea(this, posToExplodeAt, 70, -20);
        _dangerAreaPos = null;
        ExplodeBomb(true, posToExplodeAt);
    }

    void FollowStuckPlayer()
    {
        if (stuckOnPlayer != null)
        {
            if (!pOffset.HasValue)
                pOffset = transform.position - stuckOnPlayer.charCenter.position;
            
            transform.position = stuckOnPlayer.charCenter.position + pOffset.Value;
        }
    }

    private void ExplodeBomb(bool doesDamage, Vector3 posToExplodeAt)
    {
        // A facingTargetDirection of 1 turns the shatter effect by 180 degrees.
        float facingDirection = player.facingTargetDirection == 1 ? 180 : 0;
        var wepShatterInstance = Instantiate(weaponShatterEffect, transform.position, Quaternion.identity);
        wepShatterInstance.transform.rotation = Quaternion.Euler(0, 0, transform.rotation.z + facingDirection);

        SoundManager.instance.PlaySingleSfx(1f,false, bombExplosionSfx);

        // While attached to a character, the blast is centered on the current tip, overriding the
        // position passed in.
        if (stuckOnPlayer != null)
            posToExplodeAt = spearTip.position;

        if (doesDamage)
        {
            VFXManager.instance.PlayEffect(VFXManager.effects.SHOCKWAVE_SPARTAN_SHIELD, posToExplodeAt, 0);
            var effectObj = FPPoolManager.instance.GetObject(explosionEffectPrefab);
            effectObj.transform.parent = VFXManager.instance.transform;
            effectObj.transform.position = posToExplodeAt;

            // Knockback on Hit
            Character[] charactersHit = StageManager.instance.GetCharactersInRadius(posToExplodeAt, explosionRadius, explosionRadius);

            foreach (Character victim in charactersHit)
            {
                if (victim.pInfo.team != player.pInfo.team) // Has to be an enemy
                {
                    // The vector points from the bomb to the victim; it only sets the direction,
                    // since it is normalized and then scaled by explosionForce.
                    var knockbackVector = new Vector2(victim.transform.position.x - transform.position.x,
                                                       victim.transform.position.y - transform.position.y);
                    var damageToDo = explosionDamage - Mathf.FloorToInt(knockbackVector.magnitude / 3f);
                    // A victim that cannot take a knockback hit gets neither damage nor burn.
                    if (victim.CanTakeDamage(Character.HitType.KNOCKBACK))
                    {
                        victim.GotHit(false, explosionDamage, knockbackVector.normalized * explosionForce,
                                      Character.HitType.KNOCKBACK, false, true, null, player);
                        victim.Burn(burnDuration, player);
                    }
                }
            }
        }

        ResetWeapon();
    }

    public override bool SpecialBtnPressed()
    {
        // The return value follows base; the split starts only once, and only while the bomb is
        // not stuck.
        if (base.SpecialBtnPressed())
        {
            if (!hasUsedSpecial && !isStuck)
            {
                StartCoroutine(StartSpecialTimer());
                hasUsedSpecial = true;
            }
            return true;
        }
        return false;
    }

    IEnumerator StartSpecialTimer()
    {
        yield return new WaitForFixedUpdate();

        // Rounds the delay down to whole physics steps: with a 0.02 s step, a 0.05 s delay becomes
        // 0.04 s.
        specialDelay = Mathf.Floor(specialDelay / Time.fixedDeltaTime) * Time.fixedDeltaTime;
        var delayAtStart = specialDelay;

        var specialExplosionObj = Instantiate(specialDivideExplosionPrefab, spearTip.position, Quaternion.identity);
        var specialExplosion = specialExplosionObj.GetComponent<SpriteAnimation>();

        Vector3 charToBombVector = spearTip.position - player.shootPoint.position;
        float angle = FPMath.AngleFromVector2(charToBombVector.xy());

        // Treats the tip's displacement from lastWeaponPosition as the distance covered per fixed
        // step.
        var projectileSpeed = (spearTip.position - lastWeaponPosition).magnitude;
        // This is the distance covered over the delay plus half a step. For example, at 2 units
        // per step, with a 0.04 s delay and a 0.02 s step, it is 2 × (0.04 + 0.01) / 0.02 = 5
        // units.
        var extraDistTraveledAtDesiredTime = projectileSpeed * (specialDelay + Time.fixedDeltaTime * 0.5f) / Time.fixedDeltaTime;
        // The predicted split point along the shooter-to-bomb line serves both as the telegraph
        // anchor and as the splinters' spawn point.
        var bombPostAtDesiredTime = spearTip.position + charToBombVector.normalized * extraDistTraveledAtDesiredTime;
        var charToBombVectorAtDesiredTime = bombPostAtDesiredTime - player.shootPoint.position;

        // The telegraphs sit 5 units to either side of the split point, rotated perpendicular to
        // the flight angle.
        var topStartPosWithOffset = bombPostAtDesiredTime + (FPMath.Vector2FromAngle(angle + 90f) * 5).xyz(0f);
        var telegraphObjTop = Instantiate(telegraphVerticalPrefab, topStartPosWithOffset,Quaternion.Euler(0f,0f,angle + 90f));
        var telegraphTop = telegraphObjTop.GetComponent<SpriteAnimation>();
        // Sets the frame rate so the whole sprite sequence plays over the delay: 8 frames over
        // 0.04 s gives 200 fps.
        telegraphTop.framesPerSecond = 1 / ((delayAtStart) / telegraphTop.sprites.Count);

        var botStartPosWithOffset = bombPostAtDesiredTime + (FPMath.Vector2FromAngle(angle - 90f) * 5).xyz(0f);
        var telegraphObjBot = Instantiate(telegraphVerticalPrefab, botStartPosWithOffset, Quaternion.Euler(0f, 0f, angle - 90f));
        var telegraphBot = telegraphObjBot.GetComponent<SpriteAnimation>();
        telegraphBot.framesPerSecond = 1 / ((delayAtStart) / telegraphTop.sprites.Count);

        if (RemoteCtrl.remotePlay)
        {
            NetworkObject netObj = this.GetComponent<NetworkObject>();
            if (netObj != null)
            {
                // On a copy that is not local, half the network latency is taken off the remaining
                // delay.
                if (!netObj.isLocal)
                    specialDelay -= netObj.latency * 0.5f;
            }
        }

        // Counts down in frame time while keeping the divide-explosion effect on the tip.
        while (specialDelay > 0f)
        {
            specialExplosion.transform.position = spearTip.position;
            specialDelay -= Time.deltaTime;
            yield return null;
        }

        // If the bomb stuck and began its countdown during the delay, the split is skipped.
        if (_explodeRoutine == null)
        {
            DeactivateWeapon();
            ShootSpecial(bombPostAtDesiredTime);
            Shatter();

            if (RemoteCtrl.remotePlay)
            {
                NetworkObject netObj = this.GetComponent<NetworkObject>();
                if (netObj && netObj.isLocal)
                    netObj.notifyDestroy = false;
            }
        }
    }

    /// <summary>
    /// Spawns two splinters, for i = -1 and 1, at ±90 degrees to the bomb's current z rotation.
    /// They are named with suffixes _0 and _2 and parented to the weapon socket. The +90 splinter's
    /// sprite is turned 180 degrees, and both are registered with the network when connected.
    /// </summary>
    private void ShootSpecial(Vector3 pos)
    {
        for (var i = -1; i <= 1; i += 2)
        {
            var angle = i * 90;

            var splinterObj = Instantiate(splinterPrefab, pos, Quaternion.identity);
            splinterObj.name = this.name + "_splinter_" + (i + 1);
            var arrowSplinter = splinterObj.GetComponent<ArrowFlameSplinters>();
            arrowSplinter.player = player;
            arrowSplinter.transform.parent = wepSocket.transform;
            arrowSplinter.wepSocket = wepSocket;

            float facingDir = player.facingTargetDirection == 1 ? 180 : 0;
            float finalWeaponAngle = this.transform.eulerAngles.z + angle;
            float finalSpriteAngle = (angle > 0) ? 180 : 0;
            arrowSplinter.transform.rotation = Quaternion.Euler(0, 0, finalWeaponAngle);
            arrowSplinter.Shoot(finalWeaponAngle, false, true, true, player.statusEffects.defending);
            arrowSplinter.wepSprite.transform.localRotation = Quaternion.Euler(0, 0, finalSpriteAngle);

            if (RemoteCtrl.connected)
            {
                RemoteCtrl.AddNetworkObject(splinterObj, player.gameObject, splinterObj.name);
            }
        }
    }

    protected override void DestroyWeapon()
    {
        // Destroys the whole GameObject rather than only this component.
        Destroy(this.transform.gameObject);
    }

    public override bool networkPositionEstimation
    {
        get { return false; }
    }

    public override bool invisibleUntilNetwork
    {
        get { return true; }
    }
}
