using UnityEngine;

namespace FSM
{
	/// <summary>
	/// One state of a StateMachine. The machine sets ParentMachine before EnterState and clears it
	/// after ExitState, so a state left behind cannot move the machine any more.
	/// </summary>
	public class FSMState<T>
	{
		public StateMachine<T> ParentMachine { get; internal set; }

		/// <summary>Network id of the state; -1 for states that are never sent.</summary>
		public virtual int stateType { get { return -1; } }

		public virtual void EnterState(FSMState<T> previousState) { }

		public virtual void ExitState(FSMState<T> nextState) { }

		public virtual void FixedUpdate() { }

		public virtual void OnCollisionEnter2D(Collision2D coll) { }

		public virtual void OnTriggerEnter2D(Collider2D other) { }
	}
}
