using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The menu scene's screen switcher. One screen panel is current at a time; the character and
/// stage select panels open on top of a play screen, which stays shown beneath them (the play
/// screens fold their own state back when they leave character select) but takes no presses.
/// Rewired player 0's "Cancel" is the screen-level Back: it asks the current panel's UndoPressed
/// and, when that agrees, returns to the main menu.
/// </summary>
public class LobbyUI : MonoBehaviour
{
    public enum MenuScreens
    {
        NONE,
        TITLE_SCREEN,
        MAIN_MENU_SCREEN,
        PLAY_LOCAL_SCREEN,
        PLAY_ONLINE_SCREEN,
        CAMPAIGN_SCREEN,
        OPTIONS_SCREEN,
        EXTRAS_SCREEN
    }

    /// <summary>
    /// NONE (last, so the other values keep their numbers) means no selection panel is open.
    /// TEAM_SELECT has no panel of its own: teams are picked inside character select.
    /// </summary>
    public enum SelectionPanels
    {
        CHAR_SELECT,
        STAGE_SELECT,
        TEAM_SELECT,
        NONE
    }

    [Header("Screens")]
    public TitleMenuPanel titlePanel;
    public MenuPanel mainMenuPanel;
    public PlayLocalPanel playLocalPanel;
    public PlayOnlinePanel playOnlinePanel;
    public CampaignPanel campaignPanel;
    public OptionsPanel optionsPanel;
    public ExtrasPanel extrasPanel;

    [Header("Selection panels")]
    public CharSelectPanel charSelectPanel;
    public StageSelectPanel stageSelectPanel;

    [Header("Other panels")]
    public OnlinePanel onlinePanel;
    public FriendsListPanel friendsListPanel;
    public StartCampaignPanel campaignStartPanel;
    public Animator logoAnim;

    [Header("Overlays")]
    public CanvasGroup bgCoverUp;
    public float bgCoverUpFadeTime = 0.3f;
    public CanvasGroup warningToast;
    public TextMeshProUGUI warningToastText;
    public GameObject joiningPartyLoading;

    [Tooltip("Seconds after a screen change during which CanChangeScreen is false.")]
    public float changeScreenCooldown = 0.5f;

    [HideInInspector]
    public MenuScreens currentScreen = MenuScreens.NONE;
    [HideInInspector]
    public MenuPanel currentPanel;
    [HideInInspector]
    public SelectionPanels currentSelectionMenuOpen = SelectionPanels.NONE;
    [HideInInspector]
    public SelectionPanels previousSelectionMenu = SelectionPanels.NONE;
    /// <summary>The cancel-queue dialog was open when this frame's input came: its Submit is the dialog's.</summary>
    [HideInInspector]
    public bool cancelQueueOpenAtFrameEnd;

    private float _changeScreenTimer;
    private GameObject _lastFocused;
    private bool _p1LockedAtFrameEnd;
    private Coroutine _toastCR, _joiningCR;

    private void Start()
    {
        MenuPanel[] panels = { titlePanel, mainMenuPanel, playLocalPanel, playOnlinePanel, campaignPanel, optionsPanel, extrasPanel, charSelectPanel, stageSelectPanel };
        foreach (MenuPanel p in panels)
        {
            if (p != null)
                p.gameObject.SetActive(false);
        }
        if (warningToast != null)
            warningToast.gameObject.SetActive(false);
        if (joiningPartyLoading != null)
            joiningPartyLoading.SetActive(false);

        // Coming back from a match, GameManager.GoToLobby names the screen to open; the title
        // screens only play on a fresh start.
        MenuScreens screen = GameManager.instance.screenToGoAfterResetToLobby;
        GameManager.instance.screenToGoAfterResetToLobby = MenuScreens.NONE;
        if (screen == MenuScreens.NONE || screen == MenuScreens.TITLE_SCREEN)
        {
            ShowScreen(MenuScreens.TITLE_SCREEN);
            return;
        }

        if (logoAnim != null)
            logoAnim.gameObject.SetActive(true);
        FadeBGCoverUp(true);
        ShowScreen(screen);
    }

    private void Update()
    {
        if (_changeScreenTimer > 0f)
            _changeScreenTimer -= Time.unscaledDeltaTime;

        MenuPanel focusPanel = GetFocusPanel();
        GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
        if (selected != null && focusPanel != null && selected.transform.IsChildOf(focusPanel.transform))
            _lastFocused = selected;

        if (currentScreen != MenuScreens.NONE && currentScreen != MenuScreens.TITLE_SCREEN
            && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Cancel"))
        {
            BackPressed();
        }
    }

    private void LateUpdate()
    {
        // Player 1's lock as it stood before this frame's input: a Back press that finds it locked
        // belongs to the player's own cancel (MenuPlayer.CancelBtnPressed), not to the screen.
        PlayerInfo p1 = currentSelectionMenuOpen == SelectionPanels.CHAR_SELECT ? GameManager.instance.player1 : null;
        _p1LockedAtFrameEnd = p1 != null && p1.menuPlayer != null && p1.menuPlayer.isCharSelected;
        cancelQueueOpenAtFrameEnd = onlinePanel != null && onlinePanel.cancelQueuePanel.gameObject.activeInHierarchy;

        // A focus moved into the play screen beneath an open selection panel (by the end of its
        // banners' animation) is dropped, so no Submit presses a button there.
        GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
        if (currentSelectionMenuOpen != SelectionPanels.NONE && currentPanel != null && selected != null && selected.transform.IsChildOf(currentPanel.transform))
            EventSystem.current.SetSelectedGameObject(null);
    }

    /// <summary>
    /// Screen-level Back: ignored during the change cooldown; leaves to the main menu when the
    /// current panel's UndoPressed returns true.
    /// </summary>
    public void BackPressed()
    {
        if (!CanChangeScreen() || currentPanel == null)
            return;

        if (currentSelectionMenuOpen == SelectionPanels.CHAR_SELECT && _p1LockedAtFrameEnd
            && !charSelectPanel.difficultyPickerPanel.gameObject.activeInHierarchy)
            return;

        if (currentPanel.UndoPressed() && currentScreen != MenuScreens.MAIN_MENU_SCREEN)
            ShowScreen(MenuScreens.MAIN_MENU_SCREEN, Vector2.right);
    }

    public void ShowScreen(MenuScreens screen, Vector2? direction = null)
    {
        Vector2 dir = direction ?? Vector2.zero;
        StartChangeScreenCooldownTimer();

        bool selectionWasOpen = currentSelectionMenuOpen != SelectionPanels.NONE;
        if (selectionWasOpen)
        {
            MenuPanel open = GetSelectionPanel(currentSelectionMenuOpen);
            if (open != null)
                open.DismissScreen(dir);
            previousSelectionMenu = currentSelectionMenuOpen;
            currentSelectionMenuOpen = SelectionPanels.NONE;
            if (logoAnim != null && logoAnim.gameObject.activeInHierarchy)
                logoAnim.SetTrigger("LogoFadeIn");
        }

        MenuPanel next = GetScreenPanel(screen);
        // A screen shown again (e.g. Play Online after leaving character select) is only presented
        // again; dismissing it first would let its dismiss animation hide it afterwards.
        if (currentPanel != null && currentPanel != next)
            currentPanel.DismissScreen(dir);

        currentScreen = screen;
        currentPanel = next;
        _lastFocused = null;
        if (next != null)
            next.PresentScreen(dir);
    }

    /// <summary>
    /// Opens a selection panel over the current play screen. Opening one from a screen that is not
    /// a play screen (a party member pulled in from the main menu) switches to the play screen of
    /// the current game mode without running its own presentation. The joining-party overlay is
    /// kept only when keepTransitionerOnityIfNoMatch is set and the panel was not already open.
    /// </summary>
    public void ShowSelectionPanel(SelectionPanels panel, Vector2? direction = null, bool keepTransitionerOnityIfNoMatch = false)
    {
        Vector2 dir = direction ?? Vector2.zero;
        bool match = panel == currentSelectionMenuOpen;
        if (!keepTransitionerOnityIfNoMatch || match)
            HideJoiningPartyLoading();

        MenuPanel next = GetSelectionPanel(panel);
        if (next == null)
        {
            Debug.LogWarning("LobbyUI: no panel for selection " + panel);
            return;
        }
        if (match)
            return;

        StartChangeScreenCooldownTimer();

        if (currentScreen != MenuScreens.PLAY_LOCAL_SCREEN && currentScreen != MenuScreens.PLAY_ONLINE_SCREEN && currentScreen != MenuScreens.CAMPAIGN_SCREEN)
        {
            if (currentPanel != null)
                currentPanel.DismissScreen(dir);
            currentScreen = GameManager.instance.isOnlinePlay ? MenuScreens.PLAY_ONLINE_SCREEN : MenuScreens.PLAY_LOCAL_SCREEN;
            currentPanel = GetScreenPanel(currentScreen);
        }

        if (currentSelectionMenuOpen != SelectionPanels.NONE)
            GetSelectionPanel(currentSelectionMenuOpen).DismissScreen(dir);

        previousSelectionMenu = currentSelectionMenuOpen;
        currentSelectionMenuOpen = panel;
        _lastFocused = null;
        next.PresentScreen(dir);
    }

    public bool CanChangeScreen()
    {
        return _changeScreenTimer <= 0f;
    }

    public void ResetCanChangeScreenTimer()
    {
        _changeScreenTimer = 0f;
    }

    public void StartChangeScreenCooldownTimer()
    {
        _changeScreenTimer = changeScreenCooldown;
    }

    /// <summary>
    /// Gives focus back to the open panel after a popup closes: the last control selected inside
    /// it when that is still usable, otherwise the panel's first button.
    /// </summary>
    public void RefocusSelectables()
    {
        MenuPanel panel = GetFocusPanel();
        if (panel == null || EventSystem.current == null)
            return;

        if (_lastFocused != null && _lastFocused.activeInHierarchy && _lastFocused.transform.IsChildOf(panel.transform))
        {
            Selectable sel = _lastFocused.GetComponent<Selectable>();
            if (sel == null || sel.interactable)
            {
                EventSystem.current.SetSelectedGameObject(_lastFocused);
                return;
            }
        }

        if (panel.firstButtonToFocus != null)
            panel.WaitForStateUpdateAndFocusBtns();
        else
            EventSystem.current.SetSelectedGameObject(null);
    }

    public void ShowWarningToast(string message, float duration)
    {
        if (warningToast == null)
        {
            Debug.LogWarning(message);
            return;
        }
        if (warningToastText != null)
            warningToastText.text = message;
        if (_toastCR != null)
            StopCoroutine(_toastCR);
        _toastCR = StartCoroutine(WarningToastCR(duration));
    }

    private IEnumerator WarningToastCR(float duration)
    {
        warningToast.gameObject.SetActive(true);
        warningToast.alpha = 1f;
        yield return new WaitForSecondsRealtime(duration);

        const float fadeTime = 0.2f;
        for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime)
        {
            warningToast.alpha = 1f - t / fadeTime;
            yield return null;
        }
        warningToast.alpha = 0f;
        warningToast.gameObject.SetActive(false);
        _toastCR = null;
    }

    /// <summary>
    /// The cover over the menu background: faded in when the menus are shown, out on the title.
    /// </summary>
    public void FadeBGCoverUp(bool fadeIn)
    {
        if (bgCoverUp != null)
            bgCoverUp.DOFade(fadeIn ? 1f : 0f, bgCoverUpFadeTime);
    }

    /// <summary>
    /// Covers the screen while a party leader's screen change reaches this player; it hides itself
    /// after duration seconds.
    /// </summary>
    public void ShowJoiningPartyLoading(float duration)
    {
        if (joiningPartyLoading == null)
            return;
        joiningPartyLoading.SetActive(true);
        if (_joiningCR != null)
            StopCoroutine(_joiningCR);
        _joiningCR = StartCoroutine(HideJoiningPartyLoadingCR(duration));
    }

    private IEnumerator HideJoiningPartyLoadingCR(float duration)
    {
        yield return new WaitForSecondsRealtime(duration);
        HideJoiningPartyLoading();
    }

    private void HideJoiningPartyLoading()
    {
        if (_joiningCR != null)
        {
            StopCoroutine(_joiningCR);
            _joiningCR = null;
        }
        if (joiningPartyLoading != null)
            joiningPartyLoading.SetActive(false);
    }

    private MenuPanel GetFocusPanel()
    {
        MenuPanel selection = GetSelectionPanel(currentSelectionMenuOpen);
        return selection != null ? selection : currentPanel;
    }

    private MenuPanel GetScreenPanel(MenuScreens screen)
    {
        switch (screen)
        {
            case MenuScreens.TITLE_SCREEN: return titlePanel;
            case MenuScreens.MAIN_MENU_SCREEN: return mainMenuPanel;
            case MenuScreens.PLAY_LOCAL_SCREEN: return playLocalPanel;
            case MenuScreens.PLAY_ONLINE_SCREEN: return playOnlinePanel;
            case MenuScreens.CAMPAIGN_SCREEN: return campaignPanel;
            case MenuScreens.OPTIONS_SCREEN: return optionsPanel;
            case MenuScreens.EXTRAS_SCREEN: return extrasPanel;
            default: return null;
        }
    }

    private MenuPanel GetSelectionPanel(SelectionPanels panel)
    {
        switch (panel)
        {
            case SelectionPanels.CHAR_SELECT: return charSelectPanel;
            case SelectionPanels.STAGE_SELECT: return stageSelectPanel;
            default: return null;
        }
    }
}
