/*
 * Turns ultimate gain into orbs. Each orb spawns at the gaining player's portrait and flies toward
 * a random end point on its team's bar.
 */
using UnityEngine;

public class UltimateBarOrbsManager : MonoBehaviour 
{
	public Transform[] team1UltimateEndPoints;
	public Transform[] team2UltimateEndPoints;
	public Transform[] playerPortraitSpawnPoints;
	public GameObject orbPrefab;

	public void SpawnUltimateOrbs(int ultimateGained, int teamNumber, int playerNumber)
	{
		// One orb per 3 points, rounded up: 7 gives 3 orbs; 0 or less gives none.
		int orbsToSpawn = Mathf.CeilToInt(ultimateGained / 3f);
		for(int i=0; i < orbsToSpawn; i++)
		{
			// playerNumber is 1-based.
			Vector3 posToSpawn = playerPortraitSpawnPoints[playerNumber - 1].position;
			// Team 1 uses its own points; any other team number uses team 2's points.
			Transform[] endPoints = teamNumber == 1 ? team1UltimateEndPoints : team2UltimateEndPoints;
			int target = UnityEngine.Random.Range(0, endPoints.Length);
			Vector3 target2 = endPoints[target].position;
			
			int angle = 0;

			// Players 1 and 3 launch at 180..269 degrees, players 2 and 4 at an angle between 0
			// and -90, and any other player at 0.
			if (playerNumber == 1 || playerNumber == 3)
			{				
				angle = UnityEngine.Random.Range(180, 270);
			} 
			else if (playerNumber == 2 || playerNumber == 4)
			{
				angle = UnityEngine.Random.Range(0, -90);
				
			}
			
			GameObject go = Instantiate(orbPrefab, posToSpawn, Quaternion.identity);
			UltimateBarOrb orb = go.GetComponent<UltimateBarOrb>();

			orb.StartBlob(target2, teamNumber, angle);
		
		}
	}
}
