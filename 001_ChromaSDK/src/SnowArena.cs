/*
 * Runs recurring snow storms that drop icicles, and pulses a glow sprite. Offline, the first storm
 * starts after 6 seconds and each storm schedules the next one after a random delay from
 * snowStormInterval. Online, the server fires "snow_storm" and supplies a seed. A storm first
 * shatters any icicles still standing. It then spawns new ones, either from a randomly chosen
 * preset IcicleConfig or, when there are no presets, from random picks among the left and right
 * top points, one after each short delay. Positions, shatter pushes and child seeds all come from
 * one RndGenerator, so the same seed gives every client the same storm.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SnowArena : ArenaEvents {
    public SnowStormData snowStormData;
    protected Coroutine _scheduleRoutine;

    RndGenerator rndGenerator;

	[Header("Visual Effects")]
	public SpriteRenderer glowSprite;
	public Vector2 alphaInterval = new Vector2(0.2f, 0.35f);
	public float glowSpeed = 3f;
    float cosCounter;

	protected List<Icicle> icicles = new List<Icicle>();
	
	float interval;

	protected override void Start() {
		base.Start();

        rndGenerator = new RndGenerator();

        if (!GameManager.instance.isOnlinePlay)
        {
            Invoke("StartSnowStormInvoke", 6);
        }

		interval = alphaInterval.y - alphaInterval.x;		
	}

	/// <summary>
	/// The cosine is remapped from [-1,1] to [0,1], so alpha sweeps alphaInterval. With the
	/// defaults 0.2 and 0.35, interval is 0.15, and a cosine of 0 gives 0.275.
	/// </summary>
	protected override void Update() {
		cosCounter += glowSpeed * Time.deltaTime;
		float completeCos = (Mathf.Cos(cosCounter) + 1) / 2;

		float calcAlpha = alphaInterval.x + completeCos * interval;

		glowSprite.SetOpacity(calcAlpha);
	}
    
    public override void ResetScene()
    {
        base.ResetScene();

        // Reset destroys any remaining icicles outright instead of shattering them as a storm
        // does.
        if (icicles.Count > 0) {
            foreach (Icicle icicle in icicles) {
                if (icicle != null) {
                    Destroy(icicle.gameObject);
                }
            }
            icicles.Clear();
        }
    }

    #region Scheduling
    IEnumerator scheduleNewSnowStorm() {
        // The delay comes from the shared generator, so it advances the same sequence the storms
        // draw from.
        float delayForStorm = rndGenerator.Range(snowStormData.snowStormInterval.x, snowStormData.snowStormInterval.y);
        i++;
        yield return new WaitForSeconds(delayForStorm);

        StartSnowStorm();
    }
    #endregion

    #region Icicle Spawning
    void StartSnowStormInvoke()
    {
        StartSnowStorm(0);
    }

	void StartSnowStorm(int eventID = 0) {

        // Icicles spawn only during an ongoing match, but the offline rescheduling below still
        // runs, so the storm cycle keeps going.
        if(StageManager.instance.matchState == StageManager.MatchState.ONGOING)
        {
            // Seed is used as direction for icecle shatter - Clients calculate their own directions so we get consistent results
            RndGenerator shatterRndr = new RndGenerator((uint)rndGenerator.Random());
            // Remove existing icicles
            if (icicles.Count > 0)
            {
                foreach (Icicle icicle in icicles)
                {
                    if (icicle != null)
                    {
                        // Each icicle takes 20 damage and a push with x in [-150,150] and y in
                        // [100,200]. These values come from shatterRndr, so the main generator
                        // advances by a single draw no matter how many icicles exist.
                        icicle.DamageObstacle(20f, new Vector2(shatterRndr.Range(-150, 150), shatterRndr.Range(100, 200)));
                    }
                }
                icicles.Clear();
            }

            // Preset configs take priority. Their points spawn in array order, and each keeps its
            // own shatter flag.
            if (snowStormData.icicleConfigs.Length > 0)
            {
                int randIdx = rndGenerator.RangeI(0, snowStormData.icicleConfigs.Length);
                IcicleConfig config = snowStormData.icicleConfigs[randIdx];
                StormOnZone(config.points.ToList(), eventID);
            }
            else
            {
                int zLeft = rndGenerator.RangeI(1, 3);
                int zRight = rndGenerator.RangeI(1, 3);

                List<Transform> leftPoints, rightPoints;
                if (zLeft == 1)
                {
                    leftPoints = snowStormData.leftTopPoints.ToList();
                }
                else
                {
                    leftPoints = snowStormData.leftTopPoints.ToList();
                }

                if (zRight == 1)
                {
                    rightPoints = snowStormData.rightTopPoints.ToList();
                }
                else
                {
                    rightPoints = snowStormData.rightTopPoints.ToList();
                }
                
                StormOnZone(leftPoints);
                StormOnZone(rightPoints);
            }
        }

        // Offline, each storm schedules the next one. Online, the next storm waits for the server
        // trigger.
        if (!GameManager.instance.isOnlinePlay)
        {
            StartCoroutine(scheduleNewSnowStorm());
        }
	}

    void StormOnZone(List<IcicleConfigPoint> points, int eventID)
    {
        StartCoroutine(ExecuteStormOnZone(points, false, eventID));
    }

    /// <summary>
    /// Wraps plain transforms as non-shattering points, then picks among them at random with event
    /// ID 0.
    /// </summary>
    void StormOnZone(List<Transform> points)
    {
        List<IcicleConfigPoint> points2 = new List<IcicleConfigPoint>();
        foreach (Transform t in points)
        {
            IcicleConfigPoint cfgPoint;
            cfgPoint.point = t;
            cfgPoint.shatter = false;

            points2.Add(cfgPoint);
        }
        StartCoroutine(ExecuteStormOnZone(points2, true, 0));
    }

    IEnumerator ExecuteStormOnZone(List<IcicleConfigPoint> points, bool randomize, int eventId)
    {
        if (randomize)
        {
            // Picks 3 to 6 points without replacement: each chosen point is removed from the pool,
            // so no point gets two icicles in one pass.
            int pointsToGenerate = rndGenerator.RangeI(3, 7);
            List<Transform> pointsList = new List<Transform>();
            foreach (IcicleConfigPoint pt in points)
            {
                pointsList.Add(pt.point);
            }

            for (int i = 0; i < pointsToGenerate; i++)
            {
                int randomPoint = rndGenerator.RangeI(0, pointsList.Count);
                Transform t = pointsList[randomPoint];
                SpawnIcicle(eventId, i, t.position, false);
                pointsList.RemoveAt(randomPoint);
                yield return new WaitForSeconds(rndGenerator.Range(0.075f, 0.15f));
            }
        }
        else
        {
            int idx = 0;
            foreach (IcicleConfigPoint pt in points)
            {
                SpawnIcicle(eventId, idx, pt.point.position, pt.shatter);
                idx++;
                yield return new WaitForSeconds(rndGenerator.Range(0.075f, 0.15f));
            }
        }
    }

    void SpawnIcicle(int eventId, int idx, Vector3 position, bool shatter)
    {
        GameObject icicle = Instantiate(snowStormData.iciclePrefab, position, Quaternion.identity);
        // The name encodes the event ID and index, e.g. Icicle_4_2. Online it also serves as the
        // network ID, so it must come out the same on every peer.
        icicle.name = "Icicle_" + eventId + "_" + idx;

        Icicle bscr = icicle.GetComponentInChildren<Icicle>();
        if (bscr != null)
        {
            bscr.name = icicle.name;
            bscr.rndGenerator = new RndGenerator((uint)rndGenerator.Random());
            bscr.shatter = shatter ? Icicle.Shatter.Yes : Icicle.Shatter.No;
            icicles.Add(bscr);

            IcicleSpawn spawn = icicle.GetComponentInChildren<IcicleSpawn>();
            // This second seed is drawn even when there is no IcicleSpawn, which keeps the
            // generator sequence aligned across icicles.
            uint spawnSeed = (uint)rndGenerator.Random();
            if (spawn != null)
            {
                spawn.rndGenerator = new RndGenerator(spawnSeed);
            }

            // In online play, transmit the info on non-shattering icicles
            if (GameManager.instance.isOnlinePlay && !shatter)
            {
                // Peer 0 owns the object, and its destruction is not reported over the network.
                // The obstacle is registered under the same name as the network ID.
                NetworkObject netObj = RemoteCtrl.AddNetworkObject(bscr.gameObject, null, icicle.name);
                netObj.ownerPeerID = 0;
                netObj.dataUpdateTimerScale = 0;
                netObj.interpolationSpeed = 0.3f;
                netObj.notifyDestroy = false;                

                RemoteCtrlSE.RegisterObstacle(icicle.name, bscr);
            }
        }
    }

    public override void UploadArenaData()
    {
        base.UploadArenaData();

        // Registers the storm timing with the server: the first storm at 6 s, as in the offline
        // Invoke, and later ones within snowStormInterval.
        RemoteCtrlSE.RegisterArenaEvent("snow_storm", 6, snowStormData.snowStormInterval.x, snowStormData.snowStormInterval.y);
    }

    protected override void TriggerArenaEventTimer(string eventName, int eventID, double randomSeed)
    {
        base.TriggerArenaEventTimer(eventName, eventID, randomSeed);

        if(eventName == "snow_storm")
        {
            // The generator is rebuilt from the server seed before the storm, so the whole storm
            // derives from this one value, including the shatter pushes and child seeds.
            uint seed = (uint)(randomSeed * uint.MaxValue);
            rndGenerator = new RndGenerator(seed);

            StartSnowStorm(eventID);
        }
    }
    #endregion

    #region Debug
    [Space]
    [Header("Debug")]
    public bool drawSnowStormGizmos = false;
    public int configToDraw = 0;
    #endregion

    /// <summary>
    /// A preset layout whose points spawn in array order, each with its own shatter flag.
    /// </summary>
    [System.Serializable]
    public struct IcicleConfig
    {
        public IcicleConfigPoint[] points;
    }

    [System.Serializable]
    public struct IcicleConfigPoint
    {
        public bool shatter;
        public Transform point;
    }

    [System.Serializable]
    public struct SnowStormData
    {
        /// <summary>
        /// x and y are the minimum and maximum delay, in seconds, between storms.
        /// </summary>
        public Vector2 snowStormInterval;

        public GameObject iciclePrefab;
        public Transform[] leftTopPoints;
        public Transform[] leftBotPoints;
        public Transform[] rightTopPoints;
        public Transform[] rightBotPoints;

        public IcicleConfig[] icicleConfigs;
    }

    private int i;
}
