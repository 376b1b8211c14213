/*
 * Runs a character through one throw. Entering starts the Throw animation, may play a voice clip,
 * turns the character to its target and subscribes to the dodge and block button events. Each
 * fixed step applies friction, records the clip's progress in shootT and returns to moving once
 * the throw has nearly finished. The input handlers can cut the throw short only past set points
 * in the clip. ExitState clears the animator parameters and unsubscribes both handlers.
 */
using FSM;
using UnityEngine;

public class CharShootingState : CharBaseState
{
#region Variables
	/// <summary>
	/// Base-layer normalized time from the last FixedUpdate, whatever clip is playing, or 0 when
	/// _char is null.
	/// </summary>
	public float shootT;
#endregion Variables
	

#region enterStateChunk
	public override int stateType { get { return (int)Character.StateType.SHOOTING; } }
	public CharShootingState() : base() { }
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
		base.EnterState(previousState);

		_char.anim.SetBool("Throw", true);
        // The int overload of Random.Range excludes the upper bound, so this gives 1 to 10, and
        // the > 5 checks below play a voice line on 6 to 10.
        var nonCritSound = Random.Range(1, 11);
        if (_char.isChargedShot)
        {
            // Charged and normal throws use separate clip arrays, and an empty array means no
            // voice line is played.
            if (_char.sounds.sndVoiceThrowCharged.Length > 0 && nonCritSound > 5)
                SoundManager.instance.RandomizeSfx(1, false, 1, 1, 0, _char.sounds.sndVoiceThrowCharged);
        }
        else
        {
            if (_char.sounds.sndVoiceThrow.Length > 0 && nonCritSound > 5)
                SoundManager.instance.RandomizeSfx(1, false, 1, 1, 0, _char.sounds.sndVoiceThrow);
        }    

		_char.FaceTarget();

		// Removed again in ExitState, so input can interrupt the throw only while this state is
		// active.
		_char.OnPlayerDodgeBtnDown += HandleOnPlayerDodgeBtnPressed;
		_char.OnPlayerBlockBtnDown += HandleOnPlayerBlockBtnPressed;
	}
	#endregion enterStateChunk

	#region FixedUpdateChunk
	public override void FixedUpdate()
	{
		if( _char != null )
		{
			_char.ApplyFriction();

			AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);

			if(stateInfo.IsName("Base.Throw"))
			{
				// Leaving at 0.99 switches to moving on the last fixed step before the clip
				// reaches its end.
				if(stateInfo.normalizedTime >= 0.99f)
					ParentMachine.GoToState(_char.charStates.moving);
			}

			shootT = stateInfo.normalizedTime;
		}
		else
		{
			shootT = 0.0f;
		}
	}

	public void UpdateAnimator() {}
	#endregion FixedUpdateChunk

	#region ExitStateChunk
	private void HandleOnPlayerDodgeBtnPressed()
	{
		AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.IsName("Base.Throw"))
        {
            // Dodge is only possible in the last 30% of the throw. At 0.5 the press is ignored; at
            // 0.75 Dodge is tried, and only if it returns true does the cooldown start and the
            // state change to rolling.
            if(stateInfo.normalizedTime >= 0.7f)
	            if (_char.DodgeBehaviour != null && _char.DodgeBehaviour.Dodge(_char))
	            {
	                _char.StartCoroutine(_char.UpdateDodgeCooldown());
	                ParentMachine.GoToState(_char.charStates.rolling);
	            }
        }
	}

	protected virtual void HandleOnPlayerBlockBtnPressed()
	{
		AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.IsName("Base.Throw"))
        {
            //cant block during windup
            if (stateInfo.normalizedTime >= 0.3f)
                if (_char.BlockBehaviour != null && _char.BlockBehaviour.CanBlock(_char))
                {
                    _char.StartCoroutine(_char.UpdateBlockCooldown());
                    ParentMachine.GoToState(_char.charStates.blocking);
                }
        }
	}

	public override void OnCollisionEnter2D(Collision2D coll) {}

	public override void ExitState(FSMState<MonoBehaviour> previousState)
	{
		// Resetting Charged to 0 keeps a charged throw's value from carrying into the next throw.
		_char.anim.SetBool("Throw", false);
		_char.anim.SetFloat("Charged", 0);

		_char.OnPlayerDodgeBtnDown -= HandleOnPlayerDodgeBtnPressed;
		_char.OnPlayerBlockBtnDown -= HandleOnPlayerBlockBtnPressed;
	}
	#endregion ExitStateChunk
}
