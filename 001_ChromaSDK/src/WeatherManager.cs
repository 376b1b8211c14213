/*
 * Runs a stage's weather from Awake. It picks a movable-object prefab from the forced weather or
 * from the arena, creates pools for the movable and fixed prefabs, and starts two repeating
 * coroutines. One sweeps a wind collider and refreshes the fixed objects; the other respawns
 * movable objects. Subclasses place spawned objects through the two Setup hooks. When weather is
 * not forced, a random roll also chooses the sky state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeatherManager : MonoBehaviour
{
	protected FPCamera fpCam;
	
	[Header ("---Wind---")]
	public Vector2 windFrequency;
	public GameObject windCollider;
	protected Vector2 windStartPos;
	
	public Vector2 movableObjectsQuantityToSpawn;
	GameObject movableObjectPrefab;
	
	[Header ("---Fixed Objects---")]
	public Vector2 fixedObjectsQauntityToSpawn;
	public GameObject fixedObjectPrefab;

	[Header ("---Weather Effect---")]
	public CloudsManager clouds;
	public RainManager rain;
	
	[Header ("---Movable Objects---")]
	public float movableObjectsSpawnRate = 5f;
	
	protected List<FPPoolObject> movableObjects = new List<FPPoolObject> (); 
	protected List<FPPoolObject> fixedObjects = new List<FPPoolObject> (); 
	
	/// <summary>
	/// Maps the forced weather enum to the asset name used by GetWeatherAsset; unmatched values
	/// give an empty string.
	/// </summary>
	public string selectedWeatherString {
		get {
			string weather = string.Empty;
			switch (GameManager.instance.stageInfo.weatherObject) {
			case StageInfo.Weathers.SIMPLE:
				weather = "Simple";
				break;
			case StageInfo.Weathers.LEAF:
				weather = "Leaf";
				break;
			case StageInfo.Weathers.LEAF_DARK:
				weather = "LeafDark";
				break;
			case StageInfo.Weathers.SNOW:
				weather = "Snow";
				break;
			}
			return weather;
		}
		private set {
			selectedWeatherString = value;
		}
	}
		
	void Awake ()
	{
		fpCam = Camera.main.GetComponent<FPCamera> ();
		
		// Must run before the pools are created, because it chooses the prefab and, for snow, the
		// batch size.
		LoadWeatherObject ();
		
		// Init pool of movable object only if those exists
		if (movableObjectPrefab != null && !FPPoolManager.instance.ExistsPoolType (movableObjectPrefab)) {
			// Random.Range on ints excludes the maximum, so a pool of y objects covers the largest
			// batch: snow draws 14 to 27 from a pool of 28.
			FPPoolManager.instance.InitPoolType (movableObjectPrefab, (int)movableObjectsQuantityToSpawn.y);
		}
		
		// Init pool of fixed object only if those exists
		if (fixedObjectPrefab != null && !FPPoolManager.instance.ExistsPoolType (fixedObjectPrefab)) {
			FPPoolManager.instance.InitPoolType (fixedObjectPrefab, (int)fixedObjectsQauntityToSpawn.y);
		}

		// The coroutine runs up to its first wait right away, so fixed objects are placed during
		// Awake.
		StartCoroutine (ScheduleWindSweep ());

		// Movables object
		windStartPos = windCollider.transform.position;
		if( movableObjectPrefab != null )		
			StartCoroutine(ScheduleMovableObjectsSpawn());		
				
		// Setup visual effects
		GameManager.instance.stageInfo.thunder = false;
		// A roll of 0 clears the sky, 1 depends on the arena, and 2 brings rain.
		if (!GameManager.instance.stageInfo.forceWeather) {
			//load a random sky setup
			int random = StageInfo.StageRandom(0, 3);
			if (random == 0) {
				SetSkyState (StageInfo.SkyState.NONE);
			} else if (random == 1) {
				// Because && binds tighter than ||, the 2v2 condition applies only to SACRED_TREE.
				// Those arenas get a coin flip between clear and rain, and all others get clouds.
				if (
					GameManager.instance.stageInfo.selectedArena == StageInfo.Arenas.SNOW ||
					GameManager.instance.stageInfo.selectedArena == StageInfo.Arenas.SHIPS ||
					GameManager.instance.stageInfo.selectedArena == StageInfo.Arenas.FOREST ||
					GameManager.instance.stageInfo.selectedArena == StageInfo.Arenas.SACRED_TREE && GameManager.instance.is2v2
				   ) {
					int rain = StageInfo.StageRandom (0, 2);
					if (rain == 0) {
						SetSkyState (StageInfo.SkyState.NONE);
					} 
					else {
						SetSkyState (StageInfo.SkyState.RAIN);
					}
				} 
				else {
					SetSkyState (StageInfo.SkyState.CLOUDS);
				}
			
			} else if (random == 2) {
				SetSkyState (StageInfo.SkyState.RAIN);
				GameManager.instance.stageInfo.thunder = false;
			}
		}
	}

	void LoadWeatherObject ()
	{
		if (GameManager.instance.stageInfo.forceWeather) {
			// Snow also raises the batch size and shortens the respawn interval.
			movableObjectPrefab = (GameObject)GameManager.instance.GetWeatherAsset (selectedWeatherString);
			
			if( GameManager.instance.stageInfo.weatherObject == StageInfo.Weathers.SNOW ) {
				movableObjectsQuantityToSpawn = new Vector2(14,28);
				movableObjectsSpawnRate = 0.3f;
			}
			
		}
		else {
			switch (GameManager.instance.stageInfo.selectedArena) {
			case StageInfo.Arenas.SACRED_TREE:
				movableObjectPrefab = (GameObject)GameManager.instance.GetWeatherAsset ("Leaf");
				break;
			case StageInfo.Arenas.SNOW:
				movableObjectPrefab = (GameObject)GameManager.instance.GetWeatherAsset ("Snow");
				movableObjectsQuantityToSpawn = new Vector2(14,28);
				movableObjectsSpawnRate = 0.3f;
				break;
			case StageInfo.Arenas.SHIPS:
				movableObjectPrefab = (GameObject)GameManager.instance.GetWeatherAsset ("Simple");
				break;
			case StageInfo.Arenas.FOREST:
				movableObjectPrefab = (GameObject)GameManager.instance.GetWeatherAsset ("LeafDark");
				break;
			default:
				movableObjectPrefab = (GameObject)GameManager.instance.GetWeatherAsset ("Simple");
				break;
			}
		}
	}

	IEnumerator ScheduleWindSweep ()
	{
		// Each sweep refreshes the fixed objects, waits a random windFrequency delay, then resets
		// the collider at rest.
		float newSweep = Random.Range (windFrequency.x, windFrequency.y);
		PositionFixedObjects ();

		yield return new WaitForSeconds (newSweep);
		windCollider.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		windCollider.transform.position = windStartPos;
		WindBlow ();
	}

	void WindBlow ()
	{
		// WindBlow starts the next sweep, so the sweep and blow pair keeps repeating for as long
		// as this object runs coroutines.
		windCollider.GetComponent<Rigidbody2D>().AddForce (new Vector2 (800f, -800f), ForceMode2D.Force);
		StartCoroutine (ScheduleWindSweep ());
	}

	IEnumerator ScheduleMovableObjectsSpawn ()
	{
		// The list holds only the current batch; earlier objects are not tracked after it is
		// cleared.
		int movablesToSpawn = Random.Range ((int)movableObjectsQuantityToSpawn.x, (int)movableObjectsQuantityToSpawn.y);

		movableObjects.Clear ();

		// Ottiene gli oggetti dal pool
		for (int i = 0; i < movablesToSpawn; i++) {
			FPPoolObject pto = FPPoolManager.instance.GetObject (movableObjectPrefab);
			movableObjects.Add (pto);
			
		}

		SetupMovableSpawnedObjects ();

		// A rate of 5 waits 3 to 7 seconds before the next batch.
		float newSpawn = Random.Range (movableObjectsSpawnRate - 2f, movableObjectsSpawnRate + 2f);

		yield return new WaitForSeconds (newSpawn);
		StartCoroutine (ScheduleMovableObjectsSpawn ());
	}

	/// <summary>
	/// Hook for subclasses to place the new batch in movableObjects.
	/// </summary>
	protected virtual void SetupMovableSpawnedObjects ()
	{

	}

	void PositionFixedObjects ()
	{
		// The upper bound is excluded from the count.
		int quantity = Random.Range ((int)fixedObjectsQauntityToSpawn.x, (int)fixedObjectsQauntityToSpawn.y);

		fixedObjects.Clear ();
		for (int i = 0; i < quantity; i++) {
			FPPoolObject pto = FPPoolManager.instance.GetObject (fixedObjectPrefab);

			fixedObjects.Add (pto);
		}

		SetupFixedSpawnedObjects ();
	}
	
	protected virtual void SetupFixedSpawnedObjects ()
	{

	}
	
	public void SetSkyState (StageInfo.SkyState state)
	{
		// Every effect is switched off first, so NONE leaves the sky bare and each other state
		// shows only its own effect.
		clouds.gameObject.SetActive (false);
		rain.gameObject.SetActive (false);
		if (GameManager.instance.stageInfo.currentLoadedStage.fireEnvironmentals) {
			GameManager.instance.stageInfo.currentLoadedStage.fireEnvironmentals.SetActive (false);
		}

		switch (state) {
		case StageInfo.SkyState.RAIN:
			rain.gameObject.SetActive (true);
			break;
		case StageInfo.SkyState.CLOUDS:
			clouds.gameObject.SetActive (true);
			break;
		case StageInfo.SkyState.FIRE:
			if (GameManager.instance.stageInfo.currentLoadedStage.fireEnvironmentals) {
				GameManager.instance.stageInfo.currentLoadedStage.fireEnvironmentals.SetActive (true);
			}
			// Fire skies also stop crowd generation.
			GameManager.instance.stageInfo.generateCrowd = false;
			break;
		}
	}

}
