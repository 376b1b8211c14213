/*
 * Spawns poison at one randomly chosen spawner, but only while the match is ongoing. Offline, it
 * reschedules itself with Invoke: first after initialTime, then after a random delay within
 * poisonTimer each time. Online, the timing is registered with the server, and spawning happens
 * only when the server fires "poison_spawn". The generator is reseeded from the server's seed so
 * every client picks the same spawner.
 */
using UnityEngine;

public class ForestArena : ArenaEvents
{
    [Space]
    [Header("Arena Specific")]
    public float initialTime;
    [MinMaxRange(1, 20)]
    public RangedFloat poisonTimer;
    public PoisonSpawner[] poisonSpawners;


    private RndGenerator rndGenerator;

    public int debugPoisonIndex;
    public Gradient debugGradient;

    protected override void Start()
    {
        base.Start();

        if (!GameManager.instance.isOnlinePlay)
        {
            Invoke("SpawnPoison", initialTime);
        }
        

        rndGenerator = new RndGenerator();
    }

    protected override void Update()
    {
        base.Update();
    }

    private void SpawnPoison()
    {
        if(StageManager.instance.matchState == StageManager.MatchState.ONGOING)
        {
            int rndIndex = rndGenerator.RangeI(0, poisonSpawners.Length);
            poisonSpawners[rndIndex].SpawnPoison();
        }

        if(!GameManager.instance.isOnlinePlay)
        {
            Invoke("SpawnPoison", Random.Range(poisonTimer.minValue, poisonTimer.maxValue));
        }
    }

    public override void UploadArenaData()
    {
        base.UploadArenaData();        

        RemoteCtrlSE.RegisterArenaEvent("poison_spawn", initialTime, poisonTimer.minValue, poisonTimer.maxValue);
    }

    protected override void TriggerArenaEventTimer(string eventName, int eventID, double randomSeed)
    {
        base.TriggerArenaEventTimer(eventName, eventID, randomSeed);

        if(eventName == "poison_spawn")
        {
            // A randomSeed in [0,1] is spread over the whole uint range; for example, 0.5 becomes
            // 2147483647 after truncation.
            uint seed = (uint)(randomSeed * uint.MaxValue);
            rndGenerator = new RndGenerator(seed);

            SpawnPoison();
        }
    }
}
