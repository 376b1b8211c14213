using UnityEngine;

namespace FSM
{
	/// <summary>
	/// State of a machine owned by a MonoBehaviour (characters and weapons).
	/// </summary>
	public class MonoBehaviourFSMState : FSMState<MonoBehaviour>
	{
	}
}
