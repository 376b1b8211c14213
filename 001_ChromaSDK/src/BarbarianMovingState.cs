/*
 * Moving state for the Barbarian: while shoot is held it adds charge time, but only when the hook
 * is not flying, then defers to CanCharge to switch into charging.
 */
using FSM;
using UnityEngine;
using UnityEngine.Events;

public class BarbarianMovingState : CharMovingState
{
    protected Barbarian barb;

    public override void EnterState(FSMState<MonoBehaviour> previousState)
    {
        base.EnterState(previousState);

        // Cast once on entry; this state assumes its character is a Barbarian.
        barb = (Barbarian)_char;
    }

    protected override void HandleOnPlayerShootBtnPressed()
    {
        if (!barb.hookChain.chainHook.isShooting)
        {
            // Charge time grows by frame time and is capped at 0.5 seconds.
            _char.chargeTime = Mathf.Min(_char.chargeTime + Time.deltaTime, 0.5f);
        }

        if (_char.CanCharge()) ParentMachine.GoToState(_char.charStates.charging);
    }
}
