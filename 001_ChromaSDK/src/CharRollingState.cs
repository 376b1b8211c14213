/*
 * Performs a roll. Entering turns off position estimation on the character's network object after
 * saving the old setting, plays the roll animation and sounds, starts a ghost-trail coroutine and
 * hooks shoot and block input. Each physics step damps velocity and returns to moving when the
 * roll clip ends; block input can cancel into blocking after rollCancelIntoBlockPercent. Trigger
 * contacts during the roll cause a stumble against rolling players or stumble obstacles, or pick
 * up power-ups and team orbs. ExitState stops the trail, unhooks input and restores the saved
 * estimation setting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FSM;
using GameSparks.RT;
using Newtonsoft.Json;
using System;

public class CharRollingState : CharBaseState
{
	/// <summary>
	/// This doubles as the trail loop's run flag: LeaveTrail keeps going while it is non-null, and
	/// ExitState nulls it after stopping the coroutine.
	/// </summary>
	IEnumerator	trailRoutineReference;
    /// <summary>
    /// Holds the positionEstimation value saved on entry and written back on exit.
    /// </summary>
    bool initialExtrapolationState;
    float rollEnterTime;
	public CharRollingState()
		: base() { }

	public override int stateType { get { return (int)NetworkDefs.CHAR_STATE.ROLL; } }

	// EVENTS
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
        base.EnterState(previousState);
		_char = ParentMachine.Owner as Character;

        NetworkObject_Character networkObject = _char.GetComponent<NetworkObject_Character>();

        if(networkObject != null)
        {

            initialExtrapolationState = networkObject.positionEstimation;
            networkObject.positionEstimation = false;
        }

		_char.anim.SetFloat("InputX", Mathf.Sign(_char.moveInput.x));
		_char.anim.SetBool("Roll", true);
		SoundManager.instance.RandomizeSfx(0.7f, false, 0.9f, 1.1f, 0f, _char.sounds.sndRoll);
		
		if(_char.sounds.sndVoiceRoll.Length > 0)
		{
			// Random.Range with ints excludes the maximum, so it yields 1 to 9, and values above 3
			// give a 6 in 9 chance of a voice line.
			int voiceChance = UnityEngine.Random.Range(1,10);
			if(voiceChance > 3)
				SoundManager.instance.RandomizeSfx(1f, false, 1f, 1f, 0f, _char.sounds.sndVoiceRoll);
		}

		// A new trail coroutine starts only when none is recorded.
		if (trailRoutineReference == null)
		{
			trailRoutineReference = LeaveTrail();
			_char.StartCoroutine(trailRoutineReference);
		}

		if(_char.charEffects.rollParticlesTrail != null)
		{
			// Trail particles are turned to match facing: a scale.x of exactly 1 gives 90 degrees
			// about Y, and anything else gives -90.
			int angle = _char.transform.localScale.x == 1f? 90: -90;
			_char.charEffects.rollParticlesTrail.transform.rotation = Quaternion.Euler(0, angle, 0f);
			_char.charEffects.rollParticlesTrail.PlayFP();
		}
		
		_char.OnPlayerShootBtnPressed += HandleOnPlayerShootBtnPressed;
		_char.OnPlayerShootBtnReleased += HandleOnPlayerShootBtnReleased;
		_char.OnPlayerBlockBtnDown += HandleOnPlayerBlockBtnPressed;
        rollEnterTime = Time.time;

    }

	// PHYSICS UPDATE
	public override void FixedUpdate()
	{
		if (_char != null)
		{
			AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.IsName("Base.Roll") || stateInfo.IsName("Base.Roll.Roll"))
			{
				if(stateInfo.normalizedTime >= 0.85f)
				{
					_char.MovePlayer(0.5f);
				}
                // Damping grows over the roll. The factor is 1 minus the elapsed seconds, clamped
                // to 0.83 to 0.92, so the first 0.08 s keep 92% per step and from 0.17 s on only
                // 83% is kept.
                float velSpeed = Mathf.Clamp(1f - (Time.time - rollEnterTime), 0.83f, 0.92f);
                _char.body.velocity *= velSpeed;
				if (stateInfo.normalizedTime >= 0.99f)
					ParentMachine.GoToState(_char.charStates.moving);
			}

			UpdateAnimator();
		}
	}

	public void UpdateAnimator()
	{
		_char.UpdateFlipSide();
		
	}

	public IEnumerator LeaveTrail()
	{
		while (trailRoutineReference != null)
		{
			// Ghosts spawn only above speed 15; slower frames just wait one frame.
			if (_char.body.velocity.magnitude > 15)
			{
				GameObject clone = UnityEngine.Object.Instantiate(_char.charEffects.ghostTrailPrefab) as GameObject;
				CharacterGhostTrail trail = clone.GetComponent<CharacterGhostTrail>();
				Color trailColor = _char.charColor;
				trailColor.a = 0.65f;
				trail.SetUp(_char.spriteRenderer, trailColor, 0.15f, 0.035f);
				
				_char.smokeEmitter.PlayFP();
                
                // The spacing is 0.075 s normally; under slow motion it becomes 0.15 times
                // timeScale, for example 0.075 s at timeScale 0.5.
                var interval = Time.timeScale < 1 ? 0.15f * Time.timeScale : 0.075f;
                yield return new WaitForSeconds(interval);

			}
			else
			{
				yield return null;
			}
		}
	}

    private void HandleOnPlayerShootBtnPressed()
	{
		if(_char.anim.GetCurrentAnimatorStateInfo(0).IsName("Base.Roll"))
		{

		}
		
	}
	
	private void HandleOnPlayerShootBtnReleased()
	{
		if(_char.anim.GetCurrentAnimatorStateInfo(0).IsName("Base.Roll"))
		{
		}
	}

	protected virtual void HandleOnPlayerBlockBtnPressed()
	{
		if( _char.anim.GetCurrentAnimatorStateInfo(0).IsName("Base.Roll") && 
			_char.anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= _char.rollCancelIntoBlockPercent && 
			_char.BlockBehaviour != null && _char.BlockBehaviour.CanBlock(_char) )
		{
			_char.StartCoroutine( _char.UpdateBlockCooldown() );
			ParentMachine.GoToState(_char.charStates.blocking);
		}
	}

	public override void OnCollisionEnter2D(Collision2D coll)
	{
		
	}
	
	public override void OnTriggerEnter2D(Collider2D other)
	{
		AnimatorStateInfo stateInfo = _char.anim.GetCurrentAnimatorStateInfo(0);
		if(stateInfo.IsName("Base.Roll"))
		{
			if(other.gameObject.tag == "Stumble"
				&& stateInfo.normalizedTime <= 0.85f)
			{
				bool colliderHasComponents = false;
				Obstacle obs = null;

				if(other.transform.parent.gameObject.tag == "Player")
				{
					Character c = other.transform.parent.gameObject.GetComponent<Character>(); 
					// Another player only counts as a stumble source if it is itself rolling or
					// stumbling; otherwise the contact is ignored.
					if(c.FSM.CurrentState == c.charStates.rolling || c.FSM.CurrentState == c.charStates.stumbling)
					{
						colliderHasComponents = true;
					}
					else
					{
						return;
					}
				}
				else if(other.transform.parent.gameObject.tag == "Obstacle")
				{
					obs = other.transform.parent.GetComponent<Obstacle>();
					if(obs.makesPlayerStumble)
						colliderHasComponents = true;
				}

				// The bounce needs speed above a quarter of dodgeForce. The velocity is zeroed and
				// 60% of it is applied backward as an impulse, so (20,0) becomes an impulse of
				// (-12,0).
				if(_char.GetVelocity().magnitude > _char.dodgeForce * 0.25f && colliderHasComponents)
				{
					var impactVelocity = _char.GetVelocity();
					Vector2 stumbleDirection = impactVelocity * -1f* 0.6f;
					_char.body.velocity  = Vector2.zero;
					_char.body.AddForce(stumbleDirection, ForceMode2D.Impulse);

					// The obstacle is passed the velocity taken before it was zeroed above.
					if(obs != null)
						obs.collisionFromPlayer(impactVelocity);

					ParentMachine.GoToState(_char.charStates.stumbling);
				}
			}
			else if(other.gameObject.tag == "PowerUp")
			{
				bool catchPowerUp = true;
				// In remote play only the locally owned character picks up power-ups, and the
				// catch is then sent reliably with the power-up and character network IDs.
				if (RemoteCtrl.remotePlay)
				{
					var ID = _char.GetComponent<NetworkObject>();
					if (!ID.isLocal)
						catchPowerUp = false;
				}

				if (catchPowerUp)
				{
					PowerUp pup = other.GetComponentInParent<PowerUp>();
					if (pup != null)
					{
						pup.powerUpHit(_char);
						if (RemoteCtrl.remotePlay)
						{
							using (RTData data = RTData.Get())
							{
								data.SetString(1, pup.GetComponent<NetworkObject>().networkID);
								data.SetFloat(2, 0);

								data.SetString(3, _char.GetComponent<NetworkObject>().networkID);
								data.SetFloat(4, 1);//catched by character
								GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_PUP_CATCH, GameSparks.RT.GameSparksRT.DeliveryIntent.RELIABLE, data, 0);
								Debug.LogError("cathcing pup localy and sending to network");
							}
						}
					}
					TeamOrb orb = other.GetComponentInParent<TeamOrb>();
					if (orb != null)
						orb.OrbHit(_char);
				}
			}
		}
	}

	public override void ExitState(FSMState<MonoBehaviour> nextState)
	{
        // The Roll flag stays set when going into stumbling.
        if (nextState != _char.charStates.stumbling)
		{
			_char.anim.SetBool("Roll", false);
		}

		// Stopping the coroutine and clearing the reference lets the next roll start a fresh
		// trail.
		_char.StopCoroutine(trailRoutineReference);
		trailRoutineReference = null;
		_char.FaceTarget();

		if(_char.charEffects.rollParticlesTrail != null)
		{
			_char.charEffects.rollParticlesTrail.StopFP();
		}
		
		_char.OnPlayerShootBtnPressed -= HandleOnPlayerShootBtnPressed;
		_char.OnPlayerShootBtnReleased -= HandleOnPlayerShootBtnReleased;
		_char.OnPlayerBlockBtnDown -= HandleOnPlayerBlockBtnPressed;

        NetworkObject_Character networkObject = _char.GetComponent<NetworkObject_Character>();

        if (networkObject != null)
        {

            networkObject.positionEstimation = initialExtrapolationState;
        }
    }
}
