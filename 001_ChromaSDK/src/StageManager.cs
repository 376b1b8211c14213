/*
 * Runs a fighting match on the stage by listening to static character, team and game events and
 * turning them into round or stock results, pause handling, hit feedback and screen effects. A
 * death in rounds mode starts a check that waits for thrown weapons of the fallen to stop being
 * harmful, then a coroutine that waits for normal speed and decides win, loss or tie. Points
 * changes in points mode start a similar stock check, and both checks share the _checkingVictory
 * flag so only one announcement runs at a time. Every result is broadcast through OnGameEnded,
 * which this class also handles to mark the match ended and report finished matches to the lobby.
 * Slow motion, hit freeze and the ultimate overlay all write the global game speed through
 * SlowMotion.Set, and the slow-motion, freeze and cooldown fields keep them from overriding one
 * another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Drives a match on the stage: round and stock victory checks, pausing,
/// hit feedback, slow motion and the ultimate overlay.
/// </summary>
public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Set to PREPARE when the stage scene starts and to ENDED whenever OnGameEnded fires;
    /// PausePressed reads it to refuse pausing.
    /// </summary>
    [HideInInspector]
    public MatchState matchState;

    /// <summary>
    /// Backing field for the singleton; the first instance to wake claims it and later duplicates
    /// destroy themselves.
    /// </summary>
    private static StageManager _instance;

    public StageUI stageUI;

    /// <summary>
    /// Seconds left before a non-forced slow motion may start again; counted down by
    /// UpdateSlowMoCooldown after each slow motion ends.
    /// </summary>
    private float slowMoCooldown;

    /// <summary>
    /// Non-null only while ExecuteSlowMotion is running; Update, StartSlowMotion and
    /// AbortFreezeOnHit test it to tell whether slow motion owns the game speed.
    /// </summary>
    public Coroutine slowMoRoutine;

    public FPCamera noDayCicleCam;

    [Space]
    [Header("Crowd")]
    public CrowdManager crowdManager;

    /// <summary>
    /// Shared by both announce coroutines so a second check that starts while one is waiting exits
    /// at once instead of scoring the round twice.
    /// </summary>
    private bool _checkingVictory;

    private TeamInfo team1;
    private TeamInfo team2;

    [HideInInspector]
    public PlayerInfo playerWhoPaused;

    [HideInInspector]
    public bool isPaused;

    /// <summary>
    /// Handles for the hit freeze and white blink coroutines, kept so a new hit or a round end can
    /// stop them.
    /// </summary>
    private Coroutine freezeOnHit;
    private Coroutine blinkOnHit;

    /// <summary>
    /// True from the moment an ultimate starts until its end fade finishes; CanUltimate returns its
    /// negation.
    /// </summary>
    private bool ultimateEnable;

    public SpriteRenderer ultimateQuad;

    /// <summary>
    /// Remembered from the last OnGameEnded so a campaign restart can tell StoryManager whether
    /// team1 won.
    /// </summary>
    private TeamInfo lastVictoriousTeam;

    /// <summary>
    /// Camera component of the secondary camera, cached in Start so Update can copy the main
    /// camera's orthographic size each frame.
    /// </summary>
    private Camera noDayCicleCamComponent;

    /// <summary>
    /// Holds the pending delayed recheck or announce coroutine; HandleOnDeath starts a new check
    /// only while it is null.
    /// </summary>
    private Coroutine checkForVictoryRoundsCR;

    [Header("Slow Motion")]
    public float slowMoCooldownValue = 3f;
    /// <summary>
    /// Peak values the slow-motion screen effects ease toward and back from; lightnessScale eases
    /// up from 1 rather than from 0.
    /// </summary>
    public float vignetteBlurDist = 0.4f;
    public float vignetteBlurStrength = 2f;
    public float saturationOffset = 0.12f;
    public float lightnessScale = 1.066f;
    public float lightnessOffset = 0.036f;

    /// <summary>
    /// Mirrors the pause state: true while unpaused and enabled, false while paused or disabled.
    /// </summary>
    [HideInInspector]
    public bool canForfeit = true;

    /// <summary>
    /// Singleton access, found in the scene on first use
    /// </summary>
    public static StageManager instance
    {
        // Falls back to a scene search when accessed before Awake has run or after the instance
        // was destroyed.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StageManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// isMatchFinish is false for a single round or tie result; teamThatWon is null for a tie.
    /// </summary>
    public delegate void GameEnded(bool isMatchFinish, TeamInfo teamThatWon);

    public static event GameEnded OnGameEnded;

    private void Awake()
    {
        if (_instance == null)
        {
            // The first StageManager claims the singleton; any other copy removes its whole
            // GameObject and skips the rest of Awake.
            _instance = this;
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
            return;
        }
    }

    private void Start()
    {
        team1 = GameManager.instance.team1;
        team2 = GameManager.instance.team2;

        // Picks the music track from the selected arena; the tutorial and any arena not listed
        // fall back to the first arena's track.
        string musicName = "arena1";
        switch (GameManager.instance.stageInfo.selectedArena)
        {
            case StageInfo.Arenas.SACRED_TREE:
                musicName = "arena1";
                break;
            case StageInfo.Arenas.SNOW:
                musicName = "arena2";
                break;
            case StageInfo.Arenas.SHIPS:
                musicName = "arena3";
                break;
            case StageInfo.Arenas.FOREST:
                musicName = "arena4";
                break;
            case StageInfo.Arenas.TUTORIAL:
                musicName = "arena1";
                break;
        }

        SoundManager.instance.PlayMusic(SoundManager.instance.musicVolume, musicName, true, 2.5f, null);

        // The stage UI may start inactive in the scene, and later handlers call into it, so it is
        // switched on here.
        if (!stageUI.gameObject.activeInHierarchy)
        {
            stageUI.gameObject.SetActive(true);
        }

        noDayCicleCamComponent = noDayCicleCam.GetComponent<Camera>();
    }

    private void OnEnable()
    {
        // All subscriptions are to static events, so each one is undone in OnDisable; otherwise
        // the events would keep calling a disabled or destroyed manager.
        Character.OnDamageTaken += HandleOnDamageTaken;
        Character.OnDeath += HandleOnDeath;
        Character.OnCharBlocked += HandleOnCharBlocked;
        GameManager.OnStageSceneStarted += HandleOnStageSceneStarted;
        GameManager.OnStageSceneRestarted += HandlleOnStageSceneRestarted;
        TeamInfo.OnPointsChanged += HandleOnPointsChanged;
        TeamInfo.OnUltimateChanged += HandleOnUltimateChanged;
        OnGameEnded += HandleOnGameEnded;
        canForfeit = true;
    }

    private void OnDisable()
    {
        canForfeit = false;
        Character.OnDamageTaken -= HandleOnDamageTaken;
        Character.OnDeath -= HandleOnDeath;
        Character.OnCharBlocked -= HandleOnCharBlocked;
        GameManager.OnStageSceneStarted -= HandleOnStageSceneStarted;
        GameManager.OnStageSceneRestarted -= HandlleOnStageSceneRestarted;
        TeamInfo.OnPointsChanged -= HandleOnPointsChanged;
        TeamInfo.OnUltimateChanged -= HandleOnUltimateChanged;
        OnGameEnded -= HandleOnGameEnded;
    }

    private void Update()
    {
        // Keep the secondary camera in sync with the main one while slow motion runs
        if (slowMoRoutine != null)
        {
            noDayCicleCam.transform.position = Camera.main.transform.position;
            noDayCicleCamComponent.orthographicSize = Camera.main.orthographicSize;
        }
    }

    /// <summary>
    /// Restores normal speed before restarting, then resets every weapon in the scene. Ultimates
    /// are reset in both cases, while match stats are cleared only when isRound is false, meaning a
    /// whole new match rather than the next round.
    /// </summary>
    public void ResetScene(bool isRound)
    {
        SlowMotion.Set(1f);
        GameManager.instance.RestartScene();

        Weapon[] weapons = FindObjectsOfType(typeof(Weapon)) as Weapon[];
        foreach (Weapon weapon in weapons)
        {
            weapon.ResetWeapon(0f);
        }

        if (isRound)
        {
            GameManager.instance.ResetUltimates();
        }
        else
        {
            GameManager.instance.ResetUltimates();
            GameManager.instance.ResetMatchStats();
        }
    }

    public void PausePressed(PlayerInfo player, bool backPressed)
    {
        // Opening the pause menu is refused after the match ended or while the game runs below
        // normal speed, such as during hit freeze or slow motion; closing it is always allowed
        // past this point.
        if (!isPaused)
        {
            if (matchState == MatchState.ENDED) { return; }
            if (Time.timeScale < 1f) { return; }
        }

        // No pausing or unpausing at all during the PREPARE state.
        if (matchState == MatchState.PREPARE) { return; }

        if (GameManager.instance.gameMode == GameManager.GameMode.PLAY_LOCAL)
        {
            if (!isPaused)
            {
                // The back button can close the local pause menu but never open it.
                if (backPressed) { return; }

                playerWhoPaused = player;
                isPaused = true;
            }
            else
            {
                // Only the player who paused can resume
                if (playerWhoPaused != player) { return; }

                isPaused = false;
            }

            // Local play stops time entirely while paused; the online branch below leaves game
            // speed untouched and only toggles the menu.
            SlowMotion.Set(isPaused ? 0f : 1f);

            if (StoryManager.campaignMode)
            {
                stageUI.PausePressedCampaign(isPaused);
            }
            else
            {
                stageUI.PausePressedLocal(isPaused);
            }
        }
        else
        {
            // Online, any player may toggle the pause menu, but back again only closes it.
            if (!isPaused && backPressed) { return; }

            isPaused = !isPaused;
            stageUI.PausePressedOnline(isPaused);
        }

        canForfeit = !isPaused;
    }

    /// <summary>
    /// Registered on OnGameEnded, so it runs for every round result, tie and forced end. A finished
    /// match with a winner is reported to the lobby: online play uses ranked factor 0 for custom
    /// games and 1 otherwise; offline play is reported only when logged in with a local match id,
    /// which is then cleared so the same match is not reported twice.
    /// </summary>
    private void HandleOnGameEnded(bool isMatchFinish, TeamInfo teamThatWon = null)
    {
        matchState = MatchState.ENDED;
        lastVictoriousTeam = teamThatWon;

        if (isMatchFinish && teamThatWon != null)
        {
            if (GameManager.instance.isOnlinePlay)
            {
                float rankedFactor = GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_CUSTOM ? 0f : 1f;
                NetworkLobby.Instance.MatchEnd(teamThatWon.teamNumber, rankedFactor, string.Empty);
            }
            else if (NetworkLobby.isLogged && NetworkLobby.Instance.localMatchID != string.Empty)
            {
                NetworkLobby.Instance.MatchEnd(teamThatWon.teamNumber, 0f, NetworkLobby.Instance.localMatchID);
                NetworkLobby.Instance.localMatchID = string.Empty;
            }
        }
    }

    private void HandlleOnStageSceneRestarted()
    {
        // Called for every new round: the cursor is hidden, then campaign mode hands the next
        // round to StoryManager with whether team1 won, and other modes start the countdown.
        Cursor.visible = false;

        if (StoryManager.campaignMode)
        {
            StoryManager.Instance.NextRound(lastVictoriousTeam == team1);
        }
        else
        {
            stageUI.StartCountDown();
        }
    }

    private void HandleOnStageSceneStarted()
    {
        Cursor.visible = false;

        // Both rounds and points modes set up the score panel the same way; other modes skip it,
        // and every mode ends in the PREPARE state.
        if (GameManager.instance.matchInfo.gameMode == MatchInfo.GameMode.ROUNDS)
        {
            stageUI.scorePanel.StartupScoreUI();
        }
        else if (GameManager.instance.matchInfo.gameMode == MatchInfo.GameMode.POINTS)
        {
            stageUI.scorePanel.StartupScoreUI();
        }

        matchState = MatchState.PREPARE;
    }

    private void HandleOnCharBlocked(Character character, Vector2 position, float damage, bool isCharged)
    {
    }

    /// <summary>
    /// Deaths only matter for round scoring; in points mode results come from HandleOnPointsChanged
    /// instead. A death while a check is already pending is folded into that check.
    /// </summary>
    private void HandleOnDeath(Character character, float TimeToRevive)
    {
        if (GameManager.instance.matchInfo.gameMode == MatchInfo.GameMode.ROUNDS)
        {
            if (checkForVictoryRoundsCR == null)
            {
                CheckForVictoryRounds(character, true);
            }
        }
    }

    private void HandleOnDamageTaken(Vector2 position, float damage, Character.HitType dmgType, bool isCharged, Vector2 speedAtImpact, bool isHeadshot, Character character, bool wasDefending, Weapon weapon, DamageType.Type type = DamageType.Type.NORMAL)
    {
    }

    /// <summary>
    /// Delayed recheck used while a fallen player's weapon is still harmful; it passes false so the
    /// zoom and slow motion do not fire again.
    /// </summary>
    private IEnumerator CheckForVictoryRoundsCR(float t, Character character)
    {
        yield return new WaitForSeconds(t);
        CheckForVictoryRounds(character, false);
    }

    /// <summary>
    /// Counts fallen members of each team. A team1 member counts as fallen at zero HP or, in a
    /// campaign, whenever it is AI-controlled, since the OR binds looser than the AND.
    /// weaponsStillHarmful collects harmful weapons from fallen members of both teams, so a
    /// lingering weapon from either side delays the result. Team1 is tested first, so when both
    /// teams are wiped the team1 branch starts the announcement, which then detects the tie.
    /// </summary>
    private void CheckForVictoryRounds(Character character, bool triggerSlowMo = true)
    {
        int team1DeadCount = 0;
        int team2DeadCount = 0;
        bool weaponsStillHarmful = false;

        foreach (PlayerInfo member in team1.members)
        {
            if (member.charController.character.currentHP <= 0 || (member.charController as AIController) != null && StoryManager.Instance.isCampaign)
            {
                team1DeadCount++;
                if (WeaponsAlive(member)) { weaponsStillHarmful = true; }
            }
        }

        foreach (PlayerInfo member in team2.members)
        {
            if (member.charController.character.currentHP <= 0)
            {
                team2DeadCount++;
                if (WeaponsAlive(member)) { weaponsStillHarmful = true; }
            }
        }

        if (team1.members.Count == team1DeadCount)
        {
            if (triggerSlowMo)
            {
                instance.FocusZoomWithSlowMo(new Vector3(0f, -90f, 1f), 2f, true);
            }

            // With no weapon left that could still kill, the final decision is handed to the
            // announce coroutine and any running hit freeze is stopped so it cannot hold the game
            // below normal speed.
            if (!weaponsStillHarmful)
            {
                checkForVictoryRoundsCR = StartCoroutine(CheckForTieAndAnnounceVictoryRounds());
                AbortFreezeOnHit();
                return;
            }

            // A thrown weapon may still kill someone, so check again shortly
            checkForVictoryRoundsCR = StartCoroutine(CheckForVictoryRoundsCR(0.5f, character));
            return;
        }

        if (team2.members.Count == team2DeadCount)
        {
            if (triggerSlowMo)
            {
                instance.FocusZoomWithSlowMo(new Vector3(0f, -90f, 1f), 2f, true);
            }

            if (!weaponsStillHarmful)
            {
                checkForVictoryRoundsCR = StartCoroutine(CheckForTieAndAnnounceVictoryRounds());
                AbortFreezeOnHit();
                return;
            }

            checkForVictoryRoundsCR = StartCoroutine(CheckForVictoryRoundsCR(0.5f, character));
            return;
        }

        // No team is wiped: clear the pending handle so the next death starts a fresh check; this
        // also ends a delayed recheck chain after a revival.
        checkForVictoryRoundsCR = null;
    }

    /// <summary>
    /// Searches every weapon in the scene on each call and returns true as soon as one is harmful
    /// and belongs to the given player.
    /// </summary>
    private bool WeaponsAlive(PlayerInfo p)
    {
        Weapon[] weapons = FindObjectsOfType<Weapon>();
        if (weapons != null)
        {
            foreach (Weapon weapon in weapons)
            {
                if (weapon.isHarmful && weapon.player.pInfo == p)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Public way to award a round directly: one point goes to the winner, and once its points
    /// reach roundsToWin the match ends instead of just the round. For example, with roundsToWin 3
    /// a team at 2 points that wins here reaches 3 and gets the game-won screen with
    /// OnGameEnded(true, team).
    /// </summary>
    public void TriggerVictory(TeamInfo victoriousTeam)
    {
        AbortFreezeOnHit();

        victoriousTeam.AddScorePoints(1);
        victoriousTeam.lastRoundWon = true;

        if (victoriousTeam == team1)
        {
            team2.lastRoundWon = false;
        }
        else
        {
            team1.lastRoundWon = false;
        }

        if (victoriousTeam.CurrentPoints >= GameManager.instance.matchInfo.roundsToWin)
        {
            if (StoryManager.campaignMode)
            {
                StoryManager.Instance.MatchEnded(false);
            }
            else
            {
                stageUI.DisplayGameWon(victoriousTeam, -1);
            }

            if (OnGameEnded != null) { OnGameEnded(true, victoriousTeam); }
        }
        else
        {
            stageUI.DisplayRoundWon(victoriousTeam);

            if (OnGameEnded != null) { OnGameEnded(false, victoriousTeam); }
        }
    }

    /// <summary>
    /// Decides the round once things settle. Time.timeScale must be exactly 1, so it waits out slow
    /// motion and hit freeze frame by frame, then one more second of game time. The fallen are
    /// recounted because someone may have died or been revived meanwhile. The three outcomes
    /// exclude one another: only team1 wiped scores for team2, only team2 wiped scores for team1,
    /// both wiped is a tie with no points, and if neither is wiped nothing is announced.
    /// </summary>
    private IEnumerator CheckForTieAndAnnounceVictoryRounds()
    {
        if (_checkingVictory) { yield break; }

        _checkingVictory = true;

        // Wait for any slow motion to finish
        while (Time.timeScale != 1f)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1f);

        int team1DeadCount = 0;
        int team2DeadCount = 0;

        foreach (PlayerInfo member in team1.members)
        {
            if (member.charController.character.currentHP <= 0 || (member.charController as AIController) != null && StoryManager.Instance.isCampaign)
            {
                team1DeadCount++;
            }
        }

        foreach (PlayerInfo member in team2.members)
        {
            if (member.charController.character.currentHP <= 0)
            {
                team2DeadCount++;
            }
        }

        if (team1.members.Count == team1DeadCount && team2.members.Count != team2DeadCount)
        {
            team2.AddScorePoints(1);
            team1.lastRoundWon = false;
            team2.lastRoundWon = true;

            if (team2.CurrentPoints >= GameManager.instance.matchInfo.roundsToWin)
            {
                // In campaign mode StoryManager.MatchEnded gets false when team2 wins the match
                // and true when team1 wins it.
                RazerStrikers.VictoryRed();

                if (StoryManager.campaignMode)
                {
                    StoryManager.Instance.MatchEnded(false);
                }
                else
                {
                    stageUI.DisplayGameWon(team2, -1);
                }

                if (OnGameEnded != null) { OnGameEnded(true, team2); }
            }
            else
            {
                stageUI.DisplayRoundWon(team2);

                if (OnGameEnded != null) { OnGameEnded(false, team2); }
            }
        }

        if (team2.members.Count == team2DeadCount && team1.members.Count != team1DeadCount)
        {
            team1.AddScorePoints(1);
            team1.lastRoundWon = true;
            team2.lastRoundWon = false;

            if (team1.CurrentPoints >= GameManager.instance.matchInfo.roundsToWin)
            {
                RazerStrikers.VictoryBlue();

                if (StoryManager.campaignMode)
                {
                    StoryManager.Instance.MatchEnded(true);
                }
                else
                {
                    stageUI.DisplayGameWon(team1, -1);
                }

                if (OnGameEnded != null) { OnGameEnded(true, team1); }
            }
            else
            {
                stageUI.DisplayRoundWon(team1);

                if (OnGameEnded != null) { OnGameEnded(false, team1); }
            }
        }

        // A tie adds to both teams' tie counters and reports OnGameEnded(false, null), so no lobby
        // report is made.
        if (team1.members.Count == team1DeadCount && team2.members.Count == team2DeadCount)
        {
            team1.ties++;
            team2.ties++;
            team1.lastRoundWon = false;
            team2.lastRoundWon = false;
            stageUI.DisplayTie();

            if (OnGameEnded != null) { OnGameEnded(false, null); }
        }

        // Cleared at the end of every pass, including when nothing was announced, so later deaths
        // can start new checks.
        checkForVictoryRoundsCR = null;
        _checkingVictory = false;
    }

    /// <summary>
    /// The score bar is refreshed on every points change in any mode; only points mode uses the
    /// change to look for a match result.
    /// </summary>
    private void HandleOnPointsChanged(int pointsToWin, TeamInfo team)
    {
        stageUI.scorePanel.UpdateScorePointsBar(pointsToWin, team);

        if (GameManager.instance.matchInfo.gameMode == MatchInfo.GameMode.POINTS)
        {
            StartCoroutine(CheckForTieAndAnnounceVictoryStock());
        }
    }

    /// <summary>
    /// Stock result check, started on every points change in points mode and guarded by the same
    /// flag as the rounds check. After waiting for normal speed and one second it declares a tie
    /// when both teams have no stock lives left, otherwise a win when one team's points exactly
    /// equal matchInfo.stockLives while the other's are below. For example, with stockLives 3,
    /// team2 at 3 and team1 at 2 gives team2 the match; at 2 and 2 nothing happens.
    /// </summary>
    private IEnumerator CheckForTieAndAnnounceVictoryStock()
    {
        if (_checkingVictory) { yield break; }

        _checkingVictory = true;

        while (Time.timeScale != 1f)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1f);

        if (team1.stockLives == 0 && team2.stockLives == 0)
        {
            team1.ties++;
            team2.ties++;
            team1.lastRoundWon = false;
            team2.lastRoundWon = false;
            stageUI.DisplayTie();

            if (OnGameEnded != null) { OnGameEnded(false, null); }
        }
        else if (team1.CurrentPoints < GameManager.instance.matchInfo.stockLives && team2.CurrentPoints == GameManager.instance.matchInfo.stockLives)
        {
            team1.lastRoundWon = false;
            team2.lastRoundWon = true;
            stageUI.DisplayGameWon(team2, -1);

            if (OnGameEnded != null) { OnGameEnded(true, team2); }
        }
        else if (team1.CurrentPoints == GameManager.instance.matchInfo.stockLives && team2.CurrentPoints < GameManager.instance.matchInfo.stockLives)
        {
            team1.lastRoundWon = true;
            team2.lastRoundWon = false;
            stageUI.DisplayGameWon(team1, -1);

            if (OnGameEnded != null) { OnGameEnded(true, team1); }
        }

        _checkingVictory = false;
    }

    /// <summary>
    /// Updates the ultimate bar on every change; orbs are spawned only when an orb manager exists
    /// in the scene and the change came from a specific player.
    /// </summary>
    private void HandleOnUltimateChanged(int currentUltimate, int maxUltimateValue, int ultimateGained, TeamInfo team, TeamInfo.UltimatePointsType type, PlayerInfo player)
    {
        stageUI.scorePanel.UpdateUltimateBar(currentUltimate, maxUltimateValue, team.teamNumber, type);

        UltimateBarOrbsManager orbs = FindObjectOfType<UltimateBarOrbsManager>();
        if (orbs != null && player != null)
            orbs.SpawnUltimateOrbs(ultimateGained, team.teamNumber, player.playerNumber);
    }

    /// <summary>
    /// Ends the match at once without a round check. teamWins 1 or 2 picks the winner and passes
    /// playerDC to the win screen; any other value shows a tie and broadcasts a finished match with
    /// a null winner, which HandleOnGameEnded does not report. The network state is reset
    /// afterwards in every case.
    /// </summary>
    public void ForceMatchEnd(int teamWins, int playerDC)
    {
        team1.lastRoundWon = false;
        team2.lastRoundWon = false;

        TeamInfo winningTeam = null;
        if (teamWins == 1)
        {
            winningTeam = team1;
            stageUI.DisplayGameWon(team1, playerDC);
        }
        else if (teamWins == 2)
        {
            winningTeam = team2;
            stageUI.DisplayGameWon(team2, playerDC);
        }
        else
        {
            stageUI.DisplayTie();
        }

        if (OnGameEnded != null) { OnGameEnded(true, winningTeam); }

        NetworkLobby.Instance.ResetNetworkState();
    }

    /// <summary>
    /// A new freeze is started without stopping the previous one, while the blink is restarted so
    /// only one blink runs at a time.
    /// </summary>
    public void FreezeOnHit(bool isCrit, Character character)
    {
        freezeOnHit = StartCoroutine(ExecuteFreezeOnHit(isCrit, character));

        if (blinkOnHit != null)
        {
            StopCoroutine(blinkOnHit);
        }

        blinkOnHit = StartCoroutine(ExecuteBlinkOnHit(isCrit, character));
    }

    private void AbortFreezeOnHit()
    {
        // A freeze cut short gives the speed back unless a slow motion has taken it over. The
        // white blink is hidden only when a freeze was running.
        if (freezeOnHit != null)
        {
            StopCoroutine(freezeOnHit);
            freezeOnHit = null;
            stageUI.whiteBlink.enabled = false;
            if (slowMoRoutine == null)
                SlowMotion.Set(1f);
        }
    }

    /// <summary>
    /// The wait uses real time, so the blink length is not stretched by the freeze that usually
    /// runs alongside it. Hits in 2v2 blink shorter: 0.03 s normal and 0.045 s critical, against
    /// 0.045 s and 0.075 s otherwise.
    /// </summary>
    public IEnumerator ExecuteBlinkOnHit(bool isCrit, Character character)
    {
        stageUI.whiteBlink.enabled = true;
        stageUI.whiteBlink.SetOpacity(0.5f);

        float blinkTime = 0f;
        if (GameManager.instance.is2v2)
        {
            blinkTime = isCrit ? 0.045f : 0.03f;
        }
        else
        {
            blinkTime = isCrit ? 0.075f : 0.045f;
        }

        yield return new WaitForSecondsRealtime(blinkTime);

        stageUI.whiteBlink.enabled = false;
        blinkOnHit = null;
    }

    public IEnumerator ExecuteFreezeOnHit(bool isCrit, Character character)
    {
        // No freeze while the game is already slowed, so a freeze cannot stack on slow motion or
        // another freeze.
        if (Time.timeScale < 1f)
        {
            freezeOnHit = null;
            yield break;
        }

        // No hit freeze while playing over the network
        if (RemoteCtrl.connected)
        {
            if (character)
            {
                NetworkObject networkObject = character.GetComponent<NetworkObject>();
                if (networkObject && networkObject.ownerPeerID != RemoteCtrl.localPeerId)
                {
                    // When the hit character is owned by another peer the speed is also forced
                    // back to normal; either way no freeze runs while connected.
                    SlowMotion.Set(1f);
                    freezeOnHit = null;
                    yield break;
                }
            }

            freezeOnHit = null;
            yield break;
        }

        // Freeze lengths in real seconds: 0.08 normal and 0.16 critical in 2v2, 0.16 and 0.24
        // otherwise. Waiting in real time matters here because the game runs at 0.1 speed during
        // the freeze.
        float waitTime = 0f;
        if (GameManager.instance.is2v2)
        {
            waitTime = isCrit ? 0.16f : 0.08f;
        }
        else
        {
            waitTime = isCrit ? 0.24f : 0.16f;
        }

        SlowMotion.Set(0.1f);
        yield return new WaitForSecondsRealtime(waitTime);
        SlowMotion.Set(1f);

        freezeOnHit = null;
    }

    /// <summary>
    /// Triggers the finishing slow motion only when the character is at or below its slow-motion
    /// health threshold, still alive, and the weapon's damage would be lethal. When normal speed
    /// and an elapsed cooldown allow it on a networked character, only the owning peer acts, and it
    /// sends a networked slow_motion event delayed by 0.6 times the average latency instead of
    /// running it locally. In every other case it runs locally without forcing, so the cooldown
    /// still applies there.
    /// </summary>
    public void ProcessSlowMotion(Character playerOnZone, Weapon wep)
    {
        if (playerOnZone.currentHpPercent <= playerOnZone.healthForSlowMo && playerOnZone.currentHP > 0 && wep.CalculateDamage(playerOnZone) >= playerOnZone.currentHP)
        {
            if (Time.timeScale >= 1f && slowMoCooldown <= 0f)
            {
                NetworkObject networkObject = playerOnZone.GetComponent<NetworkObject>();
                if (networkObject)
                {
                    if (networkObject.ownerPeerID != RemoteCtrl.localPeerId) { return; }

                    float delay = RemoteCtrl.GetAvgLatency(true) * 0.6f;
                    RemoteCtrl.ThrowEvent("slow_motion", null, delay, true);
                    return;
                }
            }

            RunSlowMotion(playerOnZone, false);
        }
    }

    /// <summary>
    /// The character is not used; every slow motion zooms to the same fixed point for 2 seconds.
    /// </summary>
    public void RunSlowMotion(Character playerOnZone, bool force)
    {
        FocusZoomWithSlowMo(new Vector3(0f, -90f, 1f), 2f, force);
    }

    /// <summary>
    /// Started when each slow motion ends. It decreases by scaled delta time after each frame, so
    /// time spent paused or slowed counts less; with the default 3 s it clears after about 3 s at
    /// normal speed.
    /// </summary>
    private IEnumerator UpdateSlowMoCooldown()
    {
        slowMoCooldown = slowMoCooldownValue;

        while (slowMoCooldown > 0f)
        {
            yield return new WaitForEndOfFrame();
            slowMoCooldown -= Time.deltaTime;
        }
    }

    /// <summary>
    /// With no slow motion running, one starts if the cooldown is over or bypassed. A running one
    /// is restarted only when bypassing; otherwise the request is dropped.
    /// </summary>
    public void StartSlowMotion(float duration, bool bypassCooldown)
    {
        if (slowMoRoutine == null)
        {
            if (slowMoCooldown <= 0f || bypassCooldown)
            {
                slowMoRoutine = StartCoroutine(ExecuteSlowMotion(duration));
            }
        }
        else if (bypassCooldown)
        {
            StopCoroutine(slowMoRoutine);
            slowMoRoutine = StartCoroutine(ExecuteSlowMotion(duration));
        }
    }

    /// <summary>
    /// Both camera effects must exist on the main camera. Each phase steps by unscaled frame time
    /// over 0.075, so effects ease at real speed. On the way in, the value passed to SlowMotion.Set
    /// drops by 0.85 × that ratio, about 0.19 per frame at 60 fps, and is floored at 0.15; the
    /// vignette blur fills in about two frames. The loop exits once speed is at or under 0.3 and
    /// the blur is full, so at 60 fps it ends after four frames near 0.24 speed.
    /// </summary>
    public IEnumerator ExecuteSlowMotion(float duration)
    {
        float timePassed = 0f;

        VignetteAndChromaticAberration vignette = Camera.main.GetComponent<VignetteAndChromaticAberration>();
        HSLProcessFS hsl = Camera.main.GetComponent<HSLProcessFS>();

        stageUI.slowMoEffect.SetTrigger("SlowMoIn");
        SoundManager.instance.PlaySingleSfx(1f, false, "slowMoIn", 0.9f, 1.1f);

        float transitionDuration = 0.075f;

        // Ease into slow motion and fade the screen effects in
        while (Time.timeScale > 0.3f || vignette.blur < vignetteBlurDist)
        {
            yield return null;

            float timeScaleReduceValue = 0.85f * (Time.unscaledDeltaTime / transitionDuration);
            if (Time.timeScale >= 0.15f)
            {
                SlowMotion.Set(Time.timeScale - (Time.timeScale - timeScaleReduceValue < 0.15f ? Time.timeScale - 0.15f : timeScaleReduceValue));
            }

            Time.timeScale = Mathf.Clamp(Time.timeScale, 0.15f, 1f);

            if (vignette.blur < vignetteBlurDist)
            {
                vignette.blur += vignetteBlurDist * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            vignette.blur = Mathf.Clamp(vignette.blur, 0f, vignetteBlurDist);

            if (vignette.blurSpread < vignetteBlurStrength)
            {
                vignette.blurSpread += vignetteBlurStrength * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            vignette.blurSpread = Mathf.Clamp(vignette.blurSpread, 0f, vignetteBlurStrength);

            if (hsl.sOffset < saturationOffset)
            {
                hsl.sOffset += saturationOffset * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            hsl.sOffset = Mathf.Clamp(hsl.sOffset, 0f, saturationOffset);

            if (hsl.lScale < lightnessScale)
            {
                hsl.lScale += (lightnessScale - 1f) * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            hsl.lScale = Mathf.Clamp(hsl.lScale, 0f, lightnessScale);

            if (hsl.lOffset < lightnessOffset)
            {
                hsl.lOffset += lightnessOffset * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            hsl.lOffset = Mathf.Clamp(hsl.lOffset, 0f, lightnessOffset);

            timePassed += Time.unscaledDeltaTime;
            SoundManager.instance.ChangeAllSfxPitch(Time.timeScale);
        }

        // Hold the slow motion for the rest of the duration
        float timeRemaining = duration - timePassed * 2f;
        if (timeRemaining > 0f)
        {
            while (timeRemaining > 0f)
            {
                timeRemaining -= Time.unscaledDeltaTime;
                yield return null;
                SoundManager.instance.ChangeAllSfxPitch(Time.timeScale);
            }
        }

        stageUI.slowMoEffect.SetTrigger("SlowMoOut");
        SoundManager.instance.PlaySingleSfx(1f, false, "slowMoOut", 0.9f, 1.1f);

        // Ease back to normal speed and fade the screen effects out
        while (Time.timeScale < 1f)
        {
            yield return null;

            // Speed climbs by the same step it fell by, about 0.19 per frame at 60 fps, until it
            // reaches 1.
            SlowMotion.Set(Time.timeScale + 0.85f * (Time.unscaledDeltaTime / transitionDuration));

            if (vignette.blur > 0f)
            {
                vignette.blur -= vignetteBlurDist * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            vignette.blur = Mathf.Clamp(vignette.blur, 0f, vignetteBlurDist);

            if (vignette.blurSpread > 0f)
            {
                vignette.blurSpread -= vignetteBlurStrength * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            vignette.blurSpread = Mathf.Clamp(vignette.blurSpread, 0f, vignetteBlurStrength);

            if (hsl.sOffset > 0f)
            {
                hsl.sOffset -= saturationOffset * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            hsl.sOffset = Mathf.Clamp(hsl.sOffset, 0f, saturationOffset);

            if (hsl.lScale > 1f)
            {
                hsl.lScale -= (lightnessScale - 1f) * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            hsl.lScale = Mathf.Clamp(hsl.lScale, 0f, lightnessScale);

            if (hsl.lOffset > 0f)
            {
                hsl.lOffset -= lightnessOffset * 4f * (Time.unscaledDeltaTime / transitionDuration);
            }
            hsl.lOffset = Mathf.Clamp(hsl.lOffset, 0f, lightnessOffset);

            SoundManager.instance.ChangeAllSfxPitch(Time.timeScale);
        }

        // Effect values are set exactly to neutral because the stepped fades can leave small
        // leftovers; the vignette intensity is cleared too.
        hsl.sOffset = 0f;
        hsl.lScale = 1f;
        hsl.lOffset = 0f;
        vignette.intensity = 0f;
        vignette.blur = 0f;
        vignette.blurSpread = 0f;

        SlowMotion.Set(1f);
        SoundManager.instance.ChangeAllSfxPitch(1f);

        // Clearing slowMoRoutine last stops Update's camera sync and lets AbortFreezeOnHit and
        // StartSlowMotion treat the speed as free again.
        StartCoroutine(UpdateSlowMoCooldown());
        slowMoRoutine = null;
    }

    /// <summary>
    /// Waits one frame, then until the looping slowMoIn sound stops, before playing the closing
    /// sound.
    /// </summary>
    private IEnumerator SlowMoEndSound()
    {
        yield return null;

        while (SoundManager.instance.IsLoopingSfxPlaying("slowMoIn"))
        {
            yield return new WaitForEndOfFrame();
        }

        SoundManager.instance.PlaySingleSfx(1f, false, "slowMoOut", 0.9f, 1.1f);
    }

    /// <summary>
    /// The camera zoom lasts 0.15 s longer than the slow motion. A forced call always zooms both
    /// cameras and restarts slow motion past the cooldown. A non-forced call zooms only at normal
    /// speed with no cooldown, but StartSlowMotion checks only the cooldown, so during a hit freeze
    /// with the cooldown over, slow motion can start without a zoom.
    /// </summary>
    public void FocusZoomWithSlowMo(Vector3 pos, float duration, bool forceOverride)
    {
        FPCamera mainCamera = Camera.main.GetComponent<FPCamera>();

        if (forceOverride)
        {
            mainCamera.ZoomToPos(pos, duration + 0.15f);
            noDayCicleCam.ZoomToPos(pos, duration + 0.15f);
            StartSlowMotion(duration, true);
        }
        else
        {
            if (Time.timeScale >= 1f && slowMoCooldown <= 0f)
            {
                mainCamera.ZoomToPos(pos, duration + 0.15f);
                noDayCicleCam.ZoomToPos(pos, duration + 0.15f);
            }

            StartSlowMotion(duration, false);
        }
    }

    /// <summary>
    /// The flag is raised before the fade starts so CanUltimate turns false immediately, while
    /// ending lowers it only after the fade-out finishes.
    /// </summary>
    public void RunUltimate(bool start)
    {
        if (start)
        {
            ultimateEnable = true;
            StartCoroutine(UltimateEffectBegin());
        }
        else
        {
            StartCoroutine(UltimateEffectEnd());
        }
    }

    /// <summary>
    /// Shows an opaque white flash, waits one frame, drops game speed to 0.15, fades the white out
    /// at twice the fade speed, then fades a black overlay in to half opacity. The fades use scaled
    /// Time.deltaTime, so they run at the game speed set here.
    /// </summary>
    private IEnumerator UltimateEffectBegin()
    {
        ultimateQuad.enabled = true;
        ultimateQuad.color = new Color(1f, 1f, 1f, 1f);

        yield return null;

        SlowMotion.Set(0.15f);

        float fadeSpeed = 20f;

        // Flash white, then fade to a dark overlay
        while (ultimateQuad.color.a > 0f)
        {
            Color color = ultimateQuad.color;
            color.a -= Time.deltaTime * fadeSpeed * 2f;
            ultimateQuad.color = color;
            yield return null;
        }

        ultimateQuad.color = new Color(0f, 0f, 0f, 0f);

        while (ultimateQuad.color.a < 0.5f)
        {
            Color color = ultimateQuad.color;
            color.a += Time.deltaTime * fadeSpeed;
            ultimateQuad.color = color;
            yield return null;
        }

        ultimateQuad.color = new Color(0f, 0f, 0f, 0.5f);
    }

    /// <summary>
    /// Fades the overlay out at the base fade speed, hides it, clears the ultimate flag and
    /// restores normal speed.
    /// </summary>
    private IEnumerator UltimateEffectEnd()
    {
        float fadeSpeed = 20f;

        while (ultimateQuad.color.a > 0f)
        {
            Color color = ultimateQuad.color;
            color.a -= Time.deltaTime * fadeSpeed;
            ultimateQuad.color = color;
            yield return null;
        }

        ultimateQuad.enabled = false;
        ultimateQuad.color = new Color(0f, 0f, 0f, 0f);
        ultimateEnable = false;

        SlowMotion.Set(1f);
    }

    public bool CanUltimate()
    {
        return !ultimateEnable;
    }

    /// <summary>
    /// Returns the characters whose center lies inside the ellipse around the position
    /// </summary>
    public Character[] GetCharactersInRadius(Vector3 pos, float radiusX, float radiusY)
    {
        List<Character> characters = new List<Character>();

        foreach (PlayerInfo player in GameManager.instance.PlayersPlaying)
        {
            Character character = player.charController.character;
            Vector3 center = character.charCenter.transform.position;

            float distance = Mathf.Pow(center.x - pos.x, 2f) / (radiusX * radiusX) + Mathf.Pow(center.y - pos.y, 2f) / (radiusY * radiusY);
            if (distance <= 1f)
            {
                characters.Add(character);
            }
        }

        return characters.ToArray();
    }

    public bool CanForfeit()
    {
        return canForfeit;
    }

    /// <summary>
    /// PausePressed always refuses PREPARE, and refuses ENDED unless the game is already paused.
    /// </summary>
    public enum MatchState
    {
        PREPARE = 0,
        COUNTDOWN = 1,
        ONGOING = 2,
        ENDED = 3,
    }
}
