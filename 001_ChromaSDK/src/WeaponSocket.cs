/*
 * Abstract base for a character's weapon. While the socket is enabled, it listens for
 * special-button presses. Shoot checks cooldown and stamina, then spawns a shot after the
 * character's delay, hands the shot to RemoteCtrlSE when connected, or spawns at once when a name
 * is given. SpawnShot pays the stamina, creates or reuses the weapon, aims and flips it, keeps
 * charged instances for the special, and registers the shot on the network. Subclasses change the
 * shot through WeaponSpecificShoot and the special through _HandleOnPlayerSpecialButtonPressed.
 */
using UnityEngine;
using System.Collections;

public abstract class WeaponSocket : MonoBehaviour
{
	public Character character;
	protected bool charged;

	public GameObject weaponPrefab;
	public GameObject weaponChargedPrefab;

	public Weapon chargedWeaponInstance;

	public virtual void Start () { }

	/// <summary>
	/// Pairing this with OnDisable keeps a disabled socket from reacting to special presses.
	/// </summary>
	void OnEnable ()
	{
		character.OnPlayerSpecialBtnDown += HandleOnPlayerSpecialButtonPressedHandler;
	}

	void OnDisable ()
	{
		character.OnPlayerSpecialBtnDown -= HandleOnPlayerSpecialButtonPressedHandler;
	}

	protected void HandleOnPlayerSpecialButtonPressedHandler ()
	{
		if (CanSpecial ()) {
			// Local presses start with empty network data; an override may fill it through the ref
			// parameter before it is sent.
			HandleOnPlayerSpecialButtonPressed (string.Empty);
		}
	}

	public virtual void HandleOnPlayerSpecialButtonPressed (string networkData)
	{
		string netTmpData = networkData;
		// The special is broadcast only when the handler reports that it was used.
		if (_HandleOnPlayerSpecialButtonPressed (ref netTmpData)) {
			if (RemoteCtrl.connected) {
				RemoteCtrlSE.LocalTriggerSpecial (character, 0, character.triggerSpecialAnimation, netTmpData);
			}
		}
	}
	
	/// <summary>
	/// Returns whether the special took effect. With no charged weapon stored, it still returns
	/// true, so the press counts as used.
	/// </summary>
	protected virtual bool _HandleOnPlayerSpecialButtonPressed (ref string networkData)
	{
		if (chargedWeaponInstance != null)
		{
			bool specialUsed = chargedWeaponInstance.SpecialBtnPressed();
			
			if (specialUsed)
			{
				character.healthBar.AfterSpecialUsed();
			}
			return specialUsed;
		}
		
		return true;
		
	}

	public virtual bool CanShoot ()
	{
		if (character.shootCooldown > 0)
			return false;
		
		// check if has enough stamina
		charged = character.timeCharging >= character.timeForChargedShot ? true : false;
		float staminaCost = charged ? character.staminaChargeCost : character.staminaShootCost;
		
		return character.HasStaminaForSkill ((int)staminaCost);
	}

	public virtual bool CanSpecial ()
	{
		return true;
	}

	public virtual void Shoot (string in_name = "")
	{
		string name = in_name;
		if (in_name == string.Empty) {
			name = RemoteCtrlSE.GetNetworkName ("Weapon");
		}
		// CanShoot below sets charged again from the charge time before any shot is spawned here;
		// this value drives the animator.
		charged = character.isChargedShot;
		character.anim.SetBool ("ChargedShot", charged);
		character.anim.SetFloat ("Charged", charged ? 1 : 0);

		if (!CanShoot ())
			return;

		// A given name means the request came from elsewhere, so the shot spawns without the shoot
		// delay.
		if (in_name != string.Empty) {
			// We are on remote player OR we have set the animation event!!
			character.StartCoroutine (WaitAndSpawnShot (name, 0));
		} 
		else if (RemoteCtrl.connected) {
			RemoteCtrlSE.LocalShoot (character, name, character.shootDelay);
		} 
		else {
			character.StartCoroutine (WaitAndSpawnShot (name, character.shootDelay));
		}
	}

	protected virtual IEnumerator WaitAndSpawnShot (string name, float shootDelay)
	{
		yield return new WaitForSeconds (shootDelay);

		// add stat: fired shot
		character.pInfo.AddStat (PlayerInfo.PlayerStats.SHOT_COUNT, 1);

		SpawnShot (name);
	}

	protected void SpawnShot (string shotName, Weapon wep = null)
	{
		// Stamina is only checked in CanShoot; it is paid here, when the shot actually spawns.
		character.CurrentStamina -= charged ? character.staminaChargeCost : character.staminaShootCost;
		
		GameObject wepPrefab = charged ? weaponChargedPrefab : weaponPrefab;
		
		// Facing -1 keeps the shoot-point angle; any other facing adds 180 degrees.
		float shootDir = character.facingTargetDirection == -1 ? 0 : 180;
	
		Weapon newWeapon;
		if (wep == null) {
			// create new weapon
			GameObject newWeaponObj = (GameObject)GameObject.Instantiate (
				                          wepPrefab, 
				                          character.shootPoint.transform.position, 
				                          Quaternion.Euler (0, 0, character.shootPointAngle + shootDir));
			newWeaponObj.name = shotName;
			
			newWeapon = newWeaponObj.GetComponent<Weapon> ();
		}
		else {
			// A weapon passed in keeps its position; only its rotation and charged flag are
			// updated.
			newWeapon = wep;
			newWeapon.transform.localRotation = Quaternion.Euler (0, 0, character.shootPointAngle + shootDir);
			newWeapon.isCharged = charged;
		}

		// if charged -> store the instance for future special use
		if (charged) {
			// Stored so that _HandleOnPlayerSpecialButtonPressed can forward the special press to
			// it.
			chargedWeaponInstance = newWeapon;
		}

		// set Weapon sprite direction (because of the base prefab)
		newWeapon.transform.localScale = new Vector3 (
			newWeapon.transform.localScale.x * character.facingTargetDirection,
			newWeapon.transform.localScale.y,
			newWeapon.transform.localScale.z);
		
		newWeapon.transform.parent = transform;
		newWeapon.wepSocket = this;
		newWeapon.player = character;

		// Player ChargedThrow VFX
		if (charged) {
			GameObject chrThrowEffect = (GameObject)GameObject.Instantiate (character.charEffects.chargedThrowEffect, character.shootPoint.transform.position, 
				Quaternion.Euler (0, 0, character.shootPointAngle + shootDir));

			chrThrowEffect.transform.localScale = new Vector3 (
				chrThrowEffect.transform.localScale.x * character.facingTargetDirection,
				chrThrowEffect.transform.localScale.y,
				chrThrowEffect.transform.localScale.z);
		}
			
		// Throw VFX
		VFXManager.instance.PlayEffect (VFXManager.effects.THROW_VFX, character.shootPoint.position, character.shootPointAngle);
		
		// if special weapon shot
		WeaponSpecificShoot (newWeapon);
		
		// Reuses the weapon's existing network object if it has one, then applies the weapon's own
		// network settings.
		if (RemoteCtrl.connected) {
			// Send shot to other players
			
			NetworkObject weapon_networkObject = newWeapon.networkObject;
			if (weapon_networkObject == null) {
				weapon_networkObject = RemoteCtrl.AddNetworkObject (newWeapon.gameObject, character.gameObject, shotName);
			}
			weapon_networkObject.interpolationSpeed = 1;
			weapon_networkObject.errorCorrectionOnly = false;
			weapon_networkObject.sendVelocity = true;
			
			weapon_networkObject.positionEstimation = newWeapon.networkPositionEstimation;
			weapon_networkObject.interpolationSpeed = newWeapon.networkInterpolationSpeed;
			weapon_networkObject.invisibleUntilNetwork = newWeapon.invisibleUntilNetwork;
		}
	}
	
	// Override this function to set special behaviour during normal shot
	protected virtual void WeaponSpecificShoot (Weapon weapon)
	{
		// The default shot fires at the shoot-point angle with the charged and defending state.
		weapon.Shoot (character.shootPointAngle, charged, true, true, character.statusEffects.defending);
	}

	public virtual float NetworkGetShootRetryTime ()
	{
		return 0;
	}
}
