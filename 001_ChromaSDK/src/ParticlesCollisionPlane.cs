/*
 * On Awake, moves a collision plane 15 units below this object, resets its world rotation and then
 * turns it by planeRotation.
 */
using UnityEngine;

public class ParticlesCollisionPlane : MonoBehaviour 
{
	[SerializeField] public Transform plane;
	[SerializeField] public Vector3 planeRotation;
	void Awake()
	{
		plane.transform.rotation = Quaternion.Euler(0, 0, 0);
		plane.transform.position = this.transform.position;
		plane.transform.position += new Vector3(0, -15, 0);
		plane.transform.Rotate(planeRotation);
	}
}
