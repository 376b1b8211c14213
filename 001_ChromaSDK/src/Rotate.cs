using UnityEngine;

public class Rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // rotation.z is a quaternion component, not an angle, so the per-frame step is 0.3 plus
        // that value.
        transform.Rotate(new Vector3(0,0, transform.rotation.z + 0.3f));
	}
}
