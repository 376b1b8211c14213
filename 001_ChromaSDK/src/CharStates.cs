/*
 * Builds a fixed table of character FSM states, indexed by the integer constants, with one new
 * instance per slot. Named properties read from the matching slot, and some of them can also
 * replace it. Because every property goes through the array, a state swapped in with a setter is
 * also what any caller indexing states[] gets. catchingShield is a separate field outside the
 * table and is not assigned here.
 */
using UnityEngine;
using Rewired;

public sealed class CharStates
{
	/// <summary>
	/// These constants double as array indices. StateMax is the count (10) and must stay one past
	/// the last state so the array has room for every slot.
	/// </summary>
	public const int StateMoving = 0;
	public const int StateRolling = 1;
	public const int StateShooting = 2;
	public const int StateCharging = 3;
	public const int StateBlocking = 4;
	public const int StateHit = 5;        
    public const int StateStumble = 6;
	public const int StateHarmless = 7;
	public const int StateDying = 8;
    public const int StateUltimate = 9;
    public const int StateMax = 10;

	public FSM.MonoBehaviourFSMState[] states;

	public CharStates()
	{
		// Sized to StateMax, so indices 0 to 9 are valid; the lines below fill every slot.
		states = new FSM.MonoBehaviourFSMState[StateMax];

		states[StateMoving] = new CharMovingState();
		states[StateRolling] = new CharRollingState();
		states[StateShooting] = new CharShootingState();
		states[StateCharging] = new CharChargingState();
        states[StateBlocking] = new CharBlockingState();
        states[StateHit] = new CharGettingHitState();
		states[StateStumble] = new CharStumbleState();
		states[StateHarmless] = new CharHarmlessState();
		states[StateDying] = new CharDyingState();
        states[StateUltimate] = new CharUltimateState();
	}

	//------------------------------------------------------------------
	// Properties
	//------------------------------------------------------------------
	public FSM.MonoBehaviourFSMState moving
	{
		get { return states[StateMoving]; }
		set { states[StateMoving] = value; }
	}
	public FSM.MonoBehaviourFSMState shooting
	{
		get { return states[StateShooting]; }
		set { states[StateShooting] = value; }
	}
	public FSM.MonoBehaviourFSMState dying
	{
		get { return states[StateDying]; }
		set { states[StateDying] = value; }
	}
	public FSM.MonoBehaviourFSMState gettingHit
	{
		get { return states[StateHit]; }
	}
	public FSM.MonoBehaviourFSMState blocking
	{
		get { return states[StateBlocking]; }
		set { states[StateBlocking] = value; }
	}
	public FSM.MonoBehaviourFSMState harmless
	{
		get { return states[StateHarmless]; }
	}
    public FSM.MonoBehaviourFSMState ultimate
    {
        get { return states[StateUltimate]; }
    }

    public FSM.MonoBehaviourFSMState rolling
    {
        get { return states[StateRolling]; }
    }

    public FSM.MonoBehaviourFSMState charging
    {
        get { return states[StateCharging]; }
    }

	/// <summary>
	/// Stumbling state
	/// </summary>
	public FSM.MonoBehaviourFSMState stumbling
	{
		get { return states[StateStumble]; }
	}
	public FSM.MonoBehaviourFSMState catchingShield;
}
