/*
 * Extends NetworkObject for characters. Besides the transform, each message carries the
 * character's move input, state-machine state, HP, roll cooldown, charge timers, block endurance,
 * stamina and stance, and incoming messages write these back to the Character. Awake turns off
 * position extrapolation. On peers that do not own the character, each update instead passes a
 * velocity to the RemoteController, taken from the received velocity or from the last two
 * snapshots. FreezeState holds the remote state machine to an expected sequence of states until
 * that sequence arrives or a timeout passes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class NetworkObject_Character : NetworkObject
{
    //remote control
    public RemoteController remoteController;
    /// <summary>
    /// Time.time deadline after which updateState drops the state freeze.
    /// </summary>
    float freezeStateTime = 0;

    /// <summary>
    /// One step of a freeze sequence; any of its one or two states counts as a match, compared by
    /// ToString.
    /// </summary>
    public class FreezeStates
    {
        private List<FSM.MonoBehaviourFSMState> states;
        public FreezeStates(FSM.MonoBehaviourFSMState state)
        {
            states = new List<FSM.MonoBehaviourFSMState>();
            states.Add(state);
        }
        public FreezeStates(FSM.MonoBehaviourFSMState state1, FSM.MonoBehaviourFSMState state2)
        {
            states = new List<FSM.MonoBehaviourFSMState>();
            states.Add(state1);
            states.Add(state2);
        }
        public bool IsState(FSM.MonoBehaviourFSMState state)
        {
            foreach (FSM.MonoBehaviourFSMState st in states)
            {
                if (st.ToString() == state.ToString())
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Expected sequence of steps; freezeStateIndex points at the next one that must arrive.
    /// </summary>
    FreezeStates[] freezeState;
    int freezeStateIndex = 0;

    Character character;

	protected override void Awake ()
    {
        base.Awake();
        character = base.GetComponent<Character>();
        // UpdatePos then moves straight to the received target, and notifyDestroy false is what
        // OnDestroy passes to RemoteCtrl.Remove.
        positionEstimation = false;
        notifyDestroy = false;
    }
    
    protected override void Start()
    {
        base.Start();
    }
	
    protected override void Update()
    {
        // Re-checks the mode because base.Update returns silently, and updateState must run in the
        // same mode only.
        if (RemoteCtrl.Instance.updateModeSet != RemoteCtrl.UpdateMode.VARIABLE) return;
        base.Update();
        updateState();
    }

    protected override void FixedUpdate()
    {
        if (RemoteCtrl.Instance.updateModeSet != RemoteCtrl.UpdateMode.FIXED) return;
        base.FixedUpdate();
        updateState();
    }

    private void updateState()
    {
        if (freezeState != null)
        {
            // Once the timeout passes, the freeze is dropped and the state machine is released
            // even if the sequence never finished.
            if (Time.time > freezeStateTime)
            {
                freezeState = null;
                freezeStateTime = 0;
                freezeStateIndex = 0;

                if (character)
                {
                    character.FSM.freezeState = false;
                }
            }
        }

        if (!RemoteCtrlSE.networkEnable)
            return;

        //if I am a local controller
        if (RemoteCtrl.localPeerId == ownerPeerID) return;

        float deltaTime = targetPosLocalTime-lastTargetPosLocalTime;
        // && binds tighter than ||, so this reads (time gap positive and both snapshots present)
        // or a velocity was received.
        if (deltaTime > 0.0f && targetPos!=null && lastTargetPos!=null || velocity != null)
        {
            if (remoteController != null)
            {
                //measure velocity
                if (velocity != null)
                    remoteController.SetVelocity((Vector2)velocity);
                else
                {
                    // Example: from (3,0) to (5,0) over 0.5 s gives a velocity of (4,0).
                    Vector3 velocity = ((Vector3)targetPos - (Vector3)lastTargetPos) / deltaTime;
                    remoteController.SetVelocity(new Vector2(velocity.x, velocity.y));
                }
            }
            else
            {
                Debug.Log("Remote controller for peer " + ownerPeerID + " has been destroyed!");
            }
        }
    }

    public override void SetNetworkDataExt(StructuredData data, float remote_time, double remoet_server_time, float in_latenc)
    {
        if (character)
        {
            character.moveInput = data.GetVector2(NetworkDefs.CHARACTER_MOVE_INPUT);

            int charState = data.GetInt(NetworkDefs.CHARACTER_STATE);
            // An out-of-range index yields null, and the whole state update is skipped.
            FSM.MonoBehaviourFSMState state = character.charStates.states.ElementAtOrDefault(charState);

            if (state != null)
            {
                // While frozen, a matching state advances the sequence, and any other state is
                // replaced by the current one; e.g. steps [A],[B,C] are released after receiving
                // A, then C.
                if (freezeState != null)
                {
                    if (freezeState[freezeStateIndex].IsState(state))
                    {
                        freezeStateIndex++;
                        if (freezeStateIndex >= freezeState.Length)
                        {
                            freezeState = null;
                            freezeStateTime = 0;
                            character.FSM.freezeState = false;

                        }
                    }
                    else
                    {
                        state = character.FSM.CurrentState;
                    }
                }
                // Transitions only when the state name differs, so the current state is not
                // re-entered.
                if (character.FSM.CurrentState.ToString() != state.ToString())
                {
                    character.FSM.GoToState(state);
                }
            }
            // HP travels as a float and is truncated back to int.
            character.currentHP = (int)data.GetFloat(NetworkDefs.CHARACTER_HP);
            character.dodgeCooldown = data.GetFloat(NetworkDefs.CHARACTER_ROLL_CD);
            character.timeCharging = data.GetFloat(NetworkDefs.CHARACTER_CHARGING1);
            character.chargeTime = data.GetFloat(NetworkDefs.CHARACTER_CHARGING2);
            character.blockEndurance = data.GetInt(NetworkDefs.CHARACTER_BLOCK);
            character.CurrentStamina = data.GetFloat(NetworkDefs.CHARACTER_STAMINA);
            character.stance = (Character.Stance)data.GetInt(NetworkDefs.CHARACTER_STANCE);
        }
    }
        
    public override void GetNetworkDataExt(StructuredData data)
    {
        if (character)
        {
            data.SetVector2(NetworkDefs.CHARACTER_MOVE_INPUT, character.moveInput);
            // The receiver uses this value as an index into charStates.states, so stateType must
            // match that list's order.
            data.SetInt(NetworkDefs.CHARACTER_STATE, character.FSM.CurrentState.stateType);
            data.SetFloat(NetworkDefs.CHARACTER_HP, character.currentHP);
            data.SetFloat(NetworkDefs.CHARACTER_ROLL_CD, character.dodgeCooldown);
            data.SetFloat(NetworkDefs.CHARACTER_CHARGING1, character.timeCharging);
            data.SetFloat(NetworkDefs.CHARACTER_CHARGING2, character.chargeTime);
            data.SetInt(NetworkDefs.CHARACTER_BLOCK, character.blockEndurance);
            data.SetFloat(NetworkDefs.CHARACTER_STAMINA, character.CurrentStamina);
            data.SetInt(NetworkDefs.CHARACTER_STANCE, (int)character.stance);
        }
    }

    /// <summary>
    /// Ends the freeze at once and releases the state machine.
    /// </summary>
    public void UnfreezeState()
    {
        freezeStateTime = 0;
        freezeState = null;
        freezeStateIndex = 0;

        if (character)
        {
            character.FSM.freezeState = false;
        }
    }

    /// <summary>
    /// timeout is in seconds from now; the sequence starts at its first step.
    /// </summary>
    public void FreezeState(FreezeStates[] state, float timeout)
    {
        freezeStateTime = Time.time + timeout;
        freezeState = state;
        freezeStateIndex = 0;
        if (character)
        {
            character.FSM.freezeState = true;
        }
    }
}
