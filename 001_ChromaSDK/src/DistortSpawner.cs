/*
 * Spawns copies of a distortion prefab at a local offset from this object. spawnMode sets the
 * pace: by frame count, by elapsed time or by distance moved. Start primes the timer and the last
 * position so that the first update spawns.
 */
using UnityEngine;

public class DistortSpawner : MonoBehaviour {

	public enum SpawnMode {
		None,
		Frame,
		Time,
		Distance
	}
	[SerializeField]
	public SpawnMode spawnMode = SpawnMode.Frame;

	public Vector3 offset = new Vector3(0, 0, 0);

	public GameObject distortionPrefab;

	//Frames
	public int everyNthFrame = 4;
	
	//Time
	public float spawnTimer = 100; //In milliseconds
	
	//Distance
	public float maxDistance = 10;
	
	private int nFrame = 0;
	
	private float elapsedTime;
	
	private Vector3 lastSpawnPos;
	
	
	// Use this for initialization
	void Start () {

		elapsedTime = spawnTimer;
		lastSpawnPos = new Vector3(-10000, -10000, -10000);
	}
	
	// Update is called once per frame
	void Update () {
		if(spawnMode == SpawnMode.None)
			return;
		
		if(spawnMode == SpawnMode.Frame)
		{
			if(everyNthFrame == 0)
				everyNthFrame = 1;

			if(nFrame % everyNthFrame == 0)
			{
				Spawn();
			}
			nFrame++;
		}
		else if(spawnMode == SpawnMode.Time)
		{
			if(spawnTimer == 0)
				spawnTimer = Time.smoothDeltaTime * 1000;

			float spawnFreq = spawnTimer / 1000;

			// The loop spawns once for each full period elapsed, so a long frame can spawn several
			// copies. Time is added after the loop, so it counts toward the next frame's check.
			while(elapsedTime >= spawnFreq)
			{
					Spawn();
					elapsedTime -= spawnFreq;
			}
				
			elapsedTime += Time.smoothDeltaTime;
		}
		else if(spawnMode == SpawnMode.Distance)
		{
			// Comparing squared lengths against maxDistance squared avoids a square root.
			float distanceTraveled = (transform.position - lastSpawnPos).sqrMagnitude;
			
			if(distanceTraveled > maxDistance * maxDistance)
			{
				Spawn();
				
				lastSpawnPos = transform.position;
			}
		}
	}
	
	void Spawn()
	{		
		// TransformPoint applies this object's position, rotation and scale to the offset.
		Vector3 spawnPos = transform.TransformPoint(offset);

		Instantiate(distortionPrefab, spawnPos, transform.rotation);
	}
}
