/*
 * Moving state for the Knight that treats blocking as a stance rather than only a separate state.
 * The block button toggles between NORMAL and BLOCKING, and the blocking stance halves movement.
 * Shoot while blocking starts the block cooldown and enters the blocking state when the block
 * behaviour allows it. A static block event drops the stance once endurance reaches zero; it is
 * subscribed on enter and removed on exit.
 */
using FSM;
using UnityEngine;
using UnityEngine.Events;

public class KnightMovingState : CharMovingState
{
    public override void EnterState(FSMState<MonoBehaviour> previousState)
    {
        base.EnterState(previousState);

        Character.OnCharBlocked += HandleOnCharBlocked;

        // Coming back into this state with endurance below 1 cancels a leftover blocking stance.
        if(_char.stance == Character.Stance.BLOCKING && _char.blockEndurance < 1)
            _char.stance = Character.Stance.NORMAL;
    }

    public override void FixedUpdate()
    {
        if (_char != null)
        {
            // Movement behaviour
            if(_char.stance == Character.Stance.NORMAL)
                _char.MovePlayer(1f);
            else
                _char.MovePlayer(0.5f);

            _char.ApplyFriction();
            UpdateAnimator();
        }
    }

    protected override void HandleOnPlayerDodgeBtnPressed()
    {
        // Dodging breaks the stance before the base dodge handling runs.
        if(_char.stance == Character.Stance.BLOCKING)
            _char.stance = Character.Stance.NORMAL;

        base.HandleOnPlayerDodgeBtnPressed();
    }

    protected override void HandleOnPlayerBlockBtnPressed()
    {
        // Entering the stance needs endurance above zero; leaving it has no condition. Once
        // blocking, the knight turns to its target.
        if (_char.stance == Character.Stance.NORMAL)
        {
            if (_char.blockEndurance > 0)
            {
                _char.stance = Character.Stance.BLOCKING;
            }
        }
        else if (_char.stance == Character.Stance.BLOCKING)
        {
            _char.stance = Character.Stance.NORMAL;
        }

        if (_char.stance == Character.Stance.BLOCKING) _char.FaceTarget();
    }

    protected override void HandleOnPlayerShootBtnPressed()
    {
        if(_char.stance != Character.Stance.BLOCKING)
        {
            base.HandleOnPlayerShootBtnPressed();
        }
        else if(_char.BlockBehaviour != null)
        {
            if (_char.BlockBehaviour.CanBlock(_char))
            {
                // The cooldown coroutine starts before the switch, and ShieldBlock refuses the
                // next block until it runs out.
                _char.StartCoroutine(_char.UpdateBlockCooldown());
                ParentMachine.GoToState(_char.charStates.blocking);
            }
        }
    }

    protected override void HandleOnPlayerShootBtnReleased()
    {
        // Shoot release is ignored while blocking, because the press was used for the block.
        if (_char.stance == (Character.Stance.BLOCKING)) return;

        base.HandleOnPlayerShootBtnReleased();
    }

    private void HandleOnCharBlocked(Character character, Vector2 position, float damage, bool isCharged)
    {
        // The event is static and fires for every character, so it is filtered to this state's own
        // character.
        if (character == _char && _char.blockEndurance == 0 && _char.stance == Character.Stance.BLOCKING)
        {
            _char.stance = Character.Stance.NORMAL;
        }
    }

    public override void ExitState(FSMState<MonoBehaviour> previousState)
    {
        base.ExitState(previousState);

        Character.OnCharBlocked -= HandleOnCharBlocked;
    }
}
