/*
 * Keeps a trail on its weapon. Once the weapon is gone or destroyed for more than 2 seconds, the
 * trail destroys itself.
 */
using UnityEngine;

public class FollowWeaponTrail : MonoBehaviour 
{
	public Weapon weapon;
	private float timeSinceWepDisapear;

	public void Update()
	{
		if (weapon != null)
		{
			transform.position = weapon.transform.position;
			timeSinceWepDisapear = 0;
		}
		else
		{
			timeSinceWepDisapear += Time.deltaTime;
			if (timeSinceWepDisapear > 2)
			{
				Destroy(gameObject);
			}
		}
	}
}
