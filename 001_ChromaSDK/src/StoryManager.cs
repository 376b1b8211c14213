/*
 * Reads a story script from an XML text asset into per-character stage tables, then runs a
 * single-player campaign from that data: it builds the AI opponents, ally and arena for the
 * current stage, plays dialogue before the match, between rounds and at the end while holding
 * every player in place, and saves progress through Storage. Awake loads the data once and
 * subscribes to game events. New or Load then choose the character, stage and skill, and
 * ShowMapText or Setup configure the match. StartCutscene, NextRound and MatchEnded each run
 * DialogueCR, which shows the lines and then calls a follow-up step. All of this shares
 * characterSelected, storyStage and skill: storyStage -1 means a fresh campaign, 0 to 3 index
 * stages and 4 means finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class StoryManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. A later copy destroys only its own component, so the first instance
    /// stays the one that every static access reaches.
    /// </summary>
    public static StoryManager Instance = null;
    /// <summary>
    /// False while no instance exists. Otherwise it mirrors isCampaign, which Setup sets and
    /// BackToLobby clears, so event hooks act only during a story match.
    /// </summary>
    public static bool campaignMode
    {
        get
        {
            if (Instance == null) return false;
            return Instance.isCampaign;
        }
    }

    public enum DialogueType
    {
        START,
        ROUND_WIN,
        ROUND_LOSE,
        WIN,
        LOSE,
        EXTRA
    }

    /// <summary>
    /// Save writes the member name with ToString and Load compares against "EASY", "NORMAL" and
    /// "HARD". Renaming a member makes older saves fail to load.
    /// </summary>
    public enum SkillLevel
    {
        EASY,
        NORMAL,
        HARD
    }

    /// <summary>
    /// Key into the story dictionary. It must match a character id from the XML, or every stage
    /// lookup throws KeyNotFoundException.
    /// </summary>
    public PlayerInfo.Strikers characterSelected;
    /// <summary>
    /// -1 means not started, 0 to 3 index data.stages, and 4 means the campaign is complete.
    /// WinAndDisplayOptions increments it, and Setup and ShowMapText promote -1 to 0.
    /// </summary>
    public int storyStage;

    /// <summary>
    /// Chooses the AIParameters asset and the health and speed multipliers in SetupOpponent.
    /// </summary>
    public SkillLevel skill = SkillLevel.NORMAL;

    [HideInInspector]
    public string opponentName = string.Empty;
    [HideInInspector]
    public string playerName = string.Empty;

    [Header ("Configuration")]
    public TextAsset storyData;

    [Header ("AI Skill Levels")]
    public AIParameters easyParameters;
    public AIParameters normalParameters;
    public AIParameters hardParameters;

    /// <summary>
    /// Filled by LoadStoryData with one entry per character node. mainLore holds the lines of the
    /// last lore node read.
    /// </summary>
    Dictionary<PlayerInfo.Strikers, StoryCharacterData> story;
    List<StoryDialogueElem> mainLore;

    /// <summary>
    /// Follow-up that DialogueCR invokes once its lines have finished and the players are released.
    /// </summary>
    private delegate void AfterCutscene();
    [HideInInspector]
    public bool isCampaign;
    private DialogBox dialogBox;
    /// <summary>
    /// Lets the extra dialogue play at most once per round. ExtraDialogue sets it, and Setup and
    /// NextRound clear it.
    /// </summary>
    private bool extraPlayed;
    private Coroutine endGameCR;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(this);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        LoadStoryData();
        // OnEnable removes each handler before adding it. Calling it here and again when Unity
        // enables the component still leaves exactly one subscription per event.
        OnEnable();
    }

    void OnEnable()
    {
        // Unsubscribing first makes repeated calls idempotent, so damage and lobby events never
        // fire a handler twice.
        GameManager.OnLobbySceneStarted -= BackToLobby;
        Character.OnDamageTaken -= OnTakeDamage;
        Character.OnDeath -= OnDeath;

        GameManager.OnLobbySceneStarted += BackToLobby;
        Character.OnDamageTaken += OnTakeDamage;
        Character.OnDeath += OnDeath;
    }

    void OnDisable()
    {
        GameManager.OnLobbySceneStarted -= BackToLobby;
        Character.OnDamageTaken -= OnTakeDamage;
        Character.OnDeath -= OnDeath;
    }

    void Update()
    {
    }

    /// <summary>
    /// Mid-fight story beat. Because &amp;&amp; binds tighter than ||, the test reads as (BARBARIAN
    /// and stage 3) or (VIKING and stage 3), which is the fourth stage.
    /// </summary>
    private void OnTakeDamage(Vector2 position, float damage, Character.HitType dmgType, bool isCharged, Vector2 speedAtImpact, bool isHeadshot, Character character, bool wasDefending, Weapon weapon, DamageType.Type type = DamageType.Type.NORMAL)
    {
        if (!campaignMode) return;
        if (characterSelected == PlayerInfo.Strikers.BARBARIAN && storyStage == 3 || characterSelected == PlayerInfo.Strikers.VIKING && storyStage == 3)
        {
            // Fires only when player2 is the one hit, team 1 is one point from victory, and
            // player2 is under 25% health. For example, with roundsToWin 2 and team 1 on 1 point,
            // 1 + 1 == 2 passes.
            if (character.pInfo == GameManager.instance.player2 && GameManager.instance.team1.CurrentPoints + 1 == GameManager.instance.matchInfo.roundsToWin && character.currentHpPercent < 0.25f && !extraPlayed)
            {
                foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
                {
                    if (p == null) continue;
                    // Moves every fighter into the harmless state so nobody can deal damage while
                    // the extra lines play. ResetHarmless puts them back into moving afterwards.
                    p.charController.character.FSM.GoToState(p.charController.character.charStates.harmless);

                    HoldChar(p, true);
                }
                ExtraDialogue(ResetHarmless);
            }
        }
    }

    private void OnDeath(Character character, float timeToRevive)
    {
        if (!campaignMode) return;
        if (character.pInfo.playerNumber == 1 && character.pInfo.team == 1)
        {
        }
    }

    /// <summary>
    /// Polls once per frame until time scale is back to exactly 1, then waits one scaled second
    /// before declaring player2's team the winner.
    /// </summary>
    IEnumerator GameEndIn()
    {
        while (Time.timeScale != 1)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1.0f);
        StageManager.instance.TriggerVictory(GameManager.instance.player2.TeamInfo);
        endGameCR = null;
    }

    /// <summary>
    /// Callback after the extra dialogue. It returns every playing character to the moving state
    /// and lifts the input holds.
    /// </summary>
    void ResetHarmless()
    {
        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if (p == null) continue;
            p.charController.character.FSM.GoToState(p.charController.character.charStates.moving);

            HoldChar(p, false);
        }
    }

    private void BackToLobby()
    {
        // Turns campaignMode off, so the damage hook stops reacting once the lobby loads.
        isCampaign = false;
    }

    private void LoadStoryData()
    {
        XmlDocument doc = null;
        try
        {
            doc = new XmlDocument();
            // A null resolver stops XmlDocument from fetching external DTDs or entities while it
            // parses the asset text.
            doc.XmlResolver = null;
            doc.LoadXml(storyData.text);
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Can't parse XML file for story data: " + ex.Message);
            return;
        }

        story = new Dictionary<PlayerInfo.Strikers, StoryCharacterData>();
        mainLore = new List<StoryDialogueElem>();
        // Only a root element named "story" is read. The XML declaration node is named "xml" and
        // is skipped without a warning.
        foreach (XmlNode node in doc.ChildNodes)
        {
            if (node.Name == "story")
            {
                foreach (XmlNode elem in node.ChildNodes)
                {
                    if (elem.Name == "character")
                    {
                        // Within story, only character and lore children are read. Any other node,
                        // comments included, only logs a warning.
                        LoadStoryCharacter(elem);
                    }
                    else if (elem.Name == "lore")
                    {
                        mainLore = LoadStoryDialogue(elem);
                    }
                    else
                    {
                        Debug.LogWarning("Unknown node " + elem.Name + " for story data!");
                    }
                }
            }
            else
            {
                if (node.Name == "xml") continue;
                Debug.LogWarning("Unknown node " + node.Name + " for root data!");
            }
        }
    }

    private void LoadStoryCharacter(XmlNode characterNode)
    {
        // The id attribute is required and is used twice: StrikerStringToEnum turns it into the
        // dictionary key, and LoadStoryStage uses it as the default player name.
        string name = characterNode.Attributes["id"].Value;
        StoryCharacterData data = new StoryCharacterData();
        data.stages = new Dictionary<int, StoryStageData>();
        data.intro = null;
        data.outro = null;

        foreach (XmlNode elem in characterNode.ChildNodes)
        {
            if (elem.Name == "stage")
            {
                // Stage ids are parsed with the invariant culture and are the indexes storyStage
                // uses. A repeated id makes Dictionary.Add throw.
                int id = int.Parse(elem.Attributes["id"].Value, CultureInfo.InvariantCulture);
                StoryStageData stage = LoadStoryStage(name, elem);
                data.stages.Add(id, stage);
            }
            else if (elem.Name == "intro")
            {
                // Intro and outro stay null when the node is absent. GetIntro and GetOutro pass
                // these lists to ProcessText.
                data.intro = LoadStoryDialogue(elem);
            }
            else if (elem.Name == "outro")
            {
                data.outro = LoadStoryDialogue(elem);
            }
            else
            {
                Debug.LogWarning("Unknown node " + elem.Name + " for story/character data!");
            }
        }

        // A second character node with the same id makes Dictionary.Add throw.
        story.Add(PlayerInfo.StrikerStringToEnum(name), data);
    }

    /// <summary>
    /// Builds one stage. Every dialogue list starts as null so DialogueCR can tell an absent
    /// sequence from an empty one.
    /// </summary>
    private StoryStageData LoadStoryStage(string characterName, XmlNode stageNode)
    {
        StoryStageData stage = new StoryStageData();
        stage.opponents = new List<StoryOpponentData>();
        stage.allies = new List<StoryOpponentData>();
        stage.dialogueStart = null;
        stage.dialogueRoundWin = null;
        stage.dialogueRoundLose = null;
        stage.dialogueWin = null;
        stage.dialogueLose = null;
        stage.dialogueExtra = null;
        stage.dialogueMap = null;

        foreach (XmlNode elem in stageNode.ChildNodes)
        {
            if (elem.Name == "opponentName")
            {
                stage.opponentName = elem.InnerText;
            }
            else if (elem.Name == "playerName")
            {
                stage.playerName = elem.InnerText;
            }
            else if (elem.Name == "arena")
            {
                stage.arena = LoadStoryArena(elem);
            }
            else if (elem.Name == "opponent")
            {
                StoryOpponentData op = LoadStoryOpponent(elem);
                stage.opponents.Add(op);
            }
            else if (elem.Name == "ally")
            {
                StoryOpponentData ally = LoadStoryOpponent(elem);
                stage.allies.Add(ally);
            }
            else if (elem.Name == "dialogue")
            {
                // A dialogue type attribute is required. An unrecognised value is ignored
                // silently, and a second dialogue of the same type replaces the first.
                string type = elem.Attributes["type"].Value;
                if (type == "start")
                {
                    stage.dialogueStart = LoadStoryDialogue(elem);
                }
                else if (type == "round_win")
                {
                    stage.dialogueRoundWin = LoadStoryDialogue(elem);
                }
                else if (type == "round_lose")
                {
                    stage.dialogueRoundLose = LoadStoryDialogue(elem);
                }
                else if (type == "win")
                {
                    stage.dialogueWin = LoadStoryDialogue(elem);
                }
                else if (type == "lose")
                {
                    stage.dialogueLose = LoadStoryDialogue(elem);
                }
                else if (type == "extra")
                {
                    stage.dialogueExtra = LoadStoryDialogue(elem);
                }
                else if (type == "map")
                {
                    stage.dialogueMap = LoadStoryDialogue(elem);
                }
            }
            else
            {
                Debug.LogWarning("Unknown node " + elem.Name + " for story/stage data!");
            }
        }

        // With no opponentName node, the name falls back to the first opponent's striker name,
        // which needs at least one opponent node in the stage.
        if (stage.opponentName == null)
            stage.opponentName = PlayerInfo.StrikerEnumToString(stage.opponents[0].type);
        if (stage.playerName == null)
            stage.playerName = characterName;

        return stage;
    }

    /// <summary>
    /// Keeps the talk nodes in document order. text holds a key that DialogueCR and ProcessText
    /// pass to LocalizationManager.Get, not the displayed wording.
    /// </summary>
    private List<StoryDialogueElem> LoadStoryDialogue(XmlNode dialogue)
    {
        List<StoryDialogueElem> elems = new List<StoryDialogueElem>();

        foreach (XmlNode elem in dialogue.ChildNodes)
        {
            if (elem.Name == "talk")
            {
                StoryDialogueElem data = new StoryDialogueElem();
                XmlAttribute attr = elem.Attributes["character"];
                if (attr != null)
                {
                    data.character = attr.Value;
                }
                else
                {
                    // A missing speaker becomes an empty string rather than null, so ToLower in
                    // DialogueCR is always safe to call.
                    data.character = string.Empty;
                }
                data.text = elem.InnerText;

                attr = elem.Attributes["event"];
                if (attr != null)
                {
                    data.evt = attr.Value;
                }
                else
                {
                    // A missing event also becomes an empty string, which TriggerDialogueEvent
                    // treats as "no event".
                    data.evt = string.Empty;
                }

                elems.Add(data);
            }
            else
            {
                Debug.LogWarning("Unknown node " + elem.Name + " for story/stage/dialogue data!");
            }
        }

        return elems;
    }

    /// <summary>
    /// Starts from noon, no sky effect, simple weather objects and no crowd. arena.type gets no
    /// explicit default, so an unknown or missing type leaves the enum's default value.
    /// </summary>
    private StoryArenaData LoadStoryArena(XmlNode arenaNode)
    {
        StoryArenaData arena = new StoryArenaData();
        arena.time = StageInfo.DayTime.NOON;
        arena.weather = StageInfo.SkyState.NONE;
        arena.extra = StageInfo.Weathers.SIMPLE;
        arena.crowd = false;

        foreach (XmlNode elem in arenaNode.ChildNodes)
        {
            if (elem.Name == "type")
            {
                if (elem.InnerText == "SacredTree")
                {
                    arena.type = StageInfo.Arenas.SACRED_TREE;
                }
                else if (elem.InnerText == "Snow")
                {
                    arena.type = StageInfo.Arenas.SNOW;
                }
                else if (elem.InnerText == "PirateShip")
                {
                    arena.type = StageInfo.Arenas.SHIPS;
                }
                else if (elem.InnerText == "Grove")
                {
                    arena.type = StageInfo.Arenas.FOREST;
                }
                else
                {
                    Debug.LogWarning("Unknown arena type (" + elem.InnerText + ")!");
                }
            }
            else if (elem.Name == "time")
            {
                if (elem.InnerText == "Midday")
                {
                    arena.time = StageInfo.DayTime.NOON;
                }
                else if (elem.InnerText == "Sunset")
                {
                    arena.time = StageInfo.DayTime.SUNSET;
                }
                else if (elem.InnerText == "Night")
                {
                    arena.time = StageInfo.DayTime.NIGHT;
                }
                else
                {
                    Debug.LogWarning("Unknown arena time (" + elem.InnerText + ")!");
                }
            }
            else if (elem.Name == "env")
            {
                if (elem.InnerText == "Clouds")
                {
                    arena.weather = StageInfo.SkyState.CLOUDS;
                }
                else if (elem.InnerText == "Rain")
                {
                    arena.weather = StageInfo.SkyState.RAIN;
                }
                else if (elem.InnerText == "Leaf")
                {
                    arena.extra = StageInfo.Weathers.LEAF;
                }
                else if (elem.InnerText == "Snow")
                {
                    arena.extra = StageInfo.Weathers.SNOW;
                }
                else if (elem.InnerText == "Simple")
                {
                    arena.extra = StageInfo.Weathers.SIMPLE;
                }
                else if (elem.InnerText == "Fire")
                {
                    arena.weather = StageInfo.SkyState.FIRE;
                }
                else if (elem.InnerText == "Crowd")
                {
                    arena.crowd = true;
                }
                else
                {
                    Debug.LogWarning("Unknown env type (" + elem.InnerText + ")!");
                }
            }
            else
            {
                // Arena is the only loader that skips XML comments without a warning.
                if (elem.Name == "#comment") continue;

                Debug.LogWarning("Unknown node " + elem.Name + " for story/stage/arena data!");
            }
        }

        return arena;
    }

    private StoryOpponentData LoadStoryOpponent(XmlNode opponentNode)
    {
        // Every multiplier defaults to 1.0, which means no change from the base AI and stats.
        StoryOpponentData op = new StoryOpponentData();
        op.skin = string.Empty;
        op.healthScale = 1.0f;
        op.aggressionScale = 1.0f;
        op.targetErrorScale = 1.0f;
        op.speedScale = 1.0f;
        op.lockTimeScale = 1.0f;
        op.decisionDelayScale = 1.0f;
        foreach (XmlNode elem in opponentNode.ChildNodes)
        {
            if (elem.Name == "type")
            {
                op.type = PlayerInfo.StrikerStringToEnum(elem.InnerText);
            }
            else if (elem.Name == "skin")
            {
                op.skin = elem.InnerText;
            }
            else if (elem.Name == "healthScale")
            {
                // Numbers are parsed with the invariant culture, so "1.5" reads the same in any
                // locale. Text that is not a number throws FormatException.
                op.healthScale = float.Parse(elem.InnerText, CultureInfo.InvariantCulture);
            }
            else if (elem.Name == "agressionScale")
            {
                op.aggressionScale = float.Parse(elem.InnerText, CultureInfo.InvariantCulture);
            }
            else if (elem.Name == "targetErrorScale")
            {
                op.targetErrorScale = float.Parse(elem.InnerText, CultureInfo.InvariantCulture);
            }
            else if (elem.Name == "speedScale")
            {
                op.speedScale = float.Parse(elem.InnerText, CultureInfo.InvariantCulture);
            }
            else if (elem.Name == "lockTimeScale")
            {
                op.lockTimeScale = float.Parse(elem.InnerText, CultureInfo.InvariantCulture);
            }
            else if (elem.Name == "decisionDelayScale")
            {
                op.decisionDelayScale = float.Parse(elem.InnerText, CultureInfo.InvariantCulture);
            }
            else
            {
                Debug.LogWarning("Unknown node " + elem.Name + " for story/stage/opponent data!");
            }
        }

        return op;
    }

    /*
        SAVE/LOAD MANAGEMENT START
    */

    public void New(PlayerInfo.Strikers character, SkillLevel level)
    {
        // -1 marks a campaign that has been chosen but not started. Saving it makes HasSave report
        // no save until a stage is reached.
        characterSelected = character;
        storyStage = -1;
        skill = level;
        Save();
    }

    public bool Load()
    {
        // With no stored key the character falls back to "Valkyrie". An empty string is what
        // DeleteSave writes, and it means no campaign.
        string defaultSave = Storage.GetString("StoryCharacter", "Valkyrie");
        if (defaultSave == string.Empty) return false;

        characterSelected = PlayerInfo.StrikerStringToEnum(defaultSave);
        storyStage = Storage.GetInt("StoryStage", -1);
        // An unknown skill name, including the empty one DeleteSave leaves, returns false. By then
        // characterSelected and storyStage have already been overwritten.
        defaultSave = Storage.GetString("StorySkill", "NORMAL");
        if (defaultSave == "EASY") skill = SkillLevel.EASY;
        else if (defaultSave == "NORMAL") skill = SkillLevel.NORMAL;
        else if (defaultSave == "HARD") skill = SkillLevel.HARD;
        else return false;

        return true;
    }

    public bool HasSave()
    {
        if (Storage.GetString("StoryCharacter", string.Empty) == string.Empty)
            return false;

        // Only stages 0 to 3 count as resumable, so both a fresh campaign at -1 and a finished one
        // at 4 return false.
        if (Storage.GetInt("StoryStage", -1) < 0 || Storage.GetInt("StoryStage", -1) >= 4)
            return false;

        return true;
    }

    public void DeleteSave()
    {
        // Clears the keys by writing empty or -1 values rather than removing them. Load and
        // HasSave treat those values as "no save".
        Storage.SetString("StoryCharacter", string.Empty);
        Storage.SetInt("StoryStage", -1);
        Storage.SetString("StorySkill", string.Empty);
        Storage.CommitLocalChanges();
    }

    public void Save()
    {
        // The character is stored through StrikerEnumToString and the skill through its enum name.
        // These are the forms Load reads back.
        Storage.SetString("StoryCharacter", PlayerInfo.StrikerEnumToString(characterSelected));
        Storage.SetInt("StoryStage", storyStage);
        Storage.SetString("StorySkill", skill.ToString());
        Storage.CommitLocalChanges();
    }

    /*
        SAVE/LOAD MANAGEMENT END
    */

    public void Setup(bool load)
    {
        // Starts from a blank slate: match stats reset and every PlayerInfo in the scene cleared
        // before the roster is rebuilt.
        GameManager.instance.ResetMatchStats();

        PlayerInfo[] pinfos = FindObjectsOfType<PlayerInfo>();
        foreach (PlayerInfo pinfo in pinfos)
        {
            pinfo.ClearPlayer();
        }

        if (storyStage < 0)
        {
            storyStage = 0;
            Save();
        }

        // storyStage 4 means every stage has been won. The player goes back to the lobby and the
        // save is removed, so the next campaign starts fresh.
        if (storyStage >= 4) // Game Finished
        {
            GameManager.instance.LoadScene("LobbyScene");
            DeleteSave();
            return;
        }

        StoryCharacterData data = story[characterSelected];
        StoryStageData stage = data.stages[storyStage];

        // Slot 3 is a second opponent and slot 4 an ally. A leftover player from an earlier match
        // is deleted when this stage has no one for that slot.
        if (GameManager.instance.player3 != null && stage.opponents.Count < 2)
            GameManager.instance.DeletePlayer(3);
        if (GameManager.instance.player4 != null && stage.allies.Count < 1)
            GameManager.instance.DeletePlayer(4);

        GameManager.instance.gameMode = GameManager.GameMode.PLAY_LOCAL;
        // Any second opponent or any ally makes the match 2v2. For example, one opponent plus one
        // ally gives true.
        GameManager.instance.is2v2 = (stage.opponents.Count > 1 || stage.allies.Count > 0);

        GameManager.instance.player1.selectedCharacter = characterSelected;
        GameManager.instance.player1.namedSkin = string.Empty;
        // Fixed roster: player1 is team 1 slot 1, the ally is team 1 slot 2, and the opponents are
        // team 2 slots 1 and 2. Only the first ally and first two opponents are used.
        GameManager.instance.player1.team = 1;
        GameManager.instance.player1.playerNumberOnTeam = 1;

        if (stage.allies.Count > 0)
        {
            GameManager.instance.CreateLocalPlayer(4, -1, false);
            // Arguments are pinfo, slot on team, stage, data, team. Here the ally takes slot 2 on
            // team 1.
            SetupOpponent(GameManager.instance.player4, 2, stage, stage.allies[0], 1);
        }

        if (stage.opponents.Count > 0)
        {
            GameManager.instance.CreateLocalPlayer(2, -1, false);
            SetupOpponent(GameManager.instance.player2, 1, stage, stage.opponents[0], 2);
        }

        if (stage.opponents.Count > 1)
        {
            GameManager.instance.CreateLocalPlayer(3, -1, false);
            SetupOpponent(GameManager.instance.player3, 2, stage, stage.opponents[1], 2);
        }

        // forceWeather is set along with the story's arena, time, weather and crowd settings.
        GameManager.instance.stageInfo.forceWeather = true;
        GameManager.instance.stageInfo.selectedArena = stage.arena.type;
        GameManager.instance.stageInfo.selectedDayTime = stage.arena.time;
        GameManager.instance.stageInfo.weatherObject = stage.arena.extra;
        GameManager.instance.stageInfo.skyState = stage.arena.weather;
        GameManager.instance.stageInfo.generateCrowd = stage.arena.crowd;

        isCampaign = true;
        extraPlayed = false;
        opponentName = stage.opponentName;
        playerName = stage.playerName;

        // With load false the caller must load the stage scene itself. MatchStart passes true.
        if (load)
            GameManager.instance.LoadScene("StageScene");
    }

    /// <summary>
    /// Turns a player slot into a story AI. The existing controller is destroyed and replaced with
    /// a fresh AIController and a new PlayerModifier.
    /// </summary>
    private void SetupOpponent(PlayerInfo pinfo, int playerNumberOnTeam, StoryStageData stage, StoryOpponentData op, int teamNumber)
    {
        pinfo.selectedCharacter = op.type;
        pinfo.namedSkin = string.Empty;
        pinfo.team = teamNumber;
        pinfo.playerNumberOnTeam = playerNumberOnTeam;

        if (pinfo.charController != null)
            Destroy(pinfo.charController);

        pinfo.charController = pinfo.gameObject.AddComponent<AIController>();
        pinfo.playerModifier = new PlayerModifier();
        pinfo.playerModifier.aiEnable = true;

        // Skill scales the story values. For example, healthScale 1.2 becomes 0.72 on EASY, 1.2 on
        // NORMAL and 1.5 on HARD. On EASY, speed is multiplied by 0.6, or by 0.8 for a KNIGHT.
        switch (skill)
        {
            case SkillLevel.EASY:
                pinfo.playerModifier.healthScale = op.healthScale * 0.6f;
                if (op.type == PlayerInfo.Strikers.KNIGHT)
                {
                    pinfo.playerModifier.speedScale = op.speedScale * 0.8f;
                }
                else
                {
                    pinfo.playerModifier.speedScale = op.speedScale * 0.6f;
                }
                pinfo.playerModifier.aiParameters = easyParameters;
                break;
            case SkillLevel.NORMAL:
                pinfo.playerModifier.healthScale = op.healthScale;
                pinfo.playerModifier.speedScale = op.speedScale;
                pinfo.playerModifier.aiParameters = normalParameters;
                break;
            case SkillLevel.HARD:
                pinfo.playerModifier.healthScale = op.healthScale * 1.25f;
                pinfo.playerModifier.speedScale = op.speedScale;
                pinfo.playerModifier.aiParameters = hardParameters;
                break;
        }
        // Aggression, aim error, lock time and decision delay come straight from the XML whatever
        // the skill.
        pinfo.playerModifier.agressionScale = op.aggressionScale;
        pinfo.playerModifier.targetErrorScale = op.targetErrorScale;
        pinfo.playerModifier.lockTimeScale = op.lockTimeScale;
        pinfo.playerModifier.decisionDelayScale = op.decisionDelayScale;

        // Applied last, so the story skin replaces the empty skin set at the top.
        pinfo.namedSkin = op.skin;
    }

    public void StartCutscene()
    {
        StoryStageData stage = story[characterSelected].stages[storyStage];
        // Waits two seconds before the first line, then starts the round countdown once the
        // dialogue ends.
        StartCoroutine(DialogueCR(stage.dialogueStart, 2.0f, StartCountdown));
    }

    void StartCountdown()
    {
        StageManager.instance.stageUI.StartCountDown();
    }

    public void NextRound(bool won)
    {
        StoryStageData stage = story[characterSelected].stages[storyStage];
        // Each new round may show the extra dialogue again.
        extraPlayed = false;

        if (won)
        {
            StartCoroutine(DialogueCR(stage.dialogueRoundWin, 0.5f, StartCountdown));
        }
        else
        {
            StartCoroutine(DialogueCR(stage.dialogueRoundLose, 0.5f, StartCountdown));
        }
    }

    /// <summary>
    /// Win or lose lines play first. The follow-up then advances or keeps the stage and shows the
    /// end options.
    /// </summary>
    public void MatchEnded(bool won)
    {
        StoryStageData stage = story[characterSelected].stages[storyStage];
        if (won)
        {
            StartCoroutine(DialogueCR(stage.dialogueWin, 0.5f, WinAndDisplayOptions));
        }
        else
        {
            StartCoroutine(DialogueCR(stage.dialogueLose, 0.5f, LoseAndDisplayOptions));
        }
    }

    public void ShowMapText()
    {
        // Same -1 to 0 promotion as Setup, so the map dialogue can look up stage 0 for a fresh
        // campaign.
        if (storyStage < 0)
        {
            storyStage = 0;
            Save();
        }
        StoryStageData stage = story[characterSelected].stages[storyStage];
        // After the map lines, MatchStart calls Setup(true), which builds the match and loads
        // StageScene.
        StartCoroutine(DialogueCR(stage.dialogueMap, 0.5f, MatchStart));
    }

    private void MatchStart()
    {
        Instance.Setup(true);
    }

    void WinAndDisplayOptions()
    {
        // Progress is saved before the options appear, so leaving from the options screen keeps
        // the stage reached.
        storyStage += 1;
        Save();

        StageManager.instance.stageUI.EndAndShowOptions(true);
        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if (p == null) continue;
            // Dying characters are not moved to harmless, so their death state plays out.
            if (p.charController.character.FSM.CurrentState != p.charController.character.charStates.dying)
            {
                p.charController.character.FSM.GoToState(p.charController.character.charStates.harmless);
            }

            HoldChar(p, true);
        }

        // Reaching 4 records a completion flag per striker and skill, such as the striker enum
        // name followed by "_Finish_HARD". HasCompleted reads the same key.
        if (storyStage == 4)
        {
            Storage.SetBool(characterSelected.ToString() + "_Finish_" + skill.ToString(), true);
        }
    }

    public bool HasCompleted(PlayerInfo.Strikers striker, SkillLevel skill)
    {
        return Storage.GetBool(striker.ToString() + "_Finish_" + skill.ToString(), false);
    }

    /// <summary>
    /// True when the striker has finished the campaign at any skill level.
    /// </summary>
    public bool HasCompleted(PlayerInfo.Strikers striker)
    {
        if (HasCompleted(striker, SkillLevel.EASY)) return true;
        if (HasCompleted(striker, SkillLevel.NORMAL)) return true;
        if (HasCompleted(striker, SkillLevel.HARD)) return true;

        return false;
    }

    /// <summary>
    /// Same freeze as the win path, but storyStage is left alone, so the same stage is replayed.
    /// </summary>
    void LoseAndDisplayOptions()
    {
        StageManager.instance.stageUI.EndAndShowOptions(false);
        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if (p == null) continue;
            if (p.charController.character.FSM.CurrentState != p.charController.character.charStates.dying)
            {
                p.charController.character.FSM.GoToState(p.charController.character.charStates.harmless);
            }

            HoldChar(p, true);
        }
    }

    private void ExtraDialogue(AfterCutscene afterEnd)
    {
        StoryStageData stage = story[characterSelected].stages[storyStage];
        StartCoroutine(DialogueCR(stage.dialogueExtra, 0.5f, afterEnd));
        // Set right after the coroutine starts. Later hits in the same round then fail the
        // extraPlayed check in OnTakeDamage.
        extraPlayed = true;
    }

    /// <summary>
    /// Shared dialogue runner. It holds every player, shows each line after timeToDisplay, waits
    /// for each speech, releases the players and then calls afterEnd. A null list skips the lines,
    /// but the hold, release and callback still happen.
    /// </summary>
    IEnumerator DialogueCR(List<StoryDialogueElem> dialogue, float timeToDisplay, AfterCutscene afterEnd)
    {
        HideDialog();

        // Waits one frame after hiding the box before anything new is shown.
        yield return null;

        float timeOfTransition = 1.0f;
        StoryStageData stage = story[characterSelected].stages[storyStage];
        // Identifies the end-of-match lists by reference. This works because the stage struct
        // copies share the same List objects. Those lists disable forfeiting, play the game sound
        // and skip the one-second pause at the end.
        if (stage.dialogueWin == dialogue || stage.dialogueLose == dialogue)
        {
            if (dialogue != null)
            {
                StageManager.instance.canForfeit = false;
                SoundManager.instance.PlaySingleSfx(1.0f, false, "game", 1.0f, 1.0f);
                timeOfTransition = 0f;
            }
        }

        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if (p == null) continue;
            HoldChar(p, true);
        }

        if (dialogue != null)
        {
            yield return new WaitForSeconds(timeToDisplay);
            foreach (StoryDialogueElem el in dialogue)
            {
                string character = el.character;
                // Speaker tags are case-insensitive. "player" becomes the selected striker's name,
                // "enemy" becomes opponentName, and any other value is shown as written.
                if (character.ToLower() == "player")
                {
                    character = PlayerInfo.StrikerEnumToString(characterSelected);
                }
                else if (character.ToLower() == "enemy")
                {
                    character = opponentName;
                }
                dialogBox.Say(character, LocalizationManager.Get(el.text));
                // The event fires as its line appears, before the wait for the speech to finish.
                TriggerDialogueEvent(el.evt);

                yield return dialogBox.WaitSpeech(0);
            }
            HideDialog();
            if (timeOfTransition > 0f)
            {
                yield return new WaitForSeconds(timeOfTransition);
            }
        }

        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if (p == null) continue;
            HoldChar(p, false);
        }

        if (afterEnd != null) afterEnd();
    }

    private void TriggerDialogueEvent(string evt)
    {
        if (evt == null) return;
        if (evt == string.Empty) return;

        // The only recognised event. It heals player2 by 1000, and any other event name is
        // ignored.
        if (evt == "p2_health_max")
        {
            GameManager.instance.player2.charController.character.ReceiveHeal(1000);
        }
    }

    private void HideDialog()
    {
        // Caches DialogBox.masterDialog on first use. If no master dialog exists yet, nothing is
        // hidden and the cache stays empty.
        if (dialogBox == null)
        {
            dialogBox = DialogBox.masterDialog;
            if (dialogBox == null) return;
        }
        dialogBox.Hide();
    }

    /// <summary>
    /// Applies or lifts the same hold on aim, charge, dodge, movement, shooting and blocking, and
    /// turns the character toward its target.
    /// </summary>
    private void HoldChar(PlayerInfo p, bool hold)
    {
        if (p == null) return;
        p.FreezeAim(hold);
        p.FreezeCharge(hold);
        p.FreezeDodge(hold);
        p.FreezeMovement(hold);
        p.FreezeShoot(hold);
        p.FreezeBlock(hold);
        if (p.charController.character != null)
        {
            p.charController.character.FaceTarget();
        }
    }

    public void GetPath(out StageInfo.Arenas start, out StageInfo.Arenas finish)
    {
        // The index is clamped to 0 to 3, so -1 reads stage 0 and 4 reads stage 3.
        StoryStageData stageNow = story[characterSelected].stages[Mathf.Clamp(storyStage, 0, 3)];
        // For the first stage or a finished campaign, the path starts and ends in the same arena.
        // For storyStage 2, it runs from the stages[1] arena to the stages[2] arena.
        if (storyStage <= 0 || storyStage >= 4)
        {

            start = stageNow.arena.type;
            finish = stageNow.arena.type;
        }
        else
        {
            StoryCharacterData data = story[characterSelected];
            StoryStageData stage = data.stages[storyStage - 1];
            start = stage.arena.type;
            finish = stageNow.arena.type;
        }
    }

    public string GetLore()
    {
        return ProcessText(mainLore);
    }

    /// <summary>
    /// Joins the localized lines with newlines and then drops the final newline. For example, the
    /// lines A and B become "A\nB".
    /// </summary>
    private string ProcessText(List<StoryDialogueElem> text)
    {
        string preText = string.Empty;
        foreach (StoryDialogueElem elem in text)
        {
            preText += LocalizationManager.Get(elem.text) + "\n";
        }
        preText = preText.Remove(preText.Length - 1);
        return preText;
    }

    public string GetIntro()
    {
        StoryCharacterData data = story[characterSelected];
        return ProcessText(data.intro);
    }

    public string GetOutro()
    {
        StoryCharacterData data = story[characterSelected];
        return ProcessText(data.outro);
    }

    /// <summary>
    /// These are structs, so lookups return copies. Their List fields still point to the shared
    /// lists that were parsed.
    /// </summary>
    private struct StoryCharacterData
    {
        /// <summary>
        /// Keyed by the stage id attribute. storyStage must match one of these keys.
        /// </summary>
        public Dictionary<int, StoryStageData> stages;
        public List<StoryDialogueElem> intro;
        public List<StoryDialogueElem> outro;
    }

    private struct StoryArenaData
    {
        public StageInfo.Arenas type;
        public StageInfo.DayTime time;
        public StageInfo.SkyState weather;
        public StageInfo.Weathers extra;
        public bool crowd;
    }

    private struct StoryOpponentData
    {
        public PlayerInfo.Strikers type;
        public string skin;
        public float healthScale;
        public float speedScale;
        public float aggressionScale;
        public float targetErrorScale;
        public float decisionDelayScale;
        public float lockTimeScale;
    }

    private struct StoryStageData
    {
        public string opponentName;
        public string playerName;
        public StoryArenaData arena;
        public List<StoryOpponentData> allies;
        public List<StoryOpponentData> opponents;
        public List<StoryDialogueElem> dialogueStart;
        public List<StoryDialogueElem> dialogueRoundWin;
        public List<StoryDialogueElem> dialogueRoundLose;
        public List<StoryDialogueElem> dialogueWin;
        public List<StoryDialogueElem> dialogueLose;
        public List<StoryDialogueElem> dialogueExtra;
        public List<StoryDialogueElem> dialogueMap;
    }

    /// <summary>
    /// character holds a speaker tag or name, text a localization key, and evt an event name.
    /// Missing attributes are stored as empty strings.
    /// </summary>
    private struct StoryDialogueElem
    {
        public string character;
        public string text;
        public string evt;
    }
}
