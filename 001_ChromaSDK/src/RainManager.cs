/*
 * Creates pools of 150 drops and 150 splashes if they do not exist yet. Each time the timer runs
 * out, it spawns a batch of drop-and-splash pairs under this object at points taken from the
 * camera, then restarts the timer.
 */
using UnityEngine;

public class RainManager : MonoBehaviour {

	public GameObject rainDropPrefab;
	public GameObject rainSplashPrefab;

	FPCamera cam;

	float timer = 0;
	public Vector2 spawnInterval = new Vector2(0.02f,0.07f);
	
	// Use this for initialization
	void Start () 
	{	
		if (!FPPoolManager.instance.ExistsPoolType (rainDropPrefab)) {
			FPPoolManager.instance.InitPoolType (rainDropPrefab, 150);
		}
		
		if( !FPPoolManager.instance.ExistsPoolType (rainSplashPrefab)){
			FPPoolManager.instance.InitPoolType (rainSplashPrefab, 150);
		}

		cam = Camera.main.GetComponent<FPCamera>();
	}

	// Update is called once per frame
	void Update () 
	{

		if( timer <= 0 )
		{
			// With the defaults, batches come 0.02 to 0.07 seconds apart; frames that spawn a
			// batch do not count the timer down.
			timer = Random.Range(spawnInterval.x, spawnInterval.y);
			
			// The bound is re-rolled on every check, so a batch has one to three pairs, and two is
			// the most common count.
			for(int i=0; i<Random.Range(1,4); i++)
			{		
				// Get point in camera frame
				FPPoolObject drop = FPPoolManager.instance.GetObject (rainDropPrefab);
				drop.transform.parent = transform;
				drop.transform.position = cam.GetPointInsideCamera(0,0,0.5f,0.5f);
				drop.transform.localRotation = Quaternion.Euler(0,0,-60);
				
				FPPoolObject splash = FPPoolManager.instance.GetObject (rainSplashPrefab);
				splash.transform.parent = transform;
				splash.transform.position = cam.GetPointInsideCamera(0.25f,0.5f,0.25f,0.1f);
				splash.transform.localRotation = Quaternion.identity;
			}
			
		}
		else
		{
			timer -= Time.deltaTime;
		}
	}
}
