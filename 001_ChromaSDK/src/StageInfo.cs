/*
 * Loads the selected arena prefab and a weather manager when a stage scene starts or restarts,
 * then picks a time of day and applies it through the main camera's colour remap. The GameManager
 * scene events drive it: start and restart both call UnpackLevel, which replaces any stage still
 * loaded and then calls UnpackWeather. A start picks a new time of day, while a restart reuses the
 * one stored in prevDayTime. A sky-state check runs shortly after each load, and OnLevelLoaded is
 * raised once the stage and weather exist. The lobby event puts all settings back to their
 * defaults.
 */
using UnityEngine;

public class StageInfo : MonoBehaviour {

	public enum Arenas
    { SACRED_TREE, SNOW, SHIPS, FOREST, SELECTABLE, TUTORIAL = 16}
    #region CacheItems    
	public bool forceWeather = false;
	public Arenas selectedArena = Arenas.SACRED_TREE;
	private System.Random rndGenerator;
	/// <summary>
	/// Write-only seed for StageRandom. A value of 0 seeds from the truncated game time (12.7
	/// seconds gives seed 12), and any other value seeds directly, so the same seed repeats the
	/// same random choices.
	/// </summary>
	public int arenaSeed {
		set 
		{
			if (value == 0)
				rndGenerator = new System.Random ((int)Time.time);
			else
				rndGenerator = new System.Random (value);
		}
	}

    /// <summary>
    /// Both branches exclude max, so StageRandom(0, 3) returns 0, 1 or 2. It falls back to Unity's
    /// shared generator until arenaSeed has been set.
    /// </summary>
    public static int StageRandom( int min, int max)
    {
		if (GameManager.instance.stageInfo.rndGenerator != null)
			return GameManager.instance.stageInfo.rndGenerator.Next (min, max);
		else
			return UnityEngine.Random.Range (min, max);
    }

    /// <summary>
    /// Maps the arena and the 2v2 flag to the asset name passed to GetStageAsset. SELECTABLE falls
    /// to the default case and yields an empty string, which makes the scene handlers skip loading.
    /// </summary>
    public string selectedArenaString
	{
		get
		{
			string arenaObject = string.Empty;

			bool is2v2 = GameManager.instance.is2v2;

            switch (selectedArena)
			{
			case Arenas.SACRED_TREE:
                arenaObject = is2v2 ? "SacredTree2v2" : "SacredTree";
				break;
			case Arenas.SNOW:
                arenaObject = is2v2 ? "Snow2v2" : "Snow";
				break;
			case Arenas.SHIPS:
                arenaObject = is2v2 ? "ForsakenShips2v2" : "ForsakenShips";
				break;
			case Arenas.FOREST:
                arenaObject = is2v2 ? "DreadGrove2v2" : "DreadGrove";
				break;
			case Arenas.TUTORIAL:
                arenaObject = "Tutorial";
				break;
			default:
				break;
			}
			return arenaObject;
		}
		private set
		{
			selectedArenaString = value;
		}
	}

	public bool generateCrowd = true;
	public enum Weathers
	{ NONE, SIMPLE, LEAF, LEAF_DARK, SNOW}
	public Weathers weatherObject;
	public GameObject weatherManagerPrefab;

	public enum DayTime
	{ RANDOM, NOON, SUNSET, NIGHT}
	public DayTime selectedDayTime;
	private DayTime prevDayTime;
	public enum SkyState
	{ NONE, CLOUDS, RAIN, FIRE}
	public SkyState skyState = SkyState.NONE;
	public bool thunder = false;
    [MinMaxRangeAttribute(1, 20)]
	public RangedFloat thunderRate;
	public Texture3D thunderRemap;

	[HideInInspector]
	public ArenaEvents currentLoadedStage;
	[HideInInspector]
	public WeatherManager currentLoadedWeather;
    #endregion
    #region Events
    public delegate void LevelLoaded();
    public static event LevelLoaded OnLevelLoaded;
    #endregion

    #region Engine Methods

    /// <summary>
    /// Clears any inspector value, so forced weather has to be turned on again after startup.
    /// </summary>
    private void Start () {
		forceWeather = false;

	}

    /// <summary>
    /// The handlers are static events on GameManager, so unsubscribing in OnDisable keeps them from
    /// being called on a disabled or destroyed instance.
    /// </summary>
    private void OnEnable()
    {
        GameManager.OnStageSceneStarted += HandleOnStageSceneStarted;
        GameManager.OnStageSceneRestarted += HandleOnStageSceneRestarted;
        GameManager.OnLobbySceneStarted += ResetStageInfo;
    }

    private void OnDisable()
    {
        GameManager.OnStageSceneStarted -= HandleOnStageSceneStarted;
        GameManager.OnStageSceneRestarted -= HandleOnStageSceneRestarted;
        GameManager.OnLobbySceneStarted -= ResetStageInfo;
    }
    #endregion

    #region Events
    private void HandleOnStageSceneStarted()
    {
        if (selectedArenaString != string.Empty)
        {
            UnpackLevel(true);
        }
    }

    /// <summary>
    /// Same as a start, but passes false so UnpackWeather restores the previous time of day instead
    /// of rolling a new one.
    /// </summary>
    private void HandleOnStageSceneRestarted()
    {    
        if (selectedArenaString != string.Empty)
        {
            UnpackLevel(false);
        }

    }

    /// <summary>
    /// Runs when the lobby starts and restores the defaults each new match begins from.
    /// </summary>
    private void ResetStageInfo()
    {
        forceWeather = false;
        selectedArena = Arenas.SACRED_TREE;
        weatherObject = Weathers.SIMPLE;
        selectedDayTime = DayTime.RANDOM;
        skyState = SkyState.NONE;
        generateCrowd = true;
        thunder = false;
    }
    #endregion

    #region Scene Methods
    /// <summary>
    /// A stage left from an earlier load is reset and destroyed along with its weather object
    /// before the new prefab is created. Both references must be set together, because only
    /// currentLoadedStage is checked.
    /// </summary>
    private void UnpackLevel(bool setupDayTime)
    {
        if (currentLoadedStage != null)
        {
            currentLoadedStage.ResetScene();

            Destroy(currentLoadedStage.gameObject);
            Destroy(currentLoadedWeather.gameObject);
            currentLoadedStage = null;
            currentLoadedWeather = null;
        }

        GameObject unpackedStage = null;

        GameObject prefab = (GameObject)GameManager.instance.GetStageAsset(selectedArenaString);

        unpackedStage = Instantiate(prefab) as GameObject;

        currentLoadedStage = unpackedStage.GetComponent<ArenaEvents>();

        // The default weather comes from the arena unless forceWeather is set. TUTORIAL and
        // SELECTABLE have no case, so they keep the current weatherObject.
        if (!forceWeather)
        {
            switch (selectedArena)
            {
                case Arenas.SACRED_TREE:
                    weatherObject = Weathers.LEAF;
                    break;
                case Arenas.SNOW:
                    weatherObject = Weathers.SNOW;
                    break;
                case Arenas.SHIPS:
                    weatherObject = Weathers.NONE;
                    break;
                case Arenas.FOREST:
                    weatherObject = Weathers.LEAF_DARK;
                    break;
            }
        }
        UnpackWeather(setupDayTime);

        // Subscribers run only after the stage, the weather manager and the time of day are all in
        // place.
        if (OnLevelLoaded != null)
        OnLevelLoaded();
    }
    #endregion

    #region Weather Methods
    private void UnpackWeather( bool setupDayTime)
    {
        // Unity adds "(Clone)" to instantiated names, so the last seven characters are cut off,
        // leaving the prefab's own name.
        GameObject unpackedWeather = Instantiate(weatherManagerPrefab) as GameObject;

        currentLoadedWeather = unpackedWeather.GetComponent<WeatherManager>();               // Remove "(Clone) from string

        string replaceString = "(Clone)";
        string newName = currentLoadedWeather.gameObject.name;
        newName = newName.Remove(newName.Length - replaceString.Length);
        currentLoadedWeather.gameObject.name = newName;

        // Invoke finds the method by name and runs it 0.15 seconds later, so renaming
        // CheckWeatherInconsistencies would stop the call without any compile error.
        Invoke("CheckWeatherInconsistencies", .15f);
        if (setupDayTime)
        {
            RandomDayTime();
        }
        else
        {
            SetupTimeOfDay(prevDayTime);
        }
    }

    /// <summary>
    /// Rolls NOON, SUNSET or NIGHT only when the choice is RANDOM and weather isn't forced. If
    /// weather is forced and the choice is RANDOM, RANDOM passes through unchanged and the remap is
    /// turned off. The result is stored for restarts.
    /// </summary>
    private void RandomDayTime()
    {
        DayTime wSelected = selectedDayTime;

        if (!forceWeather && wSelected == DayTime.RANDOM)                                   // Random day time
        {
            int default_weather = StageRandom(0, 3);

            if (default_weather == 0)
                wSelected = DayTime.NOON;
            else if (default_weather == 1)
                wSelected = DayTime.SUNSET;
            else if (default_weather == 2)
                wSelected = DayTime.NIGHT;
        }
                                                                                            // Setup day time
        SetupTimeOfDay(wSelected);
        prevDayTime = wSelected;
    }

    /// <summary>
    /// Needs Camera.main to carry a ColorRemap and needs currentLoadedStage to be loaded. Every
    /// value other than SUNSET and NIGHT, including NOON and RANDOM, disables the remap.
    /// </summary>
    private void SetupTimeOfDay(DayTime currentWeather)
    {
        ColorRemap colorRemap = Camera.main.GetComponent<ColorRemap>();

        if (currentWeather == DayTime.SUNSET)
        {
            colorRemap.remapTexture3d = currentLoadedStage.dayTimeAssets.sunsetRemapTex;
            colorRemap.remapStrength = 1f;
            colorRemap.enabled = true;
        }
        else if (currentWeather == DayTime.NIGHT)
        {
            colorRemap.remapTexture3d = currentLoadedStage.dayTimeAssets.nightRemapTex;
            colorRemap.remapStrength = 1f;
            colorRemap.enabled = true;
        }
        else
        {
            colorRemap.enabled = false;
        }

    }
    #endregion

    #region WeatherInconsistency
    /// <summary>
    /// On SNOW the sky is first cleared, and CLOUDS is dropped on SNOW, SHIPS and FOREST. With
    /// forceWeather the remaining skyState is then applied, so on SNOW a forced RAIN still ends up
    /// set.
    /// </summary>
    private void CheckWeatherInconsistencies()
    {
        if (selectedArena == Arenas.SNOW)
        {
            currentLoadedWeather.SetSkyState(SkyState.NONE);
        }

        if (selectedArena == Arenas.SNOW || selectedArena == Arenas.SHIPS || selectedArena == Arenas.FOREST)
        {
            if (skyState == SkyState.CLOUDS)
            {
                skyState = SkyState.NONE;
            }
        }

        if (forceWeather)
        {
            currentLoadedWeather.SetSkyState(skyState);
        }
    }
    #endregion
}
