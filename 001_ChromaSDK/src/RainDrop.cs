/*
 * Moves a rain drop along -60 degrees at a random 300 to 550 units per second until it falls below
 * a random height between 0 and -180, then returns it to the pool or destroys it. Start sets both
 * values only once, so reused drops keep them.
 */
using UnityEngine;

public class RainDrop : MonoBehaviour {
	
	float vel;
	float endY;

	// Use this for initialization
	void Start () 
	{
		vel = Random.Range(300f, 550f);	
		endY = Random.Range (0, -180);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		transform.position += FPMath.Vector2FromAngle(-60).xyz(0) * Time.deltaTime * vel;
		
		if (transform.position.y < endY) {
			Kill ();
		}
	}
	
	void Kill ()
	{
		FPPoolObject pto = gameObject.GetComponent<FPPoolObject> ();
		if (pto != null) {
			FPPoolManager.instance.RecycleObject (pto);
		}
		else {
			Object.DestroyImmediate (gameObject);
		}
	}

	public void RecycleToPool ()
	{
		transform.localRotation = Quaternion.identity;
		gameObject.SetActive (false);
	}

	public void InitFromPool ()
	{
		gameObject.SetActive (true);
	}
}
