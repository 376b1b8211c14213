/*
 * Spawns the first prefab in powerUpsToSpawn at (400, 400, 0), four seconds after Start.
 */
using UnityEngine;

public class PowerUpManager : MonoBehaviour
{
    public GameObject[] powerUpsToSpawn;

    // Use this for initialization
    void Start()
    {
        Invoke("test", 4);
    }

    void test()
    {
        Instantiate(powerUpsToSpawn[0], new Vector3(400, 400, 0), Quaternion.identity);
    }
}
