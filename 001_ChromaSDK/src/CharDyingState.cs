using UnityEngine;
using FSM;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class CharDyingState : CharBaseState
{
	public CharDyingState()
		: base() { }
	
	public override int stateType { get { return (int)NetworkDefs.CHAR_STATE.DYING; } }

	// EVENTS
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
        base.EnterState(previousState);
		_char.FaceTarget();
		_char.statusEffects.ClearAllStatus();
		_char.charEffects.StopAllEffects();
		_char.anim.SetBool("Dead", true);
	}

	// PHYSICS UPDATE
	public override void FixedUpdate()
	{
		if(_char != null)
		{
			_char.ApplyFriction();

			AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
			if(stateInfo.IsName("Base.Death"))
			{
				if(stateInfo.normalizedTime >= 0.99f)
					_char.body.velocity = Vector2.zero;

				if(_char.body.velocity == Vector2.zero)
				{
					_char.GetComponent<Collider2D>().enabled = false;
				}
			}
		}
	}

	public void UpdateAnimator()
	{

	}

	public override void OnCollisionEnter2D(Collision2D coll)
	{
		
	}

	public override void ExitState(FSMState<MonoBehaviour> previousState)
	{
        _char.anim.SetBool("Dead", false);
	}

	public override bool CanTakeDamage(Character.HitType hitType)
	{
		return false;
	}
}
