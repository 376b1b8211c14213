/*
 * Blocking state for the Knight: it sets the blocking stance on entry and drops back to the normal
 * stance on a block button press. The handler is added on enter and removed on exit, so it only
 * fires while this state is active.
 */
using FSM;
using UnityEngine;
using UnityEngine.Events;

public class KnightBlockingState : CharBlockingState
{
    public override void EnterState(FSMState<MonoBehaviour> previousState)
    {
        base.EnterState(previousState);

        _char.OnPlayerBlockBtnDown += HandleOnPlayerBlockBtnDown;
        _char.stance = Character.Stance.BLOCKING;
    }

    private void HandleOnPlayerBlockBtnDown()
    {
        _char.stance = Character.Stance.NORMAL;
    }

    public override void ExitState(FSMState<MonoBehaviour> previousState)
    {
        base.ExitState(previousState);

        _char.OnPlayerBlockBtnDown -= HandleOnPlayerBlockBtnDown;
    }
}
