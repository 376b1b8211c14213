/*
 * Holds one player's setup for a match and survives scene loads: team membership, chosen striker
 * and skin, control settings, online identity and the controller component that drives the
 * character. It tracks per-match stats in a dictionary that AddStat fills during play; when a game
 * ends, SaveStats folds those totals into persistent Storage counters, unlocks achievements and,
 * online, broadcasts them. Static events from the stage, game and lobby managers drive the
 * character lifecycle: InstantiateCharacter builds the body from an asset and wires its parts, and
 * PositionPlayer places it at its team spawn point. The AI region swaps the active controller
 * between a human or remote one and an AIController, and routes freeze and move requests to
 * whichever is present.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rewired;

public class PlayerInfo : MonoBehaviour {
    /// <summary>
    /// Keys for playerMatchStats; the int value of each member is also its offset in the stats sync
    /// block that SaveStats sends.
    /// </summary>
    public enum PlayerStats {
        NEAR_MISS,
        BLOCK,
        HEADSHOT_DONE,
        HIT_DONE,
        HIT_CHARGE_DONE,
        HIT_TAKEN,
        HIT_CHARGE_TAKEN,
        KILLING_BLOW,
        DAMAGE_DONE,
        DAMAGE_TAKEN,
        DAMAGE_TAKEN_ROUND,
        DEATH_COUNT,
        SHOT_COUNT,
        HEAL_RECEIVED,
        /// <summary>
        /// Not a stat: its value is the count of stats before it, used as the loop bound when
        /// syncing.
        /// </summary>
        MAX
    }

    /// <summary>
    /// Gives the Storage key under which SaveStats accumulates and FullyResetStats zeroes each
    /// stat, so changing a string splits that stat's saved history from its new key.
    /// </summary>
    public static string PlayerStatsToString(PlayerStats e)
    {
        switch (e)
        {
            case PlayerStats.NEAR_MISS:
                return "near_miss";
            case PlayerStats.BLOCK:
                return "blocks";
            case PlayerStats.HEADSHOT_DONE:
                return "headshots";
            case PlayerStats.HIT_DONE:
                return "hit_normal";
            case PlayerStats.HIT_CHARGE_DONE:
                return "hit_charged";
            case PlayerStats.HIT_TAKEN:
                return "hit_taken_normal";
            case PlayerStats.HIT_CHARGE_TAKEN:
                return "hit_taken_charged";
            case PlayerStats.KILLING_BLOW:
                return "kills";       
            case PlayerStats.DAMAGE_DONE:
                return "damage_done";
            case PlayerStats.DAMAGE_TAKEN:
                return "damage_taken";
            case PlayerStats.DAMAGE_TAKEN_ROUND:
                return "damage_taken_round";
            case PlayerStats.DEATH_COUNT:
                return "deaths";
            case PlayerStats.SHOT_COUNT:
                return "shots_fired";
            case PlayerStats.HEAL_RECEIVED:
                return "heal_received";
            // MAX and any unlisted value get the empty string.
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Striker ids; playable strikers take 0 to 7, so SaveStats can mark each in its own bit of the
    /// "characters_used" mask.
    /// </summary>
    public enum Strikers {
        /// <summary>
        /// Kept at 50 so it is out of the 0 to 7 range of the playable strikers.
        /// </summary>
        NONE = 50,
        VALKYRIE = 0,   // 0
        SPARTAN,        // 1
        BARBARIAN,      // 2
        ARCHER,         // 3
        KNIGHT,         // 4
        VIKING,         // 5
        FENCER,         // 6
        NINJA,          // 7
        /// <summary>
        /// Its value 8 is used in SaveStats as the number of playable strikers when building the
        /// full "characters_used" mask.
        /// </summary>
        SELECTABLE,     // 8

        /// <summary>
        /// These three sit above NONE, outside the 0 to 8 range used by the mask loop.
        /// </summary>
        SPIRIT_OF_JUSTICE = 51,
        GENERAL_GNAEUS = 52,
        NETHERFIEND = 53
    }

    /// <summary>
    /// Fallback team read by the team getter while no team has been assigned.
    /// </summary>
    public int defaultTeam;
    private TeamInfo _teamInfo;

    private int _remotePlayerNumber;

    public int colorScheme;
    public int colorVariation;

    /// <summary>
    /// The getter copies defaultTeam in on first read while _team is still -1; the setter moves the
    /// player between GameManager's two TeamInfo lists.
    /// </summary>
    public int team {
        get {
            if (_team == -1) {
                _team = defaultTeam;
            }
            return _team;
        }
        set {
            // Stored before the list changes so the TeamInfo getter below already resolves to the
            // new team.
            _team = value;

            //remove the characters from the previous team if he had any
            TeamInfo prevTeam = _team == 1 ? GameManager.instance.team2 : GameManager.instance.team1;
            // The old team is the opposite of the new one: setting 1 removes from team2, any other
            // value removes from team1.
            if(prevTeam.members.Contains(this)) {
                prevTeam.RemoveMember(this);
            }
            if (!TeamInfo.members.Contains(this)) {
                TeamInfo.AddMember(this);
            }
            // Becomes the member count after adding, e.g. joining a team that already has one
            // member gives 2, which PositionPlayer turns into spawn point "spT<team>.2".
            playerNumberOnTeam = TeamInfo.members.Count;
        }
    }

    /// <summary>
    /// Maps team 1 and 2 to GameManager's team1 and team2; for any other team value it returns
    /// whatever was cached last.
    /// </summary>
    public TeamInfo TeamInfo {
        get {
            if (team == 1) {
                _teamInfo = GameManager.instance.team1;
            }
            else if(team == 2) {
                _teamInfo = GameManager.instance.team2;
            }
            return _teamInfo;
        }
        private set {
            _teamInfo = value;
        }
    }

    /// <summary>
    /// Setting this for the local logged-in party member also tells the party which scene the
    /// player is in.
    /// </summary>
    [HideInInspector]
    public bool isInLobby {
        get {
            return _isInLobby;
        }
        set {
            _isInLobby = value;

            // The message carries the local id and "1" for lobby or "0" for stage, e.g.
            // "UPDATE_PLAYER_SCENE:<id>:1".
            if (NetworkLobby.isLogged && NetworkLobby.isOnParty && userID == NetworkLobby.GetLocalID()) {
                NetworkLobby.Instance.SendTeamMessage("UPDATE_PLAYER_SCENE:" + NetworkLobby.GetLocalID() + ":" + (_isInLobby ? "1" : "0"));
            }
        }
    }
    /// <summary>
    /// Starts true, so a new player counts as in the lobby until a stage scene starts.
    /// </summary>
    private bool _isInLobby = true;

    /// <summary>
    /// -1 means no team assigned yet; see the team getter.
    /// </summary>
    private int _team = -1;
    public int playerNumberOnTeam = 1;

    /// <summary>
    /// Running per-match totals keyed by stat, filled by AddStat, read by SaveStats and emptied by
    /// ResetStatsAfterMatch.
    /// </summary>
    public Dictionary<PlayerStats, float> playerMatchStats = new Dictionary<PlayerStats, float>();

    /// <summary>
    /// NONE makes InstantiateCharacter skip building a body.
    /// </summary>
    public Strikers selectedCharacter = Strikers.NONE;
    public string namedSkin = string.Empty;

    public int playerNumber = 1;
    /// <summary>
    /// Fixed to three characters.
    /// </summary>
    public char[] playerNickName = new char[3];

    /// <summary>
    /// Inverse of StrikerEnumToString for the eleven named strikers; any other string, including
    /// null or empty, gives NONE.
    /// </summary>
    public static Strikers StrikerStringToEnum(string str) {
        if (str == "Valkyrie") return Strikers.VALKYRIE;
        if (str == "Spartan") return Strikers.SPARTAN;
        if (str == "Barbarian") return Strikers.BARBARIAN;
        if (str == "Archer") return Strikers.ARCHER;
        if (str == "Knight") return Strikers.KNIGHT;
        if (str == "Viking") return Strikers.VIKING;
        if (str == "Fencer") return Strikers.FENCER;
        if (str == "Ninja") return Strikers.NINJA;
        if (str == "SpiritOfJustice") return Strikers.SPIRIT_OF_JUSTICE;
        if (str == "Gnaeus") return Strikers.GENERAL_GNAEUS;
        if (str == "Netherfiend") return Strikers.NETHERFIEND;
        return Strikers.NONE;
    }

    /// <summary>
    /// The name passed to GameManager.GetCharacterAsset when the body is built, so it must match
    /// the asset naming used there.
    /// </summary>
    [HideInInspector]
    public string selectedCharString
    {
        get
        {
            return StrikerEnumToString(selectedCharacter);
            
        }
    }

    /// <summary>
    /// NONE and SELECTABLE have no name and return the empty string.
    /// </summary>
    public static string StrikerEnumToString(Strikers str)
    {
        switch (str)
        {
            case Strikers.VALKYRIE:
                return "Valkyrie";
            case Strikers.SPARTAN:
                return "Spartan";
            case Strikers.BARBARIAN:
                return "Barbarian";
            case Strikers.ARCHER:
                return "Archer";
            case Strikers.KNIGHT:
                return "Knight";
            case Strikers.VIKING:
                return "Viking";
            case Strikers.FENCER:
                return "Fencer";
            case Strikers.NINJA:
                return "Ninja";
            case Strikers.SPIRIT_OF_JUSTICE:
                return "SpiritOfJustice";
            case Strikers.GENERAL_GNAEUS:
                return "Gnaeus";
            case Strikers.NETHERFIEND:
                return "Netherfiend";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Not read anywhere in this class; SetTargetSensitivity does not write it.
    /// </summary>
    public int targetSensitivity = 1;
    public bool targetFollow = true;

    [Header("ONLINE")]
    public string userName;     // For users through remote control
    public string userID;       // For users through remote control
    public string userDisplayName;
    /// <summary>
    /// Setting it drops the cached MenuPlayer, so the next menuPlayer read searches again under the
    /// new display number.
    /// </summary>
    [HideInInspector]
    public int remotePlayerNumber {
        get {
            return _remotePlayerNumber;
        }
        set
        {
            _remotePlayerNumber = value;
            _menuPlayer = null;
        }
    }

    /// <summary>
    /// Inside a party the remote number decides which "MenuPlayerN" object belongs to this player;
    /// otherwise the local playerNumber does.
    /// </summary>
    [HideInInspector]
    public int displayPlayerNumber {
        get
        {
            if (NetworkLobby.isOnParty)
                return remotePlayerNumber;

            return playerNumber;
        }
    }

    /// <summary>
    /// Non -1 values are passed to the current controller; -1 removes a PCController entirely,
    /// while other controller types are left in place.
    /// </summary>
    public int rewiredPlayerID
    {
        get
        {
            return _rewiredPlayerID;
        }
        set
        {
            _rewiredPlayerID = value;
            if (charController)
            {
                if (_rewiredPlayerID != -1)
                    charController.SetRewiredPlayer(_rewiredPlayerID);
                else
                {
                    // The as-cast yields null for AI or remote controllers, so only a human
                    // controller is destroyed.
                    PCController pccontroller = charController as PCController;
                    if(pccontroller != null)
                    {
                        Destroy(pccontroller);
                        charController = null;
                    }
                }
            }
        }
    }

    private int _rewiredPlayerID;

    /// <summary>
    /// Raised at the end of InstantiateCharacter once the body is wired and placed.
    /// </summary>
    public static event CharacterLoaded OnCharacterLoaded;

    public PartyMemberSlab partySlab;
    public CharController charController;
    private MenuPlayer _menuPlayer;
    /// <summary>
    /// Lazily finds the scene object named "MenuPlayer" plus displayPlayerNumber; a miss returns
    /// null and retries on the next read.
    /// </summary>
    public MenuPlayer menuPlayer {
        get {
            if(_menuPlayer == null) {
                GameObject go = GameObject.Find("MenuPlayer" + displayPlayerNumber);
                _menuPlayer = go != null ? go.GetComponent<MenuPlayer>() : null;
                // On a hit it links the controller and MenuPlayer both ways and activates it, so
                // charController must already be set whenever a MenuPlayer exists in the scene.
                if (_menuPlayer != null)
                {
                    this.charController.menuPlayer = this.menuPlayer;
                    this.charController.menuPlayer.playerInfo = this;
                    menuPlayer.ActivatePlayer();
                }
            }
            return _menuPlayer;
        }
        set {
            _menuPlayer = value;
        }
    }

    [Header("---Controls---")]
    public bool useKeyboard = false;
    public bool targetXmovement;
    public Target.TargetControlType controlType;

    [Header("---Modifiers---")]
    public PlayerModifier playerModifier = null;

    [Header("---AI---")]
    public AIBrain aiBrain = null;

    [Header("---Debug---")]
    public bool isDebug = false;

    public bool isDebugAI = false;
    public AIParameters debugAIParams;
    
    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Ensures a controller exists after a scene load, using the same rule as Awake: AIController
    /// only with an active AI brain, PCController otherwise.
    /// </summary>
    void OnLevelWasLoaded() {
        if (charController == null) {
            if (aiBrain) {
                if (aiBrain.gameObject.activeInHierarchy) {
                    charController = gameObject.AddComponent<AIController>();
                }
                else {
                    charController = gameObject.AddComponent<PCController>();
                }
            }
            else {
                charController = gameObject.AddComponent<PCController>();
            }
        }
    }

    /// <summary>
    /// Builds the controller before any scene event can need it, and keeps the object across scene
    /// loads.
    /// </summary>
    void Awake() {
        // A debug instance removes its whole GameObject and skips the rest of setup.
        if (isDebug) {
            Destroy(this.gameObject);
            return;
        }

        // Overrides any inspector value, so every player starts in mixed aiming.
        controlType = Target.TargetControlType.ANGULAR_MIXED;

        if (charController == null) {
            if(aiBrain) {
                if(aiBrain.gameObject.activeInHierarchy) {
                    charController = gameObject.AddComponent<AIController>();
                }
                else {
                    charController = gameObject.AddComponent<PCController>();
                }
            }
            else {
                charController = gameObject.AddComponent<PCController>();
            }
            
        }

        // Without this the player, its children and its controller would be lost on every scene
        // change.
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start() {
        
    }

    /// <summary>
    /// The subscriptions are static, so OnDisable must remove each one or the events would keep
    /// calling a disabled or destroyed player.
    /// </summary>
    void OnEnable() {
        StageInfo.OnLevelLoaded += HandleOnLevelLoaded;
        StageManager.OnGameEnded += HandleOnGameEnded;
        NetworkLobby.OnPlayerSceneStatusChanged += HandleOnPlayerSceneStatusChanged;
        GameManager.OnLobbySceneStarted += HandleOnLobbySceneStarted;
        GameManager.OnStageSceneStarted += HandleOnStageSceneStarted;
    }

    void OnDisable() {
        StageInfo.OnLevelLoaded -= HandleOnLevelLoaded;
        StageManager.OnGameEnded -= HandleOnGameEnded;
        NetworkLobby.OnPlayerSceneStatusChanged -= HandleOnPlayerSceneStatusChanged;
        GameManager.OnLobbySceneStarted -= HandleOnLobbySceneStarted;
        GameManager.OnStageSceneStarted -= HandleOnStageSceneStarted;
    }

    /// <summary>
    /// Adds value to the running total for type, after first granting ultimate points to the team
    /// for the six combat events below.
    /// </summary>
    public void AddStat(PlayerStats type, float value) {

        // Only these six stats give ultimate points; damage, kills, deaths and the rest are only
        // counted.
        switch(type) {
            case PlayerStats.BLOCK:
                TeamInfo.AddUltimatePoints(this, global::TeamInfo.UltimatePointsType.BLOCK, -1);
                break;

            case PlayerStats.NEAR_MISS:
                TeamInfo.AddUltimatePoints(this, global::TeamInfo.UltimatePointsType.NEAR_MISS, -1);
                break;

            case PlayerStats.HIT_TAKEN:
                TeamInfo.AddUltimatePoints(this, global::TeamInfo.UltimatePointsType.GET_HIT, -1);
                break;

            case PlayerStats.HIT_CHARGE_TAKEN:
                TeamInfo.AddUltimatePoints(this, global::TeamInfo.UltimatePointsType.GET_HIT_CHARGE, -1);
                break;

            case PlayerStats.HIT_DONE:
                TeamInfo.AddUltimatePoints(this, global::TeamInfo.UltimatePointsType.HIT, -1);
                break;

            case PlayerStats.HIT_CHARGE_DONE:
                TeamInfo.AddUltimatePoints(this, global::TeamInfo.UltimatePointsType.HIT_CHARGE, -1);
                break;
        }

        // Starts as the new value; becomes old plus new if the key already exists, e.g. HIT_DONE
        // at 2 plus 1 stores 3.
        float val = value;
        bool repeated = false;

        //count if there is an existing value, add to the existing val for the repeating key
        foreach (KeyValuePair<PlayerStats, float> k in playerMatchStats) {
            if(k.Key == type) {
                val = k.Value + value;
                repeated = true;
            }
        }

        // Removing before Add is needed because Dictionary.Add throws on an existing key.
        if(repeated) {
            playerMatchStats.Remove(type);
        }

        playerMatchStats.Add(type, val);

        //achievements

        if (this == GameManager.instance.player1) {
            // Headshot achievements are tracked only for GameManager's player1.
            switch (type) {

                case PlayerStats.HEADSHOT_DONE:
                    AchievementsManager.Unlock(AchievementConfig.Achievements.BOOM_HEADSHOT);
                    
                    // The lifetime count adds this match's headshots to the saved total, which
                    // SaveStats only updates at game end.
                    float val1 = playerMatchStats[PlayerStats.HEADSHOT_DONE] + Storage.GetInt(PlayerStatsToString(PlayerStats.HEADSHOT_DONE));
                    if (val1 >= 100) {
                        AchievementsManager.Unlock(AchievementConfig.Achievements.MIND_BLOWN);
                    }

                    // These use this match's count only, e.g. the third headshot in an online
                    // match unlocks the first and the tenth the second.
                    if (GameManager.instance.isOnlinePlayAchievement) {
                        if (playerMatchStats[PlayerStats.HEADSHOT_DONE] >= 3) {
                            AchievementsManager.Unlock(AchievementConfig.Achievements.CERBERUS_HUNTER);
                        }

                        if (playerMatchStats[PlayerStats.HEADSHOT_DONE] >= 10) {
                            AchievementsManager.Unlock(AchievementConfig.Achievements.HYDRA_HUNTER);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Runs on every game end; the round part always runs for player 1, the lifetime counters only
    /// once one team has won the match.
    /// </summary>
    private void SaveStats() {
        //set data to both players but only the playerNumber 1 will do
        //or we will get two times the stats

        if (playerNumber != 1) return;

        // Read from _team directly, so this follows the same opposite-team rule as the team
        // setter.
        TeamInfo otherTeam = _team == 1 ? GameManager.instance.team2 : GameManager.instance.team1;

        //did it win?
        if (TeamInfo.DidTeamWinRound() && !GameManager.instance.is2v2) {
            // A won round in a non-2v2 online match with no damage taken unlocks this; a missing
            // key reads as 0 through TryGetValue.
            if (GameManager.instance.isOnlinePlayAchievement) {
                float valstat;
                playerMatchStats.TryGetValue(PlayerStats.DAMAGE_TAKEN_ROUND, out valstat);
                if (valstat == 0 && playerNumber == 1) {
                    AchievementsManager.Unlock(AchievementConfig.Achievements.CANT_TOUCH_THIS);
                }
            }
        }
        // Cleared each round so the no-damage check starts again from zero.
        playerMatchStats[PlayerStats.DAMAGE_TAKEN_ROUND] = 0;
        charController.character.weaponsThatHit.Clear();

        // Returns while neither team has won the match yet, so the counters below are written once
        // per match, not per round.
        if (!TeamInfo.DidTeamWin() && !otherTeam.DidTeamWin()) return;

        // Each AddInt passes the overall increment and then the same increment in three more
        // slots, each only when the mode is single, online normal or online ranked, and 0
        // otherwise.
        Storage.AddInt("games_played",
            1,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? 1 : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? 1 : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? 1 : 0
        );

        // Both thresholds read the total just incremented, so the 100th and 500th games unlock on
        // that same call.
        if (Storage.GetInt("games_played") >= 100 && playerNumber == 1) {
            AchievementsManager.Unlock(AchievementConfig.Achievements.HUNDRED_YEAR_WAR);
        }

        if (Storage.GetInt("games_played") >= 500 && playerNumber == 1) {
            AchievementsManager.Unlock(AchievementConfig.Achievements.STRIKER);
        }

        // 1 for a match win, 0 otherwise, so a loss still writes to every games_won slot but adds
        // nothing.
        int i = TeamInfo.DidTeamWin() ? 1 : 0;
        Storage.AddInt("games_won",
            i,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? i : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? i : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? i : 0
        );

        if (playerNumber == 1) {
            if (TeamInfo.DidTeamWin()) {
                if (GameManager.instance.isOnlinePlayAchievement) {
                    AchievementsManager.Unlock(AchievementConfig.Achievements.GOOD_JOB_KID);
                }

                if (GameManager.instance.is2v2 && GameManager.instance.isOnlinePlayAchievement) {
                    AchievementsManager.Unlock(AchievementConfig.Achievements.FRIENDS_WILL_BE_FRIENDS);
                }

                // Unlocks if any member of the beaten team is on the local friend list.
                if ((GameManager.instance.isOnlinePlayOrCustomAchievement)) {
                    foreach (PlayerInfo pInfo in TeamInfo.GetOtherTeam().members) {
                        if (NetworkLobby.IsFriend(pInfo.userID)) {
                            AchievementsManager.Unlock(AchievementConfig.Achievements.FRIENDS_WILL_BE_FIENDS);
                        }
                    }
                }

                if (GameManager.instance.isOnlinePlayAchievement)
                {
                    // Sets the bit for the arena just won, e.g. arena 2 turns mask 0b0001 into
                    // 0b0101.
                    int victorious = Storage.GetInt("victorious_arenas");
                    victorious = victorious | (1 << ((int)GameManager.instance.stageInfo.selectedArena));
                    Storage.SetInt("victorious_arenas",(victorious));

                    // Sums 1, 2, 4 and 8 into 15, so the unlock needs wins in arenas 0 to 3 and
                    // the mask must hold no other bits.
                    int victorious_need = 0;
                    for (int ii = 0; ii < 4; ii++)
                    {
                        victorious_need += (1 << ii);
                    }

                    if (victorious == victorious_need)
                    {
                        AchievementsManager.Unlock(AchievementConfig.Achievements.ROADTRIP);
                    }

                    // Adds the games_won values read with indices 2 and 3.
                    int games = Storage.GetInt("games_won", 2) + Storage.GetInt("games_won", 3);

                    if (games >= 10)
                    {
                        AchievementsManager.Unlock(AchievementConfig.Achievements.NO_LONGER_A_NOOB);
                    }

                    if (games >= 100)
                    {
                        AchievementsManager.Unlock(AchievementConfig.Achievements.PRINCE_OF_THE_UNIVERSE);
                    }

                    if (games >= 250)
                    {
                        AchievementsManager.Unlock(AchievementConfig.Achievements.SUPER_STRIKER);
                    }
                }
            }
            else {
                // Losing a match to the other team's win unlocks this in online play.
                if (otherTeam.DidTeamWin() && GameManager.instance.isOnlinePlayAchievement) {
                    AchievementsManager.Unlock(AchievementConfig.Achievements.REMATCH);
                }
            }

            // Marks the striker used this match with bit (int)selectedCharacter, e.g. ARCHER sets
            // bit 3.
            int characters_used = Storage.GetInt("characters_used");
            characters_used = characters_used | (1 << ((int)this.selectedCharacter));
            Storage.SetInt("characters_used", characters_used);

            // Loops over 0 to 7 and sums to 255, so the unlock needs all eight playable strikers
            // and no other bit.
            int characters_used_need = 0;
            for (int i1 = 0; i1 < (int)Strikers.SELECTABLE; i1++)
            {
                characters_used_need += (1 << i1);
            }

            if (characters_used == characters_used_need)
            {
                AchievementsManager.Unlock(AchievementConfig.Achievements.CASTING_DIRECTOR);
            }
        }

        // Adds the team's tie count as it stands, in the same four-slot pattern as above.
        Storage.AddInt("games_tied",
            TeamInfo.ties,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? TeamInfo.ties : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? TeamInfo.ties : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? TeamInfo.ties : 0
        );

        // The win streak counts only online matches: a win adds 1, a loss resets it to 0, and
        // offline matches leave it unchanged.
        if (GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL || GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED) {
            if (playerNumber == 1) { 
                if(TeamInfo.DidTeamWin()) {
                    Storage.AddInt("consecutive_online_games_won", 1);
                    int s = Storage.GetInt("consecutive_online_games_won");
                    if (s >= 5) {
                        AchievementsManager.Unlock(AchievementConfig.Achievements.DONT_STOP_ME_NOW);
                    }

                    if (s >= 10) {
                        AchievementsManager.Unlock(AchievementConfig.Achievements.CUZ_IM_HAVING_A_GOOD_TIME);
                    }
                }
                else {
                    Storage.SetInt("consecutive_online_games_won", 0);
                }
            }
        }

        // Each block reads a match total (0 if never added), truncates it to int and adds it to
        // the lifetime counters.
        float val;

        playerMatchStats.TryGetValue(PlayerStats.DAMAGE_DONE, out val);
        Storage.AddInt(PlayerStatsToString(PlayerStats.DAMAGE_DONE),
            (int)val,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? (int)val : 0
        );

        playerMatchStats.TryGetValue(PlayerStats.DAMAGE_TAKEN, out val);
        Storage.AddInt(PlayerStatsToString(PlayerStats.DAMAGE_TAKEN),
            (int)val,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? (int)val : 0
        );

        playerMatchStats.TryGetValue(PlayerStats.KILLING_BLOW, out val);
        Storage.AddInt(PlayerStatsToString(PlayerStats.KILLING_BLOW),
            (int)val,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? (int)val : 0
        );

        playerMatchStats.TryGetValue(PlayerStats.DEATH_COUNT, out val);
        Storage.AddInt(PlayerStatsToString(PlayerStats.DEATH_COUNT),
            (int)val,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? (int)val : 0
        );

        playerMatchStats.TryGetValue(PlayerStats.SHOT_COUNT, out val);
        Storage.AddInt(PlayerStatsToString(PlayerStats.SHOT_COUNT),
            (int)val,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? (int)val : 0
        );

        //shots_hit

        float aux, aux2;
        // Normal and charged hits are summed into one "shots_hit" counter, e.g. 4 normal and 2
        // charged add 6.
        playerMatchStats.TryGetValue(PlayerStats.HIT_DONE, out aux);
        playerMatchStats.TryGetValue(PlayerStats.HIT_CHARGE_DONE, out aux2);

        int shots_hit = (int)aux + (int)aux2;

        Storage.AddInt("shots_hit",
            shots_hit,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? shots_hit : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? shots_hit : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? shots_hit : 0
        );

        playerMatchStats.TryGetValue(PlayerStats.HEADSHOT_DONE, out val);
        Storage.AddInt(PlayerStatsToString(PlayerStats.HEADSHOT_DONE),
            (int)val,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? (int)val : 0
        );

        playerMatchStats.TryGetValue(PlayerStats.BLOCK, out val);
        Storage.AddInt(PlayerStatsToString(PlayerStats.BLOCK),
            (int)val,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? (int)val : 0
        );

        playerMatchStats.TryGetValue(PlayerStats.HEAL_RECEIVED, out val);
        Storage.AddInt(PlayerStatsToString(PlayerStats.HEAL_RECEIVED),
            (int)val,
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_SINGLE) ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? (int)val : 0,
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED ? (int)val : 0
        );

        // Checks the lifetime block total after this match has been added.
        if (Storage.GetInt(PlayerStatsToString(PlayerStats.BLOCK)) >= 50 && playerNumber == 1) {
            AchievementsManager.Unlock(AchievementConfig.Achievements.WILL_YOU_PARRY_ME);
        }


        // Every stat from 0 to MAX-1 is sent, with 0 for stats never added, so receivers always
        // get a full block.
        if (GameManager.instance.isOnlinePlay && playerNumber == 1) {
            // Send the match stats for synchronization
            StructuredData mydata = new StructuredData();
            for (int i1 = 0; i1 < (int)PlayerStats.MAX; i1++)
            {
                playerMatchStats.TryGetValue((PlayerStats)i1, out val);
                // Each stat goes to its own field id, STAT_SYNC_START plus the stat's enum value.
                mydata.SetFloat((uint)(RemoteCtrlSE.STAT_SYNC_START + i1), val);
            }

            RemoteCtrl.ThrowEvent("sync_stats", mydata, 0f, false);
        }

    }

    /// <summary>
    /// Empties only the match totals; lifetime counters in Storage are kept.
    /// </summary>
    public void ResetStatsAfterMatch() {
        playerMatchStats.Clear();
    }

    /// <summary>
    /// Zeroes every lifetime counter SaveStats writes, plus "time_played"; keys written with four
    /// slots are zeroed the same way.
    /// </summary>
    public void FullyResetStats() {
        Storage.SetInt("time_played", 0, 0, 0, 0);
        Storage.SetInt("games_played", 0, 0, 0, 0);
        Storage.SetInt("games_won", 0, 0, 0, 0);
        Storage.SetInt("consecutive_online_games_won", 0);
        Storage.SetInt("victorious_arenas", 0);
        Storage.SetInt("characters_used", 0);
        Storage.SetInt("games_tied", 0, 0, 0, 0);
        Storage.SetInt(PlayerStatsToString(PlayerStats.DAMAGE_DONE), 0, 0, 0, 0);
        Storage.SetInt(PlayerStatsToString(PlayerStats.DAMAGE_TAKEN), 0, 0, 0, 0);
        Storage.SetInt(PlayerStatsToString(PlayerStats.KILLING_BLOW), 0, 0, 0, 0);
        Storage.SetInt(PlayerStatsToString(PlayerStats.DEATH_COUNT), 0, 0, 0, 0);
        Storage.SetInt(PlayerStatsToString(PlayerStats.SHOT_COUNT), 0, 0, 0, 0);
        Storage.SetInt("shots_hit", 0, 0, 0, 0);
        Storage.SetInt(PlayerStatsToString(PlayerStats.HEADSHOT_DONE), 0, 0, 0, 0);
        Storage.SetInt(PlayerStatsToString(PlayerStats.BLOCK), 0, 0, 0, 0);
        Storage.SetInt(PlayerStatsToString(PlayerStats.HEAL_RECEIVED), 0, 0, 0, 0);
    }

    public void ToggleKeyboardOrController(bool isKeyboard) {
    }
    
    /// <summary>
    /// Cycles incremental to twin-stick to mixed and back, showing a notification for each change;
    /// keyboard players keep their mode.
    /// </summary>
    public void ToggleAimingControl() {
        if (!useKeyboard) {
            if (controlType == Target.TargetControlType.ANGULAR_INCREMENTAL) {
                controlType = Target.TargetControlType.ANGULAR_TWINSTICK;
                // team - 1 turns team 1 or 2 into a 0 or 1 index.
                NotificationManager.instance.ShowPersonalNotification(LocalizationManager.Get("NOTIF_SWAPPEDTARGETTOTWINSTICK"), team - 1, this, NotificationManager.NotificationGraphic.TWIN_STICk);
            }
            else if (controlType == Target.TargetControlType.ANGULAR_TWINSTICK) {
                controlType = Target.TargetControlType.ANGULAR_MIXED;
                NotificationManager.instance.ShowPersonalNotification("Changed to Mixed", team - 1, this, NotificationManager.NotificationGraphic.TWIN_STICk);
            }
            else if (controlType == Target.TargetControlType.ANGULAR_MIXED)
            {
                controlType = Target.TargetControlType.ANGULAR_INCREMENTAL;
                NotificationManager.instance.ShowPersonalNotification(LocalizationManager.Get("NOTIF_SWAPPEDTARGETTOANGULAR"), team - 1, this, NotificationManager.NotificationGraphic.ANGULAR_STICK);
            }
        }
    }

    public void SetTargetSensitivity(int sensitivity) {
        sensitivity = Mathf.Clamp(0, 10, sensitivity);
    }

    public void SetDirectTargeting(bool on) {
    }

    public void SetTargetFollow(bool on) {
    }

    public void SetTargetXMovement(bool on) {
    }

    /// <summary>
    /// Destroy is deferred, so the old children remain in the hierarchy until the end of the frame.
    /// </summary>
    public void ClearPlayer() {
        foreach(Transform c in transform) {
            Destroy(c.gameObject);
        }
        selectedCharacter = Strikers.NONE;
        namedSkin = string.Empty;
    }

    /// <summary>
    /// Runs when a stage finishes loading: existing characters are reset and re-placed, and missing
    /// ones are built.
    /// </summary>
    void HandleOnLevelLoaded() { 
        // In remote play no character is built here; only players that already have one are reset.
        if (RemoteCtrl.remotePlay) {
            if (charController != null && charController.character != null) {
                ResetPlayerCharacter();
                PositionPlayer();
            }
        }
        else {
            if (charController != null) {
                if (charController.character == null) {

                    InstantiateCharacter();
                }
                else {
                    ResetPlayerCharacter();
                    PositionPlayer();
                }
            }
            else {//if hes ai we can start with the other class type
                // With no controller at all, InstantiateCharacter is still called, using whatever
                // controller is on the object.
                if (charController == null) InstantiateCharacter();
            }
        }
    }

    /// <summary>
    /// Disarms a character that is not in its dying state before saving stats.
    /// </summary>
    void HandleOnGameEnded(bool isMatchFinish, TeamInfo teamThatWon = null) {
        if (charController != null && charController.character != null && charController.character.FSM.CurrentState != charController.character.charStates.dying) {
            charController.character.SetHarmless(true);
        }

        SaveStats();
    }

    /// <summary>
    /// Removes the body children and the controller component, leaving the player object itself
    /// alive.
    /// </summary>
    private void DeleteCharacter() {
        foreach(Transform gameChild in transform) {
            Destroy(gameChild.gameObject);
        }
        Destroy(GetComponent<CharController>());
    }

    /// <summary>
    /// Builds the character body under this player at its team spawn group, choosing or replacing
    /// the controller first when the remote control link is connected.
    /// </summary>
    public void InstantiateCharacter( System.Type controllerType = null ) {

        // Only logged; execution goes on, and the spawn group reads below would fail on a null
        // stage.
        if(GameManager.instance.stageInfo.currentLoadedStage == null) {
            Debug.LogError("Trying to instantiate character without an arena!");
        }
        GameObject spGroup = null;
        // Any team value other than 1 uses team 2's spawn group.
        if (team == 1) {
            spGroup = GameManager.instance.stageInfo.currentLoadedStage.spawnGroupTeam1;
        }
        else {
            spGroup = GameManager.instance.stageInfo.currentLoadedStage.spawnGroupTeam2;
        }
        
        transform.SetParent(spGroup != null ? spGroup.transform : null);

        // With no striker selected only the reparent above happens.
        if (selectedCharacter != Strikers.NONE) {
            
            if(RemoteCtrl.connected) {
                if(controllerType != null) {
                    // A controller of the requested type already on the object is reused as is.
                    charController = (CharController)gameObject.GetComponent(controllerType);
                    if(charController == null) {
                        charController = gameObject.GetComponent<CharController>();
                        if (charController) {
                            // DestroyImmediate rather than Destroy so the old controller is gone
                            // before AddComponent adds the requested type.
                            DestroyImmediate(charController);
                        }
                        charController = (CharController)gameObject.AddComponent(controllerType);
                    }
                }
                else {
                    // Without a requested type, the current controller is replaced by AIController
                    // or PCController by the same rule as Awake.
                    Destroy(gameObject.GetComponent<CharController>());
                    if (aiBrain)
                    {
                        if (aiBrain.gameObject.activeInHierarchy)
                        {

                            charController = gameObject.AddComponent<AIController>();
                        }
                        else
                        {

                            charController = gameObject.AddComponent<PCController>();
                        }
                    }
                    else
                    {

                        charController = gameObject.AddComponent<PCController>();
                    }

                }
            }

            // Removes the previous body before the new one is built.
            foreach(Transform gameChild in transform) {
                Destroy(gameChild.gameObject);
            }

            // Looks up the body prefab by the striker's name from StrikerEnumToString.
            GameObject body = (GameObject)GameManager.instance.GetCharacterAsset(selectedCharString);
            GameObject i = GameObject.Instantiate(body, transform.position, Quaternion.identity);

            // Children are collected first because reparenting them while iterating i.transform
            // would change the collection being walked.
            List<Transform> children = new List<Transform>();
            foreach (Transform child in i.transform) {
                if (child.gameObject != i) {
                    children.Add(child);
                }
            }
            foreach (Transform child in children) {
                child.parent = transform;
            }
            // The emptied root is discarded; only its children stay under this player.
            Destroy(i);

            // These lookups search this player's children, so the new body must contain each of
            // these five components or the assignments below fail.
            Character charInstance = GetComponentInChildren<Character>();
            WeaponSocket weapSocket = GetComponentInChildren<WeaponSocket>();
            HealthBar hpBar = GetComponentInChildren<HealthBar>();
            Target target = GetComponentInChildren<Target>();
            Pointer pointer = GetComponentInChildren<Pointer>();

            // Links character, weapon socket, health bar, target and pointer to each other, then
            // hands character and target to the controller.
            charInstance.healthBar = hpBar;
            charInstance.wepSocket = weapSocket;
            charInstance.target = target;

            weapSocket.character = charInstance;
            
            hpBar.player = charInstance;
            target.character = charInstance;
            pointer.character = charInstance;

            charController.character = charInstance;
            charController.character.pInfo = this;
            charController.target = target;


            // Placement needs the target and character references set just above.
            PositionPlayer();

            if (playerModifier != null) {
                playerModifier.Apply(this);
            }

            if(OnCharacterLoaded != null) {
                OnCharacterLoaded(this);
            }

            // Every new body starts unable to deal damage.
            charController.character.SetHarmless(true);
        }


        

    }

    /// <summary>
    /// Reparents to the team's spawn group and resets character and target state without rebuilding
    /// the body.
    /// </summary>
    private void ResetPlayerCharacter() {
        if (charController != null && charController.character != null) {
            GameObject spGroup = null;
            if (team == 1) {
                spGroup = GameManager.instance.stageInfo.currentLoadedStage.spawnGroupTeam1;
            }
            else {
                spGroup = GameManager.instance.stageInfo.currentLoadedStage.spawnGroupTeam2;
            }

            transform.SetParent(spGroup != null ? spGroup.transform : null);

            charController.character.ResetCharacter();

            charController.target.ResetTarget();
        }
    }

    /// <summary>
    /// Signature of OnCharacterLoaded handlers.
    /// </summary>
    public delegate void CharacterLoaded(PlayerInfo player);

    /// <summary>
    /// Moves the player to its spawn point, puts the aim target a fixed distance ahead, and turns
    /// the character to face it.
    /// </summary>
    private void PositionPlayer() {
        GameObject spawnPoint = null;
        // The name is built from team and slot, e.g. team 2 slot 1 gives "spT2.1".
        string spName = "spT" + team + "." + playerNumberOnTeam;
        spawnPoint = GameObject.Find(spName);
        if (spawnPoint != null) {
            transform.position = spawnPoint.transform.position;
        }
        else {
            Debug.LogError("Can't find spawn point " + spName);
        }
        if (charController != null && charController.character != null) {
            charController.character.transform.localPosition = Vector3.zero;
        }

        //Position target also
        Target target = GetComponentInChildren<Target>();
        // Team 1 aims toward +x and team 2 toward -x, each at the target's minimum distance from
        // the character.
        float angleDirection = team == 1 ? target.minDistanceFromChar : -target.minDistanceFromChar;
        if (spawnPoint) {
            // The target is set at the shoot point's height above the spawn point, keeping its own
            // z.
            float heightDiff = charController.character.shootPoint.position.y - charController.character.transform.position.y;
            target.transform.position = new Vector3(spawnPoint.transform.position.x + angleDirection, spawnPoint.transform.position.y + heightDiff, target.transform.position.z);
        }
        if (charController != null && charController.character != null) {
            // -1 when the character is left of the target, else 1; e.g. character at x 0 and
            // target at x 3 gives -1.
            charController.character.facingTargetDirection = charController.character.transform.position.x - target.transform.position.x < 0 ? -1 : 1;
            charController.character.FaceTarget();
        }
    }

    /// <summary>
    /// When another playing player has the same striker and neither body is remapped, the other one
    /// is remapped and this one is set back to normal colors.
    /// </summary>
    public void CheckForColorRemaps() {
        foreach(PlayerInfo otherPlayer in GameManager.instance.PlayersPlaying) {
            if(otherPlayer.selectedCharacter == this.selectedCharacter && otherPlayer.charController && this.charController) {
                if(otherPlayer.charController.character && this.charController.character) {
                    if (!otherPlayer.charController.character.isCharColorRemaped && !this.charController.character.isCharColorRemaped) {
                        otherPlayer.charController.character.ToggleColorRemap(true);
                        this.charController.character.ToggleColorRemap(false);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Marks the local user as out of the lobby and unfreezes all five human inputs when a stage
    /// scene starts.
    /// </summary>
    void HandleOnStageSceneStarted() {
        if (NetworkLobby.isLogged && userID == NetworkLobby.GetLocalID()) {
            isInLobby = false;
        }

        if (charController != null) {
            PCController pccontroller = charController.GetComponent<PCController>();
            if (pccontroller != null) {
                pccontroller.freezeMovement = false;
                pccontroller.freezeShoot = false;
                pccontroller.freezeCharge = false;
                pccontroller.freezeBlock = false;
                pccontroller.freezeAim = false;
            }
        }
    }

    /// <summary>
    /// Marks the local user as back in the lobby, which the isInLobby setter reports to the party.
    /// </summary>
    void HandleOnLobbySceneStarted() {
        if (NetworkLobby.isLogged && userID == NetworkLobby.GetLocalID()) {
            isInLobby = true;
        }
    }

    /// <summary>
    /// Applies a scene change reported for a party member; for a remote user the setter's local-id
    /// check fails, so nothing is sent back.
    /// </summary>
    void HandleOnPlayerSceneStatusChanged(string remoteUserID, bool inLobby) {
        Debug.Log("Receiveid message for userChanged");
        if(userID == remoteUserID) {
            isInLobby = inLobby;
            Debug.Log("User: " + userID + " | isInLobby: " + isInLobby);
        }
    }

    #region AI
    /// <summary>
    /// Adds an AI brain and switches control to a new AIController; does nothing if a brain already
    /// exists or the prefab is missing.
    /// </summary>
    public void EnableAI(AIParameters aiParams) {
        if (aiBrain != null) return;

        GameObject prefab = GameManager.instance.GetObject("AI", "AIBrainPrefab") as GameObject;
        if (prefab == null) {
            Debug.LogError("Can't find AI Brain prefab!");
            return;
        }
        
        GameObject brain = GameObject.Instantiate(prefab);
        aiBrain = brain.GetComponent<AIBrain>();
        aiBrain.playerInfo = this;

        // Params are taken from aiParams only when a modifier exists; else the debug params are
        // used; with neither, the prefab's config stays.
        if (playerModifier != null) {
            aiBrain.config = aiParams.Clone();
            playerModifier.Apply(aiBrain);
        }
        else if (debugAIParams != null) {
            aiBrain.config = debugAIParams.Clone();
        }

        // Human and remote controllers are disabled rather than destroyed so DisableAI can switch
        // back to them.
        PCController pc = GetComponent<PCController>();
        if (pc) pc.enabled = false;

        RemoteController rc = GetComponent<RemoteController>();
        if (rc) rc.enabled = false;

        if (charController != null) {
            // The human or remote controller is only disabled, so DisableAI can restore it.
            if (charController != pc && charController != rc) Destroy(charController);
            charController = null;
        }

        // The new controller takes over the existing character and target; no body is rebuilt.
        AIController aic = gameObject.AddComponent<AIController>();
        charController = aic;
        charController.character = GetComponentInChildren<Character>();
        charController.target = GetComponentInChildren<Target>();
    }
    
    /// <summary>
    /// Restores the disabled human or remote controller and removes the AI; a remote controller
    /// wins if both are present, as it is assigned last.
    /// </summary>
    public void DisableAI() {
        if(aiBrain == null) return;

        PCController pc = GetComponent<PCController>();
        if (pc) {
            pc.enabled = true;
            charController = pc;
        }

        RemoteController rc = GetComponent<RemoteController>();
        if (rc) {
            rc.enabled = true;
            charController = rc;
        }

        // Destroy is deferred, so GetComponent can still find this AIController until the end of
        // the frame.
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            Destroy(aic);
        }

        Destroy(aiBrain.gameObject);
        aiBrain = null;
    }

    /// <summary>
    /// When an AIController is present it takes precedence; its decision flag is the inverse of the
    /// freeze flag.
    /// </summary>
    public void FreezeMovement(bool b) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.moveDecision = !b;
        }
        else {
            PCController pc = GetComponent<PCController>();
            if(pc) {
                pc.freezeMovement = b;
                // Zero input is also sent so a freeze stops a character already moving instead of
                // leaving the last input applied.
                if(b && charController.character != null) {
                    charController.character.MoveJoyInput(Vector2.zero);
                }
            }
        }
    }

    /// <summary>
    /// Same routing as FreezeMovement, zeroing the target's input when freezing.
    /// </summary>
    public void FreezeAim( bool b ) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.aimDecision = !b;
        }
        else {
            PCController pc = GetComponent<PCController>();
            if (pc) {
                pc.freezeAim = b;
                if (b && charController.target != null) {
                    charController.target.MoveJoyInput(Vector2.zero);
                }
            }
        }
    }

    /// <summary>
    /// Only AI-controlled players can have dodging frozen.
    /// </summary>
    public void FreezeDodge( bool b ) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.avoidDecision = !b;
        }
    }

    /// <summary>
    /// Freeze flag is inverted for the AI and stored directly for a human controller.
    /// </summary>
    public void FreezeBlock( bool b ) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.blockDecision = !b;
        }
        else {
            PCController pc = gameObject.GetComponent<PCController>();
            if (pc) {
                pc.freezeBlock = b;
            }
        }
    }

    /// <summary>
    /// Same routing as FreezeBlock for shooting.
    /// </summary>
    public void FreezeShoot(bool b) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.shootDecision = !b;
        }
        else {
            PCController pc = gameObject.GetComponent<PCController>();
            if (pc) {
                pc.freezeShoot = b;
            }
        }
    }

    /// <summary>
    /// Reads back the same flags FreezeShoot sets, and reports false when neither controller is
    /// present.
    /// </summary>
    public bool isFreezeShoot {
        get {
            AIController aic = gameObject.GetComponent<AIController>();
            if (aic) {
                return !aic.shootDecision;
            }
            else {
                PCController pc = gameObject.GetComponent<PCController>();
                if (pc) {
                    return pc.freezeShoot;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Same routing as FreezeBlock for charged shots.
    /// </summary>
    public void FreezeCharge( bool b ) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.chargeDecision = !b;
        }
        else {
            PCController pc = GetComponent<PCController>();
            if (pc) {
                pc.freezeCharge = b;
            }
        }
    }

    /// <summary>
    /// Sets a destination only for AI control; human players ignore it.
    /// </summary>
    public void MoveTo( Vector3 pos ) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.targetPos = pos;
        }
    }

    /// <summary>
    /// True while the AIController still holds a target position; always false without AI.
    /// </summary>
    public bool IsMoving() {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic && aic.targetPos.HasValue) return true;
        return false;
    }

    /// <summary>
    /// Forwards a normal or charged shot to the AI; ignored for human players.
    /// </summary>
    public void Shoot( bool charged ) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.Shoot(charged);
        }
    }

    /// <summary>
    /// Sets the AI move speed multiplier; ignored without AI.
    /// </summary>
    public void SetMoveSpeed( float s ) {
        AIController aic = gameObject.GetComponent<AIController>();
        if (aic) {
            aic.moveSpeedMultiplier = s;
        }
    }
    #endregion
}
