/*
 * Launches the spawned weather objects. Movable ones get a random start point inside the camera
 * and random fall settings, passed to WindLeaf, or to WindLeaf2 when WindLeaf is absent. Fixed
 * ones are placed inside the camera with a random animation rate.
 */
using UnityEngine;

public class WindManager : WeatherManager
{
	protected override void SetupMovableSpawnedObjects()
	{
		for (int i = 0; i < movableObjects.Count; i++)
		{
			var windLeaf = movableObjects[i].GetComponent<WindLeaf>();
			var startPos = fpCam.GetPointInsideCamera(0.1f, 0.1f, 0.65f, 0.6f);
			// The int overloads exclude the maximum: heights 30 to 89, fall speeds 8 to 19,
			// sideways 10 to 17, wind 10 to 19.
			var fallHeight = Random.Range(30, 90);
			var fallSpeed = Random.Range(8, 20);
			var Xmove = Random.Range(10, 18);
			var windSpeed = Random.Range(10, 20);
			if (windLeaf == null)
			{
				var windLeaf2 = movableObjects[i].GetComponent<WindLeaf2>();
				windLeaf2.StartLeaf(new Vector3(startPos.x, startPos.y, 1.0f), fallHeight, fallSpeed, Xmove, windSpeed);
			}
			else
			{
				windLeaf.StartLeaf(new Vector3(startPos.x, startPos.y, 1.0f), fallHeight, fallSpeed, Xmove, windSpeed);
			}
		}
	}


	protected override void SetupFixedSpawnedObjects()
	{
		for (int i = 0; i < fixedObjects.Count; i++)
		{
			var startPos = fpCam.GetPointInsideCamera(0.2f, 0.2f, 0.2f, 0.2f);
			fixedObjects[i].transform.position = new Vector3(startPos.x, startPos.y, fixedObjects[i].transform.position.z);
			var frameRate = Random.Range(7, 15);
			fixedObjects[i].GetComponent<SpriteAnimation>().framesPerSecond = frameRate;
		}
	}
}
