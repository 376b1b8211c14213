/*
 * Plays the hit reaction. Entering trims any stored charge and faces the target. FixedUpdate
 * returns to moving when the hit clip ends, and lets the player steer either at once or, when
 * shouldLoseMovementOnHit is set, only after 70% of the clip.
 */
using UnityEngine;
using FSM;
using GameSparks.RT;
using Newtonsoft.Json;

public class CharGettingHitState : CharBaseState
{
	public bool resetCharge = true;

	public CharGettingHitState()
		: base() { }

	public override int stateType { get { return (int)NetworkDefs.CHAR_STATE.HIT; } }

	// EVENTS
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
        base.EnterState(previousState);

		_char.anim.SetBool("Hit", true);

		// A full charge drops to the threshold minus the lost share, while a partial one loses
		// that share and is clamped at zero. With timeForChargedShot 2 and chargeLostOnHit 0.25,
		// 2.5 becomes 1.5 and 0.3 becomes 0.
		if (resetCharge && _char.timeCharging > 0f)
		{
			if (_char.timeCharging >= _char.timeForChargedShot)
			{
				_char.timeCharging = (_char.timeForChargedShot-(_char.timeForChargedShot * _char.chargeLostOnHit));
			}
			else
			{
				_char.timeCharging -= _char.timeForChargedShot * _char.chargeLostOnHit;
			}
			if (_char.timeCharging < 0f)
			{
				_char.timeCharging = 0f;
			}

			_char.chargeTime = _char.timeCharging + 0.5f; // adding the deleted .5 sec
		}
		_char.FaceTarget();
	}

	// PHYSICS UPDATE
	public override void FixedUpdate()
	{
		if (_char != null)
		{
			_char.ApplyFriction();

			AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.IsName("Base.Hit"))
			{
				if(_char.shouldLoseMovementOnHit)
				{
					if(stateInfo.normalizedTime >= 0.7f)
					{
						_char.MovePlayer(1f);
					}
				}
				else
				{
					_char.MovePlayer(1f);
				}

				if(stateInfo.normalizedTime >= 0.99f)
					ParentMachine.GoToState(_char.charStates.moving);

			}
			
			UpdateAnimator();
		}
	}

	public void UpdateAnimator()
	{
		
	}

	public override void OnCollisionEnter2D(Collision2D coll)
	{
		
	}

	public override void ExitState(FSMState<MonoBehaviour> previousState)
	{
        _char.anim.SetBool("Hit", false);
		_char.anim.SetFloat("HitPart", 0f);
	}

	public override bool CanTakeDamage(Character.HitType hitType)
	{
		return true;
	}
}
