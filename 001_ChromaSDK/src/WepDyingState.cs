/*
 * State-machine state for a dying weapon. On entry it takes the owning Weapon and marks it
 * harmless; its update, trigger, collision and exit handlers do nothing.
 */
using FSM;
using UnityEngine;

public class WepDyingState : MonoBehaviourFSMState
{
    Weapon _wep;

    public override void EnterState(FSMState<MonoBehaviour> previousState)
    {
        this._wep = this.ParentMachine.Owner as Weapon;
        this._wep.isHarmful = false;
    }
    
    public override void FixedUpdate()
    {
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
    }

    public override void OnCollisionEnter2D(Collision2D coll)
    {
    }

    public override void ExitState(FSMState<MonoBehaviour> nextState)
    {
    }
}
