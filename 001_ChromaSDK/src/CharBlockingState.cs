/*
 * Runs a timed block. Entering plays the block animation and sound, faces the target, hooks dodge,
 * ultimate and shoot-release input, and stamps the block start on the network history. Each
 * physics step slows the character and extends the recorded block end while the clip is early
 * enough. It returns to moving when the clip ends. ExitState removes the same three handlers and
 * marks blockExecuted.
 */
using UnityEngine;
using FSM;
using GameSparks.RT;
using Newtonsoft.Json;
public class CharBlockingState : CharBaseState
{
	public bool blockExecuted;

	public CharBlockingState()
		: base() { }

	public override int stateType { get { return (int)NetworkDefs.CHAR_STATE.BLOCK; } }

	// EVENTS
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
		base.EnterState(previousState);

		_char.anim.SetBool("Block", true);

		SoundManager.instance.RandomizeSfx(1.0f, false, 0.9f, 1.1f, 0f, _char.sounds.sndBlockAttempt);
		_char.FaceTarget();

		_char.OnPlayerDodgeBtnDown += HandleOnPlayerDodgeBtnPressed;
		_char.OnPlayerUltimateBtnDown += DefaultTriggerUltimate;
		_char.OnPlayerShootBtnReleased += HandleOnPlayerShootBtnReleased;
		blockExecuted = false;
		if (_char.networkHistory != null)
        {
            // Start and end get the same server time, so the recorded block window is empty until
            // FixedUpdate extends its end.
            _char.networkHistory.blockStartTime = _char.networkHistory.blockEndTime = RemoteCtrl.GetServerTime();
        }  
  }

	// PHYSICS UPDATE
	public override void FixedUpdate()
	{
		if (_char != null)
		{
			_char.ApplyFriction();
			_char.DecelerateMovement(0.98f);

			AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.IsName("Base.Block"))
			{
				if(stateInfo.normalizedTime >= 0.99f)
					ParentMachine.GoToState(_char.charStates.moving);

				// The end keeps advancing only while the clip is below animationBlockPercent; with
				// 0.4 the window covers roughly the first 40% of the clip.
				if (_char.networkHistory != null && stateInfo.normalizedTime < _char.animationBlockPercent)
					_char.networkHistory.blockEndTime = RemoteCtrl.GetServerTime();
			}
		}
	}

	public void UpdateAnimator()
	{
		
	}
	
	private void HandleOnPlayerShootBtnReleased()
	{
		AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);

		// Shooting out of a block needs the clip at least 25% played and a stance other than
		// BLOCKING; chargeTime is cleared whether or not the shot fires.
		if(stateInfo.IsName("Base.Block") && stateInfo.normalizedTime >= 0.25f && _char.stance != Character.Stance.BLOCKING)
		{
			_char.shootCooldown = 0f;
			if (_char.wepSocket.CanShoot())
			{
				_char.wepSocket.Shoot();

				_char.StartCoroutine(_char.UpdateShootCooldown());
				ParentMachine.GoToState(_char.charStates.shooting);
			}
			_char.chargeTime = 0f;
		}
	}
	
	private void HandleOnPlayerDodgeBtnPressed()
	{
		AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);

		// A dodge needs 70% of the clip played; the cooldown starts and the state changes only if
		// Dodge succeeds.
		if(stateInfo.IsName("Base.Block") && stateInfo.normalizedTime >= 0.7f && _char.stance != Character.Stance.BLOCKING)
		{
			if( _char.DodgeBehaviour != null && _char.DodgeBehaviour.Dodge(_char) )
			{
				_char.StartCoroutine( _char.UpdateDodgeCooldown() );
				ParentMachine.GoToState(_char.charStates.rolling);
			}
		}
	}
	
	private void CheckForHitInTheBack(Weapon wep)
	{
		if( (_char.facingTargetDirection == 1 && wep.transform.position.x > _char.transform.position.x) ||
			(_char.facingTargetDirection == -1 && wep.transform.position.x < _char.transform.position.x) )
		{
			_char.transform.localScale = new Vector3(_char.transform.localScale.x * -1f, 1f, 1f);
		}
	}

	public override void ExitState(FSMState<MonoBehaviour> previousState)
	{
		_char.anim.SetBool("Block", false);
		_char.anim.SetFloat("SuccessBlock", 0f);

        _char.OnPlayerDodgeBtnDown -= HandleOnPlayerDodgeBtnPressed;
		_char.OnPlayerUltimateBtnDown -= DefaultTriggerUltimate;
		_char.OnPlayerShootBtnReleased -= HandleOnPlayerShootBtnReleased;
		blockExecuted = true;
		if (_char.networkHistory != null)
        {
			// If the end never moved past the start, it is set at exit so the window spans the
			// whole stay in this state.
			if (_char.networkHistory.blockStartTime >= _char.networkHistory.blockEndTime)
				_char.networkHistory.blockEndTime = RemoteCtrl.GetServerTime();
        }
	}
}
