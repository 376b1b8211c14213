/*
 * Fills a diagonal band with clouds once, at Start. The band begins 1.5 times the camera's
 * top-left boundary vector out, runs toward the opposite corner for three times that vector's
 * length, and is cut into 180-unit slices. Each slice gets cloud prefabs with random sprites,
 * scattered sideways up to a quarter of the band length either way and forward within the slice.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudsManager : MonoBehaviour 
{
	public List<Sprite> cloudSprites = new List<Sprite>();
	public SpriteRenderer mask;	
	public GameObject cloudPrefab;
	
	List<GameObject> cloudObjects = new List<GameObject>();
	
	Vector2 topLeftOffset;
	Vector2 botRightOffset;
	
	float sliceSize;
	int slices;
	
	Vector2 windDir;

	float totalDistFromTopLeftToBotRightOffset;
	
	void Start () 
	{
		// Get camera
		FPCamera fpCam = Camera.main.GetComponent<FPCamera>();
		Vector2 camDistToTopLeft = new Vector2 (fpCam.screenBoundaryLeft, fpCam.screenBoundaryTop);
		
		
		topLeftOffset = camDistToTopLeft * 1.5f;
		
		windDir = - camDistToTopLeft.normalized;

		// Example: a boundary vector of (320,180) has length about 367, so the band is about 1101
		// units long.
		totalDistFromTopLeftToBotRightOffset = camDistToTopLeft.magnitude * 3;
		botRightOffset = topLeftOffset + windDir * totalDistFromTopLeftToBotRightOffset;
		
		// divide distance in slices
		sliceSize = 180;
		// 1101 / 180 floors to 6 slices; a remainder shorter than one slice gets no clouds.
		slices = Mathf.FloorToInt(totalDistFromTopLeftToBotRightOffset / sliceSize);
		
		for(int i=0; i < slices; i++)
		{				
			Vector2 sliceOrigin = topLeftOffset + (windDir * (i * sliceSize));
			
			// Determine quantity
			int quantity = Random.Range(1,2);
			for(int j=0; j<quantity; j++)
			{				
				// Clouds are parented to this manager, which Cloud.Start needs in order to find
				// the mask sprite.
				GameObject c = (GameObject)Instantiate(cloudPrefab, this.transform);
				c.name = "cloud_" + i;
				
				// Set cloud image
				c.GetComponent<SpriteRenderer>().sprite = cloudSprites[Random.Range(0, cloudSprites.Count)];
				
				// Spawn offseting from top/bottom in rectangular area
				Vector2 secondaryOffset = sliceOrigin + FPMath.RotateVector2 (windDir, 90) * Random.Range (-totalDistFromTopLeftToBotRightOffset / 4, totalDistFromTopLeftToBotRightOffset /4);
				// Move cloud in area depending on windDir
				Vector2 clf = secondaryOffset + (windDir * Random.Range (0, sliceSize));
				c.transform.position = clf;
				
				cloudObjects.Add(c);
			}
		}
	}	
	

	void Update () 
	{

	}
}
