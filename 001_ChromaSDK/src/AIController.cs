using UnityEngine;

/// <summary>
/// Carries out the decisions of the player's AIBrain on its character, each kind only while its
/// decision flag allows it (the campaign and the tutorial switch them off to hold the fighter).
/// Orders from outside go first whatever the flags say: MoveTo (targetPos) walks there, Shoot
/// throws once.
/// </summary>
public class AIController : CharController
{
	[HideInInspector] public bool moveDecision = true;
	[HideInInspector] public bool aimDecision = true;
	[HideInInspector] public bool avoidDecision = true;
	[HideInInspector] public bool blockDecision = true;
	[HideInInspector] public bool shootDecision = true;
	[HideInInspector] public bool chargeDecision = true;
	[HideInInspector] public float moveSpeedMultiplier = 1f;
	/// <summary>Where to walk to, whatever moveDecision says; cleared on arrival.</summary>
	public Vector3? targetPos;

	const float ArriveDistance = 5f;
	const float ChargeTimeout = 1.5f;

	bool orderedShot, orderedCharged;
	bool holding, holdCharged;
	float holdStart;

	protected override void Awake()
	{
		base.Awake();
		rumbleEnable = false;
	}

	/// <summary>Throws once as soon as possible, charged or not.</summary>
	public void Shoot(bool charged)
	{
		orderedShot = true;
		orderedCharged = charged;
	}

	void Update()
	{
		if (!character)
			return;
		StageManager stage = StageManager.instance;
		if (stage && stage.isPaused)
			return;

		AIBrain brain = pInfo ? pInfo.aiBrain : null;
		if (brain)
		{
			brain.canBlock = blockDecision;
			brain.canDodge = avoidDecision;
		}

		Vector2 move = Vector2.zero;
		if (targetPos.HasValue)
		{
			Vector2 way = targetPos.Value - character.transform.position;
			if (way.magnitude < ArriveDistance)
				targetPos = null;
			else
				move = way.normalized;
		}
		else if (moveDecision && brain)
			move = brain.moveDirection;

		// A roll needs stick input and some speed first, so the fighter steps aside until it can.
		if (avoidDecision && brain && brain.wantsDodge)
		{
			move = brain.dodgeDirection;
			if (character.GetVelocity().magnitude >= 0.2f)
				character.PlayerInput(Character.PlayerButton.DODGE);
		}
		character.MoveJoyInput(move * moveSpeedMultiplier);

		if (brain && brain.wantsBlock)
		{
			brain.wantsBlock = false;
			character.PlayerInput(Character.PlayerButton.BLOCK);
		}

		if (aimDecision && brain && target)
			target.MoveJoyInput(brain.aimDirection);

		UpdateShot(brain);
	}

	/// <summary>
	/// Holds the shot button ("pressed" every frame) until a charged shot is ready, then releases.
	/// </summary>
	void UpdateShot(AIBrain brain)
	{
		if (holding)
		{
			bool ready = !holdCharged || character.isChargedShot || Time.time - holdStart > character.timeForChargedShot + ChargeTimeout;
			character.PlayerInput(ready ? Character.PlayerButton.SHOOT_RELEASED : Character.PlayerButton.SHOOT_PRESSED);
			holding = !ready;
			return;
		}

		bool brainShot = shootDecision && brain && brain.wantsThrow && (!aimDecision || brain.aimLocked);
		if ((!orderedShot && !brainShot) || character.shootCooldown > 0f)
			return;

		holdCharged = orderedShot ? orderedCharged : chargeDecision && brain.wantsCharge;
		orderedShot = false;
		if (brain)
			brain.wantsThrow = false;

		holding = true;
		holdStart = Time.time;
		if (holdCharged)
			character.PlayerInput(Character.PlayerButton.SHOOT_PRESSED);
	}
}
