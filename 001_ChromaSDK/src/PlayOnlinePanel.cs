/*
 * Drives the Play Online menu: three mode buttons (normal, ranked, custom) that tween in and out,
 * plus two game-mode banners that slide in below when normal or ranked is expanded.
 * NormalGamePressed and CompetitiveGamePressed each expand or collapse their sub-menu and chain
 * into AnimateGameModesIntoView through tween callbacks. subMenuOpen records which sub-menu is
 * expanded, and ResetPlayOnlineUIState and UndoPressed read it to collapse it. Most handlers
 * return early unless the UI manager's CanChangeScreen allows it, and then start its cooldown, so
 * rapid presses cannot overlap animations.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

using System.Collections.Generic;

public class PlayOnlinePanel : MenuPanel
{
    /// <summary>
    /// Which sub-menu is expanded; Update uses it to show the fun-mode panel and
    /// ResetPlayOnlineUIState uses it to pick which collapse to run.
    /// </summary>
    public enum SubMenuOpen
    {
        NONE,
        NORMAL_MODE_SELECT,
        RANKED_MODE_SELECT
    }

    /// <summary>
    /// Set to true by Play1v1Pressed and to false by Play2v2Pressed.
    /// </summary>
    private bool is1v1ModeSelected = true;
    /// <summary>
    /// Starts as NONE, the enum's default; set to NORMAL_MODE_SELECT or RANKED_MODE_SELECT when a
    /// sub-menu is expanded and back to NONE when it is collapsed.
    /// </summary>
    private SubMenuOpen subMenuOpen; 

    /// <summary>
    /// Indexed by position: 0 normal, 1 ranked and 2 custom buttons, 3 and 4 the 1v1 and 2v2
    /// banners, so at least five entries are required.
    /// </summary>
    public RectTransform[] buttonTransforms;

    /// <summary>
    /// Button to reselect when the screen is presented again; each mode handler overwrites it with
    /// the button it belongs to.
    /// </summary>
    private Selectable _lastFocusedBtn;

    public RectTransform funModePanel;

    public PlayOnlinePanel()
        : base()
    {

    }

    public override void OnEnable()
    {
        // ReferenceEquals tests the raw reference rather than Unity's overloaded null check, so
        // only a never-assigned field falls back to firstButtonToFocus.
        if (ReferenceEquals(_lastFocusedBtn, null))
        {
            _lastFocusedBtn = firstButtonToFocus;
        }

        // Reread on every enable, so the stored value is copied into NetworkLobby each time the
        // panel becomes active.
        NetworkLobby.Instance.funMode = Storage.GetInt("TWITCH_FUN_MODE_ALLOW", 1);
    }

    void Update()
    {
        // While WelneBex.Twitch reports ONLINE the fun-mode panel stays hidden every frame,
        // whatever sub-menu is open.
        if (WelneBex.Twitch.instance.state == WelneBex.Twitch.TwitchState.ONLINE)
        {
            funModePanel.gameObject.SetActive(false);
            return;
        }

        // Otherwise the panel is visible only while the normal sub-menu is expanded.
        funModePanel.gameObject.SetActive(subMenuOpen == SubMenuOpen.NORMAL_MODE_SELECT);
    }

    public override void DismissScreen(Vector2 dir)
    {
        // Same Y that PresentScreen starts the buttons from, so dismissing reverses the intro.
        int buttonAnimStartingYPos = 320;
        float delay = 0.3f; // total time it takes to animate out
        Ease animEase = Ease.OutCubic;

        // Buttons start 0.03s apart; the last tween starts at 0.06s and ends at 0.36s, and only
        // then does OnComplete run.
        Sequence seq = DOTween.Sequence();
        seq.Append(buttonTransforms[0].DOAnchorPos(new Vector2(buttonTransforms[0].anchoredPosition.x, buttonAnimStartingYPos), delay).SetEase(animEase)) // Normal
            .Insert(0.03f, buttonTransforms[1].DOAnchorPos(new Vector2(buttonTransforms[1].anchoredPosition.x, buttonAnimStartingYPos), delay).SetEase(animEase))  // Ranked
            .Insert(0.06f, buttonTransforms[2].DOAnchorPos(new Vector2(buttonTransforms[2].anchoredPosition.x, buttonAnimStartingYPos), delay).SetEase(animEase)) // Custom
            .OnComplete(delegate ()
            {
                // Deactivating only after the sequence ends keeps the panel visible while the
                // buttons slide away.
                gameObject.SetActive(false);
            });
    }

    public override void PresentScreen(Vector2 dir)
    {
        gameObject.SetActive(true);
        
        // Collapses any open sub-menu before the buttons are repositioned for the intro.
        ResetPlayOnlineUIState();

        int buttonAnimStartingYPos = 320;
        // X is forced to 0 for button 0 because expanding the normal sub-menu moves it to x 205;
        // the other buttons keep their X.
        buttonTransforms[0].anchoredPosition = new Vector2(0, buttonAnimStartingYPos);
        buttonTransforms[1].anchoredPosition = new Vector2(buttonTransforms[1].anchoredPosition.x, buttonAnimStartingYPos);
        buttonTransforms[2].anchoredPosition = new Vector2(buttonTransforms[2].anchoredPosition.x, buttonAnimStartingYPos);

        float delay = 0.3f; // total time it takes to animate in
        Ease animEase = Ease.OutBounce;

        Sequence seq = DOTween.Sequence();
        seq.Append(buttonTransforms[0].DOAnchorPos(new Vector2(buttonTransforms[0].anchoredPosition.x, 0), delay).SetEase(animEase)) // Normal
            .Insert(0.03f, buttonTransforms[1].DOAnchorPos(new Vector2(buttonTransforms[1].anchoredPosition.x, 0), delay).SetEase(animEase))  // Ranked
            .Insert(0.06f, buttonTransforms[2].DOAnchorPos(new Vector2(buttonTransforms[2].anchoredPosition.x, 0), delay).SetEase(animEase)); // Custom

        // Restores focus to the last chosen mode button and fires its Highlighted trigger so it
        // shows the selected look immediately.
        if (!ReferenceEquals(_lastFocusedBtn, null))
        {
            EventSystem.current.SetSelectedGameObject(_lastFocusedBtn.gameObject);
            Animator anim = _lastFocusedBtn.GetComponent<Animator>();

            // The double negation uses Unity's bool conversion, which is false when the Animator
            // component is missing or destroyed.
            if (!!anim)
            {
                anim.SetTrigger("Highlighted");
            }
        }

        // Title slot 0 shows the screen name and slot 1 is hidden; the top buttons show Select and
        // Back.
        FireOnTopTitlesChanged(0, true, "Play Online");
        FireOnTopTitlesChanged(1, false, null);

        FireOnTopButtonsChanged(0, true, "Select");
        FireOnTopButtonsChanged(1, true, "Back");

        // Runs after the intro is set up, so the ranked button is non-interactable each time this
        // screen is presented.
        buttonTransforms[1].GetComponentInChildren<Button>().interactable = false;
    }

    /// <summary>
    /// Returns true only when the back press reaches lobbyInput.ButtonPressedBack; every case where
    /// a nested panel or an open sub-menu consumes it returns false.
    /// </summary>
    public override bool UndoPressed()
    {
        if (!LobbyManager.instance.uiManager.CanChangeScreen())
        {
            return false;
        }

        // With character select open, its own UndoPressed decides; when it returns true this panel
        // collapses any sub-menu and shows the Play Online screen again.
        if(LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT)
        {
            if (LobbyManager.instance.uiManager.charSelectPanel.UndoPressed())
            {
                ResetPlayOnlineUIState();

                LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN);
            }

            // This branch always returns false, even after returning to this screen, so the back
            // press never leaves Play Online from here.
            return false;
        }
        else if(LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.STAGE_SELECT)
        {
            // Stage select consumes the press unless its UndoPressed returns true, in which case
            // the press falls through to the sub-menu check below.
            if (!LobbyManager.instance.uiManager.stageSelectPanel.UndoPressed())
            {
                return false;
            }
        }

        // Closing an open sub-menu counts as handling the back press.
        if (ResetPlayOnlineUIState())
        {
            return false;
        }

        LobbyManager.instance.lobbyInput.ButtonPressedBack();
        return true;
    }

    /// <summary>
    /// Returns true when a sub-menu was open and its collapse was requested, false when nothing was
    /// expanded.
    /// </summary>
    public bool ResetPlayOnlineUIState()
    {
        // Reset before the collapse, whose handler is gated on CanChangeScreen, and again after
        // it, because the collapse ends by calling StartChangeScreenCooldownTimer.
        LobbyManager.instance.uiManager.ResetCanChangeScreenTimer();

        if (subMenuOpen == SubMenuOpen.NORMAL_MODE_SELECT)
        {
            NormalGamePressed(false);
            LobbyManager.instance.uiManager.ResetCanChangeScreenTimer();

            return true;
        }

        if (subMenuOpen == SubMenuOpen.RANKED_MODE_SELECT)
        {
            CompetitiveGamePressed(false);
            LobbyManager.instance.uiManager.ResetCanChangeScreenTimer();

            return true;
        }

        return false;
    }

    public void NormalGamePressed(bool active)
    {
        if (!LobbyManager.instance.uiManager.CanChangeScreen())
        {
            return;
        }

        // The party-size limit applies only when expanding; collapsing is always allowed past this
        // check. A party of 3 gets the warning toast.
        if (NetworkLobby.isOnParty && NetworkLobby.GetPartyCount() > 2 && active)
        {
            LobbyManager.instance.uiManager.ShowWarningToast(LocalizationManager.Get("OnlinePanel_CantPlayQuick"), 2f);
            return;
        }

        _lastFocusedBtn = buttonTransforms[0].GetComponentInChildren<Button>();

        float animDuration = 0.2f;
        Ease animEase = Ease.OutBounce;

        // Children are looked up by name on every call, so button 0 must contain objects named
        // banner, highlight, title and description.
        RectTransform normalBannerSprite = buttonTransforms[0].gameObject.GetChildByName("banner", true).GetComponent<RectTransform>();
        RectTransform normalBannerHighlight = buttonTransforms[0].gameObject.GetChildByName("highlight", true).GetComponent<RectTransform>();
        RectTransform titleText = buttonTransforms[0].gameObject.GetChildByName("title", true).GetComponent<RectTransform>();
        RectTransform descriptionText = buttonTransforms[0].gameObject.GetChildByName("description", true).GetComponent<RectTransform>();
        Button button = buttonTransforms[0].GetComponentInChildren<Button>();

        // Title and description move relative to their current Y, so each expand must be followed
        // by exactly one collapse or the text drifts 20 units per unmatched call.
        int textOffset = 20;

        if (active)
        {
            subMenuOpen = SubMenuOpen.NORMAL_MODE_SELECT;
            GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_NORMAL;
            LobbyManager.instance.lobbyInput.ButtonPressedConfirm();

            int newY = 320;

            // The normal button is disabled and its highlight hidden while expanded; the collapse
            // callback restores both.
            button.interactable = false;
            normalBannerHighlight.gameObject.SetActive(false);

            // Once the buttons settle, the 1v1 and 2v2 banners slide in, and only after that is
            // focus moved to the 1v1 banner's button.
            TweenCallback finishAnimation = delegate () { AnimateGameModesIntoView(true, delegate ()
            {
                EventSystem.current.SetSelectedGameObject(buttonTransforms[3].GetComponentInChildren<Button>().gameObject);
            }); };

            // The Inserts at 0.00 run alongside the ranked button, and custom starts at 0.03s and
            // ends at 0.23s. The final Append slides normal to (205, 0) from 0.23s to 0.43s, and
            // the banner goes to the absolute Y 350.
            Sequence seq = DOTween.Sequence();
            seq.Append(buttonTransforms[1].DOAnchorPos(new Vector2(buttonTransforms[1].anchoredPosition.x, newY), animDuration).SetEase(animEase))
                .Insert(0.00f, normalBannerSprite.DOAnchorPos(new Vector2(normalBannerSprite.anchoredPosition.x, newY + 30), animDuration).SetEase(animEase))
                .Insert(0.00f, titleText.DOAnchorPos(new Vector2(titleText.anchoredPosition.x, titleText.anchoredPosition.y + textOffset), animDuration).SetEase(animEase))
                .Insert(0.00f, descriptionText.DOAnchorPos(new Vector2(descriptionText.anchoredPosition.x, descriptionText.anchoredPosition.y - textOffset), animDuration).SetEase(animEase))
                .Insert(0.03f, buttonTransforms[2].DOAnchorPos(new Vector2(buttonTransforms[2].anchoredPosition.x, newY), animDuration).SetEase(animEase))
                .Append(buttonTransforms[0].DOAnchorPos(new Vector2(205f, 0f), animDuration).SetEase(animEase))
                .OnComplete(finishAnimation);
        }
        else
        {
            // State is cleared at once, before any animation, so Update hides the fun-mode panel
            // immediately.
            subMenuOpen = SubMenuOpen.NONE;

            // Banners leave first; the mode buttons move back only in this callback, so the two
            // animations never overlap.
            AnimateGameModesIntoView(false, delegate ()
            {
                // The selection is restored only if the user is still on this screen when the
                // animation ends, so a screen change in the meantime keeps its own focus.
                TweenCallback finishAnimation = delegate () {
                    button.interactable = true;
                    normalBannerHighlight.gameObject.SetActive(true);

                    if (LobbyManager.instance.uiManager.currentScreen == LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN)
                    {
                        EventSystem.current.SetSelectedGameObject(buttonTransforms[0].GetComponentInChildren<Button>().gameObject);
                    }
                };

                Sequence seq = DOTween.Sequence();
                // Normal returns to (0, 0) over 0.2s, and ranked is appended after it. The banner
                // goes back to Y 30 and the text reverses its earlier 20-unit offset.
                seq.Append(buttonTransforms[0].DOAnchorPos(new Vector2(0, 0), animDuration).SetEase(animEase))
                    .Append(buttonTransforms[1].DOAnchorPos(new Vector2(buttonTransforms[1].anchoredPosition.x, 0), animDuration).SetEase(animEase))
                    .Insert(0.00f, normalBannerSprite.DOAnchorPos(new Vector2(normalBannerSprite.anchoredPosition.x, 30), animDuration).SetEase(animEase))
                    .Insert(0.00f, titleText.DOAnchorPos(new Vector2(titleText.anchoredPosition.x, titleText.anchoredPosition.y - textOffset), animDuration).SetEase(animEase))
                    .Insert(0.00f, descriptionText.DOAnchorPos(new Vector2(descriptionText.anchoredPosition.x, descriptionText.anchoredPosition.y + textOffset), animDuration).SetEase(animEase))
                    .Insert(0.03f, buttonTransforms[2].DOAnchorPos(new Vector2(buttonTransforms[2].anchoredPosition.x, 0), animDuration).SetEase(animEase))
                    .OnComplete(finishAnimation);
            });
        }

        // Runs for both expand and collapse, but not after the early returns above.
        LobbyManager.instance.uiManager.StartChangeScreenCooldownTimer();
    }

    public void CompetitiveGamePressed(bool active)
    {
        if (!LobbyManager.instance.uiManager.CanChangeScreen())
        {
            return;
        }
        
        // Mirrors NormalGamePressed for button 1, except that there is no party-size check and the
        // ranked button itself does not move.
        _lastFocusedBtn = buttonTransforms[1].GetComponentInChildren<Button>();

        float animDuration = 0.2f;
        Ease animEase = Ease.OutBounce;

        // Button 1 must contain children named banner, highlight, title and description, like
        // button 0.
        RectTransform competitiveBannerSprite = buttonTransforms[1].gameObject.GetChildByName("banner", true).GetComponent<RectTransform>();
        RectTransform competitiveBannerHighlight = buttonTransforms[1].gameObject.GetChildByName("highlight", true).GetComponent<RectTransform>();
        RectTransform titleText = buttonTransforms[1].gameObject.GetChildByName("title", true).GetComponent<RectTransform>();
        RectTransform descriptionText = buttonTransforms[1].gameObject.GetChildByName("description", true).GetComponent<RectTransform>();
        Button button = buttonTransforms[1].GetComponentInChildren<Button>();

        int textOffset = 20;

        if (active)
        {   
            subMenuOpen = SubMenuOpen.RANKED_MODE_SELECT;
            GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_RANKED;
            LobbyManager.instance.lobbyInput.ButtonPressedConfirm();

            int newY = 320;

            button.interactable = false;
            competitiveBannerHighlight.gameObject.SetActive(false);

            // Same chaining as the normal path: the banners slide in after the buttons, and the
            // 1v1 banner's button is then focused.
            TweenCallback finishAnimation = delegate () { AnimateGameModesIntoView(true, delegate () {
                EventSystem.current.SetSelectedGameObject(buttonTransforms[3].GetComponentInChildren<Button>().gameObject);
            }); };

            Sequence seq = DOTween.Sequence();
            // Normal and custom rise to Y 320 while the ranked banner moves to 332 (320 + 12).
            // There is no trailing Append, so the sequence ends at 0.23s.
            seq.Append(buttonTransforms[0].DOAnchorPos(new Vector2(buttonTransforms[0].anchoredPosition.x, newY), animDuration).SetEase(animEase))
                .Insert(0.00f, competitiveBannerSprite.DOAnchorPos(new Vector2(competitiveBannerSprite.anchoredPosition.x, newY + 12), animDuration).SetEase(animEase))
                .Insert(0.00f, titleText.DOAnchorPos(new Vector2(titleText.anchoredPosition.x, titleText.anchoredPosition.y + textOffset), animDuration).SetEase(animEase))
                .Insert(0.00f, descriptionText.DOAnchorPos(new Vector2(descriptionText.anchoredPosition.x, descriptionText.anchoredPosition.y - textOffset), animDuration).SetEase(animEase))
                .Insert(0.03f, buttonTransforms[2].DOAnchorPos(new Vector2(buttonTransforms[2].anchoredPosition.x, newY), animDuration).SetEase(animEase))
                .OnComplete(finishAnimation);
        }
        else
        {
            subMenuOpen = SubMenuOpen.NONE;

            // As in the normal collapse, the banners leave before the buttons return.
            AnimateGameModesIntoView(false, delegate ()
            {
                TweenCallback finishAnimation = delegate () {
                    button.interactable = true;
                    competitiveBannerHighlight.gameObject.SetActive(true);

                    if (LobbyManager.instance.uiManager.currentScreen == LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN)
                    {
                        EventSystem.current.SetSelectedGameObject(buttonTransforms[1].GetComponentInChildren<Button>().gameObject);
                    }
                };

                Sequence seq = DOTween.Sequence();
                // Normal goes back to (0, 0), which also resets its X, and the ranked banner
                // returns to Y 12.
                seq.Append(buttonTransforms[0].DOAnchorPos(new Vector2(0, 0), animDuration).SetEase(animEase))
                    .Insert(0.00f, competitiveBannerSprite.DOAnchorPos(new Vector2(competitiveBannerSprite.anchoredPosition.x, 12), animDuration).SetEase(animEase))
                    .Insert(0.00f, titleText.DOAnchorPos(new Vector2(titleText.anchoredPosition.x, titleText.anchoredPosition.y - textOffset), animDuration).SetEase(animEase))
                    .Insert(0.00f, descriptionText.DOAnchorPos(new Vector2(descriptionText.anchoredPosition.x, descriptionText.anchoredPosition.y + textOffset), animDuration).SetEase(animEase))
                    .Insert(0.03f, buttonTransforms[2].DOAnchorPos(new Vector2(buttonTransforms[2].anchoredPosition.x, 0), animDuration).SetEase(animEase))
                    .OnComplete(finishAnimation);
            });
        }

        // As above, the cooldown starts only when the gate and any early checks pass.
        LobbyManager.instance.uiManager.StartChangeScreenCooldownTimer();
    }

    public void CustomGamePressed(bool active)
    {
        if (!LobbyManager.instance.uiManager.CanChangeScreen())
        {
            return;
        }

        // Custom games need a party; without one only a warning toast appears and nothing changes.
        if(!NetworkLobby.isOnParty)
        {
            LobbyManager.instance.uiManager.ShowWarningToast(LocalizationManager.Get("OnlinePanel_CantPlayCustom"), 2f);
            return;
        }

        _lastFocusedBtn = buttonTransforms[2].GetComponentInChildren<Button>();

        GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_CUSTOM;
        LobbyManager.instance.lobbyInput.ButtonPressedConfirm();
        
        // Four slots are split by party size: 3 members gives is2v2 true and mode "2v2", and 2
        // members gives "1v1".
        GameManager.instance.is2v2 = NetworkLobby.GetPartyCount() > 2;

        var mode = (GameManager.instance.is2v2) ? "2v2" : "1v1";

        // A party of one sets the game mode but opens nothing and starts no cooldown.
        if (NetworkLobby.isOnParty && NetworkLobby.GetPartyCount() > 1)
        {
            if (NetworkLobby.areAllPartyMembersInLobby)
            {
                LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT, keepTransitionerOnityIfNoMatch: false);
                // Teammates are told through a colon-separated message of the local ID, target
                // panel, CUSTOM and the mode string.
                NetworkLobby.Instance.SendTeamMessage("SCREEN_JOIN:" + NetworkLobby.GetLocalID() + ":CHAR_SELECT:CUSTOM:" + mode);
            }
            else
            {
                // Only the first member found outside the lobby is named; if none is found, the
                // toast shows an empty string.
                List<NetworkLobby.PartyMember> party = NetworkLobby.GetParty();
                string nonInLobbyString = string.Empty;

                foreach (NetworkLobby.PartyMember partyMember in party)
                {
                    if (!partyMember.isInLobby)
                    {
                        nonInLobbyString = string.Format(LocalizationManager.Get("CharSelect_NotInLobby"), partyMember.displayName);
                        break;
                    }
                }

                LobbyManager.instance.uiManager.ShowWarningToast(nonInLobbyString, 1.25f);
            }
        }
    }

    void AnimateGameModesIntoView(bool active, System.Action endCallback)
    {

        float delay = 0.3f;
        Ease animEase = Ease.OutBounce;
        // Binding Invoke here requires a non-null endCallback, because it is dereferenced even
        // before any tween runs.
        TweenCallback finishAnimation = endCallback.Invoke;

        if (active)
        {
            // Reads the game mode that the calling handler set before starting its button
            // animation, so the banners show or hide their ranked elements to match.
            bool isRanked = GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED;
            
            buttonTransforms[3].GetComponentInChildren<GameModeBanner>().ToggleRankedElements(isRanked);
            buttonTransforms[4].GetComponentInChildren<GameModeBanner>().ToggleRankedElements(isRanked);

            // Normal and custom are disabled while the banners are shown, and the collapse branch
            // below re-enables them; ranked is left untouched in both branches.
            buttonTransforms[0].GetComponentInChildren<Button>().interactable = false;
            buttonTransforms[2].GetComponentInChildren<Button>().interactable = false;

            Sequence seq = DOTween.Sequence();
            // Both banners move to Y 30, the second starting 0.03s later, so the callback fires at
            // 0.33s.
            seq.Append(buttonTransforms[3].DOAnchorPos(new Vector2(buttonTransforms[3].anchoredPosition.x, 30f), delay).SetEase(animEase))  // 1v1
                .Insert(0.03f, buttonTransforms[4].DOAnchorPos(new Vector2(buttonTransforms[4].anchoredPosition.x, 30f), delay).SetEase(animEase))  // 2v2
                .OnComplete(finishAnimation);
        }
        else
        {
            
            buttonTransforms[0].GetComponentInChildren<Button>().interactable = true;
            buttonTransforms[2].GetComponentInChildren<Button>().interactable = true;

            // Y -290 is where the banners rest when hidden, and the expand branch moves them up to
            // 30 from there.
            int newY = -290;

            Sequence seq = DOTween.Sequence();
            seq.Append(buttonTransforms[3].DOAnchorPos(new Vector2(buttonTransforms[3].anchoredPosition.x, newY), delay).SetEase(animEase))  // 1v1
                .Insert(0.03f, buttonTransforms[4].DOAnchorPos(new Vector2(buttonTransforms[4].anchoredPosition.x, newY), delay).SetEase(animEase))  // 2v2
                .OnComplete(finishAnimation);
        }
    }

    public void Play1v1Pressed()
    {
        if(!LobbyManager.instance.uiManager.CanChangeScreen())
        {
            return;
        }

        // 1v1 is refused for any party of 2 or more.
        if(NetworkLobby.isOnParty && NetworkLobby.GetPartyCount() > 1)
        {
            LobbyManager.instance.uiManager.ShowWarningToast(LocalizationManager.Get("OnlinePanel_CantPlay1vs1"), 1f);
            return;
        }

        // Sets the 1v1 flag and clears is2v2 before character select opens.
        is1v1ModeSelected = true;

        GameManager.instance.is2v2 = false;
        LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT, keepTransitionerOnityIfNoMatch: false);

        LobbyManager.instance.uiManager.StartChangeScreenCooldownTimer();
    }

    public void Play2v2Pressed()
    {
        if (!LobbyManager.instance.uiManager.CanChangeScreen())
        {
            return;
        }

        // A party of 3 or more is refused; a party of 2 fills one team.
        if (NetworkLobby.isOnParty && NetworkLobby.GetPartyCount() > 2)
        {
            LobbyManager.instance.uiManager.ShowWarningToast(LocalizationManager.Get("OnlinePanel_CantPlay2vs2"), 1f);
            return;
        }

        is1v1ModeSelected = false;

        GameManager.instance.is2v2 = true;

        // Party Members
        if (NetworkLobby.GetPartyCount() == 2)
        {
            // With exactly 2 members, both must be in the lobby; the teammate is then sent a QUICK
            // 2v2 SCREEN_JOIN message.
            if (NetworkLobby.areAllPartyMembersInLobby)
            {
                LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT, keepTransitionerOnityIfNoMatch: false);
                NetworkLobby.Instance.SendTeamMessage("SCREEN_JOIN:" + NetworkLobby.GetLocalID() + ":CHAR_SELECT:QUICK:2v2");
            }
            else
            {
                List<NetworkLobby.PartyMember> party = NetworkLobby.GetParty();
                string nonInLobbyString = string.Empty;

                foreach (NetworkLobby.PartyMember partyMember in party)
                {
                    if (!partyMember.isInLobby)
                    {
                        nonInLobbyString = string.Format(LocalizationManager.Get("CharSelect_NotInLobby"), partyMember.displayName);
                        break;
                    }
                }

                LobbyManager.instance.uiManager.ShowWarningToast(nonInLobbyString, 1.25f);
            }
        }
        else if(NetworkLobby.GetPartyCount() <= 2)
        {
            // Counts under 2 go straight to character select without messaging anyone.
            LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT, keepTransitionerOnityIfNoMatch: false);
        }

        // The cooldown also starts when only the not-in-lobby toast was shown.
        LobbyManager.instance.uiManager.StartChangeScreenCooldownTimer();
    }
}
