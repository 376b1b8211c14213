/*
 * A single persistent MonoBehaviour holds game-wide state: the game mode, up to four player slots
 * and two teams, asset dictionaries, and scene changes. Awake keeps the first instance across
 * scene loads and destroys later copies; Start and OnLevelWasLoaded both go through
 * LoadedSceneSetup, which raises a static scene-start event chosen by the active scene's name.
 * Scene changes go through LoadScene, which starts an asynchronous load held back from activation;
 * Update polls it and raises progress and end events, and FinishLoadScene lets the switch happen
 * and then clears the pending operation. The create methods fill player1–player4 and DeletePlayer
 * empties them, each raising a join or remove event, while PlayersPlaying rebuilds one shared list
 * from the non-null slots on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Raised by the create methods; the seven-argument CreateRemotePlayer passes the remote player
    /// number here, while the other two pass the local slot number.
    /// </summary>
    public delegate void PlayerJoined(int playerNumber);
	public static event PlayerJoined OnPlayerJoined;

	public delegate void PlayerRemoved(int playerNumber);
	public static event PlayerRemoved OnPlayerRemoved;

    public delegate void LobbySceneStarted();
	public static event LobbySceneStarted OnLobbySceneStarted;

    public delegate void StageSceneStarted();
	public static event StageSceneStarted OnStageSceneStarted;

	public delegate void StorySceneStarted();
	public static event StorySceneStarted OnStorySceneStarted;

    public delegate void StageSceneRestarted();
	public static event StageSceneRestarted OnStageSceneRestarted;

    public delegate void SceneLoadUpdate(float progress);
    public static event SceneLoadUpdate OnSceneLoadUpdate;

    public delegate void SceneLoadStart(string sceneLoading);
    public static event SceneLoadStart OnSceneLoadStart;

    public delegate void SceneLoadEnd();
    public static event SceneLoadEnd OnSceneLoadEnd;

    /// <summary>
    /// The last four members share PLAY_LOCAL's value, so they compare equal to it everywhere,
    /// including the switch in TimeCount.
    /// </summary>
    public enum GameMode
    {
        PLAY_LOCAL,
        PLAY_ONLINE_NORMAL,
        PLAY_ONLINE_RANKED,
        PLAY_ONLINE_CUSTOM,
        TUTORIAL,
        TRAINING,
        // Other names the menus use for local play
        LOCAL_PLAY = PLAY_LOCAL,
        LOCAL_PARTY = PLAY_LOCAL,
        PLAY_SINGLE = PLAY_LOCAL,
        Local = PLAY_LOCAL
    }

    public enum ArenaStages
    {
        GRASS = 0,
        SNOW = 1
    }

    [HideInInspector]
    public GameMode gameMode;

    /// <summary>
    /// True only for local play or custom online play, and only while campaign mode is off.
    /// </summary>
    [HideInInspector]
	public bool gameModeHasTeamSelect
    {
        get
        {
            return (gameMode == GameMode.PLAY_LOCAL || gameMode == GameMode.PLAY_ONLINE_CUSTOM) && !StoryManager.campaignMode;
        }
    }

    /// <summary>
    /// True for every mode except PLAY_LOCAL and its aliases, so TUTORIAL and TRAINING count here
    /// too.
    /// </summary>
    [HideInInspector]
    public bool isOnlinePlay
    {
        get
        {
            return gameMode != GameMode.PLAY_LOCAL;
        }
    }

    [HideInInspector]
    public bool isOnlinePlayAchievement
    {
        get
        {
            return gameMode == GameMode.PLAY_ONLINE_NORMAL || gameMode == GameMode.PLAY_ONLINE_RANKED;
        }
    }

    /// <summary>
    /// Unlike isOnlinePlayAchievement, this one also counts custom online matches.
    /// </summary>
    [HideInInspector]
    public bool isOnlinePlayOrCustomAchievement
    {
        get
        {
            return gameMode == GameMode.PLAY_ONLINE_NORMAL || gameMode == GameMode.PLAY_ONLINE_RANKED || gameMode == GameMode.PLAY_ONLINE_CUSTOM;
        }
    }

    /// <summary>
    /// These start empty and are replaced in Awake by the dictionaries that LoadGameAssets takes
    /// from FPDictionariesGroup.
    /// </summary>
    private Dictionary< string, UnityEngine.Object > characterList = new Dictionary< string, UnityEngine.Object >();
    private Dictionary< string, UnityEngine.Object > stageList = new Dictionary< string, UnityEngine.Object >();
    private Dictionary< string, UnityEngine.Object > weatherList = new Dictionary< string, UnityEngine.Object >();

	static private GameManager _instance;

	[HideInInspector]
	public MatchInfo matchInfo;
	[HideInInspector]
	public StageInfo stageInfo;
    [HideInInspector]
    public TeamInfo team1;
    [HideInInspector]
    public TeamInfo team2;

    public PlayerInfo player1;
    public PlayerInfo player2;
    public PlayerInfo player3;
    public PlayerInfo player4;

    [HideInInspector]
    public bool is2v2;
    private MatchStats _matchStats;

    [Header("Campaign")]
    public GameObject storyManagerPrefab;
    /// <summary>
    /// The first read before Awake searches the scene and marks the found object persistent, so a
    /// GameManager must already exist in the loaded scene. Its own Awake then sees itself as the
    /// instance and runs normally.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }
	/// <summary>
	/// Only the surviving instance runs setup, so a duplicate that is about to destroy itself in
	/// the new scene doesn't raise the scene events a second time.
	/// </summary>
	void OnLevelWasLoaded()
	{
        if (this == _instance)
        {
            LoadedSceneSetup();
        }
	}


	/// <summary>
	/// A later copy returns right after Destroy, so it never loads assets or creates teams.
	/// </summary>
	void Awake()
    {
		if(null == _instance) 
		{
			_instance = this;
			DontDestroyOnLoad(this);
		} 
		else if(this != _instance) 
		{
			Destroy (this.gameObject);
			return; 
		}
        
        // Counts the serialized player slots. With three or four filled, is2v2 is set, and
        // MatchInfo reads it to choose POINTS scoring.
        if (autoStartCountdown) {
            if (PlayersPlaying.Count > 2) {
                is2v2 = true;
            }
        }
        // Must run before any Get*Asset call, because those read the dictionaries it assigns.
        LoadGameAssets();

		// Teams are created only when none are already assigned. Team numbers 1 and 2 match the
		// team values the create methods give players.
		if (team1 == null)
		{
			team1 = new TeamInfo(1);
		}

		if (team2 == null)
		{
			team2 = new TeamInfo(2);
		}

		// Both components must sit on this same GameObject; LoadScene reads stageInfo through the
		// instance.
		matchInfo = GetComponent<MatchInfo>();
		stageInfo = GetComponent<StageInfo>();
		// Turning off vSync lets the 60 FPS target take effect instead of being tied to the
		// display refresh.
		Application.targetFrameRate = 60;
		QualitySettings.vSyncCount = 0;
	}

    /// <summary>
    /// Start calls this once, pushing the saved sound, language and input preferences into their
    /// managers.
    /// </summary>
    public void UpdateValuesFromPlayerPrefs()
    {
        SoundManager.instance.UpdateValuesFromPlayerPrefs();
        localizationManager.UpdateLangFromPlayerPrefs();
        GameInputManager.instance.UpdateInputSettingsFromPlayerPrefs();
    }

    /// <summary>
    /// Scene names not listed here do nothing. TutorialScene and BradatorScene also raise
    /// OnStageSceneStarted, so stage listeners such as MatchInfo run for them as well.
    /// </summary>
    private void LoadedSceneSetup()
    {
        if (SceneManager.GetActiveScene().name == "LobbyScene")
        {
            // A value other than NONE means GoToLobby chose a target screen. The value is not
            // reset here; per the field's rule, whoever uses it must reset it.
            if (screenToGoAfterResetToLobby != LobbyUI.MenuScreens.NONE)
            {
                //second part of transition, called after lobbyScene has loaded
                Transition.TransitionIn(1f, 0.5f, true, null);
            }

            // Going back to the lobby always restores local play, which CreateLocalPlayer requires
            // before it will create anyone.
            gameMode = GameMode.PLAY_LOCAL;
			
            if (OnLobbySceneStarted != null)
            {
                OnLobbySceneStarted();
            }
        }
        else if (SceneManager.GetActiveScene().name == "StageScene")
        {
			if (OnStageSceneStarted != null)
			{
                OnStageSceneStarted();
			}

            // Any mode other than PLAY_LOCAL reaches this call, including TUTORIAL and TRAINING.
            if(instance.isOnlinePlay) {
                RemoteCtrlSE.Instance.LoadDone ();
            }
        }
        else if (SceneManager.GetActiveScene().name == "TutorialScene")
        {
			if (OnStageSceneStarted != null)
			{
				OnStageSceneStarted();
			}
        }else if (SceneManager.GetActiveScene().name == "BradatorScene") {
            Transition.TransitionIn(1f, 0.5f, true, null);
            if (OnStageSceneStarted != null) {
                OnStageSceneStarted();
            }
        }
		else if (SceneManager.GetActiveScene().name == "StoryScene")
		{
            ResetPlayers(); // to make sure that there arent 2 players already loaded when the Story Mode starts
			
            if (OnStorySceneStarted != null)
			{
				OnStorySceneStarted();
			}
		}
    }

	// Use this for initialization
	void Start ()
    {
        ParseVersion();
        UpdateValuesFromPlayerPrefs();
        
        //Lock FPS to 60fps
        Application.targetFrameRate = 60;

        // Start runs only once on the surviving instance, so this object lasts across every later
        // scene.
        if (_matchStats == null)
            _matchStats = new MatchStats();
        
        // Called here because OnLevelWasLoaded isn't raised for the scene the game starts in.
        LoadedSceneSetup();
        if (autoStartCountdown) {
		    // Invoke looks the method up by its string name, so renaming StartCountdown would make
		    // this call do nothing without any error.
		    Invoke("StartCountdown", 2.5f);
        }
        // The coroutine runs on a persistent object, so it keeps counting across scene changes for
        // the whole session.
        StartCoroutine(TimeCount());
    }
    
	/// <summary>
	/// Needs a StageManager with a stage UI in the current scene when the delayed call fires.
	/// </summary>
	void StartCountdown () {
    	StageManager.instance.stageUI.StartCountDown ();
	}

	// Update is called once per frame
	void Update ()
    {
        // While activation is held back, Unity stops progress at 0.9 and isDone stays false, so
        // 0.9 is treated as "loaded". In that state sceneLoading isn't cleared, so OnSceneLoadEnd
        // is raised every frame until FinishLoadScene allows activation.
        if (sceneLoading != null)
        {
            bool done = false;
            if (sceneLoading.allowSceneActivation)
            {
                if (sceneLoading.isDone)
                    done = true;
            }
            else
            {
                if (sceneLoading.progress >= 0.9f)
                    done = true;
            }
            
            if (done)
            {
                if (OnSceneLoadEnd != null)
                    OnSceneLoadEnd();
                
                // Once activation is allowed, finishing clears the operation here.
                // FinishLoadSceneCR may also clear it, and its loop stops when it sees null.
                if (sceneLoading.allowSceneActivation){
                    sceneLoading = null;
                }
            }
            else
            {
                if (OnSceneLoadUpdate != null)
                    OnSceneLoadUpdate(sceneLoading.progress);
            }
        }
    }

    /// <summary>
    /// Every 60 real seconds (Time.timeScale doesn't stretch it), the first call adds 1 with middle
    /// argument 0. A second call adds 1 under a per-mode index: 1 for the tutorial or local stage
    /// play, 2 for normal or custom online, and 3 for ranked. Other scenes add only the first. In
    /// StageScene the TUTORIAL and TRAINING modes match no case and also add only the first.
    /// </summary>
    IEnumerator TimeCount ()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(60);

            Storage.AddInt("time_played", 0, 1);
            Scene currentScene = SceneManager.GetActiveScene();
            if (currentScene.name == "TutorialScene")
            {
                Storage.AddInt("time_played", 1, 1);
            }
            else if (currentScene.name == "StageScene")
            {
                switch (GameManager.instance.gameMode)
                {
                    case GameMode.PLAY_LOCAL:
                        Storage.AddInt("time_played", 1, 1);
                        break;
                    case GameMode.PLAY_ONLINE_NORMAL:
                        Storage.AddInt("time_played", 2, 1);
                        break;
                    case GameMode.PLAY_ONLINE_RANKED:
                        Storage.AddInt("time_played", 3, 1);
                        break;
                    case GameMode.PLAY_ONLINE_CUSTOM:
                        Storage.AddInt("time_played", 2, 1);
                        break;
                }
            }
        }
    }

    [Header("Components")]
    public AchievementsManager achievementsManager;
    public LocalizationManager localizationManager;
    public TextAsset version;

	/// <summary>
	/// Filled by ParseVersion from the version asset and compared against a server's numbers in
	/// AcceptVersion.
	/// </summary>
	[HideInInspector]
	public int clientMajor;
	[HideInInspector]
	public int clientMinor;
	[HideInInspector]
	public int clientBuild;
    
    //use this variable to have the lobby look to a certain screen after a game back to the lobby.
    //after being used, it must be reseted to LobbyUI.MenuScreens.NONE;
    [HideInInspector]
	public LobbyUI.MenuScreens screenToGoAfterResetToLobby = LobbyUI.MenuScreens.NONE;

    //Used only to display the FPS on debug
    private float resetTimeFPS;
    
    private float minFPS = float.MaxValue;
    private float maxFPS = float.MinValue;
    
    // cleanup resources and change scene to Lobby
    private AsyncOperation sceneLoading;
    /// <summary>
    /// Holds a pending delayed GoToLobby, so a newer delayed call can stop it.
    /// </summary>
    private Coroutine gotoLobbyCR;
    
    /// <summary>
    /// Set in the Inspector. When on, Awake decides is2v2 from the serialized slots and Start
    /// schedules the stage countdown.
    /// </summary>
    public bool autoStartCountdown = false;

    /// <summary>
    /// WaitForSeconds uses scaled time, so a slowed SlowMotion setting lengthens the delay. The
    /// coroutine then calls GoToLobby with no delay to do the work.
    /// </summary>
    IEnumerator GoToLobbyCR(LobbyUI.MenuScreens screen, float time = 0f)
    {
        yield return new WaitForSeconds(time);
        GoToLobby(screen);
        gotoLobbyCR = null;
    }
    
	/// <summary>
	/// With a delay, any earlier pending call is stopped, so only the latest screen is used. If the
	/// lobby is already loaded, nothing happens and the screen isn't stored.
	/// </summary>
	public void GoToLobby(LobbyUI.MenuScreens screen, float time = 0f)
    {
        if (time > 0)
        {
            if (gotoLobbyCR != null)
                StopCoroutine(gotoLobbyCR);
            gotoLobbyCR = StartCoroutine(GoToLobbyCR(screen, time));
            return;
        }
        if (Application.loadedLevelName != "LobbyScene")
        {
            // Runs before ResetPlayers so match stats are reset on every player that is still in a
            // slot.
            ResetLocalPlay();

            // <======== Clean the player numbers and references to prevent bugs in up and downs
            ResetPlayers();
            // After ResetPlayers only slot 1 can still be filled, so this loop clears player1 at
            // most.
            foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
            {
                p.ClearPlayer();
            }

            screenToGoAfterResetToLobby = screen;

            // If another load is already pending, LoadScene returns false and no switch happens,
            // but the screen stored above stays set.
            LoadScene("LobbyScene");
        }
    }

    /// <summary>
    /// Unlocks player input, sets SlowMotion back to 1, then clears team scores and per-player
    /// stats.
    /// </summary>
    public void ResetLocalPlay()
    {
		GameInputManager.instance.lockPlayersInput = false;
		SlowMotion.Set (1f);

        ResetMatchStats();
    }
    
    /// <summary>
    /// DeletePlayer(1) keeps slot 1 and removes only its child objects, while slots 2–4 are
    /// destroyed and emptied. Each call raises OnPlayerRemoved even for an empty slot. With at most
    /// player1 left, the controller check then hands all keyboard, mouse and joystick input out
    /// again.
    /// </summary>
    public void ResetPlayers()
    {
    	DeletePlayer(1);
    	DeletePlayer(2);
    	DeletePlayer(3);
    	DeletePlayer(4);
        CheckToReassignP1Controllers();
        _playersPlaying.Clear();
        team1.ClearMembers();
        team2.ClearMembers();
    }

    /// <summary>
    /// The copy matters because PlayersPlaying hands back the same shared list and rebuilds it on
    /// every read, and DeletePlayer reads it again. Only players with a null or empty userID are
    /// removed; players with a user ID stay.
    /// </summary>
    public void ClearLocalPlayers()
    {
        // create a copy to iterate over because all the teams are going to be erased
        PlayerInfo[] arr = PlayersPlaying.ToArray();
        
        foreach(PlayerInfo p in arr) 
        {
            // first player is never cleared, so skip
            if (p.playerNumber == 1) continue;

            // if userID is null and player is not first player.
            if (p.userID == null) 
            {
                p.menuPlayer.ClearPlayer();
                DeletePlayer(p.playerNumber);
            } else if (p.userID.Length == 0)
            {
                p.menuPlayer.ClearPlayer();
                DeletePlayer(p.playerNumber);
            }
        }
    }
    
    public void ResetMatchStats()
    {
        team1.ResetScorePoints();
        team2.ResetScorePoints();
        
        foreach (PlayerInfo p in PlayersPlaying)
        {
            p.ResetStatsAfterMatch();
        }
    }
    
    public void ResetUltimates()
    {
        team1.ResetUltimatePoints();
        team2.ResetUltimatePoints();
    }

    /// <summary>
    /// BradatorScene is not counted as a playing scene here, although LoadedSceneSetup raises the
    /// stage event for it.
    /// </summary>
    public bool isPlayingScene()
    {
        return (SceneManager.GetActiveScene().name == "StageScene" || SceneManager.GetActiveScene().name == "TutorialScene" || SceneManager.GetActiveScene().name == "StoryScene");
    }

    /// <summary>
    /// Needs an FPDictionariesGroup on this object with the keys Characters, Stages and Weather; a
    /// missing key throws KeyNotFoundException.
    /// </summary>
    private void LoadGameAssets()
    {
        FPDictionariesGroup dicGroup = GetComponent<FPDictionariesGroup>();
        dicGroup.Init();

        characterList = dicGroup.dictionaries["Characters"];
        stageList = dicGroup.dictionaries["Stages"];
        weatherList = dicGroup.dictionaries["Weather"];
    }

    /// <summary>
    /// Fetches the component on every call, and an unknown dictionary or object name throws
    /// KeyNotFoundException.
    /// </summary>
    public UnityEngine.Object GetObject(string dictionaryName, string objectName)
    {
        FPDictionariesGroup dicGroup = GetComponent<FPDictionariesGroup>();
        return dicGroup.dictionaries[dictionaryName][objectName];
    }

    /// <summary>
    /// An unknown character is logged and returns null, but the stage and weather lookups below
    /// throw for unknown names.
    /// </summary>
    public UnityEngine.Object GetCharacterAsset(string charName)
    {
        if (!characterList.ContainsKey(charName))
        {
            Debug.LogError("Can't find character " + charName + " on characterList array");
            return null;
        }

        return characterList[charName];
    }

    public UnityEngine.Object GetStageAsset(string stageName)
    {
        return stageList[stageName];
    }

    public UnityEngine.Object GetWeatherAsset(string weatherName)
    {
        return weatherList[weatherName];
    }
    
    /// <summary>
    /// One buffer shared by both properties below: each read clears and refills it, so a list
    /// obtained earlier changes under the caller. Don't keep it across calls, and don't read either
    /// property while iterating it.
    /// </summary>
    private List<PlayerInfo> _playersPlaying = new List<PlayerInfo>();
	/// <summary>
	/// Slots are added in order 1 to 4 and empty ones are skipped, so an index is not a player
	/// number. For example, with slots 1 and 3 filled the result is [player1, player3] and Count is
	/// 2.
	/// </summary>
	public List<PlayerInfo> PlayersPlaying
    {
        get
        {
            _playersPlaying.Clear();
            if (player1 != null)
            {
                _playersPlaying.Add(player1);
            }

            if (player2 != null)
            {
                _playersPlaying.Add(player2);
            }
            
            if (player3 != null)
            {
                _playersPlaying.Add(player3);
            }
            
            if (player4 != null)
            {
                _playersPlaying.Add(player4);
            }
            return _playersPlaying;
        }
        
        private set
        {
        }
	}

    /// <summary>
    /// Always four entries, and index i holds slot i+1, null when empty.
    /// </summary>
    public List<PlayerInfo> PlayersPlayingWithNull
    {
        get
        {
            _playersPlaying.Clear();
            _playersPlaying.Add(player1);
            _playersPlaying.Add(player2);
            _playersPlaying.Add(player3);
            _playersPlaying.Add(player4);
            return _playersPlaying;
        }
    }

	/// <summary>
	/// Returns the lowest empty slot from 1 to 4. For example, with slot 2 empty and the others
	/// filled it returns 2.
	/// </summary>
	public int GetFreePlayerPlayingSlot()
    {
		if (player1 == null)
        {
			return 1;
		}
        else if (player2 == null)
        {
			return 2;
		}
        else if (player3 == null)
        {
			return 3;
		}
        else if (player4 == null)
        {
			return 4;
		}

		return -1;
	}

	/// <summary>
	/// Returns null outside local play. If an object named "Player"+n already exists, its
	/// PlayerInfo is returned without touching the slots or raising OnPlayerJoined. Odd numbers go
	/// to team 1 and even to team 2, with 1 and 2 first on their team and 3 and 4 second; player 3,
	/// for example, is team 1, position 2.
	/// </summary>
	public PlayerInfo CreateLocalPlayer(int playerNumber, int _playerInputID, bool ignoreInputTemp = false)
    {
        if (gameMode != GameMode.PLAY_LOCAL)
        {
            return null;
        }

		string objectName = "Player" + playerNumber;
        GameObject playerGO = GameObject.Find(objectName);
        if (playerGO == null)
        {
            playerGO = new GameObject(objectName);
			PlayerInfo p = playerGO.AddComponent<PlayerInfo>();
			
			p.playerNumber = playerNumber;
			switch (playerNumber)
            {
				case 1:
					player1 = p;
					player1.playerNumberOnTeam = 1;
					player1.team = 1;
					player1.rewiredPlayerID = _playerInputID;
					break;
				case 2:
					player2 = p;
					player2.playerNumberOnTeam = 1;
					player2.team = 2;
					player2.rewiredPlayerID = _playerInputID;
					break;
				case 3:
					player3 = p;
					player3.playerNumberOnTeam = 2;
					player3.team = 1;
					player3.rewiredPlayerID = _playerInputID;
					break;
				case 4:
					player4 = p;
					player4.playerNumberOnTeam = 2;
					player4.team = 2;
					player4.rewiredPlayerID = _playerInputID;
					break;
			}
            
            if (OnPlayerJoined != null)
            {
                OnPlayerJoined(playerNumber);
            }
            
            // The cast requires charController to already be a PCController here; otherwise it
            // throws.
            if (ignoreInputTemp) ((PCController)p.charController).IgnoreInputFor1Pump();

            // -1 means no input player, so the input mode is left alone. Otherwise the mode is
            // keyboard-only, joystick-only or both, depending on the controller types assigned to
            // that input player; with no controllers, nothing is toggled.
            if(_playerInputID != -1) {
                bool addedKeyboard = false;
                bool addedJoystick = false;
                Player newplayer = ReInput.players.GetPlayer(_playerInputID);
                foreach(Controller c in newplayer.controllers.Controllers) {
                    if(c.type == ControllerType.Keyboard) {
                        addedKeyboard = true;
                    } else if(c.type == ControllerType.Joystick) {
                        addedJoystick = true;
                    }
                }

                if(addedKeyboard && !addedJoystick) {
                    p.charController.ToggleKeyboardInput(true);
                } else if (!addedKeyboard && addedJoystick) {
                    p.charController.ToggleKeyboardInput(false);
                } else if (addedKeyboard && addedJoystick) {
                    p.charController.ToggleInputForKeyboardAndJoy();
                }
            }

			return p;
		}

		return playerGO.GetComponent<PlayerInfo>();
	}

    /// <summary>
    /// Reuses or creates the object and its PlayerInfo, and always makes a RemoteController its
    /// charController. Unlike CreateLocalPlayer, it doesn't check the game mode. Only slot 1 keeps
    /// the given input ID; other slots get -1.
    /// </summary>
    public PlayerInfo CreateRemotePlayer(int localPlayerNumber, int remotePlayerNumber, int _playerInputID, string _userName, string _userID, string _userDisplayName, bool isPartyLeader)
    {
        string objectName = "Player" + localPlayerNumber;
        GameObject playerGO = GameObject.Find(objectName);
        if (playerGO == null)
        {
            playerGO = new GameObject(objectName);
        }

        PlayerInfo p = playerGO.GetComponent<PlayerInfo>();
        if (p == null)
            p = playerGO.AddComponent<PlayerInfo>();

        RemoteController r = playerGO.GetComponent<RemoteController>();
        if(r == null)
            r = playerGO.AddComponent<RemoteController>();

        p.charController = r;

        p.playerNumber = localPlayerNumber;
        p.userID = _userID;
        p.userName = _userName;
        p.userDisplayName = _userDisplayName;
        p.remotePlayerNumber = remotePlayerNumber;
        switch (localPlayerNumber)
        {
            case 1:
                player1 = p;
                player1.rewiredPlayerID = _playerInputID;
                break;
            case 2: 
                player2 = p;
                player2.rewiredPlayerID = -1;
                break;
            case 3: 
                player3 = p;
                player3.rewiredPlayerID = -1;
                break;
            case 4:
                player4 = p;
                player4.rewiredPlayerID = -1;
                break;
        }

        // Team and position come from the remote number, using the same layout as local players,
        // so the local slot and the team can differ.
        switch (p.remotePlayerNumber)
        {
            case 1:
                p.playerNumberOnTeam = 1;
                p.team = 1;
                break;
            case 2:
                p.playerNumberOnTeam = 1;
                p.team = 2;
                break;
            case 3:
                p.playerNumberOnTeam = 2;
                p.team = 1;
                break;
            case 4:
                p.playerNumberOnTeam = 2;
                p.team = 2;
                break;
        }

        if (OnPlayerJoined != null)
        {
            OnPlayerJoined(remotePlayerNumber);
        }

        return p;
    }

    /// <summary>
    /// Team and position are given by the caller rather than derived, no RemoteController is added,
    /// and userName is cleared.
    /// </summary>
    public PlayerInfo CreateRemotePlayer(int remotePlayerNumber, int teamNumber, int playerNumberOnTeam, string _userID, string _userDisplayName)
    {
        PlayerInfo p = null;
        int playerNumber = 0;
        // Looks for a player that already has this user ID and reuses its slot. The slot is taken
        // from that player's own player number.
        foreach(PlayerInfo pl in GameManager.instance.PlayersPlaying) {
            // The scan doesn't stop at a match, so if two players share an ID, the last one wins.
            // A null _userID matches players whose userID is also null.
            if(pl.userID == _userID) {
                pl.remotePlayerNumber = remotePlayerNumber;
                p = pl;
                playerNumber = pl.playerNumber;
            }
        }

        if (p == null)
        {
            // A new player takes the lowest empty slot. With four players this is -1, which no
            // switch case handles.
            playerNumber = GetFreePlayerPlayingSlot();
            string objectName = "Player" + playerNumber;
            GameObject playerGO = GameObject.Find(objectName);
            if (playerGO == null)
            {
                playerGO = new GameObject(objectName);
                p = playerGO.AddComponent<PlayerInfo>();
            }
            else
            {
                p = playerGO.GetComponent<PlayerInfo>();
            }            
        }
        p.playerNumber = playerNumber;
        
        switch (playerNumber)
        {
            case 1:
                player1 = p;
                break;
            case 2:
                player2 = p;
                break;
            case 3:
                player3 = p;
                break;
            case 4:
                player4 = p;
                break;
        }

        // The local user's player gets input ID 0 and everyone else gets 2.
        if (_userID == NetworkLobby.GetLocalID())
        {
            p.rewiredPlayerID = 0;
        }
        else {
            p.rewiredPlayerID = 2;
        }

        p.team = teamNumber;
        p.playerNumberOnTeam = playerNumberOnTeam;
        p.userID = _userID;
        p.userName = string.Empty;
        p.userDisplayName = _userDisplayName;
        p.remotePlayerNumber = remotePlayerNumber;

        if (OnPlayerJoined != null)
        {
            OnPlayerJoined(playerNumber);
        }

        return p;
    }

    /// <summary>
    /// Applies the remote-number team layout again to every filled slot; a remote number outside
    /// 1–4 leaves that player's team unchanged.
    /// </summary>
    public void RearrangeOnlinePartyMemberTeams() {
        foreach (PlayerInfo p in PlayersPlaying) {
            switch (p.remotePlayerNumber) {
                case 1: 
                    p.team = 1;
                    p.playerNumberOnTeam = 1;
                    break;
                case 2:
                    p.team = 2;
                    p.playerNumberOnTeam = 1;
                    break;
                case 3:
                    p.team = 1;
                    p.playerNumberOnTeam = 2;
                    break;
                case 4:
                    p.team = 2;
                    p.playerNumberOnTeam = 2;
                    break;
            }
        }
    }

    /// <summary>
    /// Slot 1 is never emptied: only player1's child objects are destroyed. For slots 2–4,
    /// controllers are moved before anything else, because the check reads the player's input and
    /// PlayersPlaying still counts that player. With three players, deleting player3 sees a Count
    /// of 3 and takes the handoff path. OnPlayerRemoved fires even when the slot was already empty.
    /// </summary>
    public void DeletePlayer(int playerNumber)
    {
        switch (playerNumber)
        {
            case 1:
                if (player1 != null)
                {
                    // Children are gathered first and destroyed afterwards, leaving player1's own
                    // GameObject and PlayerInfo in place.
                    List< GameObject > children = new List< GameObject >();
                    foreach (Transform child in player1.transform)
                    {
                        if (child.gameObject != player1.transform)
                        {
                            children.Add(child.gameObject);
                        }
                    }
                    foreach (GameObject child in children)
                    {
						Destroy(child);
                    }
                }
                break;
			case 2:
				if (player2 != null)
				{
                    CheckToReassignP1Controllers(player2);
			        player2.TeamInfo.RemoveMember(player2);
					Destroy(player2.gameObject);
					player2 = null;
				}
				break;
			case 3:
				if (player3 != null)
				{
                    CheckToReassignP1Controllers(player3);
			        player3.TeamInfo.RemoveMember(player3);
					Destroy(player3.gameObject);
					player3 = null;
				}
				break;
			case 4:
				if (player4 != null)
				{
                    CheckToReassignP1Controllers(player4);
			        player4.TeamInfo.RemoveMember(player4);
					Destroy(player4.gameObject);
					player4 = null;
				}
				break;
        }
        if (OnPlayerRemoved != null)
        {
            OnPlayerRemoved(playerNumber);
        }
    }

    /// <summary>
    /// Needs player1 and its charController. The true argument to AddController takes the
    /// controller away from any other player that has it. When p is null and more than two players
    /// remain, neither branch runs and only the input-mode refresh below happens.
    /// </summary>
    private void CheckToReassignP1Controllers(PlayerInfo p = null)
    {
        // if we delete a player other then 2, or there are only 2 players left
        // We should check if we need to add the keyboard input to p1's input source 
        Player p1Input = player1.charController.playerInput;
        // With more than two players, p1 takes p's keyboard and mouse when it lacks a keyboard.
        // Otherwise it takes p's first joystick, but only when that is the system's first joystick
        // and p1 has none.
        if (p != null && PlayersPlaying.Count > 2)
        {
            Player otherPlayerInput = p.charController.playerInput;
            if (!p1Input.controllers.hasKeyboard && otherPlayerInput.controllers.hasKeyboard)
            {
                ((PCController)player1.charController).IgnoreInputFor1Pump();
                p1Input.controllers.AddController(otherPlayerInput.controllers.Keyboard, true);
                p1Input.controllers.AddController(otherPlayerInput.controllers.Mouse, true);
            }
            else if (otherPlayerInput != null && p1Input.controllers.joystickCount == 0 && otherPlayerInput.controllers.joystickCount > 0 && otherPlayerInput.controllers.Joysticks[0] == ReInput.controllers.Joysticks[0])
            {
                ((PCController)player1.charController).IgnoreInputFor1Pump();
                p1Input.controllers.AddController(otherPlayerInput.controllers.Joysticks[0], true);
            }
        }
        else if (PlayersPlaying.Count <= 2)
        {
            p1Input.controllers.AddController(ReInput.controllers.Keyboard, true);
            p1Input.controllers.AddController(ReInput.controllers.Mouse, true);
            for (int i = 0; i < ReInput.controllers.joystickCount; i++)
            {
                // dont try to assign more controllers then there are players...
                if (i > 3) break;
                
                Joystick j = ReInput.controllers.Joysticks[i];
                Player p2Input = ReInput.players.GetPlayer(i);
                p2Input.controllers.AddController(j, true);
            }
        }

        // Works out player1's input mode again from the controllers it holds now, the same way
        // CreateLocalPlayer does.
        bool hasKeyboard = false;
        bool hasJoy = false;
        foreach(Controller c in p1Input.controllers.Controllers) {
            if(c.type == ControllerType.Keyboard) {
                hasKeyboard = true; 
            } else if (c.type == ControllerType.Joystick) {
                hasJoy = true;
            }
        }
        // Ignore player movement temporarily
        ((PCController)player1.charController).IgnoreInputFor1Pump();
        if(hasKeyboard && !hasJoy) {
            player1.charController.ToggleKeyboardInput(true);
        } else if (!hasKeyboard && hasJoy) {
            player1.charController.ToggleKeyboardInput(false);
        } else if (hasKeyboard && hasJoy) {
            player1.charController.ToggleInputForKeyboardAndJoy();
        }
    }

    /// <summary>
    /// Matches displayPlayerNumber, not the slot number, and returns the first match or null.
    /// </summary>
    public PlayerInfo GetPlayerByNumber(int playerNumber)
    {
        foreach (PlayerInfo p in PlayersPlaying)
        {
            if (p.displayPlayerNumber == playerNumber)
            {
                return p;
            }
        }

        return null;
    }

    /// <summary>
    /// Players without a user ID are skipped, so a null userId finds no one.
    /// </summary>
    public PlayerInfo GetPlayerByUserId(string userId)
    {
        foreach (PlayerInfo p in PlayersPlaying)
        {
            if (p.userID != null &&  p.userID == userId)
            {
                return p;
            }
        }

        return null;
    }
    
    /// <summary>
    /// Only raises the restart event; no scene is reloaded here.
    /// </summary>
    public void RestartScene()
    {
        if (OnStageSceneRestarted != null)
        {
            OnStageSceneRestarted();
        }
    }
    
    private float sessionPlayTimeInMinutes;
    private float timeSinceLastTimePlayedUpdate;

    /// <summary>
    /// The current arena is destroyed before the pending-load check, so this happens even when the
    /// call returns false. Both paths hold activation back: Update reports progress, and the scene
    /// switches only after FinishLoadScene.
    /// </summary>
    public bool LoadScene(string sceneName)
    {
        if (instance.stageInfo.currentLoadedStage != null) {
            instance.stageInfo.currentLoadedStage.DestroyArena();
        }
        if (sceneLoading != null)
        {
            return false;
        }

        if (sceneName == "StageScene" || sceneName == "TutorialScene") {
            if (StageManager.instance) {
                StageManager.instance.matchState = StageManager.MatchState.PREPARE;
            }
        }

        // True when the loading screen is up and no transition is running; in that case the load
        // starts at once, without the fade steps.
        bool hasScreenTransitionFirst = LoadingScreen.s_loadingScreen.isLoading() && !Transition.IsTransition();
        // this means it will trigger transition between scenes, unless its a transition trigger scene result, like from RESULTS to LOBBY, since TRANSITION is not supported for those cases

        if(!hasScreenTransitionFirst)
        {
            // FIRST PART of custom scene transition:
            // Fade out current scene, then, after OUT transition, triggers the next one.
            Transition.TransitionOut(0.5f, 0f, true, () => {
                //this is called after the transition out has finished
                if (OnSceneLoadStart != null) {
                    OnSceneLoadStart(sceneName);
                }

                //Another FIRST PART of custom scene transition:
                // Immediately trigger the FADE IN and wait for next scene to finish loading before it ends
                Transition.TransitionIn(0.5f, 0f, true, () => {
                    // On this path sceneLoading is set only after both fades finish.
                    sceneLoading = SceneManager.LoadSceneAsync(sceneName);
                    sceneLoading.allowSceneActivation = false;
                });
            });            
        }
        else 
        {
            if (OnSceneLoadStart != null)
            {
                OnSceneLoadStart(sceneName);
            }
            sceneLoading = SceneManager.LoadSceneAsync(sceneName);
            sceneLoading.allowSceneActivation = false;
        }

        return true;
    }

    /// <summary>
    /// Does nothing if no load is pending. Otherwise it lets the held scene activate, and the
    /// coroutine clears sceneLoading once it is done so a new LoadScene is accepted. The coroutine
    /// runs on this persistent object, so it survives the scene switch.
    /// </summary>
    public void FinishLoadScene()
    {
        if (sceneLoading != null)
        {
            sceneLoading.allowSceneActivation = true;
            StartCoroutine(FinishLoadSceneCR());
        }
    }

    IEnumerator FinishLoadSceneCR()
    {
        // Waits one frame so activation can begin before isDone is polled.
        yield return null;
        if (sceneLoading != null)
        {
            while (!sceneLoading.isDone)
            {
                yield return null;
                if (sceneLoading == null) break;
            }
            
            sceneLoading = null;
        }
    }
    

    /// <summary>
    /// Keeps the text after the first 'V', or the whole text if there is none, splits it on '.' and
    /// parses the first three parts. For example, "V1.4.12" gives 1, 4 and 12, and whitespace
    /// around a number is accepted. Fewer than three parts throws IndexOutOfRangeException, and a
    /// non-number throws FormatException.
    /// </summary>
    public void ParseVersion()
    {
        string v = version.text;
        v = v.Substring(v.IndexOf('V') + 1);
        string[] splittedWords = v.Split(new char[] { '.' });
        clientMajor = int.Parse(splittedWords[0]);
        clientMinor = int.Parse(splittedWords[1]);
        clientBuild = int.Parse(splittedWords[2]);
    }

    /// <summary>
    /// Compares major, then minor, then build, and accepts when the client is the same as or newer
    /// than the server. Client 1.4.12 against server 1.5.0 gives false, against 1.4.12 gives true,
    /// and against 0.9.99 gives true.
    /// </summary>
    public bool AcceptVersion(int serverMajor, int serverMinor, int serverBuild)
    {
        if (clientMajor > serverMajor)
        {
            return true;
        }
        else if (clientMajor == serverMajor)
        {
            if (clientMinor > serverMinor)
            {
                return true;
            }
            else if (clientMinor == serverMinor)
            {
                if (clientBuild >= serverBuild)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
