/*
 * Launches poison projectiles from each configured spawn point after that spawn's own delay,
 * marking the landing spot with a warning first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoisonSpawner : MonoBehaviour {
    public GameObject poisonProjectilePrefab;
    public GameObject warningPrefab;
    public PoisonSingleSpawn[] spawns;

    public void SpawnPoison() {
        // Each non-null spawn gets its own coroutine, so launches run independently and can
        // overlap.
        foreach(var s in this.spawns) {
            if(s) {
                this.StartCoroutine(this.SpawnPoisonProjectileCR(s));
            }
        }
    }

    private IEnumerator SpawnPoisonProjectileCR(PoisonSingleSpawn p) {
        yield return new WaitForSeconds(p.delay);
        var scalarZ = p.travelDuration * 0.9f - 2.75f * (p.travelDuration/25f);
        // The warning sits at the finish point from half a second before launch until 0.75 seconds
        // after it.
        var warning = Instantiate(this.warningPrefab, p.transform.position, Quaternion.identity);
        warning.transform.position = p.finishPoint.position;
        yield return new WaitForSeconds(0.5f);
        var o = Instantiate(this.poisonProjectilePrefab, p.transform.position, Quaternion.identity);
        o.GetComponent<PoisonPool>().ShootProjectile(p.transform.position, p.finishPoint.position, new Vector3(0f, p.gravity, 0f), p.travelDuration, p.aliveTime);
        yield return new WaitForSeconds(0.75f);
        Destroy(warning);
    }

}
