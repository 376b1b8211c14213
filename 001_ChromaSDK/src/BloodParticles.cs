/*
 * Blood particles follow a character for a set time, then move under the stage object and lay a
 * tilted ground quad beneath themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BloodParticles : MonoBehaviour 
{
	float followTime;

	public void FollowPlayerUntilSplatter(Character player, float followDuration)
	{
		this.transform.parent = player.gameObject.transform;
		followTime = followDuration;
		StartCoroutine(UnfollowPlayer());
	}

	IEnumerator UnfollowPlayer()
	{
		// WaitForSeconds counts scaled time, so multiplying by timeScale keeps the real wait near
		// followDuration: 2 at timeScale 0.5 waits 1 scaled second, which is two real seconds.
		float time = followTime * Time.timeScale;
		yield return new WaitForSeconds(time);
		this.transform.parent = GameObject.FindObjectOfType<StageManager>().transform;
		
		MeshFilter groundQuad = this.GetComponentInChildren<MeshFilter>();
		// The rotation is reset first, so the -20 degree tilt is absolute rather than added to the
		// previous angle.
		groundQuad.transform.rotation = Quaternion.Euler(0, 0, 0);
		groundQuad.transform.position = this.transform.position;
		groundQuad.transform.position += new Vector3(0, -15, 0);
		groundQuad.transform.Rotate(new Vector3(-20, 0, 0));
	}
}
