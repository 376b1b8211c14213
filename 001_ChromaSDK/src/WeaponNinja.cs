/*
 * Gives the ninja a dash special. A charged shot stores its kunai as the dash kunai. Pressing
 * special when it is usable and no dash object exists spawns a NinjaDash toward that kunai. If the
 * kunai is stuck in a player, the dash aims past that player. When networked, the dash is
 * registered without position estimation.
 */
using UnityEngine;

public class WeaponNinja : WeaponSocket
{
	public GameObject ninjaDashPrefab;
	
	NinjaDash _dashObj;

	Ninja ninja;

	public override void Start ()
	{
		base.Start ();

		ninja = character.GetComponent<Ninja> ();
	}

	protected override bool _HandleOnPlayerSpecialButtonPressed (ref string networkData)
	{
		// A destroyed dash object compares equal to null in Unity, so a new dash is allowed once
		// the previous one is gone.
		if (ninja.IsAfterSpecialUsable () && _dashObj == null) {
			NinjaDash ();
			return true;
		}
		return false;
	}

	private void NinjaDash ()
	{
		character.pInfo.AddStat (PlayerInfo.PlayerStats.SHOT_COUNT, 1);
	
		// Create new dash object
		GameObject dashObj = GameObject.Instantiate (ninjaDashPrefab, ninja.charCenter.position, Quaternion.identity, transform) as GameObject;
		_dashObj = dashObj.GetComponent<NinjaDash> ();
		
		// Initialize dash
		dashObj.name = "Player" + character.pInfo.remotePlayerNumber + "_Dash";
		_dashObj.wepSprite.transform.localScale = new Vector3 (
			dashObj.transform.localScale.z * -character.facingTargetDirection,
			dashObj.transform.localScale.y,
			dashObj.transform.localScale.z);
		_dashObj.player = ninja;
		_dashObj.transform.parent = transform;
		_dashObj.wepSocket = this;


		// we use kunai for dash so it is not used for anything else!
		ninja.dashKunai.usedForDash = true;
		
		// determine dash end position
		Vector3 dashTarget;
		if (ninja.dashKunai.stuckOnPlayer != null) {
			Vector2 dirBeforeExtend = ninja.dashKunai.stuckOnPlayer.charCenter.position.xy () - ninja.charCenter.position.xy ();
			
			// The offset is scaled to 50 units past the hit player. Example: a player 100 units
			// away scales it by 150/100, giving a target 150 units out.
			dashTarget = ninja.charCenter.position + (dirBeforeExtend.xyz (0) * ((dirBeforeExtend.magnitude + 50) / dirBeforeExtend.magnitude));
		} 
		else {
			dashTarget = ninja.dashKunai.transform.position;
		}
		
		// make magical happen
		_dashObj.Dash (ninja, dashTarget);
		
		if (RemoteCtrl.connected) {
			NetworkObject ninjaDash_networkObject = RemoteCtrl.AddNetworkObject (dashObj, character.gameObject, dashObj.name);
			if (ninjaDash_networkObject) {
				ninjaDash_networkObject.positionEstimation = false;
			}
		}
	}

	protected override void WeaponSpecificShoot (Weapon weapon)
	{
		base.WeaponSpecificShoot (weapon);

		if (weapon.isCharged) {
			// Only charged shots replace the dash kunai.
			ninja.dashKunai = weapon.GetComponent<Kunai> ();
		}
	}
}
