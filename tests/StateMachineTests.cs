/*
 * Checks the finite-state machine on a MonoBehaviour owner, and the camera shake extension, with
 * both stepped through EngineLoop.
 */
using FSM;
using UnityEngine;
using Xunit;

public class StateMachineTests
{
	class PlainState : MonoBehaviourFSMState
	{
	}

	[Fact]
	public void State_machine_freezes_and_remembers_and_camera_shake_returns()
	{
		EngineLoop.Reset();
		new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
		var owner = new GameObject("owner").AddComponent<CharacterEffects>();
		var fsm = new MonoBehaviourFSM(owner);
		var a = new PlainState();
		var b = new PlainState();
		// History is turned on before the first change, so StateAt can find the state held at a
		// past time: 0.2 s falls within a's half second.
		fsm.EnableHistory();
		fsm.GoToState(a);
		EngineLoop.RunFor(0.5f);
		fsm.GoToState(b);
		Assert.Same(b, fsm.CurrentState);
		Assert.Null(a.ParentMachine);
		Assert.Same(a, fsm.StateAt(0.2f));
		// While freezeState is set, GoToState leaves the current state unchanged.
		fsm.freezeState = true;
		fsm.GoToState(a);
		Assert.Same(b, fsm.CurrentState);

		Camera cam = Camera.main;
		cam.transform.position = new Vector3(1f, 2f, -10f);
		cam.Shake(0.5f, 3f, 0.5f);
		EngineLoop.Run(3);
		Assert.NotEqual(new Vector3(1f, 2f, -10f), cam.transform.position);
		EngineLoop.RunFor(1f);
		// Once the shake is over, the camera is back within 1e-4 of its starting place.
		Assert.True((cam.transform.position - new Vector3(1f, 2f, -10f)).magnitude < 1e-4f);
	}
}
