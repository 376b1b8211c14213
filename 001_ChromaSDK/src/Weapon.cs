/*
 * Runs a thrown projectile weapon through its life. Shoot sets its direction, speed, facing and
 * charge, and the physics callbacks then send each trigger contact, by tag, to obstacle, weapon,
 * player, slow-motion or power-up handling. Each handler ends in an exit: Bounce runs a
 * spin-and-fade coroutine, SetStuck pins the weapon and by default starts BlinkOut, and Shatter or
 * the default OnHit go straight to ResetWeapon, which is where these exits finish. The flags
 * isHarmful and stuck and the coroutine handles bounceCR, blinkOutCR and isDestroyed are shared
 * state; they stop a second bounce or reset while one is pending, and Show clears them to revive
 * the weapon. In networked play several steps defer to the peer that owns the weapon and send
 * network messages instead of applying results locally.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;



/// <summary>
/// Abstract, so only subclasses are placed on objects; nearly every behaviour method is virtual so
/// a concrete weapon can replace a single step.
/// </summary>
public abstract class Weapon : MonoBehaviour, IPowerUpCollidable
{
    public WeaponClass wepClass;
    public WeaponSocket wepSocket;
	public SpriteRenderer wepSprite;

    /// <summary>
    /// CalculateDamage applies baseDamage to characters, scaled by chargeMultiplierDamage when
    /// charged, and applies obstaclesDamage unscaled to obstacles.
    /// </summary>
    public float baseDamage = 10;
    public float obstaclesDamage = 10;
	/// <summary>
	/// baseSpeed is the magnitude of the force Shoot passes to AddForce, not a velocity.
	/// chargeMultiplierSpeed scales both components when charged, so 120 becomes 240.
	/// </summary>
	public float baseSpeed = 120;
	public float chargeMultiplierSpeed = 2;
    public float chargeMultiplierDamage = 1.3f;
    public float distanceMultiplier = 0.015f;

    /// <summary>
    /// Start overwrites this with Damage alone, so any other bits have to be added after the base
    /// Start has run.
    /// </summary>
    [HideInInspector]
    [BitMask(typeof(WeaponDamageType))]
    public WeaponDamageType weaponDamageType = 0;

    /// <summary>
    /// Each member is its own bit, so effects can be combined; the isWeapon* properties test one
    /// bit each.
    /// </summary>
    [Flags]
    public enum WeaponDamageType
    {
        Damage = 1 << 0,
        Impairing = 1 << 1,
        Knockback = 1 << 2,
        Stun = 1 << 3,
        Slow = 1 << 4,
        Burn = 1 << 5,
        Impale = 1 << 6,
        Deflectable = 1 << 7
    }

    /// <summary>
    /// These bits choose which tagged trigger contacts the weapon reacts to. OnTriggerEnter2D reads
    /// them through the hasCollision* properties, and OnTriggerStay2D tests the SlowMotion bit
    /// directly.
    /// </summary>
    [Flags]
    public enum TriggerFlags
    {
        CollisionReactionPlayer = 1 << 0,
        CollisionReactionObstacles = 1 << 1,
        CollisionReactionWeapons = 1 << 2,
        CollisionReactionStuck = 1 << 3,
        CollisionReactionSlowMotion = 1 << 4,
        CollisionReactionSameTeam = 1 << 5
    }
    /// <summary>
    /// The default enables every reaction except CollisionReactionSameTeam.
    /// </summary>
    [BitMaskAttribute(typeof(TriggerFlags))]
    public TriggerFlags triggerFlags = TriggerFlags.CollisionReactionPlayer | TriggerFlags.CollisionReactionObstacles | TriggerFlags.CollisionReactionWeapons | TriggerFlags.CollisionReactionStuck | TriggerFlags.CollisionReactionSlowMotion;

    [Header("--- Stun ---")]
    public float stunDuration = 1.3f;

    [Header("--- Slow ---")]
    public float slowDuration = 0f;

    [Header("--- Burn ---")]
    public float burnDuration = 0f;

    [Header("--- Impale ---")]
    public float impaleDuration = 1;
    
    [Header("--- Headshot ---")]
    public bool canHeadshot = true;
	public int headshotDamage = 1;

	[Header ("--- AI ---")]
	public float weaponSpeedForAI;
	public float weaponRadiusForAI = 5.0f;
	public float normalWeaponSizeForAI = 20f;
	public float chargedWeaponSizeForAI = 20f;

	[HideInInspector]
	public bool charWasDefendingWhenShoot;
	
	/// <summary>
	/// Passed to CanTakeDamage and GotHit on player hits; this class never assigns it, so
	/// subclasses supply the value.
	/// </summary>
	protected Character.HitType weaponHitType;

    /// <summary>
    /// Sampled only while Time.timeScale is at least 1, so during slow motion it keeps the last
    /// full-speed velocity.
    /// </summary>
    public Vector2 previousVelocity = Vector2.zero;

    [HideInInspector]
    public StuckType stuck;
    [HideInInspector]
    public GameObject stuckOn;
    [HideInInspector]
    public bool isHarmful = true;
    [HideInInspector]
    public bool isCharged;
    [HideInInspector]
    public bool isCritical;
    [HideInInspector]
    public Coroutine isDestroyed;
    [HideInInspector]
    public float hitSpeedModifier = 1.0f;

    private bool isKinematic;
    [HideInInspector]
    public Vector3 startPoint;
    /// <summary>
    /// Reference point for the velocity estimate, the range check, near-miss distance and effect
    /// spawn positions. Start reads it, so it has to be assigned.
    /// </summary>
    public Transform spearTip;
    public Transform prevSpearTip;

    [Header("---Effects---")]
    public SpriteRenderer shadow;
    protected TrailRenderer _trailRenderer;
    public ParticleSystem tipParticleSystem;
    public GameObject spiralCone;
    public GameObject roundSparkEffect;
    public GameObject impactSparkEffect;
    public GameObject impactBigEffect;
    public GameObject weaponShatterEffect;
    protected GameObject smokePrefab;
    public GameObject[] chargeTipParticlesPrefabs;

    [Header("---FadeOut---")]
    public float timeToDisapear = 5.0f;

    [Header("---Sounds---")]
    public WeaponSounds sounds;

    [Header("---Colliders---")]
    public Collider2D projectileCollider;

    //if this object has a physic collider for bouncing/ physics processing purposes, then pass the reference here
    [TooltipAttribute("if this object has a physic collider for bouncing/ physics processing purposes, then pass the reference here")]
    public Collider2D physicCollider;

    [HideInInspector]
    public Character player;
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public Rigidbody2D body;
    [HideInInspector]
    public NetworkObject networkObject;

    [HideInInspector]
    public Vector3 lastWeaponPosition;
    [HideInInspector]
    public Vector3 estimatedVelocity;
		
	[HideInInspector]
	public Vector2 speedAtSlowMoStart ;

    public LayerMask raycastMask;

	[HideInInspector]
	public bool statAlreadyAccounted;

    /// <summary>
    /// Characters already sent a near-miss check, so each gets at most one per weapon.
    /// </summary>
    protected List<Character> charsCollided = new List<Character>();

    /// <summary>
    /// Update resets the weapon once this many seconds have passed since weaponBornTime; 0 or less
    /// turns the timeout off.
    /// </summary>
    protected float deleteWeaponWithTime = 20f;

	/// <summary>
	/// Static, so a subscriber hears danger reports from every weapon; SetDangerArea and
	/// SetDangerLine raise them.
	/// </summary>
	public static event SetDangerAreaDelegate setDangerArea;
	public static event SetDangerLineDelegate setDangerLine;
	public delegate void SetDangerAreaDelegate(Weapon weapon, Vector3 pos, float radius, float dangerLevel, float time);
	public delegate void SetDangerLineDelegate(Weapon weapon,  Vector3 p1, Vector3 p2, float radius, float dangerLevel, float time);

    [HideInInspector]
    public State currentState;

    protected Coroutine bounceCR;
    protected Coroutine blinkOutCR;
    [HideInInspector]
    public Weapon weaponHit;
    [HideInInspector]
    public float weaponBornTime;

    [Flags]
    public enum State
    {
        Idle = 0,
        Running = 1,
        Returning = 2
    }

    /// <summary>
    /// Used only for the 0.05 s window in the obstacle branch of OnTriggerEnter2D.
    /// </summary>
    private float creationTime;

    private const int TriggerFlagsDefault = (int)(TriggerFlags.CollisionReactionPlayer |
                                                  TriggerFlags.CollisionReactionObstacles |
                                                  TriggerFlags.CollisionReactionWeapons |
                                                  TriggerFlags.CollisionReactionStuck |
                                                  TriggerFlags.CollisionReactionSlowMotion);

    /// <summary>
    /// Animator comes from wepSprite, so wepSprite has to be assigned before Awake runs.
    /// </summary>
    public virtual void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        anim = wepSprite.GetComponent<Animator>();
        creationTime = Time.time;
        startPoint = transform.position;
        speedAtSlowMoStart = Vector2.zero;
        currentState = State.Idle;

        weaponBornTime = Time.time;

        if (weaponSpeedForAI == 0)
        {
            weaponSpeedForAI = baseSpeed / 50;
        }
    }

    /// <summary>
    /// Reads the VFXManager, GameManager and Twitch singletons, so those have to exist before a
    /// weapon starts.
    /// </summary>
    public virtual void Start()
    {
        networkObject = GetComponentInChildren<NetworkObject>();

        _trailRenderer = GetComponentInChildren<TrailRenderer>();
        if (_trailRenderer)
        {
            // Places the trail on the "Actors" sorting layer at order 1.
            _trailRenderer.sortingLayerName = "Actors";
            _trailRenderer.sortingOrder = 1;
        }

        var asset = VFXManager.instance.GetArenaBasedEffects(GameManager.instance.stageInfo.selectedArena);
        smokePrefab = asset.smokePuffGoUpAndDestroyPrefab;

        weaponDamageType = WeaponDamageType.Damage;

        lastWeaponPosition = spearTip.position;
        estimatedVelocity = Vector3.zero;


        var mods = WelneBex.Twitch.instance.twitchInteraction.twitchMods;
        if(mods.oversizeWeps)
        {
            // Scales the whole transform, for example (1,1,1) becomes (1.75,1.75,1.75).
            transform.localScale *= 1.75f;
        }
    }

    public virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Order matters: slow motion rescales body velocity first, then depth and previousVelocity are
    /// updated, then subclass logic runs, and only then is the tip velocity estimated from the
    /// resulting position.
    /// </summary>
    public virtual void FixedUpdate()
    {
        ProcessSlowMotion();
        UpdateWepDepthAndPrevVelocity();

        WeaponSpecificUpdates();

        // The estimate comes from tip movement, not the rigidbody, so it still works for kinematic
        // or stuck weapons. For example, 2 units moved in a 0.02 s step gives 100 units/s.
        estimatedVelocity = (spearTip.transform.position - lastWeaponPosition) / Time.fixedDeltaTime;
        lastWeaponPosition = spearTip.transform.position;

		// After 1.5 s of life, a weapon whose tip is more than 500 units from the world origin in
		// x/y is reset with no delay.
		if (Time.time - weaponBornTime > 1.5f) {
			float distance = spearTip.transform.position.xy ().magnitude;
            if (distance > 500)
            {
				ResetWeapon (0);
			}
		}
				
    }

    protected virtual void Update()
    {
        // With the default of 20, the weapon resets 20 s after weaponBornTime whatever its state.
        if(deleteWeaponWithTime > 0f)
        {
            if ( ( Time.time - weaponBornTime ) > deleteWeaponWithTime)
            {
                ResetWeapon(0);
            }
        }
    }

    /// <summary>
    /// Tag branches form one else-if chain, so at most one runs per contact. The power-up check
    /// after it is separate and can also run.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Runs even when the weapon is harmless. A kill zone with a Rigidbody2D among its parents
        // is ignored.
        if(other.tag == "WeaponKillZone")
        {
            Rigidbody2D otherParentBody = other.GetComponentInParent<Rigidbody2D>();
            if(!otherParentBody)
            {
                ResetWeapon();
            }
        }
        else if (isHarmful)
        {
            // The Obstacle lookup can return null; SetStuck then treats the surface as generic,
            // plays smoke and spark effects and leaves stuck at STUCK.
            if (other.tag == "WeaponStuck" && hasCollisionStuck)
            {
                Obstacle _stuckOn = other.GetComponentInParent<Obstacle>();
                SetStuck(null, _stuckOn);
            }
            else if (other.tag == "Obstacle" && hasCollisionObstacles)
            {
                // Points from the obstacle to the thrower, not from the thrower to the obstacle.
                Vector2 weapVec = ((Vector2)(player.transform.position) - (Vector2)(other.transform.position));
                Vector2 playerTargetVec = player.facingTargetVector;
                float vecDot = Vector2.Dot(weapVec.normalized, playerTargetVec.normalized);
                // cos 75° ≈ 0.259, so weapInFront holds when weapVec and the facing vector are
                // less than about 105° apart.
                float cosPie4 = Mathf.Cos(75f * Mathf.Deg2Rad);
                bool weapInFront = vecDot > -cosPie4;

                var collide = false;
                // After 0.05 s every obstacle contact collides. Inside that window it collides
                // only when weapInFront is false. For example, facing (1,0) with the obstacle at
                // player+(10,0) gives weapVec (-10,0) and dot -1, so it collides; an obstacle at
                // player-(10,0) gives dot 1 and is ignored.
                if (Time.time - creationTime > 0.05f)
                {
                    collide = true;
                }
                else
                {
                    if (!weapInFront)
                    {
                        collide = true;
                    }
                }

                if (collide)
                {
                    ObstacleCollision(other.GetComponentInParent<Obstacle>());
                }
            }
            else if (other.tag == "Weapon" && hasCollisionWeapons)
            {
                Weapon otherWeapon = other.GetComponentInParent<Weapon>();
                // Called for every weapon contacted, before the team check; the base version does
                // nothing.
                WeaponCollisionSameTeam(otherWeapon);
                // Only a harmful weapon from another team clashes. Both weapons need their player
                // set.
                if (otherWeapon.isHarmful && player.pInfo.team != otherWeapon.player.pInfo.team)
                {
                    WeaponCollision(otherWeapon);

                    // Unlocks only outside team-select modes, when one of the two weapons belongs
                    // to the local user and this weapon's thrower is player 1.
                    if (GameManager.instance.gameModeHasTeamSelect == false && GameManager.instance.isOnlinePlayAchievement )
                    {
                        if (player.pInfo.userID == NetworkLobby.GetLocalID() || otherWeapon.player.pInfo.userID == NetworkLobby.GetLocalID())
                        {
                            if (player.pInfo.playerNumber == 1) // only first player will get this achievement
                            {
                                AchievementsManager.Unlock(AchievementConfig.Achievements.COUNTER_STRIKER);
                            }
                        }
                    }
                }
            }
            else if ((other.tag == "PlayerHitBody" || other.tag == "PlayerHitHead") && hasCollisionPlayer)
            {
                // Body and head tags share one path; TestPlayerCollision tells them apart by tag
                // to decide a headshot.
                TestPlayerCollision(other);
            }
            else if (other.tag == "SlowMoZone" && hasCollisionSlowMotion)
            {
                // A slow-motion zone owned by an enemy character starts slow motion through
                // StageManager; zones of the thrower's own team are ignored.
                Character charInTrigger = other.GetComponentInParent<Character>();
                if (charInTrigger)
                {
                    PlayerInfo pInfo1 = player.GetComponentInParent<PlayerInfo>();
                    PlayerInfo pInfo2 = charInTrigger.GetComponentInParent<PlayerInfo>();
                    if (pInfo1.team != pInfo2.team)
                    {
                        StageManager.instance.ProcessSlowMotion(charInTrigger, this);
                    }
                }
            }
        }

        if (isHarmful && other.gameObject.tag == "PowerUp")
        {
            // In remote play only the peer whose weapon is local applies the pickup, then sends
            // MESSAGE_PUP_CATCH reliably with the power-up and weapon network IDs.
            bool doit = true;
            if (RemoteCtrl.remotePlay == true)
            {
                if(networkObject.isLocal == false)
                {
                    doit = false;
                }
            }

            if(doit)
            {
                var powerUp = other.GetComponentInParent<PowerUp>();

                if (powerUp != null)
                {
                    powerUp.powerUpHit(this);
                    // The default reaction bounces the weapon.
                    HitPowerup();

                    if (RemoteCtrl.remotePlay == true)
                    {
                        using (var data = GameSparks.RT.RTData.Get())
                        {
                            data.SetString(1, powerUp.GetComponent<NetworkObject>().networkID);
                            data.SetFloat(2, 1);
                            data.SetString(3, networkObject.networkID);
                            data.SetFloat(4, 1);
                            GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_PUP_CATCH, GameSparks.RT.GameSparksRT.DeliveryIntent.RELIABLE, data, new int[] { 0 });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Not gated by isHarmful; the thrower's own zone is skipped.
    /// </summary>
    public virtual void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "SlowMoZone" && (triggerFlags & TriggerFlags.CollisionReactionSlowMotion) != 0)
        {
            Character charInTrigger = other.GetComponentInParent<Character>();
            if (charInTrigger != player)
            {
                foreach (Character c in charsCollided)
                {
                    if (c == charInTrigger)
                    {
                        return;
                    }
                }


                float distToWep = Vector2.Distance(new Vector2(charInTrigger.charCenter.position.x, charInTrigger.charCenter.position.y), new Vector2(spearTip.position.x, spearTip.position.y));
                // A character whose center is within 30 units of the tip gets one
                // WaitToCheckForNearMiss call and is remembered in charsCollided.
                if (distToWep <= 30)
                {
                    charInTrigger.WaitToCheckForNearMiss();
                    charsCollided.Add(charInTrigger);
                }
            }
        }
    }

    public virtual void HitPowerup()
    {
        Bounce(true);
    }

    /// <summary>
    /// Copies y into z so depth follows vertical position; for example y = -40 gives z = -40.
    /// </summary>
    public virtual void UpdateWepDepthAndPrevVelocity()
    {
        if (Time.timeScale >= 1)
        {
			previousVelocity = body.velocity;
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
    }

	public virtual void ProcessSlowMotion()
	{
		// Stuck weapons skip velocity handling and only clear the SlowMo animator flag.
		if (isStuck == false) 
		{


            if (Time.timeScale < 1)
			{
				if (speedAtSlowMoStart == Vector2.zero) 
				{
					// Prefers the last velocity sampled at full time scale and falls back to the
					// current body velocity when that is zero.
					speedAtSlowMoStart = previousVelocity != Vector2.zero ? previousVelocity : body.velocity;
				}
				
				// Recomputed from the captured value every step, so the scaling does not compound.
				// For example, (240,0) at timeScale 0.25 gives (60,0).
				body.velocity = speedAtSlowMoStart * Time.timeScale;

                if (GetAnimBool("SlowMo") == false)
                {
						SetAnimBool("SlowMo", true);
                }
		    }
		    else 
		    {
				// Restores the full captured velocity when time returns to normal, then clears it
				// so the next slow motion captures afresh.
				if (speedAtSlowMoStart != Vector2.zero) 
				{
					body.velocity = speedAtSlowMoStart;
					speedAtSlowMoStart = Vector2.zero;
				}
				
				if (anim)
				{
					SetAnimBool("SlowMo", false);
				}
		    }
		} 
		else 
		{
			if(anim)
			{
				SetAnimBool("SlowMo", false);
			}
		}
	}

    /// <summary>
    /// Returns false when there is no animator or controller, so callers see a missing animator as
    /// an unset flag.
    /// </summary>
    protected bool GetAnimBool(string name)
    {
        if(anim != null)
        {
            if (anim.runtimeAnimatorController == null) return false;

            return anim.GetBool(name);
        }
        return false;
    }

    /// <summary>
    /// Does nothing if the animator is missing, disabled or has no controller.
    /// </summary>
    protected void SetAnimBool(string name, bool active)
    {
        if(anim != null)
        {
            if(anim.enabled == true)
            {
                if (anim.runtimeAnimatorController == null) return;

                anim.SetBool(name, active);
            }
        }
    }

    public virtual void WeaponSpecificUpdates()
    {
    }

	/// <summary>
	/// Resolves a contact with a character into a block, a hit or nothing.
	/// </summary>
	protected virtual void TestPlayerCollision(Collider2D other)
    {
        Character hitPlayer = other.GetComponentInParent<Character>();
        if (hitPlayer)
        {
            PlayerInfo p1Info = player.GetComponentInParent<PlayerInfo>();
            PlayerInfo p2Info = hitPlayer.GetComponentInParent<PlayerInfo>();

			bool headshot = false;

			TwitchWeapon twitchWep = GetComponent<TwitchWeapon>();
            // A TwitchWeapon component on this object lets the weapon hit its own team too.
            if (p1Info.team != p2Info.team || twitchWep != null)
            {
                // Damage is computed before the block decision, so a block and a hit carry the
                // same value.
                float damage = CalculateDamage(hitPlayer);
                if (other.tag == "PlayerHitHead") { headshot = canHeadshot; }

                // When networking decides this peer should not handle the hit, the hit is only
                // logged in the target's networkHistory with server time and weapon ID, and no
                // damage is applied.
                if (networkObject && RemoteCtrlSE.networkEnable)
                {
                    var o = hitPlayer.GetComponent<NetworkObject>();
                    if (RemoteCtrlSE.ShouldHandleHit(o, networkObject) == false)
                    {
                        hitPlayer.networkHistory.AddHit(RemoteCtrl.GetServerTime(), networkObject.networkID);
                        return;
                    }
                }

                // Added for blocks as well as hits; ResetWeapon reads this list for its
                // achievement streak.
                player.weaponsThatHit.Add(this);

                if (hitPlayer.IsBlocking())
                {
                    if (RemoteCtrlSE.networkEnable)
                    {
                        RemoteCtrlSE.NotifyWeaponBlock(gameObject, hitPlayer.gameObject,
                            networkObject.targetTransform.position, body.velocity, damage, headshot, true, false, -1);
                    }
                    hitPlayer.DoBlock(this, damage, body.velocity);

                    // OnBlock then bounces the weapon or resets it, depending on the blocker.
                    OnBlock(hitPlayer);
                }
                else
                {
					if (hitPlayer.CanTakeDamage(weaponHitType))
                    {
                        // Zero offline; online it is the largest latency times 1.1, so 0.2 s
                        // becomes 0.22 s.
                        float _consequenceTime = 0f;
                        if (RemoteCtrlSE.networkEnable)
                        {
                            _consequenceTime = RemoteCtrlSE.GetMaxLatency(hitPlayer) * 1.1f;
                        }
                        hitPlayer.GotHit(_isHeadShot: headshot, _damage: damage, _damageVec: body.velocity * hitSpeedModifier,
                            _hitType: weaponHitType, _hitObstacle: false, _activateCollider: true, _weapon: this,
                            _thrower: player, _consequenceTime: _consequenceTime, _damageType: DamageType.Type.NORMAL, _clash: true);
                    }
                }
            }

        }
    }

    public virtual bool SpecialBtnPressed()
    {
        return true;
    }

	public virtual void Shoot(float angle, bool isCharged, bool applyForce = true, bool multiplySpeed = true, bool isOnDefense = false)
    {
        // Show first cancels any pending destruction or blink-out and turns the colliders on.
        Show();

		currentState = State.Running;
        this.isCharged = isCharged;
        this.isCritical = isCharged;

        this.charWasDefendingWhenShoot = isOnDefense;

        // The angle is in degrees: 90 gives (0, 120) with the default baseSpeed.
        float speedX = (Mathf.Cos(angle * Mathf.Deg2Rad) * baseSpeed);
        float speedY = (Mathf.Sin(angle * Mathf.Deg2Rad) * baseSpeed);

        float fAngle = FPMath.ClampAngle(angle);
		
        // After clamping, angles strictly between 90 and 270 set x scale to +1 and all others to
        // -1, so 0 gives -1 and 180 gives +1. The x magnitude is replaced by 1.
        int flipX = 1;
	    if (fAngle > 90 && fAngle < 270) 
		{
			flipX = 1;
		} 
		else 
		{
			flipX = -1;	
		}

		transform.localScale = new Vector3 (flipX, transform.localScale.y, transform.localScale.z);
		
		if (isCharged) 
		{
            anim.SetBool("Charged", true);

            if (multiplySpeed)
            {
                speedX *= chargeMultiplierSpeed;
                speedY *= chargeMultiplierSpeed;
            }
		}

        // ForceMode2D.Force applies the vector as a force over one physics step, so the speed
        // reached depends on body mass and the fixed timestep. With applyForce false the caller
        // has to move the body.
        if (applyForce)
        {
            Vector2 velocityVector = new Vector2(speedX, speedY);
            body.AddForce(velocityVector, ForceMode2D.Force);
        }

        if (isCharged)
        {
            SoundManager.instance.RandomizeSfx(1, false, 0.9f, 1.1f, 0, sounds.sndThrowCharged);
        }
        else
        {
            SoundManager.instance.RandomizeSfx(1, false, 0.9f, 1.1f, 0, sounds.sndThrow);
        }
    }

    public virtual float GetCorrectedAngle()
    {
        // Adds 180 when facing direction is 1, so a z rotation of 30 becomes 210; otherwise the
        // rotation is returned as is.
        float charDirection = ((player.facingTargetDirection == 1) ? 180 : 0);
        return transform.localEulerAngles.z + charDirection;
    }

    public static float GetCorrectedAngle(int facingTargetDirection, Transform transform)
    {
        float charDirection = ((facingTargetDirection == 1) ? 180 : 0);
        return transform.localEulerAngles.z + charDirection;
    }

    //Recalcutale this damage with power ups
    public virtual float CalculateDamage(MonoBehaviour target)
    {
        // Characters get baseDamage, times chargeMultiplierDamage when charged (10 × 1.3 = 13),
        // obstacles get obstaclesDamage, and any other target gets 0. The oneShot mod then
        // overrides all of them with 500.
        float _damage = 0f;

        if(target as Character)
        {
            var multiplier = isCharged ? chargeMultiplierDamage : 1f;
            _damage = baseDamage * multiplier;
        }
        else if(target as Obstacle)
        {
            _damage = obstaclesDamage;
        }
        
        var mods = WelneBex.Twitch.instance.twitchInteraction.twitchMods;
        if(mods.oneShot)
        {
            _damage = 500f; //1 hit kill!
        }

        return _damage;
    }

    public virtual IEnumerator BounceCR(bool fromWeapon)
    {
        // Disarms at once, but waits until the end of the frame before turning colliders off and
        // clearing stuck state.
        isHarmful = false;
        yield return new WaitForEndOfFrame();
        DeactivateWeapon();

        if (shadow)
        {
            shadow.enabled = false;
        }

        anim.SetBool("Charged", false);
        DestroyEffects();

        // 180 when facing direction is 1, otherwise 0; it orients the spark and hit effects.
        float angleIncrement = player.facingTargetDirection == 1 ? 180 : 0;

		var spark = Instantiate(impactSparkEffect, spearTip.transform.position, Quaternion.identity);
		var splatter = spark.GetComponentInChildren<ParticleSystem>();
		splatter.transform.rotation = Quaternion.Euler (0.0f, 0.0f, transform.rotation.z + angleIncrement);
		var spPs = spark.GetComponent<ParticleSystem>();
		float sparkAngle = angleIncrement == 0 ? 0 : 180;
		spPs.startRotation = sparkAngle * Mathf.Rad2Deg;

		var eff = VFXManager.instance.PlayEffect(VFXManager.effects.HIT_OBSTACLE_VFX, spearTip.transform.position, transform.eulerAngles.z + angleIncrement);
		eff.transform.localScale = new Vector3(eff.transform.localScale.x * 0.7f, eff.transform.localScale.y * 0.7f, eff.transform.localScale.z);

        float rotationPower = 30;
        Color alpha = wepSprite.color;

        // Reverses and damps horizontal motion and damps vertical motion, so (100,50) becomes
        // (-90,45).
        body.velocity = new Vector2(body.velocity.x * -0.9f, body.velocity.y * 0.9f);

        if (isCharged == true)
        {
            rotationPower = rotationPower * 2f;
        }

        // Alpha drops by 0.016 per frame, so from 1 the loop ends after about 50 frames. The spin
        // starts at 30 degrees per frame (60 when charged) and loses 2% each frame, velocity keeps
        // 75% per frame, and scale shrinks by 0.005 per frame while keeping the sign of x.
        while (wepSprite.color.a > 0.2f)
        {
            yield return new WaitForEndOfFrame();
            wepSprite.transform.Rotate(new Vector3(wepSprite.transform.rotation.x, wepSprite.transform.rotation.y, wepSprite.transform.rotation.z + rotationPower));

            wepSprite.transform.localScale =
                new Vector3(wepSprite.transform.localScale.x - 0.005f * Mathf.Sign(wepSprite.transform.localScale.x),
                    wepSprite.transform.localScale.y - 0.005f, wepSprite.transform.localScale.z);
            alpha.a -= 0.016f;
            wepSprite.color = alpha;
            rotationPower *= 0.98f;

            body.velocity = new Vector2(body.velocity.x * 0.75f, body.velocity.y * 0.75f);

        }

        ResetWeapon();
        bounceCR = null;
    }

    public virtual void Shatter()
    {
        // Resets first, then calls FreezeOnHit and spawns the shatter effect rotated to the
        // thrower's facing.
        isHarmful = false;
        ResetWeapon();
        StageManager.instance.FreezeOnHit (false, null);

        float angleIncrement = player.facingTargetDirection == 1 ? 180 : 0;
        GameObject spEff = Instantiate(weaponShatterEffect, transform.position, Quaternion.identity);
        spEff.transform.rotation = Quaternion.Euler(0, 0, transform.rotation.z + angleIncrement);
    }

    /// <summary>
    /// Destroys these objects rather than disabling them, so Show cannot bring them back
    /// afterwards; Unity's null checks then treat the references as null.
    /// </summary>
    protected virtual void DestroyEffects()
    {
        if (_trailRenderer)
        {
            Destroy(_trailRenderer.gameObject);
        }
        if (tipParticleSystem)
        {
            Destroy(tipParticleSystem.gameObject);
        }

        if (spiralCone != null)
        {
            Destroy(spiralCone);
        }
    }

    public bool IsBlinking ()
    {
        return blinkOutCR != null;
    }

    public virtual IEnumerator BlinkOut(bool resetWeapon)
    {
        // With the default timeToDisapear of 5, it waits 3 s. The sprite then fades at 0.8 per
        // second, about 1.25 s from full opacity, and the shadow fades at 0.35 per second.
        float blinkStart = timeToDisapear * 0.6f;
        yield return new WaitForSeconds(blinkStart);

        while (wepSprite.color.a > 0)
        {
            wepSprite.SetOpacity( wepSprite.color.a - Time.deltaTime * 0.8f);
            shadow.SetOpacity(shadow.color.a - Time.deltaTime * 0.35f);
            yield return null;
        }
        // Turns the sprite back on while it is still fully transparent, then clears the handle
        // before the optional reset.
        wepSprite.enabled = true;
        blinkOutCR = null;
        if (resetWeapon)
        {
            ResetWeapon();
        }
    }

    public virtual void ResetWeapon(float timeToDestroy = 0f)
    {
		// A destruction already pending makes repeat calls do nothing.
		if (isDestroyed != null)
            return;

        if (player)
        {
            // If this weapon is in the thrower's hit list and the list has 3 or more entries,
            // player 1 gets the achievement in online play. If it is not in the list, the list is
            // cleared, so a throw that never hit breaks the streak.
            Weapon weaponFromTheList = player.weaponsThatHit.Find(x => x == this);
            if (weaponFromTheList)
            {
                if (player.weaponsThatHit.Count >= 3)
                {
                    if (player.pInfo.playerNumber == 1)//first player will get this achievement
                    {
                        if (GameManager.instance.isOnlinePlayAchievement)
                        {
                            AchievementsManager.Unlock(AchievementConfig.Achievements.IM_COUNTING_ON_YOU);
                        }
                    }
                }
            }
            else player.weaponsThatHit.Clear();
        }

        
        isHarmful = false;

        DestroyEffects();
        // Cancels bounce, blink-out and delayed collider changes on this component; isDestroyed is
        // started only afterwards, so it survives.
        StopAllCoroutines();
        bounceCR = null;
        RemoveStuck();

        isDestroyed = StartCoroutine(DestroyWeaponCR(timeToDestroy));
    }

    /// <summary>
    /// Hides the weapon at once, then waits in real time, unaffected by slow motion, before
    /// destroying it.
    /// </summary>
    protected IEnumerator DestroyWeaponCR(float timeToDestroy)
    {
        Hide();

        var wasHarmful = isHarmful;
        isHarmful = false;

        if (timeToDestroy > 0f)
        {
            yield return new WaitForSecondsRealtime(timeToDestroy);
        }
        isHarmful = wasHarmful;

        isDestroyed = null;

        DestroyWeapon();
    }

	/// <summary>
	/// In networked play a weapon owned by another peer is only hidden; its GameObject is kept.
	/// </summary>
	protected virtual void DestroyWeapon(){

        if(RemoteCtrlSE.networkEnable)
        {
            if ((networkObject) && (networkObject.ownerPeerID != RemoteCtrl.localPeerId))
            {
                Hide();
                return;
            }
        }
        Destroy (transform.gameObject);
	}

    /// <summary>
    /// A connected, non-local network copy reports the velocity received over the network.
    /// Otherwise the rigidbody velocity is used, and zero when there is no body. networkObject is
    /// looked up again if missing.
    /// </summary>
    public Vector2 GetVelocity()
    {
        if (RemoteCtrl.connected == true)
        {
            if (!networkObject)
            {
                networkObject = GetComponentInChildren<NetworkObject>();
            }
            if (networkObject && networkObject.enabled && (networkObject.isLocal == false) && (networkObject.velocity != null))
            {
                return networkObject.velocity.Value;
            }
        }

        if (body)
        {
            return body.velocity;
        }

        return Vector2.zero;
    }

    /// <summary>
    /// Each property tests one bit; the virtual ones let subclasses report an effect regardless of
    /// the bits.
    /// </summary>
    public bool isWeaponDamage { get { return !((weaponDamageType & WeaponDamageType.Damage) == 0); } }
    public virtual bool isWeaponImpale { get { return !((weaponDamageType & WeaponDamageType.Impale) == 0); } }
    public bool isWeaponImpairing { get { return !((weaponDamageType & WeaponDamageType.Impairing) == 0); } }
    public bool isWeaponStun { get { return !((weaponDamageType & WeaponDamageType.Stun) == 0); } }
    public bool isWeaponKnockback { get { return !((weaponDamageType & WeaponDamageType.Knockback) == 0); } }
    public virtual bool isWeaponSlow { get { return !((weaponDamageType & WeaponDamageType.Slow) == 0); } }
    public bool isWeaponBurn { get { return !((weaponDamageType & WeaponDamageType.Burn) == 0); } }

    public bool isWeaponDeflectable { get { return !((weaponDamageType & WeaponDamageType.Deflectable) == 0); } }

    public bool hasCollisionStuck { get { return !((triggerFlags & TriggerFlags.CollisionReactionStuck) == 0); } }
    public virtual bool hasCollisionObstacles { get { return !((triggerFlags & TriggerFlags.CollisionReactionObstacles) == 0); } }
    public virtual bool hasCollisionPlayer { get { return !((triggerFlags & TriggerFlags.CollisionReactionPlayer) == 0); } }
    public virtual bool hasCollisionSlowMotion { get { return !((triggerFlags & TriggerFlags.CollisionReactionSlowMotion) == 0); } }
    public virtual bool hasCollisionWeapons { get { return !((triggerFlags & TriggerFlags.CollisionReactionWeapons) == 0); } }

    /// <summary>
    /// Defaults for network syncing that subclasses can override.
    /// </summary>
    public virtual bool networkPositionEstimation { get { return true; } }
    public virtual bool invisibleUntilNetwork { get { return false; } }
    public virtual float networkInterpolationSpeed { get { return 1f; } }

    public Character stuckOnPlayer
    {
        get
        {
            // Returns the Character only when stuck to one; the generic STUCK state and obstacle
            // sticking give null.
            if (stuck == StuckType.CHARACTER)
            {
                return stuckOn.GetComponent<Character>();
            }
            else
            {
                return null;
            }
        }
    }

    public Obstacle stuckOnObstacle
    {
        get
        {
            if (stuck == StuckType.OBSTACLE)
            {
                return stuckOn.GetComponent<Obstacle>();
            }
            else
            {
                return null;
            }
        }
    }

    public bool isStuck
    {
        get
        {
            // True for every state other than NOT_STUCK, including generic STUCK.
            return !(stuck == StuckType.NOT_STUCK);
        }
    }

	public virtual Vector3 GetWeaponVelocityForAI ()
	{
		return estimatedVelocity;
	}

	public virtual float GetWeaponSizeForAI()
	{
		if( isCharged )
		{
			return chargedWeaponSizeForAI ;
		}
		return normalWeaponSizeForAI;
	}
    
    /// <summary>
    /// Disarms first: colliders off, harmless, kinematic body, effects destroyed. Only then are the
    /// stuck type and target recorded.
    /// </summary>
    public virtual void SetStuck(Character character, Obstacle obstacle)
    {
        EnableColliders(false);
        isHarmful = false;
		stuck = StuckType.STUCK;
		anim.SetBool("Stuck", true);

        if (body)
        {
            body.isKinematic = true;
        }

        DestroyEffects();

        // With neither target given, the weapon hit a generic surface: smoke and sparks are
        // spawned, stuck stays STUCK and stuckOn is left unset.
        if(character == null && obstacle == null)
        {
            Instantiate(smokePrefab, new Vector3(spearTip.transform.position.x, spearTip.transform.position.y + 10, spearTip.transform.position.z), Quaternion.identity);

            float angleIncrement = player.facingTargetDirection == 1 ? 180 : 0;
            GameObject spark = Instantiate(impactSparkEffect, spearTip.transform.position, Quaternion.identity);
            ParticleSystem splatter = spark.GetComponentInChildren<ParticleSystem>();
            splatter.transform.rotation = Quaternion.Euler(0, 0, transform.rotation.z + angleIncrement);

            ParticleSystem spPs = spark.GetComponent<ParticleSystem>();
            float sparkAngle = angleIncrement == 0 ? 0 : 180;
            spPs.startRotation = sparkAngle * Mathf.Rad2Deg;

            VFXManager.instance.PlayEffect(VFXManager.effects.HIT_OBSTACLE_VFX, spearTip.transform.position, transform.eulerAngles.z + angleIncrement);
        }
        else if(character != null)
        {
            stuck = StuckType.CHARACTER;
            stuckOn = character.gameObject;
        }
        else if(obstacle != null)
        {
            stuck = StuckType.OBSTACLE;
            stuckOn = obstacle.gameObject;
        }

		// Clears linear and angular velocity so the kinematic body stays where it struck.
		body.velocity = Vector2.zero;
		body.angularVelocity = 0.0f;

        CameraShakeExtension.Shake(Camera.main, 0.7f, 0.7f, 0.25f);

        SoundManager.instance.RandomizeSfx(0.3f, false, 0.9f, 1.1f, 0, sounds.sndWeaponStuck);

        // The hook runs last, after all stuck state is set; the default starts BlinkOut with a
        // reset.
        OnStuck (character, obstacle);
    }

	public virtual void OnHit (Character characterHit, float timeToDestroy)
	{
		// The default resets the weapon after the given delay.
		ResetWeapon (timeToDestroy);
	}
	public virtual void OnHitConsequence (Character characterHit, float timeToDestroy)
	{
	}
    public virtual void OnBlock(Character character)
    {
        // A Knight blocker resets the weapon outright; any other blocker makes it bounce.
        if (character as Knight == null)
        {
            Bounce(true);
        }
        else
        {
            ResetWeapon();
        }
    }
	protected virtual void OnStuck (Character character, Obstacle obstacle)
    {
		blinkOutCR = StartCoroutine (BlinkOut (true));
    }

    /// <summary>
    /// Clears the stuck type, animator flag and target, but does not undo the kinematic body set by
    /// SetStuck.
    /// </summary>
    public virtual void RemoveStuck()
    {
        stuck = StuckType.NOT_STUCK;
        anim.SetBool("Stuck", false);
        stuckOn = null;
    }

    /// <summary>
    /// Returns false only when another peer owns the weapon in networked play; true otherwise. The
    /// weapon is disarmed before any check.
    /// </summary>
    public virtual bool ObstacleCollision(Obstacle obstacle)
    {
        isHarmful = false;
        float _damage = CalculateDamage(obstacle);

        if (RemoteCtrlSE.networkEnable)
        {
            if (networkObject)
            {
                if (networkObject.ownerPeerID != RemoteCtrl.localPeerId)
                {
                    return false;
                }
            }

            var netObs = obstacle.GetComponent<NetworkObject>();
            if (netObs)
            {
                // Sends obstacle ID, weapon ID, damage, velocity, a constant 1 and a random
                // integer from 0 to 9999, once with unreliable and once with reliable delivery.
                using (var data = GameSparks.RT.RTData.Get())
                {
                    data.SetString(1, netObs.networkID);
                    data.SetString(2, networkObject.networkID);
                    data.SetFloat(3, _damage);
                    data.SetVector2(4, body.velocity);
                    data.SetFloat(5, 1f);
                    data.SetFloat(6, UnityEngine.Random.Range(0, 10000));
                    GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_OBSTACLE_HIT, GameSparks.RT.GameSparksRT.DeliveryIntent.UNRELIABLE, data, new int[] { 0 });
                    GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_OBSTACLE_HIT, GameSparks.RT.GameSparksRT.DeliveryIntent.RELIABLE, data, new int[] { 0 });
                }
            }
        }

        // The bounce hook runs for the owner and offline; damage and sound are applied locally
        // only when networking is off.
        OnCollideObstacle(obstacle, _damage);
        if (RemoteCtrlSE.networkEnable == false)
        {
			obstacle.DamageObstacle(_damage,body.velocity,this);	
			SoundManager.instance.PlaySfxWepVsObstacle(1f, wepClass, obstacle.obstacleClass, 1f, 1f);
        }
        return true;
    }

    protected virtual void OnCollideObstacle(Obstacle obstacle, float damage)
    {
        Bounce(false);
    }

    /// <summary>
    /// Charged beats uncharged: the uncharged weapon shatters. Equal charge states bounce both
    /// weapons, with a bigger effect when both are charged.
    /// </summary>
    public virtual bool WeaponCollision(Weapon weapon, bool sound = true)
    {
        weaponHit = weapon;
        if (RemoteCtrlSE.networkEnable && !HandleNetworkConditions(weapon))
        {
            return false;
        }
        if (isCharged && !weapon.isCharged)
        {
            weapon.Shatter();
        }
        else if (!isCharged && weapon.isCharged)
        {
            Shatter();
        }
        else if (isCharged && weapon.isCharged)
        {
            Bounce(true);
            weapon.Bounce(true);
            if (sound)
            {
                SoundManager.instance.PlaySfxWepVsWep(1f, wepClass, weapon.wepClass, 0.9f, 1.1f);
            }

            // Both weapons of a clash run this, so the effect is spawned only when no clone with
            // that name exists yet.
            GameObject impactEffect = GameObject.Find(impactBigEffect.gameObject.name + "(Clone)");
            if (!impactEffect)
            {
                Instantiate(impactBigEffect, spearTip.transform.position, Quaternion.identity);
            }
            GameObject impactVFX = GameObject.Find(VFXManager.instance.wepVsWepClashPrefab.name + "(Clone)");
            if (!impactVFX)
            {
                VFXManager.instance.PlayEffect(VFXManager.effects.WEP_VS_WEP_CLASH, spearTip.position, 0);
            }
        }
        else if (!isCharged && !weapon.isCharged)
        {
            Bounce(true);
            weapon.Bounce(true);
            if (sound)
            {
                SoundManager.instance.PlaySfxWepVsWep(1f, wepClass, weapon.wepClass, 0.9f, 1.1f);

            }
            GameObject impactEffect = GameObject.Find(roundSparkEffect.gameObject.name + "(Clone)");
            if (!impactEffect)
            {
                GameObject sparkEffect = Instantiate(roundSparkEffect, spearTip.transform.position, Quaternion.identity);
            }
        }
        return true;
    }

    /// <summary>
    /// Remote copies never handle the clash. Between local weapons, the one with the lower or equal
    /// ownerPeerID proceeds and throws a "hit_weapon" event naming both weapons.
    /// </summary>
    protected bool HandleNetworkConditions(Weapon weapon)
    {
        NetworkObject otherNetworkObject = weapon.GetComponentInChildren<NetworkObject>();
        if (networkObject)
        {
            if (networkObject.isLocal == false)
            {
                return false;
            }
            else if (networkObject.ownerPeerID > otherNetworkObject.ownerPeerID)
            {
                return false;
            }
        }
        else
        {
            Debug.LogError("No NetworkObject");
        }
        var eventData = new StructuredData();
        eventData.SetString(NetworkDefs.WEAPON_NAME, networkObject.networkID);
        eventData.SetString(NetworkDefs.WEAPON_TARGET_NAME, otherNetworkObject.networkID);
        RemoteCtrl.ThrowEvent("hit_weapon", eventData, 0);
        return true;
    }

    public virtual void WeaponCollisionSameTeam(Weapon weapon)
    {

    }

    public virtual void Show()
    {
		// Cancels pending destruction and blink-out so a reset weapon can be reused, then
		// re-enables whichever visuals still exist.
		if (isDestroyed != null) 
		{
			StopCoroutine (isDestroyed);
			isDestroyed = null;
		}
		if (blinkOutCR != null) 
		{
			StopCoroutine (blinkOutCR);
			blinkOutCR = null;
		}

		if (wepSprite)
			wepSprite.enabled = true;
		if (tipParticleSystem)
			tipParticleSystem.EnableEmission(true);
		if (shadow)
			shadow.enabled = true;
		if(_trailRenderer)
			_trailRenderer.enabled = true;

        EnableColliders(true);
    }

    public virtual void Hide()
    {
		// Turns off visuals and colliders but keeps the object; DestroyWeaponCR and non-owner
		// peers rely on this.
		if (wepSprite)
			wepSprite.enabled = false;
        if (tipParticleSystem)
            tipParticleSystem.EnableEmission(false);
		if (shadow)
			shadow.enabled = false;
		if (_trailRenderer)
			_trailRenderer.enabled = false;
            EnableColliders(false);

    }

	/// <summary>
	/// ActivateWeapon and DeactivateWeapon both clear stuck state; they differ only in harmfulness
	/// and collider state.
	/// </summary>
	public void ActivateWeapon()
	{
		isHarmful = true;
		RemoveStuck();
		EnableColliders(true);
	}
	public void DeactivateWeapon()
	{
		isHarmful = false;
		RemoveStuck();
		EnableColliders(false);
	}

    /// <summary>
    /// projectileCollider has to be assigned; physicCollider is optional.
    /// </summary>
    public virtual void EnableColliders(bool b)
	{
        projectileCollider.enabled = b;
        if (physicCollider)
        {
            physicCollider.enabled = b;
        }
    }

	public void EnableColliders (bool b, float t)
	{
		// A zero delay applies the change next frame; otherwise it waits t scaled seconds.
		// ResetWeapon's StopAllCoroutines cancels both.
		if (t == 0) {
			StartCoroutine (EnableCollidersCR (b));
		} 
		else
		{
			StartCoroutine (EnableCollidersCR (b, t));
		}
	}

	IEnumerator EnableCollidersCR (bool b)
	{
		yield return null;
        EnableColliders (b);
	}
	IEnumerator EnableCollidersCR (bool b , float t)
	{
		yield return new WaitForSeconds(t);
        EnableColliders (b);
	}

	public bool IsBouncing ()
	{
		return bounceCR != null;
	}
    public void Bounce(bool fromWeapon = true)
    {
        // Ignored while a bounce is running or while stuck, so repeated clash or block calls start
        // only one BounceCR.
        if (bounceCR != null) //already bouncing
        {
            return;
        }
        if (isStuck == false) //if it's not stuck
        {
            bounceCR = StartCoroutine(BounceCR(fromWeapon));
        }
    }

	/// <summary>
	/// Raises the static event only when it has subscribers; otherwise nothing happens.
	/// </summary>
	public static void SetDangerArea(Weapon weapon, Vector3 pos, float radius, float dangerLevel, float time = 0) 
	{
		if (setDangerArea != null) 
		{
			setDangerArea (weapon, pos, radius, dangerLevel, time);
		}
	}
	public static void SetDangerLine(Weapon weapon, Vector3 p1, Vector3 p2, float radius, float dangerLevel, float time) 
	{
		if (setDangerLine != null) 
		{
			setDangerLine (weapon, p1, p2, radius, dangerLevel, time);
		}
	}

    /// <summary>
    /// Empty hooks for subclasses to react when a hit is confirmed or denied.
    /// </summary>
    public virtual void ConfirmHit(Character character)
    {
    }
    public virtual void DenyHit(Character character)
    {
    }
}
