/*
 * Shooting state for the Knight: block can interrupt a throw once the Throw animation is at least
 * 30% through and blocking is allowed. It then toggles the stance, faces the target when blocking,
 * and returns to moving.
 */
using UnityEngine;
using UnityEngine.Events;
using FSM;

public class KnightShootingState : CharShootingState
{
    protected override void HandleOnPlayerBlockBtnPressed()
    {
        var animStateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);

        if(animStateInfo.IsName("Base.Throw") && animStateInfo.normalizedTime >= 0.3f)
        {
            if(_char.BlockBehaviour != null && _char.BlockBehaviour.CanBlock(_char))
            {
                _char.stance = _char.stance == Character.Stance.NORMAL?
                               Character.Stance.BLOCKING : Character.Stance.NORMAL;

                if(_char.stance == Character.Stance.BLOCKING) _char.FaceTarget();

                ParentMachine.GoToState(_char.charStates.moving);
            }
        }
    }
}
