/*
 * Keeps a character moving and animated normally while two flags govern its damage check: special
 * hits are judged by immuneToSpecial and every other hit type by immuneToShoot, both immune by
 * default.
 */
using UnityEngine;
using FSM;

public class CharHarmlessState : CharBaseState
{
	public bool immuneToShoot = true;
	public bool immuneToSpecial = true;
	

	public CharHarmlessState()
		: base() { }

	public override int stateType { get { return (int)NetworkDefs.CHAR_STATE.HARMLESS; } }

	// EVENTS
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
        base.EnterState(previousState);
		_char = ParentMachine.Owner as Character;
	}

	// PHYSICS UPDATE
	public override void FixedUpdate()
	{
		if (_char != null)
		{
			_char.MovePlayer(1f);
			_char.ApplyFriction();
			UpdateAnimator();
		}
	}

	public void UpdateAnimator()
	{
		_char.anim.SetFloat("Speed", _char.GetSpeedForAnimator());
		_char.anim.SetFloat("VelX", _char.body.velocity.x);

		// Animator rate scales with velocity over maxSpeed, for example 0.5x at half speed;
		// ExitState restores anim.speed to 1 so this scaling does not carry into the next state.
		_char.anim.speed = (_char.body.velocity.magnitude > 0f) ? _char.body.velocity.magnitude / _char.maxSpeed : 1f;
		_char.UpdateFlipSide();
	}

	public override void OnCollisionEnter2D(Collision2D coll)
	{
		
	}

	public override void ExitState(FSMState<MonoBehaviour> previousState)
	{
        _char.anim.speed = 1f;
		_char.ResetToRun();
	}

	public override bool CanTakeDamage(Character.HitType hitType)
	{
		if(hitType == Character.HitType.SPECIAL)
		{
			return !immuneToSpecial;
		}
		return !immuneToShoot;
	}
}
