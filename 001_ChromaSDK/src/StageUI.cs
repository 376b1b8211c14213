using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage HUD: the pre-round countdown, the round/match result panels and their buttons, the
/// pause panels, and the screen effects StageManager drives (white blink, slow motion).
/// Players are held still during the countdown and released, with the match ONGOING, on "fight".
/// </summary>
public class StageUI : MonoBehaviour
{
    /// <summary>
    /// Sent (as an int) to the server when this player wants the next round, and to a peer that asks.
    /// </summary>
    public enum ReadyState
    {
        NOT_READY = 0,
        READY = 1
    }

    public static StageUI instance;
    private static string _debugData = string.Empty;

    public ScoreUI scorePanel;
    public CombatTextDisplayer combatTextDisplayer;

    [Header("Results")]
    public RoundWonUI roundWonUI;
    public GameWonUI gameWonUI;
    [Tooltip("Seconds a round result stays up before Submit can continue.")]
    public float minRoundResultTime = 1f;
    public TextMeshProUGUI onlineCounterText;

    [Header("Pause")]
    public PausePanelLocal pausePanelLocal;
    public PausePanelOnline pausePanelOnline;
    public PausePanelCampaign pausePanelCampaign;

    [Header("Countdown")]
    public TextMeshProUGUI countdownText;
    public int countdownFrom = 3;
    public float countdownStepTime = 0.8f;

    [Header("Effects")]
    public Animator slowMoEffect;
    public Image whiteBlink;
    public TextMeshProUGUI debugText;

    [HideInInspector]
    public ReadyState readyState = ReadyState.NOT_READY;

    private bool _waitingForContinue;
    private float _roundResultShownAt;
    private Coroutine _countdownCR;

    private void Awake()
    {
        instance = this;
        if (countdownText != null)
            countdownText.gameObject.SetActive(false);
        UpdateOnlineCounter(0);
        SetDebugData(_debugData);
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// Network debug line (match id and peer). Kept until a stage HUD exists to show it.
    /// </summary>
    public static void SetDebugData(string text)
    {
        _debugData = text ?? string.Empty;
        if (instance != null && instance.debugText != null)
            instance.debugText.text = _debugData;
    }

    public void StartCountDown()
    {
        if (_countdownCR != null)
            StopCoroutine(_countdownCR);
        _countdownCR = StartCoroutine(CountDownCR());
    }

    private IEnumerator CountDownCR()
    {
        HideResults();
        StageManager.instance.matchState = StageManager.MatchState.COUNTDOWN;
        HoldPlayers(true);

        if (countdownText != null)
            countdownText.gameObject.SetActive(true);
        for (int i = countdownFrom; i > 0; i--)
        {
            if (countdownText != null)
                countdownText.text = i.ToString();
            yield return new WaitForSeconds(countdownStepTime);
        }

        if (countdownText != null)
            countdownText.text = LocalizationManager.Get("FIGHT");
        StageManager.instance.matchState = StageManager.MatchState.ONGOING;
        HoldPlayers(false);

        yield return new WaitForSeconds(countdownStepTime);
        if (countdownText != null)
            countdownText.gameObject.SetActive(false);
        _countdownCR = null;
    }

    private void HoldPlayers(bool hold)
    {
        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if (p == null)
                continue;
            p.FreezeMovement(hold);
            p.FreezeAim(hold);
            p.FreezeShoot(hold);
            p.FreezeCharge(hold);
            p.FreezeBlock(hold);
            p.FreezeDodge(hold);
            // Fighters spawn (and reset between rounds) harmless; the fight start makes them
            // vulnerable.
            if (!hold && p.charController != null && p.charController.character != null)
                p.charController.character.SetHarmless(false);
        }
    }

    private void HideResults()
    {
        _waitingForContinue = false;
        readyState = ReadyState.NOT_READY;
        UpdateOnlineCounter(0);
        if (roundWonUI != null && roundWonUI.gameObject.activeSelf)
            roundWonUI.HideRoundPanel();
        if (gameWonUI != null && gameWonUI.gameObject.activeSelf)
            gameWonUI.HideWinPanel();
    }

    public void DisplayRoundWon(TeamInfo team)
    {
        ShowRoundResult(team.teamNumber, team.members.Count > 1);
    }

    public void DisplayTie()
    {
        ShowRoundResult(0, GameManager.instance.is2v2);
    }

    private void ShowRoundResult(int winningTeam, bool isTeam)
    {
        HideResults();
        roundWonUI.ShowRoundPanel(winningTeam, isTeam);
        _waitingForContinue = true;
        _roundResultShownAt = Time.unscaledTime;
    }

    /// <summary>
    /// disconnectedPlayer is the number of a player who left the online match, or -1.
    /// </summary>
    public void DisplayGameWon(TeamInfo winner, int disconnectedPlayer)
    {
        HideResults();
        gameWonUI.ShowWinPanel(winner.teamNumber, winner.members.Count > 1, disconnectedPlayer);
    }

    /// <summary>
    /// Campaign match end: only the options (continue after a win, retry after a loss, exit).
    /// </summary>
    public void EndAndShowOptions(bool won)
    {
        HideResults();
        gameWonUI.ShowCampaignOptions(won);
    }

    /// <summary>
    /// Submit on the round result (RoundWonUI calls this every frame it is held). Offline the next
    /// round starts; online this player is marked ready and the server starts the round once
    /// everyone is (ContinuePlaying).
    /// </summary>
    public void ABtnPressed()
    {
        if (!_waitingForContinue || Time.unscaledTime - _roundResultShownAt < minRoundResultTime)
            return;

        if (GameManager.instance.isOnlinePlay)
        {
            if (readyState != ReadyState.READY)
            {
                readyState = ReadyState.READY;
                using (GameSparks.RT.RTData data = GameSparks.RT.RTData.Get())
                {
                    data.SetInt(1, (int)readyState);
                    GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_READY_FOR_NEXT_ROUND, GameSparksRT.DeliveryIntent.RELIABLE, data, new int[] { 0 });
                }
            }
            return;
        }
        ContinuePlaying();
    }

    public void ContinuePlaying()
    {
        HideResults();
        StageManager.instance.ResetScene(true);
    }

    /// <summary>
    /// Online: how many players the next round still waits for (0 hides the counter).
    /// </summary>
    public void UpdateOnlineCounter(int count)
    {
        if (onlineCounterText == null)
            return;
        onlineCounterText.gameObject.SetActive(count > 0);
        onlineCounterText.text = count.ToString();
    }

    public void PausePressedLocal(bool isPaused)
    {
        pausePanelLocal.PausePressed(isPaused);
    }

    public void PausePressedOnline(bool isPaused)
    {
        pausePanelOnline.PausePressed(isPaused);
    }

    public void PausePressedCampaign(bool isPaused)
    {
        pausePanelCampaign.PausePressed(isPaused);
    }

    // Match result buttons (GameWonUI.groupButton: 0 campaign continue/retry, 1 rematch,
    // 2 character select, 3 main menu).

    /// <summary>
    /// After a campaign win the story map shows the way to the next stage (the finished campaign
    /// goes back to the lobby); after a loss the same stage is fought again.
    /// </summary>
    public void CampaignContinuePressed()
    {
        StoryManager story = StoryManager.Instance;
        gameWonUI.HideWinPanel();
        if (gameWonUI.continueOrRetry && story.storyStage < 4)
            GameManager.instance.LoadScene("StoryScene");
        else
            story.Setup(true);
    }

    public void RematchPressed()
    {
        gameWonUI.HideWinPanel();
        scorePanel.ResetUIValues();
        StageManager.instance.ResetScene(false);
    }

    /// <summary>
    /// Offline only: back to the lobby's local play screen, which opens character select.
    /// </summary>
    public void BackToCharSelectPressed()
    {
        gameWonUI.HideWinPanel();
        GameManager.instance.GoToLobby(LobbyUI.MenuScreens.PLAY_LOCAL_SCREEN);
    }

    public void BackToMenuPressed()
    {
        bool online = GameManager.instance.isOnlinePlay;
        gameWonUI.HideWinPanel();
        GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
        if (online)
            RemoteCtrl.Disconnect("Player left from the results screen");
    }
}
