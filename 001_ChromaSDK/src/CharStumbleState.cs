/*
 * Plays a stumble. Entering sets the Stumble animation, plays a sound, shakes the camera, may
 * rumble the controller and starts a coroutine that returns to moving once the character has
 * slowed down. While the stumble lasts, each fixed step applies friction and decelerates the
 * movement by 0.92.
 */
using FSM;
using System.Collections;
using UnityEngine;

public class CharStumbleState : CharBaseState
{
	#region enterStateChunk
	public override int stateType { get { return (int)Character.StateType.STUMBLE; } }
	public CharStumbleState() : base() { }
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
		base.EnterState(previousState);

		_char.anim.SetBool("Stumble", true);

		//play immediate stumble sound
		SoundManager.instance.RandomizeSfx(1, false, 0.9f, 1.1f, 0, _char.sounds.sndStumble);

		_char.StartCoroutine(checkForStop());

		//Camera shake
		Camera.main.Shake(0.9f, 0.9f, 0.35f);
		// Rumble defaults to on when the player has no controller; otherwise the controller's
		// setting decides.
		bool rumble = true;
        if (_char.pInfo.charController != null)
            rumble = _char.pInfo.charController.rumbleEnable;

		if(rumble)
			_char.StartCoroutine(_char.RumbleController(0.35f, 0.5f));
	}
	#endregion enterStateChunk
	
	#region FixedUpdateChunk
	public override void FixedUpdate()
	{
		if( _char != null )
		{
			_char.ApplyFriction();
			_char.DecelerateMovement(0.92f);
		}
	}

	public void UpdateAnimator() {}

	private IEnumerator checkForStop()
	{
		// After a 0.2 s delay the loop polls every physics step until speed falls to 5% of
		// maxSpeed, for example to 0.5 when maxSpeed is 10.
		yield return new WaitForSeconds(0.2f);

		while(_char.GetVelocity().magnitude > (_char.maxSpeed * 0.05f))
			yield return new WaitForFixedUpdate();

		// Checked after the wait because the character or the machine link may be gone by then.
		if(_char && ParentMachine != null)
			ParentMachine.GoToState(_char.charStates.moving);
	}
	#endregion FixedUpdateChunk

	#region ExitStateChunk
	public override void OnCollisionEnter2D(Collision2D coll) {}

	public override void ExitState(FSMState<MonoBehaviour> previousState)
	{
		_char.anim.SetBool("Stumble", false);
		_char.anim.SetBool("Roll", false);
	}
	#endregion ExitStateChunk
}
