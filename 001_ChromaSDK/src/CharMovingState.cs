/*
 * Default locomotion state and hub for player input. Entering subscribes dodge, block, shoot press
 * and release, ultimate and fake handlers, and ExitState removes the same six. Each physics step
 * moves the character at full input, clears the Throw flag once the throw clip ends, and scales
 * animator speed by velocity. Handlers leave for rolling, blocking, charging or shooting when the
 * relevant behaviour or weapon allows it.
 */
using UnityEngine;
using FSM;
using GameSparks.RT;
using Newtonsoft.Json;

public class CharMovingState : CharBaseState
{
	public CharMovingState()
		: base() { }
	
	public override int stateType { get { return (int)NetworkDefs.CHAR_STATE.MOVE; } }
	
	// EVENTS
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
        base.EnterState(previousState);

		_char.OnPlayerDodgeBtnDown += HandleOnPlayerDodgeBtnPressed;
		_char.OnPlayerBlockBtnDown += HandleOnPlayerBlockBtnPressed;
		_char.OnPlayerShootBtnPressed += HandleOnPlayerShootBtnPressed;
		_char.OnPlayerShootBtnReleased += HandleOnPlayerShootBtnReleased;
		_char.OnPlayerUltimateBtnDown += DefaultTriggerUltimate;
		_char.OnPlayerFakeBtnReleased += HandleOnPlayerFakeBtnReleased;

		// Only a return from the getting-hit state re-faces the target here.
		if(previousState == _char.charStates.gettingHit)
			_char.FaceTarget();
	}

	// PHYSICS UPDATE
	public override void FixedUpdate()
	{
		if(_char != null)
		{
			_char.MovePlayer(1f);
			_char.ApplyFriction();

			AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo (0);

			if(stateInfo.IsName ("Base.Throw") && stateInfo.normalizedTime >= 0.99f) 
			{
				_char.anim.SetBool ("Throw", false);
			}
			
			UpdateAnimator();
		}
	}

	public void UpdateAnimator()
	{
		_char.anim.SetFloat("Speed", _char.GetSpeedForAnimator());
		_char.anim.SetFloat("VelX", _char.body.velocity.x);

		AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);

		// Throw and cast clips run at normal rate, and only other clips are scaled by speed;
		// velocity 5 with maxSpeed 10 plays at 0.5x.
		if( !stateInfo.IsName("Base.Throw") && !stateInfo.IsName("Base.MovingCasts") ) 
		{
			_char.anim.speed = (_char.body.velocity.magnitude > 0f) ? _char.body.velocity.magnitude / _char.maxSpeed : 1f;
		}
		else
		{
			_char.anim.speed = 1f;
		}

		if(_char.stance!=Character.Stance.BLOCKING)
			_char.UpdateFlipSide();
	}

	protected virtual void HandleOnPlayerDodgeBtnPressed()
	{
		if( _char.DodgeBehaviour != null && _char.DodgeBehaviour.Dodge(_char) )
		{
			_char.StartCoroutine( _char.UpdateDodgeCooldown() );
			ParentMachine.GoToState(_char.charStates.rolling);
		}
	}

	protected virtual void HandleOnPlayerBlockBtnPressed()
	{
		if( _char.BlockBehaviour != null && _char.BlockBehaviour.CanBlock(_char) )
		{
			_char.StartCoroutine( _char.UpdateBlockCooldown() );
			ParentMachine.GoToState(_char.charStates.blocking);
		}
	}

	void HandleOnPlayerFakeBtnReleased()
	{
		_char.anim.SetBool ("Throw", true);
		_char.FaceTarget ();
		_char.target.PopTip();
    }
	
	protected virtual void HandleOnPlayerShootBtnPressed()
	{
		// chargeTime is capped at 0.5 s, the same half-second the charging state subtracts, so
		// timeCharging starts near zero after the switch.
		_char.chargeTime = Mathf.Min(_char.chargeTime + Time.deltaTime, 0.5f);
		
		if(_char.CanCharge())
		{
			ParentMachine.GoToState(_char.charStates.charging);
		}
	}
	
	protected virtual void HandleOnPlayerShootBtnReleased()
	{
		if(_char.wepSocket.CanShoot())
		{
			AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
			// A release during the first 35% of a moving cast is ignored entirely, so chargeTime
			// is not reset either.
			if(stateInfo.IsName("Base.MovingCasts") && stateInfo.normalizedTime <= 0.35f){ 

				return;
			}

			_char.wepSocket.Shoot();

			_char.StartCoroutine(_char.UpdateShootCooldown());
			ParentMachine.GoToState(_char.charStates.shooting);
		}
		
		// This is also reached when the weapon cannot shoot, so a failed release still discards
		// the partial charge.
		_char.chargeTime = 0f;
	}

	public override void OnCollisionEnter2D(Collision2D coll)
	{
		
	}

	public override void ExitState(FSMState<MonoBehaviour> previousState)
	{
        _char.anim.speed = 1f;
		_char.ResetToRun();

		_char.OnPlayerDodgeBtnDown -= HandleOnPlayerDodgeBtnPressed;
		_char.OnPlayerBlockBtnDown -= HandleOnPlayerBlockBtnPressed;
		_char.OnPlayerShootBtnPressed -= HandleOnPlayerShootBtnPressed;
		_char.OnPlayerShootBtnReleased -= HandleOnPlayerShootBtnReleased;
		_char.OnPlayerUltimateBtnDown -= DefaultTriggerUltimate;
		_char.OnPlayerFakeBtnReleased -= HandleOnPlayerFakeBtnReleased;

	}
}
