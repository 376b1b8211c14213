/*
 * Drives the online status bar from NetworkLobby's static network and queue events. Each event
 * picks a bar look (animator parameters plus spinner and progress animation), a localized message,
 * an optional animated ellipsis and an optional timer, and records the AllStates value it reached.
 * Update redraws the timer text every frame from the lobby's retry countdown or queue wait time.
 * Some events schedule ResetState after 1.5 seconds, which replaces the transient message with
 * Online or Offline text depending on the state recorded by then.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class OnlineStatusBar : MonoBehaviour
{
    /// <summary>
    /// Stored in _lastBarState by every handled event; ResetState acts only on LOGIN_SUCCESS and
    /// QUEUE_CANCEL, so the other values keep their message on screen.
    /// </summary>
    private enum AllStates
    {
        NONE = 0,
        LOGGING_IN,
        LOGIN_SUCCESS,
        LOGIN_FAILED,
        FAIL_VERSION,
        FAIL_DISABLED,
        NETWORK_FAIL,
        QUEUE_SEARCH,
        QUEUE_CANCEL,
        QUEUE_CANCEL_FAIL,
        QUEUE_SUCCESS
    }

    /// <summary>
    /// Visual modes that SetBarState maps onto animator parameters and the progress visuals.
    /// </summary>
    private enum BarStatusStates
    {
        ONLINE = 0,
        OFFLINE,
        SEARCHING,
        ERROR,
        SUCCESS,
    }

    /// <summary>
    /// Selects what Update writes into timerText; NONE writes an empty string, so the timer
    /// disappears.
    /// </summary>
    private enum TimerType
    {
        NONE = 0,
        RETRY_LOGIN,
        SEARCHING_MATCH,
    }

    private TimerType _timerType;
    private AllStates _lastBarState;

    private Animator _anim;

    public Color onlineColor;
    public Color offlineColor;
    public Color errorColor;
    public Color matchFoundColor;

    public TextMeshProUGUI stateText;
    public TextMeshProUGUI timerText;

    public ImageUIAnimation spinner;
    public ImageUIAnimation barProgressAnimation;

    /// <summary>
    /// Non-null exactly while the ellipsis coroutine runs, which stops StartElipsis from launching
    /// a second copy.
    /// </summary>
    private Coroutine _elipsisRoutine;
    /// <summary>
    /// Survives between ellipsis runs, so a new run continues the cycle from where the last one
    /// stopped.
    /// </summary>
    private int _elipsisCount;

    private void Awake()
    {
        _anim = GetComponent<Animator>();
        stateText.SetLocalizedText("OnlineBar_Login");
    }

    private void OnEnable()
    {
        // The events are static, so removing the handlers in OnDisable keeps a disabled or
        // destroyed bar from being called and from being held by the lobby.
        NetworkLobby.OnNetworkEvent += HandleOnNetworkEvent;
        NetworkLobby.OnQueueEvent += HandleOnQeueuEvent;
    }

    private void OnDisable()
    {
        NetworkLobby.OnNetworkEvent -= HandleOnNetworkEvent;
        NetworkLobby.OnQueueEvent -= HandleOnQeueuEvent;
    }

    void Update()
    {
        // E.g. a queue wait of 125.7 s truncates to 125 and formats as 02:05; a retry timer of 4.9
        // shows 4.
        string timerTextString = string.Empty;

        if (_timerType == TimerType.RETRY_LOGIN)
        {
            timerTextString = ((int)LobbyManager.instance.uiManager.onlinePanel.retryLoginTimer).ToString();
        } else if (_timerType == TimerType.SEARCHING_MATCH)
        {
            int totalSeconds = (int)NetworkLobby.Instance.queueWaitTime;
            timerTextString = string.Format("{0:00}:{1:00}", totalSeconds / 60, totalSeconds % 60);
        }

        timerText.text = timerTextString;
    }

    private void HandleOnNetworkEvent(NetworkLobby.NetworkState state)
    {
        switch (state)
        {
            // Authentication in progress: spinner and progress animation on, message with animated
            // ellipsis.
            case NetworkLobby.NetworkState.STATE_AUTH:
                SetBarState(BarStatusStates.SEARCHING);
                SetLocalizedText("OnlineBar_Login", true);
                _lastBarState = AllStates.LOGGING_IN;
                break;
            // No SetBarState here; RefreshOnlineStatusOnMainMenuEnter fires Success and schedules
            // ResetState, which, seeing LOGIN_SUCCESS, swaps the text to OnlineBar_Online 1.5 s
            // later.
            case NetworkLobby.NetworkState.STATE_AUTH_OK:
                SetLocalizedText("OnlineBar_LoginOk");
                _anim.SetBool("Online", true);

                _lastBarState = AllStates.LOGIN_SUCCESS;

                RefreshOnlineStatusOnMainMenuEnter();
                break;
            // The two login failures and the no-connection case show the retry countdown; the
            // remaining failures below show a fixed message with neither timer nor ellipsis.
            case NetworkLobby.NetworkState.FAIL_LOGIN:
            case NetworkLobby.NetworkState.FAIL_LOGIN_GS:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_LoginFail", true, TimerType.RETRY_LOGIN);
                _lastBarState = AllStates.LOGIN_FAILED;
                break;
            case NetworkLobby.NetworkState.FAIL_LOGIN_NO_CONNECTION:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_LoginFailNoConnection", true, TimerType.RETRY_LOGIN);
                _lastBarState = AllStates.LOGIN_FAILED;
                break;
            case NetworkLobby.NetworkState.FAIL_NO_PSN:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_LoginFailNoPSN");
                _lastBarState = AllStates.LOGIN_FAILED;
                break;
            case NetworkLobby.NetworkState.FAIL_NO_STEAM:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_LoginFailNoSteam");
                _lastBarState = AllStates.LOGIN_FAILED;
                break;
            case NetworkLobby.NetworkState.FAIL_NO_PSN_PLUS:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_LoginFailNoPSNPlus");
                _lastBarState = AllStates.LOGIN_FAILED;
                break;
            case NetworkLobby.NetworkState.FAIL_LOGIN_AGE:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_LoginFailAge");
                _lastBarState = AllStates.LOGIN_FAILED;
                break;
            case NetworkLobby.NetworkState.FAIL_VERSION:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_VersionFail");
                _lastBarState = AllStates.FAIL_VERSION;
                break;
            case NetworkLobby.NetworkState.FAIL_DISABLED:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_Disabled");
                _lastBarState = AllStates.FAIL_DISABLED;
                break;
            // Only network loss uses OFFLINE, which clears the Online animator bool instead of
            // firing the Error trigger.
            case NetworkLobby.NetworkState.FAIL_NO_NETWORK:
                SetBarState(BarStatusStates.OFFLINE);
                SetLocalizedText("OnlineBar_NoNetwork");
                _lastBarState = AllStates.NETWORK_FAIL;
                break;

        }
    }

    public void RefreshOnlineStatusOnMainMenuEnter()
    {
        SetBarState(BarStatusStates.SUCCESS);
        ResetBarToCurrentState();
    }

    public void HandleOnQeueuEvent(NetworkLobby.QueueState state, float retryTime, float timeInQueue, string stateText = "")
    {
        switch (state)
        {
            case NetworkLobby.QueueState.WAIT:
                SetBarState(BarStatusStates.SEARCHING);
                // Any mode other than PLAY_ONLINE_NORMAL is labelled Ranked; the localized mode
                // word and 1v1 or 2v2 become the first and second format arguments of
                // OnlineBar_Searching.
                string gameModeDisplay = GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ? "Quick" : "Ranked";
                string teamModeDisplay = GameManager.instance.is2v2 ? "2v2" : "1v1";
                SetLocalizedText(string.Format(LocalizationManager.Get("OnlineBar_Searching"), LocalizationManager.Get(gameModeDisplay), teamModeDisplay), true, TimerType.SEARCHING_MATCH);
                _lastBarState = AllStates.QUEUE_SEARCH;
                break;

            case NetworkLobby.QueueState.CANCELLED:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_SearchingCancel");
                _lastBarState = AllStates.QUEUE_CANCEL;
                ResetBarToCurrentState();

                // If we have successfully cancelled our search clear our votes
                if (WelneBex.Twitch.instance.state == WelneBex.Twitch.TwitchState.ONLINE)
                {
                    WelneBex.Twitch.instance.twitchInteraction.ResetModifierVotes();
                }
                break;

            // A failed cancel records the same QUEUE_CANCEL as a real one, so ResetState reverts
            // to Online or Offline; FAILED and MATCH record values ResetState ignores, so their
            // message stays.
            case NetworkLobby.QueueState.FAILED_CANCEL:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_SearchingCancel");
                _lastBarState = AllStates.QUEUE_CANCEL;
                ResetBarToCurrentState();
                break;

            case NetworkLobby.QueueState.FAILED:
                SetBarState(BarStatusStates.ERROR);
                SetLocalizedText("OnlineBar_SearchingCancel");
                _lastBarState = AllStates.QUEUE_CANCEL_FAIL;
                ResetBarToCurrentState();
                break;

            case NetworkLobby.QueueState.MATCH:
                SetBarState(BarStatusStates.SUCCESS);
                SetLocalizedText("OnlineBar_SearchingOk");
                _lastBarState = AllStates.QUEUE_SUCCESS;
                ResetBarToCurrentState();
                break;
        }
    }

    /// <summary>
    /// Invoke looks ResetState up by name, so renaming that method breaks this without a compile
    /// error. ResetState reads _lastBarState when it fires, so an event arriving within the 1.5 s
    /// decides what it shows.
    /// </summary>
    private void ResetBarToCurrentState()
    {
        Invoke("ResetState", 1.5f);
    }

    private void ResetState()
    {
        string loginStateString = "OnlineBar_Online";
        string logoutStateString = "OnlineBar_Offline";
        switch(_lastBarState)
        {
            case AllStates.LOGIN_SUCCESS:
                SetLocalizedText(loginStateString);
                break;
            case AllStates.QUEUE_CANCEL:
                // After a cancel the text depends on whether the lobby still reports a login at
                // that moment.
                string nextString = NetworkLobby.isLogged ? loginStateString : logoutStateString;
                SetLocalizedText(nextString);
                break;
        }
    }

    /// <summary>
    /// The names Online, Error and Success must match parameters in the attached Animator
    /// controller. SEARCHING only turns the progress visuals on and leaves the animator untouched.
    /// </summary>
    private void SetBarState(BarStatusStates state)
    {
        switch (state)
        {
            case BarStatusStates.OFFLINE:
                ToggleProgressAnims(false);
                _anim.SetBool("Online", false);
                break;
            case BarStatusStates.ONLINE:
                ToggleProgressAnims(false);
                _anim.SetBool("Online", true);
                break;
            case BarStatusStates.ERROR:
                ToggleProgressAnims(false);
                _anim.SetTrigger("Error");
                break;
            case BarStatusStates.SEARCHING:
                ToggleProgressAnims(true);
                break;
            case BarStatusStates.SUCCESS:
                ToggleProgressAnims(false);
                _anim.SetTrigger("Success");
                break;
        }
    }

    /// <summary>
    /// The spinner is hidden by disabling its image renderer, while the progress animation's whole
    /// GameObject is deactivated.
    /// </summary>
    private void ToggleProgressAnims(bool active)
    {
        spinner.imageRenderer.enabled = active;
        barProgressAnimation.gameObject.SetActive(active);
    }

    /// <summary>
    /// Every call stops a running ellipsis and overwrites _timerType, so setting a message without
    /// a timer argument also blanks the timer on the next Update.
    /// </summary>
    private void SetLocalizedText(string text, bool elipsis = false, TimerType timerType = TimerType.NONE)
    {
        stateText.SetLocalizedText(text);

        StopElipsis();

        if (elipsis)
        {
            StartElipsis();
        }

        _timerType = timerType;
    }

    private void StartElipsis()
    {
        if (_elipsisRoutine == null)
        {
            _elipsisRoutine = StartCoroutine(ElipsisRoutine());
        }
    }

    private void StopElipsis()
    {
        if (_elipsisRoutine != null)
        {
            // this re-enables all the chars that were hidden with elipsis
            stateText.maxVisibleCharacters = 9999;

            StopCoroutine(_elipsisRoutine);
            _elipsisRoutine = null;
        }
    }

    /// <summary>
    /// Wraps into 1..3 and hides that many trailing characters. Decrementing from the initial 0
    /// gives 3, then 2, 1, and 0 wraps back to 3; for a 12-character text the visible count cycles
    /// 9, 10, 11.
    /// </summary>
    private int elipsisCount
    {
        get
        {
            return _elipsisCount;
        }
        set
        {
            if (value > 3)
            {
                _elipsisCount = 1;
            } else if (value <= 0)
            {
                _elipsisCount = 3;
            } else
            {
                _elipsisCount = value;
            }

            stateText.maxVisibleCharacters = stateText.text.Length - _elipsisCount;
        }
    }

    /// <summary>
    /// Runs until StopElipsis stops it, stepping the count once per 0.4 s of scaled game time; the
    /// first step waits a full interval, so the text is unchanged for the first 0.4 s.
    /// </summary>
    private IEnumerator ElipsisRoutine()
    {
        float interval = 0.4f;
        float timer = interval;
        while (true)
        {
            while (timer > 0)
            {
                timer -= Time.deltaTime;
                yield return null;
            }
            elipsisCount--;
            timer = interval;
        }
    }
}
