/*
 * Drives charging. Entering starts the charging animation, the absorb effect and the looping
 * charge sound, and hooks the shoot button. Each shoot-pressed event adds Time.deltaTime to
 * chargeTime, and timeCharging lags it by half a second. Once timeCharging reaches
 * timeForChargedShot, FixedUpdate plays the charged-ready effects and sound a single time, guarded
 * by _startedStroke. Releasing shoots if the weapon allows and always resets the charge. ExitState
 * undoes the effects and sound, and keeps the charge only when moving into the getting-hit state.
 */
using UnityEngine;
using FSM;
using GameSparks.RT;
using Newtonsoft.Json;
using UnityEngine.Events;

public class CharChargingState : CharBaseState
{
	GameObject _chargeOutline;
	bool _startedStroke;

	public CharChargingState()
		: base() { }

	public override int stateType { get { return (int)NetworkDefs.CHAR_STATE.CHARGE; } }
	
	// EVENTS
	public override void EnterState(FSMState<MonoBehaviour> previousState)
	{
		base.EnterState(previousState);

		_char.anim.SetBool("Charging", true);
		_char.charEffects.StartChargeAbsorb();

		SoundManager.instance.RandomizeSfx(1.0f, true, 1.0f, 1.0f, 0f, _char.sounds.sndCharge);

		_char.FaceTarget();
		if(_char.facingTargetDirection == -1)
		{
			_char.charEffects.chargeAbsorbEmitter.transform.localScale = new Vector3(-1f,1f,1f);
		}

		_char.OnPlayerShootBtnPressed += HandleOnPlayerShootBtnPressed;
		_char.OnPlayerShootBtnReleased += HandleOnPlayerShootBtnReleased;
	}

	// PHYSICS UPDATE
	public override void FixedUpdate()
	{
		if(_char != null)
		{
			_char.MovePlayer(0.5f);
			_char.ApplyFriction();

			if(_char.timeCharging >= _char.timeForChargedShot && !_startedStroke)
			{
				_char.charEffects.StartChargeStroke();
				_startedStroke = true;

				VFXManager.instance.PlayEffect(VFXManager.effects.IMPACT_BIG, _char.charCenter.transform.position);
				VFXManager.instance.PlayEffect(VFXManager.effects.SHOCKWAVE_CHARGE, _char.charCenter.transform.position);
				VFXManager.instance.PlayEffect(VFXManager.effects.IMPACT_GROUND_SMOKE, _char.transform.position);

                if (_char.sounds.sndChargeReady != null && _char.sounds.sndChargeReady.Length > 0)
				{
					SoundManager.instance.PlaySingleSfx(1.0f, false, _char.sounds.sndChargeReady[0]);
					// The looping charge sound is stopped once the ready sound plays, which only
					// happens when a ready clip exists.
					if(SoundManager.instance.IsLoopingSfxPlaying(_char.sounds.sndCharge[0]))
						SoundManager.instance.StopSfx(_char.sounds.sndCharge[0]);
				}

				if(_char.charEffects.chargeExplosionParticles)
					_char.charEffects.chargeExplosionParticles.PlayFP();
				_char.charEffects.chargeDust.PlayFP();
				_char.charEffects.StopChargeAbsorb();
			}

			UpdateAnimator();
		}
	}

	public void UpdateAnimator()
	{
		_char.anim.SetFloat("Speed", _char.GetSpeedForAnimator());
		_char.anim.SetFloat("VelX", _char.body.velocity.x);

		// Animator speed follows physical speed, so at half of maxSpeed the clip plays at 0.5x;
		// standing still uses 1x so frames still advance.
		_char.anim.speed = (_char.body.velocity.magnitude > 0f) ? _char.body.velocity.magnitude / _char.maxSpeed : 1f;

		_char.anim.SetFloat("Charged", _char.isChargedShot ? 1f : 0f);
	}
	
	protected virtual void HandleOnPlayerShootBtnPressed()
	{
		_char.chargeTime += Time.deltaTime;
		// The first half-second of holding does not count: chargeTime 0.8 gives timeCharging 0.3.
		_char.timeCharging = _char.chargeTime - 0.5f;
	}
	
	protected virtual void HandleOnPlayerShootBtnReleased()
	{
		if(_char.wepSocket.CanShoot())
		{
			_char.wepSocket.Shoot();

			_char.StartCoroutine(_char.UpdateShootCooldown());
			ParentMachine.GoToState(_char.charStates.shooting);
		}
		
		_char.ResetCharge();
	}

	public override void OnCollisionEnter2D(Collision2D coll)
	{
		
	}

	public override void ExitState(FSMState<MonoBehaviour> nextState)
	{
		_char.anim.speed = 1f;
		_char.charEffects.StopChargeAbsorb();
		_char.charEffects.StopChargeStroke();
		
		_char.charEffects.chargeDust.StopFP();

		_startedStroke = false;
		_char.anim.SetBool("Charging", false);

		// The charge survives a hit, so CharGettingHitState can reduce it instead of it being
		// wiped here.
		if (nextState != _char.charStates.gettingHit)
		{
			_char.ResetCharge();
		}

		SoundManager.instance.StopSfx(_char.sounds.sndCharge);


		_char.OnPlayerShootBtnPressed -= HandleOnPlayerShootBtnPressed;
		_char.OnPlayerShootBtnReleased -= HandleOnPlayerShootBtnReleased;
	}
}
