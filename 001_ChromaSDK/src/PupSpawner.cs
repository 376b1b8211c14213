/*
 * Spawns power-ups one at a time at a fixed point on a repeating random timer. When Update's
 * countdown runs out, it restarts the timer and, unless a spawned pup is still alive, picks a
 * random prefab and calls Spawn with its type. Spawn also serves remote-control games, where no
 * local timer runs and a networked object is attached with the given name and position owner. Each
 * pup stays tracked until its caught event removes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PupSpawner : MonoBehaviour
{
    Animator _anim;

    public GameObject[] pupsToSpawn;
    public Vector2 pupSpawnInterval;
    public Transform spawnPoint;

    float _timeForPupSpawn;
    /// <summary>
    /// A value of -1 means no timer is running. In remote play Start leaves it at -1 and Update
    /// returns early every frame.
    /// </summary>
    float _countdownForPupToSpawn = -1;

	List<PowerUp> spawnedPups = new List<PowerUp>();


    /// <summary>
    /// Fraction of the current interval already elapsed; for example, 10 s total with 4 s left
    /// gives 0.6.
    /// </summary>
    float _normalizedChargeTime
    {
        get
        {
            return (_timeForPupSpawn - _countdownForPupToSpawn) / _timeForPupSpawn;
        }
    }

    void Start()
    {
        _anim = GetComponent<Animator>();
        if (!RemoteCtrl.remotePlay) {
            StartNewTimer();
        }
    }

    void Update()
    {
        if (_countdownForPupToSpawn > 0)
        {
            _countdownForPupToSpawn -= Time.deltaTime;
        }
        else
        {
            // Don't spawn in remote control games
            if (RemoteCtrl.remotePlay) { return; }

            StartNewTimer();

			// Only spawn if other pup isn't already there
		    if (spawnedPups.Count > 0) { return; }

            int idx = Random.Range(0, pupsToSpawn.Length);
            // Spawn looks the prefab up again by type, so when two prefabs share a type, the first
            // one in the array is used.
            Spawn(pupsToSpawn[idx].GetComponent<PowerUp>().powerUpType, string.Empty, 0);
        }
    }

	/// <summary>
	/// Called when a pup gets caught or otherwise disappears
	/// </summary>
	void HandleOnPupCaught(PowerUp pup)
	{
		spawnedPups.Remove(pup);
	}

    void StartNewTimer()
    {
        StartNewTimer(Random.Range(pupSpawnInterval.x, pupSpawnInterval.y));
    }

    public void StartNewTimer(float time)
    {
        _timeForPupSpawn = time;
        _countdownForPupToSpawn = _timeForPupSpawn;
    }

    public void Spawn(PowerUp.PowerUpType type, string pupName, int positionOwnerPeerId)
    {
		GameObject selected = null;
		foreach (GameObject candidate in pupsToSpawn) {
			if (candidate.GetComponent<PowerUp>().powerUpType == type) {
				selected = candidate;
				break;
			}
		}

		if (!selected) { return; }

        GameObject obj = Instantiate(selected, spawnPoint.position, Quaternion.identity);
        if (pupName != string.Empty) {
			obj.name = pupName;
		}

        PowerUp pup = obj.GetComponent<PowerUp>();

        if (RemoteCtrl.remotePlay) {
            NetworkObject netObj = obj.AddComponent<NetworkObject>();
            netObj.networkID = pupName;
            netObj.ownerPeerID = 0;
            netObj.positionOwnerPeerID = positionOwnerPeerId;
            netObj.dataUpdateTimerScale = 0f;
            netObj.interpolationSpeed = 1f;
            netObj.targetTransform = pup.powerUpObj;
        }

		pup.OnPowerUpCaught += HandleOnPupCaught;
		spawnedPups.Add(pup);

        _anim.SetTrigger("Spawn");
    }

}
