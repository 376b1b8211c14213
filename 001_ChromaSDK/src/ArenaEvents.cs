/*
 * Runs a stage's scene events: it collects each team's crowd spots, starts the looping ambient
 * sound, flashes thunder, and spawns a block-recovery power-up for a side once that team has
 * defended long enough. Offline, thunder runs on a local random timer: StartThunder schedules
 * RunThunderTimer, which strikes and calls StartThunder again. Online, UploadArenaData registers
 * the event and TriggerArenaEventTimer fires it at a server time. EnableThunder swaps the main
 * camera's ColorRemap to the stage's thunder texture and later restores it through prevRemap and
 * prevRemapStrength. Disabling or destroying the arena detaches players from the team spawn
 * groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArenaEvents : MonoBehaviour
{
    [Header("---Spawn Object---")]
    public GameObject spawnGroupTeam1;
    public GameObject spawnGroupTeam2;

    [Header("---Day Time Cycles---")]
    public DayTimeAssets dayTimeAssets = new DayTimeAssets();

    [System.Serializable]
    public struct DayTimeAssets
    {
        public Texture3D sunsetRemapTex;
        public Texture3D nightRemapTex;
    }

    [Header("---Defense Zones---")]
    public PowerUp recoverBlockPUP;

    /// <summary>
    /// Seconds of accumulated defense a side needs before a block power-up spawns there; compared
    /// with the per-side totals in HandleOnCharacterDefense.
    /// </summary>
    public float timeDefendingForBlockPUP = 10f;
    /// <summary>
    /// Running defense totals per side. They reset to zero only when a power-up actually spawns, so
    /// they keep growing while that side's power-up is still uncollected.
    /// </summary>
    float leftTimeDefending = 0;
    float rightTimeDefending = 0;

    public Collider2D leftPowerUpSpawnZone;
    public Collider2D rightPowerUpSpawnZone;

    /// <summary>
    /// Block power-ups alive on each side. Catching one removes it from its list, which allows that
    /// side to spawn again.
    /// </summary>
    List<PowerUp> leftPowerUpsSpawned = new List<PowerUp>();
    List<PowerUp> rightPowerUpsSpawned = new List<PowerUp>();

    [Header("---Crowd---")]
    public Transform team1CrowdParent = null;
    public Transform team2CrowdParent = null;
    [HideInInspector]
    public List<CrowdSpot> team1CrowdSpots = new List<CrowdSpot>();
    [HideInInspector]
    public List<CrowdSpot> team2CrowdSpots = new List<CrowdSpot>();

    [Header("---Fire---")]
    public GameObject fireEnvironmentals = null;

    [Space]
    [Header("---Environment Audio---")]
    public AudioClip environmentSound;

    protected virtual void Start()
    {
        // The lists are appended to, never cleared. GetComponentsInChildren by default returns
        // active CrowdSpots only, including one on the parent itself.
        if (team1CrowdParent != null)
        {
            var team1CrowdSpotsArr = team1CrowdParent.GetComponentsInChildren<CrowdSpot>();
            foreach (var crowdSpot in team1CrowdSpotsArr)
            {
                team1CrowdSpots.Add(crowdSpot);
            }
        }

        if (team2CrowdParent != null)
        {
            var team2CrowdSpotsArr = team2CrowdParent.GetComponentsInChildren<CrowdSpot>();
            foreach (var crowdSpot in team2CrowdSpotsArr)
            {
                team2CrowdSpots.Add(crowdSpot);
            }
        }

        // Thunder is started locally only offline; online it comes through TriggerArenaEventTimer.
        // A stage must also supply a thunder remap texture.
        if (!GameManager.instance.isOnlinePlay)
            if (GameManager.instance.stageInfo.thunder && GameManager.instance.stageInfo.thunderRemap != null)
                StartThunder();

        // Plays the ambient clip at 0.7 volume, looping, and only if it isn't already playing, so
        // repeated Starts don't stack copies.
        if (SoundManager.instance.isSingleSfxPlaying(environmentSound) == false)
        {
            SoundManager.instance.PlaySingleSfx(0.7f, true, environmentSound);
        }
    }

    public void DestroyArena()
    {
        RemovePlayersFromArena();
    }

    void OnEnable()
    {
        Character.OnDefense += HandleOnCharacterDefense;
    }
    void OnDisable()
    {
        // Pairs with the subscription in OnEnable. Thunder is forced off so the camera gets its
        // previous remap back, and players are detached from the spawn groups.
        Character.OnDefense -= HandleOnCharacterDefense;

        EnableThunder(false);
        RemovePlayersFromArena();
    }

    /// <summary>
    /// Remap strength recorded before thunder overrides it; EnableThunder(false) puts it back.
    /// </summary>
    private float prevRemapStrength = 1.0f;

    void StartThunder()
    {
        // The delay is random within the stage's thunderRate range plus 0.4 s; for example, a 5 to
        // 10 range gives 5.4 to 10.4 s.
        float waitTime = Random.Range(GameManager.instance.stageInfo.thunderRate.minValue, GameManager.instance.stageInfo.thunderRate.maxValue) + 0.4f;
        // Invoke schedules a single call. RunThunderTimer re-arms it every time, which forms an
        // endless chain of strikes.
        Invoke("RunThunderTimer", waitTime);
    }

    void RunThunderTimer()
    {
        RunThunder();
        StartThunder();
    }

    void RunThunder()
    {
        StartCoroutine(ThunderStrikeCR());
    }

    /// <summary>
    /// A strike switches on the thunder remap and shakes the camera. After 0.07 s it enables the
    /// stage UI's flash image in half-transparent white, and one frame later it restores the remap.
    /// </summary>
    private IEnumerator ThunderStrikeCR()
    {
        EnableThunder(true);
        Camera.main.Shake(1.5f, 1.5f, 0.5f);
        yield return new WaitForSeconds(0.07f);
        StageManager.instance.stageUI.whiteBlink.enabled = true;
        StageManager.instance.stageUI.whiteBlink.color = new Color(1, 1, 1, 0.5f);
        yield return null;
        EnableThunder(false);
    }

    /// <summary>
    /// Remap texture in effect before thunder. It is null when the ColorRemap was disabled, and
    /// then the restore step switches the effect off instead.
    /// </summary>
    Texture3D prevRemap;
    void EnableThunder(bool enable)
    {
        var mainCam = Camera.main;
        if (mainCam == null) return;
        var colorRemap = mainCam.GetComponent<ColorRemap>();
        if (colorRemap == null) return;

        if (enable)
        {
            // A disabled ColorRemap counts as having no texture, so after the strike it is turned
            // back off rather than left on.
            var t2d = colorRemap.enabled ? colorRemap.remapTexture3d : null;
            // Saving is skipped when the thunder texture is already applied, for example during
            // overlapping strikes. Otherwise the thunder texture and its 0.5 strength would be
            // recorded as the state to return to.
            if (t2d != GameManager.instance.stageInfo.thunderRemap)
            {
                prevRemap = t2d;
                prevRemapStrength = colorRemap.remapStrength;
            }

            colorRemap.remapTexture3d = GameManager.instance.stageInfo.thunderRemap;
            colorRemap.remapStrength = 0.5f;
            colorRemap.enabled = true;
        }
        else
        {
            if (prevRemap != null)
            {
                colorRemap.remapTexture3d = prevRemap;
                colorRemap.remapStrength = prevRemapStrength;
            }
            else
            {
                colorRemap.enabled = false;
            }
        }
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// Destroys every PowerUp object in the scene, including ones this arena did not spawn.
    /// </summary>
    public virtual void ResetScene()
    {
        var powerUpsInScene = GameObject.FindObjectsOfType<PowerUp>();
        foreach (var powerUp in powerUpsInScene)
        {
            Destroy(powerUp.gameObject);
        }
    }

    void HandleOnCharacterDefense(Character character, float timeDefending, TeamInfo team)
    {
        // Team 1 holds the left side; each side has one block power-up at a time.
        bool isLeft = team.teamNumber == 1;
        // Adds the report to the side's total and uses the new value. With the 10 s threshold,
        // reports of 4, 4 and 3 s give totals of 4, 8 and 11, so the third report spawns a
        // power-up if that side has none alive.
        float timeOnSide = isLeft ? (leftTimeDefending += timeDefending) : (rightTimeDefending += timeDefending);

        // While that side's power-up is still alive, the total keeps climbing past the threshold,
        // so the first report after it is caught spawns again at once.
        if (timeOnSide >= timeDefendingForBlockPUP && (isLeft ? leftPowerUpsSpawned : rightPowerUpsSpawned).Count == 0)
        {
            if (isLeft)
                leftTimeDefending = 0;
            else
                rightTimeDefending = 0;

            SpawnBlockPowerUp(isLeft);
        }
    }

    void SpawnBlockPowerUp(bool isLeft)
    {
        var spawnZone = isLeft ? leftPowerUpSpawnZone : rightPowerUpSpawnZone;

        Vector2? pup = null;

        // Picks a random point in the zone's axis-aligned bounds: on each axis, a random sign
        // times a random offset up to the half-extent. It retries until OverlapPoint confirms the
        // point lies inside the collider's actual shape, which matters for non-rectangular zones.
        while (!pup.HasValue)
        {
            int xSignal = Random.Range(0, 2) == 1 ? -1 : 1;
            int ySignal = Random.Range(0, 2) == 1 ? -1 : 1;

            float offsetX = Random.Range(0f, spawnZone.bounds.extents.x);
            float offsetY = Random.Range(0f, spawnZone.bounds.extents.y);

            Vector2 posTest = new Vector2(spawnZone.bounds.center.x + (xSignal * offsetX), spawnZone.bounds.center.y + (ySignal * offsetY));

            if (spawnZone.OverlapPoint(posTest))
            {
                pup = posTest;
            }
        }

        Vector3 puPos = pup.HasValue ? new Vector3(pup.Value.x, pup.Value.y, 0) : Vector3.zero;

        var puInstance = Instantiate(recoverBlockPUP, puPos, Quaternion.identity);
        // The power-up stays at a single point. Subscribing to its caught event is what later
        // frees this side's slot.
        puInstance.movementType = PowerUp.PuPMovementType.SINGLE_POINT;
        puInstance.OnPowerUpCaught += HandleOnPowerUpCaught;

        if (isLeft)
        {
            leftPowerUpsSpawned.Add(puInstance);
        }
        else
        {
            rightPowerUpsSpawned.Add(puInstance);
        }
    }

    void HandleOnPowerUpCaught(PowerUp pup)
    {
        // The caught power-up doesn't say which side it belongs to, so both lists are searched.
        // The handler is unsubscribed from the match and its list remembered. Removal waits until
        // after both loops because changing a list inside a foreach over it throws.
        List<PowerUp> foundInList = null;
        foreach (var pupLoop in leftPowerUpsSpawned)
        {
            if (pup == pupLoop)
            {
                pupLoop.OnPowerUpCaught -= HandleOnPowerUpCaught;
                foundInList = leftPowerUpsSpawned;
            }
        }

        foreach (var pupLoop in rightPowerUpsSpawned)
        {
            if (pup == pupLoop)
            {
                pupLoop.OnPowerUpCaught -= HandleOnPowerUpCaught;
                foundInList = rightPowerUpsSpawned;
            }
        }

        if (foundInList != null)
        {
            foundInList.Remove(pup);
        }
    }

    /// <summary>
    /// Registers the stage's thunder with the remote controller under the name "thunder", passing 6
    /// and the thunderRate range. A stage without thunder registers nothing.
    /// </summary>
    public virtual void UploadArenaData()
    {
        if (GameManager.instance.stageInfo.thunder)
        {
            var thunderRate = GameManager.instance.stageInfo.thunderRate;
            RemoteCtrlSE.RegisterArenaEvent("thunder", 6f, thunderRate.minValue, thunderRate.maxValue);
        }
    }

    public void TriggerArenaEventTimer(string eventName, double serverTime, int eventID, double randomSeed)
    {
        StartCoroutine(TriggerArenaEventTimerCR(eventName, serverTime, eventID, randomSeed));
    }

    private IEnumerator TriggerArenaEventTimerCR(string eventName, double serverTime, int eventID, double randomSeed)
    {
        // The 0.001 factor converts milliseconds to seconds: a target 1500 ms ahead waits 1.5 s.
        // If the target time has already passed, the event fires without waiting.
        float timeToWait = (float)((serverTime - RemoteCtrl.GetServerTime()) * 0.001);
        if (timeToWait > 0)
            yield return new WaitForSeconds(timeToWait);

        TriggerArenaEventTimer(eventName, eventID, randomSeed);
    }

    /// <summary>
    /// Dispatches by event name. This base version handles only "thunder" and does not use eventID
    /// or randomSeed.
    /// </summary>
    protected virtual void TriggerArenaEventTimer(string eventName, int eventID, double randomSeed)
    {
        if (eventName == "thunder")
        {
            RunThunder();
        }
    }

    private void OnDestroy()
    {
        RemovePlayersFromArena();
    }

    /// <summary>
    /// Reached from DestroyArena, OnDisable and OnDestroy, so it can run several times. Each player
    /// is handled independently, and the stage's environment sound fades over 1 s if it is playing.
    /// </summary>
    private void RemovePlayersFromArena()
    {
        RemovePlayer(GameManager.instance.player1);
        RemovePlayer(GameManager.instance.player2);
        RemovePlayer(GameManager.instance.player3);
        RemovePlayer(GameManager.instance.player4);

        if (SoundManager.instance.isSingleSfxPlaying(GameManager.instance.stageInfo.currentLoadedStage.environmentSound))
        {
            SoundManager.instance.FadeSfx(GameManager.instance.stageInfo.currentLoadedStage.environmentSound, 1.0f);
        }
    }

    private void RemovePlayer(PlayerInfo pinfo)
    {
        if (pinfo == null) return;
        // Unity's null check on the spawn groups also catches objects already destroyed during
        // teardown.
        if (spawnGroupTeam1 == null || spawnGroupTeam2 == null) return;
        if (spawnGroupTeam1.transform == null || spawnGroupTeam2.transform == null) return;
        // Only players still parented under a spawn group are moved. DontDestroyOnLoad works on
        // root objects, which is why SetParent(null) comes first.
        if (pinfo.transform.parent == spawnGroupTeam1.transform || pinfo.transform.parent == spawnGroupTeam2.transform)
        {
            pinfo.transform.SetParent(null);
            DontDestroyOnLoad(pinfo.gameObject);
        }
    }
}
