/*
 * Runs a character's ultimate. Entering starts the Ultimate animation on unscaled time, faces the
 * target, lifts the sprite into the Foreground sorting layer and tells the stage the ultimate is
 * running. A coroutine waits for the Ultimate clip to start, casts the ultimate, then waits for
 * the clip to nearly end. It then restores the sprite sorting and normal animator timing before
 * returning to moving. ExitState only clears the animation flag and the stage's ultimate flag.
 */
using FSM;
using System.Collections;
using UnityEngine;

public class CharUltimateState : CharBaseState
{
	#region enterStateChunk

	public override int stateType { get { return (int)Character.StateType.ULTIMATE; } }
	public CharUltimateState() : base() { }

    /// <summary>
    /// Saved on entry and restored by UltimateEffect, not by ExitState.
    /// </summary>
    private int lastLayer;
    private int lastOrderInLayer;

	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
        base.EnterState(previousState);

		_char.anim.SetBool("Ultimate", true);
		// Unscaled time lets the animation keep playing even if the time scale changes during the
		// ultimate.
		_char.anim.updateMode = AnimatorUpdateMode.UnscaledTime;
		_char.FaceTarget();

        lastLayer = _char.spriteRenderer.sortingLayerID;
        lastOrderInLayer = _char.spriteRenderer.sortingOrder;
        _char.spriteRenderer.sortingLayerName = "Foreground";
        _char.spriteRenderer.sortingOrder = 6;

        StageManager.instance.RunUltimate(true);

		_char.StartCoroutine(UltimateEffect());
	}

	private IEnumerator UltimateEffect()
	{
		// Waits one frame so the animator can act on the Ultimate flag before the clip name is
		// checked.
		yield return null;
		AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
		while(!stateInfo.IsName("Base.Ultimate"))
		{
			stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
			yield return null;
		}

		_char.CastUltimate();

		// Either the clip ending or reaching 0.99 of its length ends the wait.
		while(stateInfo.IsName("Base.Ultimate"))
		{
			if(stateInfo.normalizedTime >= 0.99f)
	            break;
			stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
			yield return null;
		}

        _char.spriteRenderer.sortingLayerID = lastLayer;
        _char.spriteRenderer.sortingOrder = lastOrderInLayer;
        _char.anim.updateMode = AnimatorUpdateMode.Normal;
        
		// The machine clears ParentMachine when the state is left, e.g. by a hit or death.
		if(ParentMachine != null)
			ParentMachine.GoToState(_char.charStates.moving);
	}
	#endregion enterStateChunk

	#region ExitStateChunk

	public override void ExitState(FSMState<MonoBehaviour> previousState)
	{
		_char.anim.SetBool("Ultimate", false);
		StageManager.instance.RunUltimate(false);
	}
	#endregion ExitStateChunk
}
