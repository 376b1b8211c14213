/*
 * Base for character FSM states: EnterState caches the owning Character, plus its NetworkObject
 * when connected, so subclasses call base.EnterState before touching _char.
 */
using UnityEngine;
using FSM;
using GameSparks.RT;

/// <summary>
/// made to standardize base behaviour for character states.
/// </summary>
public class CharBaseState : MonoBehaviourFSMState 
{
	protected Character	_char;
	protected NetworkObject networkObject;

	public CharBaseState()
		: base() { }
	
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
		_char = ParentMachine.Owner as Character;
		if (RemoteCtrl.connected)
		{
			networkObject = _char.GetComponent<NetworkObject>();
		}
	}
	
	protected virtual void DefaultTriggerUltimate()
	{
		// The ultimate fires only if both the stage and the character allow it; otherwise the
		// current state stays.
		if (!StageManager.instance.CanUltimate())
			return;
		

		if(!_char.CanUltimate())
			return;
		
		ParentMachine.GoToState(_char.charStates.ultimate);
		
	}

	public virtual bool CanTakeDamage(Character.HitType hitType)
	{
		return true;
	}
}
