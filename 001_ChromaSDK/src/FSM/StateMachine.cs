using System.Collections.Generic;
using UnityEngine;

namespace FSM
{
	/// <summary>
	/// Runs one state at a time for its owner. GoToState calls ExitState(next) on the old state,
	/// then EnterState(previous) on the new one. While freezeState is set, transitions are refused
	/// and the current state holds. After EnableHistory, every transition is remembered with its
	/// time (the last two seconds), so StateAt can tell which state was current at a past moment.
	/// </summary>
	public class StateMachine<T>
	{
		const float HistorySeconds = 2f;

		struct Entry
		{
			public float time;
			public FSMState<T> state;
		}

		List<Entry> history;

		public T Owner { get; private set; }
		public FSMState<T> CurrentState { get; private set; }
		public bool freezeState;

		public StateMachine(T owner)
		{
			Owner = owner;
		}

		public void GoToState(FSMState<T> newState)
		{
			if (freezeState || newState == null)
				return;

			FSMState<T> previous = CurrentState;
			if (previous != null)
			{
				previous.ExitState(newState);
				previous.ParentMachine = null;
			}

			CurrentState = newState;
			if (history != null)
			{
				history.RemoveAll(e => e.time < Time.time - HistorySeconds);
				history.Add(new Entry { time = Time.time, state = newState });
			}

			newState.ParentMachine = this;
			newState.EnterState(previous);
		}

		public void EnableHistory()
		{
			if (history == null)
			{
				history = new List<Entry>();
				if (CurrentState != null)
					history.Add(new Entry { time = Time.time, state = CurrentState });
			}
		}

		/// <summary>
		/// The state that was current at the given time (Time.time scale); the oldest one kept when
		/// the time is older than the history, null when history is off or empty.
		/// </summary>
		public FSMState<T> StateAt(float time)
		{
			if (history == null || history.Count == 0)
				return null;

			FSMState<T> found = history[0].state;
			foreach (Entry e in history)
			{
				if (e.time > time)
					break;
				found = e.state;
			}
			return found;
		}
	}

	/// <summary>
	/// The machine of a MonoBehaviour owner, whose states are MonoBehaviourFSMStates.
	/// </summary>
	public class MonoBehaviourFSM : StateMachine<MonoBehaviour>
	{
		public MonoBehaviourFSM(MonoBehaviour owner) : base(owner) { }

		public new MonoBehaviourFSMState CurrentState
		{
			get { return base.CurrentState as MonoBehaviourFSMState; }
		}
	}
}
