using System;
using System.Collections;
using System.Collections.Generic;
using FSM;
using UnityEngine;

/// <summary>
/// A fighter. Its state machine (built in Awake, so subclasses can swap states in Start) runs the
/// CharStates; input arrives as the OnPlayer… events that the controller raises through
/// PlayerInput; hits arrive through CanTakeDamage/GotHit/DoBlock. HP, stamina, cooldowns, charge
/// and block endurance live here, and the static events tell the rest of the game what happened.
/// </summary>
public class Character : MonoBehaviour, IPowerUpCollidable
{
	public enum HitType { NORMAL, CRITICAL, KNOCKBACK, SPECIAL, DEBUFF, WEP_HIT }
	public enum Stance { NORMAL, BLOCKING }
	/// <summary>Same numbers as NetworkDefs.CHAR_STATE: the CharStates indices.</summary>
	public enum StateType { MOVE, ROLL, SHOOTING, CHARGE, BLOCK, HIT, STUMBLE, HARMLESS, DYING, ULTIMATE }
	/// <summary>The controller buttons PlayerInput turns into the OnPlayer… events.</summary>
	public enum PlayerButton { SHOOT_PRESSED, SHOOT_RELEASED, BLOCK, DODGE, FAKE_RELEASED, SPECIAL, ULTIMATE }

	public delegate void DamageTakenHandler(Vector2 position, float damage, HitType dmgType, bool isCharged, Vector2 speedAtImpact, bool isHeadshot, Character character, bool wasDefending, Weapon weapon, DamageType.Type type);
	public delegate void CharBlockedHandler(Character character, Vector2 position, float damage, bool isCharged);
	public delegate void DeathHandler(Character character, float timeToRevive);
	public delegate void ReviveHandler(Character character);
	public delegate void HealReceivedHandler(Vector2 position, int heal, bool isCharged, Character character);
	public delegate void DefenseHandler(Character character, float timeDefending, TeamInfo team);

	public static event DamageTakenHandler OnDamageTaken;
	public static event CharBlockedHandler OnCharBlocked;
	public static event DeathHandler OnDeath;
	public static event ReviveHandler OnRevive;
	public static event HealReceivedHandler OnHealReceived;
	public static event DefenseHandler OnDefense;

	public event Action OnPlayerShootBtnPressed;
	public event Action OnPlayerShootBtnReleased;
	public event Action OnPlayerBlockBtnDown;
	public event Action OnPlayerDodgeBtnDown;
	public event Action OnPlayerFakeBtnReleased;
	public event Action OnPlayerSpecialBtnDown;
	public event Action OnPlayerUltimateBtnDown;

	[Header("---Health---")]
	public int maxHP = 100;
	[HideInInspector] public int currentHP;
	/// <summary>HP fraction at or under which a lethal incoming weapon starts the slow motion.</summary>
	public float healthForSlowMo = 0.3f;
	public float undyingRageDuration = 5f;
	/// <summary>Seconds before a character revives in a stock (POINTS) match.</summary>
	public float reviveTime = 3f;

	[Header("---Stamina---")]
	public float maxStamina = 10f;
	public float staminaRegen = 2f;
	public float staminaShootCost = 1f;
	public float staminaChargeCost = 3f;
	public float staminaDodgeCost = 2f;
	float _stamina;

	[Header("---Movement---")]
	public float maxSpeed = 60f;
	/// <summary>Velocity gained per second, in multiples of the top speed.</summary>
	public float acceleration = 8f;
	public float friction = 0.85f;
	public float dodgeForce = 200f;
	public float dodgeCooldownTime = 0.6f;
	[Range(0, 1)] public float rollCancelIntoBlockPercent = 0.6f;
	public bool shouldLoseMovementOnHit = true;
	/// <summary>Multiplies the push of hits (knockback, weapon impact, hook pull).</summary>
	public float recoilResistance = 0.2f;
	public float damageOnRoll = 10f;
	[HideInInspector] public Vector2 moveInput;
	[HideInInspector] public float dodgeCooldown;
	[HideInInspector] public int facingTargetDirection = -1;

	[Header("---Shooting---")]
	public float shootCooldownTime = 0.5f;
	public float shootDelay = 0.1f;
	public float timeForChargedShot = 1f;
	[Range(0, 1)] public float chargeLostOnHit = 0.25f;
	/// <summary>Multiplies the damage of weapons thrown while defending.</summary>
	public float onDefenseDamageDoneMitigation = 0.75f;
	[HideInInspector] public float shootCooldown;
	[HideInInspector] public float chargeTime;
	[HideInInspector] public float timeCharging;
	[HideInInspector] public bool triggerSpecialAnimation = true;

	[Header("---Block---")]
	public int blockEnduranceValue = 3;
	public float blockCooldownTime = 0.4f;
	[Range(0, 1)] public float animationBlockPercent = 0.5f;
	[HideInInspector] public int blockEndurance;
	[HideInInspector] public float blockCooldown;
	[HideInInspector] public Stance stance = Stance.NORMAL;

	[Header("---Status---")]
	public float burnTickDamage = 1f;
	public float burnTickInterval = 0.5f;
	public float frostfireTagDuration = 4f;

	[Header("---References---")]
	public Transform charCenter;
	public Transform shootPoint;
	public Transform trailPosition;
	public SpriteRenderer spriteRenderer;
	public Animator anim;
	public CharacterEffects charEffects;
	public ParticleSystem smokeEmitter;
	public CharacterSounds sounds;
	public SpriteColorRemap colorRemap;
	public Color charColor = Color.white;
	public Color remapCharColor = Color.white;
	public CircleCollider2D[] networkColliders;

	[HideInInspector] public Rigidbody2D body;
	[HideInInspector] public PlayerInfo pInfo;
	[HideInInspector] public Target target;
	[HideInInspector] public WeaponSocket wepSocket;
	[HideInInspector] public HealthBar healthBar;
	[HideInInspector] public bool isCharColorRemaped;
	[HideInInspector] public List<Weapon> weaponsThatHit = new List<Weapon>();

	public StatusEffects statusEffects { get; private set; }
	public CharStates charStates { get; private set; }
	public MonoBehaviourFSM FSM { get; private set; }
	public NetworkHistory_Character networkHistory { get; private set; }
	public IDodge DodgeBehaviour { get; set; }
	public IBlock BlockBehaviour { get; set; }

	NetworkObject_Character _networkObject;
	Color baseCharColor;
	Vector2 slowFactors = Vector2.one;
	Coroutine burnRoutine, slowRoutine, stunRoutine, tagRoutine, undyingRoutine;
	float pushedTime = -1f, defenseStart, lastHitTime = -1f;
	Character lastAttacker;
	static int damageCounter;

	/// <summary>A networked hit whose consequences were applied before the owner answered.</summary>
	class NetHit
	{
		public int hpBefore;
		public float time;
	}
	readonly Dictionary<int, NetHit> netHits = new Dictionary<int, NetHit>();

	#region Unity messages
	public virtual void Awake()
	{
		body = GetComponent<Rigidbody2D>();
		if (!anim) anim = GetComponentInChildren<Animator>();
		if (!spriteRenderer) spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		if (!charCenter) charCenter = transform;
		if (!shootPoint) shootPoint = charCenter;
		if (!trailPosition) trailPosition = transform;

		statusEffects = new StatusEffects();
		charStates = new CharStates();
		FSM = new MonoBehaviourFSM(this);

		currentHP = maxHP;
		_stamina = maxStamina;
		blockEndurance = blockEnduranceValue;
		baseCharColor = charColor;

		if (RemoteCtrl.connected)
		{
			networkHistory = new NetworkHistory_Character();
			if (networkColliders == null || networkColliders.Length == 0)
				networkColliders = GetComponentsInChildren<CircleCollider2D>();
		}
	}

	public virtual void Start()
	{
		// A state entered before Start (harmless at spawn) is kept.
		if (FSM.CurrentState == null)
			FSM.GoToState(charStates.moving);
		FaceTarget();
	}

	public virtual void Update()
	{
		EnsureState();

		CurrentStamina += staminaRegen * Time.deltaTime;
		shootCooldown = Mathf.Max(0f, shootCooldown - Time.deltaTime);
		dodgeCooldown = Mathf.Max(0f, dodgeCooldown - Time.deltaTime);
		blockCooldown = Mathf.Max(0f, blockCooldown - Time.deltaTime);

		if (pushedBySoldier && Time.time - pushedTime > 1f)
			pushedBySoldier = false;

		UpdateDefense();

		if (networkHistory != null)
			networkHistory.Update(this);
	}

	void FixedUpdate()
	{
		EnsureState();
		if (FSM.CurrentState != null)
			FSM.CurrentState.FixedUpdate();
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (FSM.CurrentState != null)
			FSM.CurrentState.OnCollisionEnter2D(coll);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (FSM.CurrentState != null)
			FSM.CurrentState.OnTriggerEnter2D(other);
	}

	/// <summary>
	/// Subclasses install their own states after base.Start() has entered one: a current state that
	/// was replaced in CharStates hands over to its replacement.
	/// </summary>
	void EnsureState()
	{
		MonoBehaviourFSMState current = FSM.CurrentState;
		if (current == null)
			FSM.GoToState(charStates.moving);
		else if (current.stateType >= 0 && current.stateType < CharStates.StateMax && Array.IndexOf(charStates.states, current) < 0)
			FSM.GoToState(charStates.states[current.stateType]);
	}
	#endregion

	#region Input
	/// <summary>Raises the input event of the given button (controllers call this).</summary>
	public void PlayerInput(PlayerButton button)
	{
		// Stunned and frozen characters ignore every button.
		if (statusEffects.stunned || statusEffects.deepFrozen)
			return;

		Action handler = null;
		switch (button)
		{
			case PlayerButton.SHOOT_PRESSED: handler = OnPlayerShootBtnPressed; break;
			case PlayerButton.SHOOT_RELEASED: handler = OnPlayerShootBtnReleased; break;
			case PlayerButton.BLOCK: handler = OnPlayerBlockBtnDown; break;
			case PlayerButton.DODGE: handler = OnPlayerDodgeBtnDown; break;
			case PlayerButton.FAKE_RELEASED: handler = OnPlayerFakeBtnReleased; break;
			case PlayerButton.SPECIAL: handler = OnPlayerSpecialBtnDown; break;
			case PlayerButton.ULTIMATE: handler = OnPlayerUltimateBtnDown; break;
		}
		if (handler != null)
			handler();
	}

	/// <summary>Stick input for movement; a dead zone of 0.1 and at most length 1.</summary>
	public void MoveJoyInput(Vector2 joyInput)
	{
		float length = joyInput.magnitude;
		moveInput = length < 0.1f ? Vector2.zero : (length > 1f ? joyInput / length : joyInput);
	}
	#endregion

	#region Stamina
	public float CurrentStamina
	{
		get { return _stamina; }
		set { _stamina = Mathf.Clamp(value, 0f, maxStamina); }
	}

	public bool HasStaminaForSkill(int staminaCost)
	{
		return CurrentStamina >= staminaCost;
	}
	#endregion

	#region Movement and facing
	bool CanMove()
	{
		return !statusEffects.stunned && !statusEffects.immobile && !statusEffects.deepFrozen;
	}

	/// <summary>
	/// Steers the velocity toward moveInput at speedFactor of the top speed. A body already faster
	/// than that (roll, knockback) is left to friction.
	/// </summary>
	public void MovePlayer(float speedFactor)
	{
		if (!CanMove())
			return;

		float top = maxSpeed * speedFactor;
		Vector2 v = body.velocity;
		if (v.magnitude > top)
			return;

		Vector2 desired = new Vector2(moveInput.x * slowFactors.x, moveInput.y * slowFactors.y) * top;
		Vector2 change = desired - v;
		float step = acceleration * top * Time.deltaTime;
		body.velocity = change.magnitude <= step ? desired : v + change.normalized * step;
	}

	/// <summary>Slows the body when there is no input, or while it is faster than the top speed.</summary>
	public void ApplyFriction()
	{
		if (moveInput == Vector2.zero || !CanMove() || body.velocity.magnitude > maxSpeed)
			body.velocity *= friction;
	}

	public void DecelerateMovement(float factor)
	{
		body.velocity *= factor;
	}

	public Vector2 GetVelocity()
	{
		return body.velocity;
	}

	public float GetSpeedForAnimator()
	{
		return body.velocity.magnitude / maxSpeed;
	}

	/// <summary>Turns the sprite to facingTargetDirection (1 faces left, -1 faces right).</summary>
	public void FaceTarget()
	{
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(Mathf.Abs(s.x) * facingTargetDirection, s.y, s.z);
	}

	/// <summary>Faces the side of the aim target when it has crossed over.</summary>
	public void UpdateFlipSide()
	{
		if (!target)
			return;

		int side = target.transform.position.x < transform.position.x ? 1 : -1;
		if (side != facingTargetDirection)
		{
			facingTargetDirection = side;
			FaceTarget();
		}
	}

	public Vector2 facingTargetVector
	{
		get
		{
			if (!target) return new Vector2(-facingTargetDirection, 0f);
			return ((Vector2)(target.transform.position - charCenter.position)).normalized;
		}
	}

	/// <summary>Aim angle in degrees (0..360) from the character's centre to its target.</summary>
	public float targetAngle
	{
		get { return target ? FPMath.AngleFromVector2(target.transform.position - charCenter.position) : (facingTargetDirection == 1 ? 180f : 0f); }
	}

	/// <summary>Aim angle in degrees (0..360) from the shoot point to the target; throws use it.</summary>
	public float shootPointAngle
	{
		get { return target ? FPMath.AngleFromVector2(target.transform.position - shootPoint.position) : targetAngle; }
	}

	/// <summary>Puts the animator back to the plain run blend.</summary>
	public void ResetToRun()
	{
		anim.speed = 1f;
		anim.SetFloat("Speed", 0f);
		anim.SetFloat("VelX", 0f);
	}

	public bool pushedBySoldier
	{
		get { return pushedTime >= 0f; }
		set { pushedTime = value ? Time.time : -1f; }
	}
	#endregion

	#region Cooldowns and charge
	// The cooldowns count down in Update; these start one and last while it runs, so a restart
	// while one is running does not make it run faster.
	public IEnumerator UpdateShootCooldown()
	{
		shootCooldown = shootCooldownTime;
		while (shootCooldown > 0f)
			yield return null;
	}

	public IEnumerator UpdateDodgeCooldown()
	{
		dodgeCooldown = dodgeCooldownTime;
		while (dodgeCooldown > 0f)
			yield return null;
	}

	public IEnumerator UpdateBlockCooldown()
	{
		blockCooldown = blockCooldownTime;
		while (blockCooldown > 0f)
			yield return null;
	}

	public bool isChargedShot { get { return timeCharging >= timeForChargedShot; } }

	public float currentChargedPercent { get { return Mathf.Clamp01(timeCharging / timeForChargedShot); } }

	public void ResetCharge()
	{
		chargeTime = 0f;
		timeCharging = 0f;
	}

	/// <summary>Charging starts once the shot button has been held past the 0.5 s tap window.</summary>
	public virtual bool CanCharge()
	{
		return chargeTime >= 0.5f && shootCooldown <= 0f && HasStaminaForSkill((int)staminaChargeCost);
	}
	#endregion

	#region Special and ultimate
	public virtual bool IsAfterSpecialUsable()
	{
		return false;
	}

	/// <summary>The player's team (null without a player or a game manager).</summary>
	TeamInfo Team
	{
		get { return pInfo && GameManager.instance ? pInfo.TeamInfo : null; }
	}

	public bool CanUltimate()
	{
		TeamInfo team = Team;
		return team != null && team.CurrentUltimate >= team.ultimateMaxValue;
	}

	/// <summary>Spends the team's ultimate meter; subclasses add their effect after calling it.</summary>
	public virtual void CastUltimate()
	{
		if (Team != null)
			Team.ResetUltimatePoints();
		if (Camera.main)
			Camera.main.Shake(0.5f, 2f, 0.5f);
	}
	#endregion

	#region Block and defense
	/// <summary>
	/// True during the active part of a block (before animationBlockPercent of the block
	/// animation) and while in the blocking stance with endurance left.
	/// </summary>
	public bool IsBlocking()
	{
		if (statusEffects.vulnerable)
			return false;

		if (stance == Stance.BLOCKING && blockEndurance > 0)
			return true;

		if (FSM.CurrentState != charStates.blocking)
			return false;

		AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
		return !info.IsName("Base.Block") || info.normalizedTime < animationBlockPercent;
	}

	/// <summary>A blocked hit spends one block endurance.</summary>
	public virtual void DoBlock(Weapon weapon, float damage, Vector2 speedAtImpact)
	{
		blockEndurance = Mathf.Max(0, blockEndurance - 1);
		anim.SetFloat("SuccessBlock", 1f);
		if (pInfo)
			pInfo.AddStat(PlayerInfo.PlayerStats.BLOCK, 1);

		Vector2 position = weapon ? (Vector2)weapon.transform.position : (Vector2)charCenter.position;
		if (OnCharBlocked != null)
			OnCharBlocked(this, position, damage, weapon && weapon.isCharged);
	}

	/// <summary>The blocking stance counts as defending; its length is reported when it ends.</summary>
	void UpdateDefense()
	{
		bool defending = stance == Stance.BLOCKING && FSM.CurrentState != charStates.dying;
		if (defending == statusEffects.defending)
			return;

		if (defending)
			defenseStart = Time.time;
		statusEffects.defending = defending;
		if (!defending && OnDefense != null)
			OnDefense(this, Time.time - defenseStart, Team);
	}
	#endregion

	#region Damage
	public bool CanTakeDamage(HitType hitType)
	{
		if (statusEffects.invulnerable)
			return false;

		CharBaseState state = FSM.CurrentState as CharBaseState;
		return state == null || state.CanTakeDamage(hitType);
	}

	/// <summary>
	/// Takes a hit. _activateCollider marks a physical hit: it pushes the body by _damageVec and
	/// plays the hit reaction. _clash marks a weapon that struck the body itself: the weapon gets
	/// OnHit/OnHitConsequence and the stage freezes for a moment. With a _consequenceTime in a
	/// networked match, the owner of the character is told and the consequences wait for its answer
	/// (ConfirmHit/DenyHit) at most that long.
	/// </summary>
	public void GotHit(bool _isHeadShot, float _damage, Vector2 _damageVec, HitType _hitType, bool _hitObstacle, bool _activateCollider,
		Weapon _weapon = null, Character _thrower = null, float _consequenceTime = 0, DamageType.Type _damageType = DamageType.Type.NORMAL, bool _clash = false)
	{
		if (FSM.CurrentState == charStates.dying)
			return;

		if (_isHeadShot && _weapon)
			_damage += _weapon.headshotDamage;
		if (_clash && _weapon)
			_weapon.OnHit(this, 0f);

		int damageId = ++damageCounter;
		if (_consequenceTime > 0f && networkHistory != null && _weapon)
		{
			RemoteCtrlSE.NotifyWeaponHitPlayer(_weapon, gameObject, _weapon.transform.position, _weapon.weaponRadiusForAI, _damageVec, _damage, _hitType, _isHeadShot, _activateCollider, damageId);
			Coroutine cr = StartCoroutine(DelayedHit(_consequenceTime, damageId, _isHeadShot, _damage, _damageVec, _hitType, _activateCollider, _weapon, _thrower, _damageType, _clash));
			networkHistory.PushRollbackItem(damageId, this, cr);
			return;
		}

		ApplyHit(damageId, _isHeadShot, _damage, _damageVec, _hitType, _activateCollider, _weapon, _thrower, _damageType, _clash);
	}

	IEnumerator DelayedHit(float time, int damageId, bool headshot, float damage, Vector2 damageVec, HitType hitType, bool physical,
		Weapon weapon, Character thrower, DamageType.Type damageType, bool clash)
	{
		yield return new WaitForSecondsOrNotify(time, networkHistory, damageId);
		if (!networkHistory.isNotified(damageId))
			netHits[damageId] = new NetHit { hpBefore = currentHP, time = Time.time };
		ApplyHit(damageId, headshot, damage, damageVec, hitType, physical, weapon, thrower, damageType, clash);
	}

	void ApplyHit(int damageId, bool headshot, float damage, Vector2 damageVec, HitType hitType, bool physical,
		Weapon weapon, Character thrower, DamageType.Type damageType, bool clash)
	{
		if (FSM.CurrentState == charStates.dying)
			return;

		bool isCharged = weapon && weapon.isCharged;
		int dmg = Mathf.RoundToInt(damage);
		// A hit the owner already confirmed keeps the HP it reported.
		if (networkHistory == null || !networkHistory.isNotified(damageId))
			currentHP = Mathf.Max(statusEffects.undying ? 1 : 0, currentHP - dmg);

		lastHitTime = Time.time;
		if (thrower)
			lastAttacker = thrower;

		if (pInfo)
		{
			pInfo.AddStat(isCharged ? PlayerInfo.PlayerStats.HIT_CHARGE_TAKEN : PlayerInfo.PlayerStats.HIT_TAKEN, 1);
			pInfo.AddStat(PlayerInfo.PlayerStats.DAMAGE_TAKEN, dmg);
			pInfo.AddStat(PlayerInfo.PlayerStats.DAMAGE_TAKEN_ROUND, dmg);
		}
		if (thrower && thrower.pInfo)
		{
			thrower.pInfo.AddStat(isCharged ? PlayerInfo.PlayerStats.HIT_CHARGE_DONE : PlayerInfo.PlayerStats.HIT_DONE, 1);
			thrower.pInfo.AddStat(PlayerInfo.PlayerStats.DAMAGE_DONE, dmg);
			if (headshot)
				thrower.pInfo.AddStat(PlayerInfo.PlayerStats.HEADSHOT_DONE, 1);
		}

		if (physical && damageVec != Vector2.zero)
			body.AddForce(damageVec * recoilResistance, ForceMode2D.Impulse);

		if (OnDamageTaken != null)
			OnDamageTaken(charCenter.position, damage, hitType, isCharged, damageVec, headshot, this, statusEffects.defending, weapon, damageType);

		if (clash)
		{
			if (weapon)
				weapon.OnHitConsequence(this, 0f);
			if (StageManager.instance)
				StageManager.instance.FreezeOnHit(isCharged || hitType == HitType.CRITICAL, this);
		}

		// A hit does not interrupt the ultimate's cast; it only hurts.
		if (currentHP <= 0)
			Die(weapon, damageVec, damage, hitType, headshot, physical, false, damageId);
		else if (physical && FSM.CurrentState != charStates.ultimate)
			FSM.GoToState(charStates.gettingHit);
	}

	public void Die(Weapon weapon, Vector2 speedAtImpact, float damage, HitType dmgType, bool isHeadshot, bool fromCollision, bool fromNetwork, int damageId)
	{
		if (FSM.CurrentState == charStates.dying)
			return;

		currentHP = 0;
		FSM.freezeState = false;
		FSM.GoToState(charStates.dying);

		if (!fromNetwork && networkObject && networkObject.isLocal && RemoteCtrlSE.networkEnable)
			RemoteCtrlSE.NotifyDeath(weapon, gameObject, speedAtImpact, damage, dmgType, isHeadshot, fromCollision, damageId);

		Character killer = weapon && weapon.player ? weapon.player : lastAttacker;
		if (pInfo)
			pInfo.AddStat(PlayerInfo.PlayerStats.DEATH_COUNT, 1);
		if (killer && killer != this && killer.pInfo)
			killer.pInfo.AddStat(PlayerInfo.PlayerStats.KILLING_BLOW, 1);

		// In a stock match the other team scores, and the character comes back while its team has
		// lives left.
		float timeToRevive = 0f;
		TeamInfo team = Team;
		if (team != null && GameManager.instance.matchInfo && GameManager.instance.matchInfo.gameMode == MatchInfo.GameMode.POINTS)
		{
			team.GetOtherTeam().AddScorePoints(1);
			if (team.stockLives > 0)
			{
				timeToRevive = reviveTime;
				StartCoroutine(ReviveAfter(timeToRevive));
			}
		}

		if (OnDeath != null)
			OnDeath(this, timeToRevive);
	}

	IEnumerator ReviveAfter(float time)
	{
		yield return new WaitForSeconds(time);
		if (FSM.CurrentState != charStates.dying)
			yield break;

		currentHP = maxHP;
		CurrentStamina = maxStamina;
		statusEffects.ClearAllStatus();
		Collider2D mainCollider = GetComponent<Collider2D>();
		if (mainCollider)
			mainCollider.enabled = true;
		FSM.GoToState(charStates.moving);

		if (OnRevive != null)
			OnRevive(this);
	}

	/// <summary>Starts the near-miss check of a weapon passing close: no hit within 0.3 s counts.</summary>
	public void WaitToCheckForNearMiss()
	{
		StartCoroutine(CheckNearMiss(Time.time));
	}

	IEnumerator CheckNearMiss(float start)
	{
		yield return new WaitForSeconds(0.3f);
		if (lastHitTime < start && currentHP > 0 && pInfo)
			pInfo.AddStat(PlayerInfo.PlayerStats.NEAR_MISS, 1);
	}
	#endregion

	#region Heal
	public void ReceiveHeal(int hp)
	{
		Heal(hp, false);
	}

	public void ReceiveValkyrieHeal(int hp)
	{
		Heal(hp, true);
	}

	void Heal(int hp, bool isCharged)
	{
		if (FSM.CurrentState == charStates.dying)
			return;

		int healed = hp < maxHP - currentHP ? hp : maxHP - currentHP;
		currentHP += healed;
		if (pInfo)
			pInfo.AddStat(PlayerInfo.PlayerStats.HEAL_RECEIVED, healed);
		if (OnHealReceived != null)
			OnHealReceived(charCenter.position, hp, isCharged, this);
	}

	public float currentHpPercent { get { return (float)currentHP / maxHP; } }

	/// <summary>The Spartan's ultimate: HP cannot drop under 1 for undyingRageDuration.</summary>
	public void ReceiveSpartanUndyingRage()
	{
		Restart(ref undyingRoutine, StatusFor(undyingRageDuration, v => statusEffects.undying = v));
	}
	#endregion

	#region Status effects
	void Restart(ref Coroutine routine, IEnumerator body)
	{
		if (routine != null)
			StopCoroutine(routine);
		routine = StartCoroutine(body);
	}

	IEnumerator StatusFor(float duration, Action<bool> set)
	{
		set(true);
		yield return new WaitForSeconds(duration);
		set(false);
	}

	/// <summary>Burn: burnTickDamage every burnTickInterval for the duration, credited to source.</summary>
	public void Burn(float duration, Character source)
	{
		Restart(ref burnRoutine, BurnRoutine(duration, source));
	}

	IEnumerator BurnRoutine(float duration, Character source)
	{
		statusEffects.burning = true;
		for (float t = burnTickInterval; t <= duration; t += burnTickInterval)
		{
			yield return new WaitForSeconds(burnTickInterval);
			if (CanTakeDamage(HitType.DEBUFF))
				GotHit(false, burnTickDamage, Vector2.zero, HitType.DEBUFF, false, false, null, source, 0f, DamageType.Type.FIRE);
		}
		statusEffects.burning = false;
		burnRoutine = null;
	}

	/// <summary>Slows movement for the duration: slowFactors scale the horizontal and vertical speed.</summary>
	public void Slow(float duration, Vector2 slowFactors)
	{
		Restart(ref slowRoutine, SlowRoutine(0f, duration, slowFactors));
	}

	/// <summary>Freezes the character in place for freezeTime, then slows it for slowTime.</summary>
	public void DeepFreeze(float freezeTime, float slowTime, Vector2 slowFactors)
	{
		Restart(ref slowRoutine, SlowRoutine(freezeTime, slowTime, slowFactors));
	}

	IEnumerator SlowRoutine(float freezeTime, float slowTime, Vector2 factors)
	{
		if (freezeTime > 0f)
		{
			statusEffects.deepFrozen = true;
			body.velocity = Vector2.zero;
			yield return new WaitForSeconds(freezeTime);
			statusEffects.deepFrozen = false;
		}

		slowFactors = factors;
		statusEffects.slowed = true;
		yield return new WaitForSeconds(slowTime);
		slowRoutine = null;
		DisableSlow();
	}

	/// <summary>Ends a slow or deep freeze at once.</summary>
	public void DisableSlow()
	{
		if (slowRoutine != null)
			StopCoroutine(slowRoutine);
		slowRoutine = null;
		slowFactors = Vector2.one;
		statusEffects.slowed = false;
		statusEffects.deepFrozen = false;
	}

	public void Stun(float duration)
	{
		moveInput = Vector2.zero;
		Restart(ref stunRoutine, StatusFor(duration, v => statusEffects.stunned = v));
	}

	/// <summary>A Frostfire element tag fades after frostfireTagDuration unless it was consumed.</summary>
	public void StartFrostfireTagTimer(bool fireTag)
	{
		Restart(ref tagRoutine, TagTimer(fireTag));
	}

	IEnumerator TagTimer(bool fireTag)
	{
		yield return new WaitForSeconds(frostfireTagDuration);
		if (fireTag && statusEffects.taggedFire)
			statusEffects.taggedFire = false;
		else if (!fireTag && statusEffects.taggedIce)
			statusEffects.taggedIce = false;
		tagRoutine = null;
	}

	public IEnumerator RumbleController(float intensity, float duration)
	{
		CharController controller = pInfo ? pInfo.charController : null;
		if (!controller)
			yield break;

		controller.rumble = intensity;
		yield return new WaitForSecondsRealtime(duration);
		if (controller)
			controller.rumble = 0f;
	}
	#endregion

	#region Visibility, colliders, reset
	public void SetHarmless(bool harmless)
	{
		FSM.GoToState(harmless ? charStates.harmless : charStates.moving);
	}

	/// <summary>The fighter's own colliders; the weapons its socket holds (a dash, thrown ones) keep theirs.</summary>
	public void ToggleColliders(bool enabled)
	{
		foreach (Collider2D c in GetComponentsInChildren<Collider2D>(true))
			if (c.GetComponentInParent<Weapon>() == null)
				c.enabled = enabled;
	}

	public void ToggleVisibility(bool visible)
	{
		foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>(true))
			if (r.GetComponentInParent<Weapon>() == null)
				r.enabled = visible;
	}

	/// <summary>Swaps to the alternate palette (when two players picked the same fighter).</summary>
	public void ToggleColorRemap(bool remap)
	{
		isCharColorRemaped = remap;
		if (colorRemap)
			colorRemap.enabled = remap;
		charColor = remap ? remapCharColor : baseCharColor;
	}

	/// <summary>Back to full health, stamina and endurance for a new round; harmless until it starts.</summary>
	public virtual void ResetCharacter()
	{
		StopAllCoroutines();
		burnRoutine = slowRoutine = stunRoutine = tagRoutine = undyingRoutine = null;
		netHits.Clear();

		currentHP = maxHP;
		CurrentStamina = maxStamina;
		blockEndurance = blockEnduranceValue;
		shootCooldown = dodgeCooldown = blockCooldown = 0f;
		ResetCharge();
		stance = Stance.NORMAL;
		slowFactors = Vector2.one;
		statusEffects.ClearAllStatus();
		statusEffects.invulnerable = false;
		statusEffects.immobile = false;
		pushedBySoldier = false;
		moveInput = Vector2.zero;
		body.velocity = Vector2.zero;

		Collider2D mainCollider = GetComponent<Collider2D>();
		if (mainCollider)
			mainCollider.enabled = true;

		FSM.freezeState = false;
		FSM.GoToState(charStates.harmless);
	}
	#endregion

	#region Network
	public NetworkObject_Character networkObject
	{
		get
		{
			if (!_networkObject)
				_networkObject = GetComponent<NetworkObject_Character>();
			return _networkObject;
		}
	}

	/// <summary>The owner accepted a hit: its HP is the one to keep and the wait ends.</summary>
	public void ConfirmHit(int damageId, int newHp)
	{
		if (networkHistory != null)
			networkHistory.Notify(damageId);
		netHits.Remove(damageId);
		currentHP = newHp;
	}

	/// <summary>
	/// The owner refused a hit: pending consequences are dropped; applied ones are undone (HP back,
	/// and out of the hit reaction into the state that was current before it).
	/// </summary>
	public void DenyHit(int damageId)
	{
		if (networkHistory != null)
			networkHistory.Rollback(damageId);

		NetHit hit;
		if (!netHits.TryGetValue(damageId, out hit))
			return;

		netHits.Remove(damageId);
		currentHP = hit.hpBefore;
		if (FSM.CurrentState == charStates.gettingHit)
		{
			FSMState<MonoBehaviour> before = FSM.StateAt(hit.time - 0.001f);
			FSM.GoToState(before != null && before != charStates.gettingHit ? before : charStates.moving);
		}
	}

	public bool WasHit(double serverTime, Vector3 position, float radius, string weaponName, out float speedAtFrame)
	{
		speedAtFrame = 0f;
		return networkHistory == null || networkHistory.WasHit(this, serverTime, position, radius, weaponName, out speedAtFrame);
	}
	#endregion
}
