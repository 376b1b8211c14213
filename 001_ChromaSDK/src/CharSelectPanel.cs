/*
 * Runs the character-select screen. PresentScreen rebuilds four CharInfoPanel instances and places
 * them in the two team containers. It either resets every playing player or, when returning from
 * local stage select, keeps their picks, and then lays the panels out for the current game mode.
 * Player input arrives through PlayerSelectedIndexChanged and CharSlotClicked, and
 * UpdateSceneStatus recomputes readiness and allCharsLocked after each change. A fight press runs
 * CheckForAdvanceScreenConditions, which may first swap panels between containers
 * (CheckTeamSetupAcceptable, AnimatePanelSwap, SwapPanels) before opening stage select or starting
 * the online queue. charPanels is shared throughout and indexed by displayPlayerNumber - 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Rewired;

public class CharSelectPanel : MenuPanel
{
    /// <summary>
    /// One roster entry in charactersData. PresentScreen and PresentAnim use charSlotImage, and
    /// PresentAnim reads entries 0 to 7 directly, so the array needs at least eight entries.
    /// </summary>
    [System.Serializable]
    public struct CharPanelSingleData
    {
        public string charType;
        public PlayerInfo.Strikers charSelectionType;
        public string charName;
        public Sprite charBg;
        public Image charSlotImage;
        public RuntimeAnimatorController charAnimator;
        public Sprite charUltimateType;
        public Sprite charCampaignPortrait;
        public CharPanelSkills charSkills;
    }

    /// <summary>
    /// Holds four fixed icon/title/type triples for a character. Each SkillType is turned into a
    /// tint by ColorForSkillType.
    /// </summary>
    [System.Serializable]
    public struct CharPanelSkills
    {
        public Sprite divider;
        public Sprite icon1;
        public string title1;
        public SkillType type1;
        public Sprite icon2;
        public string title2;
        public SkillType type2;
        public Sprite icon3;
        public string title3;
        public SkillType type3;
        public Sprite icon4;
        public string title4;
        public SkillType type4;
    }

    /// <summary>
    /// ColorForSkillType maps NONE, and any value not listed, to fully transparent black.
    /// </summary>
    public enum SkillType
    {
        NONE,
        DAMAGE,
        CROWD_CONTROL,
        DEFENSE,
        SUPPORT
    }

    [Space]
    public GameObject           charPanelPrefab;
    [Space]
    public RectTransform        team1Container;
    public RectTransform team2Container;
    public FightButton fightButton;
    public ReadyBar readyBar;
    public WarningLeaveCharSelectPanel leaveWarningPanel;
    public DifficultyPickerPanel difficultyPickerPanel;

    /// <summary>
    /// These four colours are only read by ColorForSkillType.
    /// </summary>
    public Color damageColor;
    public Color crowdControlColor;
    public Color defenseColor;
    public Color supportColor;
    public Image bgImage;
    /// <summary>
    /// PresentScreen picks one of these two sprites from the game mode and the is2v2 flag.
    /// </summary>
    public Sprite bg1v1Sprite, bg2v2Sprite;

    public PlayerChip[] menuPlayerChips;
    public CampaignBook campaignBook;

    /// <summary>
    /// PresentAnim indexes this array up to entry 7, and PresentScreen shrinks the slot image of
    /// every entry to zero before the intro tween.
    /// </summary>
    public CharPanelSingleData[]    charactersData;

    [HideInInspector]
    public List<CharInfoPanel>      charPanels = new List<CharInfoPanel>();
    [HideInInspector]
    public bool allCharsLocked = false;

    /// <summary>
    /// Handles for the two delayed coroutines. PresentScreen stops the previous one before starting
    /// a new one, so presenting twice in quick succession never runs two intro animations or two
    /// starting-player checks.
    /// </summary>
    private Coroutine presentAnimCR, checkForStartingPlayersCR;
    [HideInInspector]
    public PlayerInfo playerWithMouse = null;
    private bool _forceUndo = false;
    /// <summary>
    /// Guard that keeps FightBtnPressed from starting a second advance check while one is still
    /// running. The coroutine clears it at its end, and OnDisable clears it too.
    /// </summary>
    private Coroutine _checkForAdvanceScreenRoutine = null;
    /// <summary>
    /// _teamSetupAcceptable is the result written by CheckTeamSetupAcceptable. _hadToSwapTeams
    /// tells CheckForAdvanceScreenConditions that this press only rearranged panels and must not
    /// advance.
    /// </summary>
    private bool _teamSetupAcceptable;
    private bool _hadToSwapTeams;

    [Header("Twitch Elements")]
    public RectTransform modifiersPanel;

    [HideInInspector]
    public bool pressingSubmitOnCancelButton;

    /// <summary>
    /// Scans the playing players each frame and stops at the first one with a mouse, so with two
    /// mouse users the earlier one in PlayersPlaying wins.
    /// </summary>
    private void Update()
    {
        foreach(PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if(p.charController.playerInput.controllers.hasMouse)
            {
                playerWithMouse = p;
                break;
            }
        }      
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which unsubscribes the join/remove handlers. The
    /// panels are then destroyed, so the next PresentScreen starts from freshly instantiated ones.
    /// </summary>
    public override void DismissScreen(Vector2 dir)
	{
        gameObject.SetActive(false);
        ClearPanels();
	}

    /// <summary>
    /// Walks the list backwards and destroys each panel's GameObject. Unity defers the actual
    /// destruction to the end of the frame, so the references stay valid until the list is cleared.
    /// </summary>
    private void ClearPanels()
    {
        if (charPanels == null)
            return;

        if (charPanels.Count == 0)
            return;

        for (int i = charPanels.Count - 1; i >= 0; i--)
            Destroy(charPanels[i].gameObject);

        charPanels.Clear();
    }

	public override void PresentScreen(Vector2 dir)
	{
        // Clears the EventSystem selection so a control focused on the previous screen does not
        // keep receiving submit or navigation input here.
        EventSystem.current.SetSelectedGameObject(null);

        ClearPanels();
        charPanels = new List<CharInfoPanel>();
        LobbyManager.instance.uiManager.logoAnim.SetTrigger("LogoFadeOut");

        // Always builds four panels named P1 to P4, with panelNumber starting at 1. They all start
        // in team1Container, and ResetPlayerAndPanels or RebuildPanelsForExistingPlayers reparents
        // them afterwards.
        for (int i = 0; i < 4; i++)
        {
            Transform panelContainer = team1Container; // For Now, panels will always be put in the team 1 container
            GameObject charInfo = Instantiate(charPanelPrefab, panelContainer);
            charInfo.name = "P" + (i + 1);
            charInfo.GetComponent<CharInfoPanel>().panelNumber = (i + 1);

            charPanels.Add(charInfo.GetComponent<CharInfoPanel>());
        }

        // The object must be active before the StartCoroutine calls below, because Unity cannot
        // start a coroutine on an inactive GameObject.
        gameObject.SetActive(true);

        if (leaveWarningPanel.gameObject.activeInHierarchy)
            leaveWarningPanel.gameObject.SetActive(false);

        // The campaign book is only visible in campaign mode. UpdatePanelsAcordingToGameType may
        // also turn it on again later in this method.
        campaignBook.gameObject.SetActive(StoryManager.campaignMode);

        // Update Top Titles
        ResetTopTitles();

        // Local play always uses the 2v2 background, even with two players. The three online modes
        // use it only when is2v2 is set.
        if(GameManager.instance.gameMode == GameManager.GameMode.LOCAL_PLAY ||
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_CUSTOM && GameManager.instance.is2v2) ||
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL && GameManager.instance.is2v2) ||
            (GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED && GameManager.instance.is2v2))
        {
            bgImage.sprite = bg2v2Sprite;
        }
        else
        {
            bgImage.sprite = bg1v1Sprite;
        }

        // Reset player state for every new char screen
        // Since we're keeping the players alive between game modes, this is important to prevent undesired behaviors

        // NOTE: Online play needs a proper system like local play, or panels would be reset
        // before the boolean check for starting players below

        if (LobbyManager.instance.uiManager.previousSelectionMenu == LobbyUI.SelectionPanels.STAGE_SELECT &&
            !GameManager.instance.isOnlinePlay)
        {
            // When returning to this screen from stage select in local play, the existing players
            // keep their character (or their team, depending on the mode). In every other case
            // selections are cleared and CheckForStartingPlayers runs 0.1 seconds later.
            RebuildPanelsForExistingPlayers();
        }
        else
        {
            ResetPlayerAndPanels();

            // Any earlier pending check is stopped so that only one starting-player pass runs per
            // presentation.
            if (checkForStartingPlayersCR != null)
                StopCoroutine(checkForStartingPlayersCR);

            checkForStartingPlayersCR = StartCoroutine(CheckForStartingPlayersCR(0.1f));
        }
        // Runs after the reset or rebuild so that the mode's team layout and panel types are
        // applied to panels that are already parented. It is followed by a readiness recount for
        // the players still present.
        UpdatePanelsAcordingToGameType();
        UpdateSceneStatus();

        // Puts every animated element into the start state that PresentAnim tweens away from:
        // panels transparent, background collapsed horizontally, slots at scale zero, and the
        // fight button invisible at ten times its size.
        foreach (CharInfoPanel panel in charPanels)
            panel.GetComponent<CanvasGroup>().alpha = 0;

        bgImage.rectTransform.localScale = new Vector3(0f, bgImage.rectTransform.localScale.y, bgImage.rectTransform.localScale.z);
        fightButton.GetComponent<Image>().SetOpacity(0f);
        fightButton.GetComponent<RectTransform>().localScale = new Vector3(10f, 10f);
        foreach (CharPanelSingleData singleData in charactersData)
            singleData.charSlotImage.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 1f);

        if (presentAnimCR != null)
            StopCoroutine(presentAnimCR);
        // The 0.05-second delay gives the layout one pass before PresentAnim reads the panels'
        // anchored positions.
        presentAnimCR = StartCoroutine(PresentAnimCR(0.05f));

        // Starts the intro track and passes a callback to PlayMusic; that callback starts
        // "menuStrong" with a 2.5-second value in place of 1.25.
        SoundManager.instance.PlayMusic(SoundManager.instance.musicVolume, "menuStrongIntro", true, 1.25f, () => { SoundManager.instance.PlayMusic(SoundManager.instance.musicVolume, "menuStrong", false, 2.5f, null); });

        // Refreshes the fight button's slots once the panels and player states above are settled.
        fightButton.UpdateFightBtnSlots();

        // Online Activity
        if (!NetworkLobby.isLogged)
            NetworkLobby.Instance.Login();
        else
            NetworkLobby.Instance.ResetNetworkState();
    }

    /// <summary>
    /// Title slot 1 is first set to CHAR_SELECT and may be overwritten. Outside local play, an
    /// online streaming state takes precedence over CUSTOM. Button slot 1 reads Back only in local
    /// play and Leave everywhere else.
    /// </summary>
    void ResetTopTitles()
    {
        FireOnTopTitlesChanged(1, true, "CHAR_SELECT");
        FireOnTopButtonsChanged(0, true, "Select");
        if (GameManager.instance.gameMode == GameManager.GameMode.LOCAL_PLAY)
            FireOnTopButtonsChanged(1, true, "Back");
        else
        {
            if (WelneBex.Twitch.instance.state == WelneBex.Twitch.TwitchState.ONLINE)
                FireOnTopTitlesChanged(1, true, "TWITCH_MENU_TITLE");
            else if(GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_CUSTOM)
                FireOnTopTitlesChanged(1, true, "CUSTOM");
            FireOnTopButtonsChanged(1, true, "Leave");
        }
    }

    /// <summary>
    /// Waits t seconds, runs the intro tween and clears the handle so PresentScreen knows nothing
    /// is pending.
    /// </summary>
    IEnumerator PresentAnimCR(float t)
    {
        yield return new WaitForSeconds(t);
        PresentAnim();
        presentAnimCR = null;
    }
    
    /// <summary>
    /// Needs at least four charPanels and eight charactersData entries. Each panel is lifted by 150
    /// and then tweened to y = 0, whatever its earlier y was, while fading in over half the
    /// duration with the bounce ease.
    /// </summary>
    public void PresentAnim()
    {
        float animDuration = 0.5f;
        Ease animEasing = Ease.OutBounce;

        float yStartOffset = 150f;

        RectTransform charPanelOne = charPanels[0].GetComponent<RectTransform>();
        RectTransform charPanelTwo = charPanels[1].GetComponent<RectTransform>();
        RectTransform charPanelThree = charPanels[2].GetComponent<RectTransform>();
        RectTransform charPanelFour = charPanels[3].GetComponent<RectTransform>();

        charPanelOne.anchoredPosition = new Vector2(charPanelOne.anchoredPosition.x, charPanelOne.anchoredPosition.y + yStartOffset);
        charPanelTwo.anchoredPosition = new Vector2(charPanelTwo.anchoredPosition.x, charPanelTwo.anchoredPosition.y + yStartOffset);
        charPanelThree.anchoredPosition = new Vector2(charPanelThree.anchoredPosition.x, charPanelThree.anchoredPosition.y + yStartOffset);
        charPanelFour.anchoredPosition = new Vector2(charPanelFour.anchoredPosition.x, charPanelFour.anchoredPosition.y + yStartOffset);

        RectTransform charSlotOne = charactersData[0].charSlotImage.GetComponent<RectTransform>();
        RectTransform charSlotTwo = charactersData[1].charSlotImage.GetComponent<RectTransform>();
        RectTransform charSlotThree = charactersData[2].charSlotImage.GetComponent<RectTransform>();
        RectTransform charSlotFour = charactersData[3].charSlotImage.GetComponent<RectTransform>();
        RectTransform charSlotFive = charactersData[4].charSlotImage.GetComponent<RectTransform>();
        RectTransform charSlotSix = charactersData[5].charSlotImage.GetComponent<RectTransform>();
        RectTransform charSlotSeven = charactersData[6].charSlotImage.GetComponent<RectTransform>();
        RectTransform charSlotEight = charactersData[7].charSlotImage.GetComponent<RectTransform>();

        // Timeline with a 0.15 interval: the background widens over 0 to 0.25 seconds. Outer
        // panels 1 and 4 drop at 0.15 and inner panels 2 and 3 at 0.2. Slot pairs start at 0.15,
        // 0.2, 0.25 and 0.3. The fight button fades and shrinks from 0.4.
        float intervalBetweenAnims = 0.15f;
        Sequence seq = DOTween.Sequence();
        seq
            .Insert(0f, bgImage.rectTransform.DOScaleX(1f, intervalBetweenAnims + 0.1f).SetEase(Ease.OutQuad))
            .Insert(intervalBetweenAnims, charPanelOne.DOAnchorPos(new Vector2(charPanelOne.anchoredPosition.x, 0f), animDuration).SetEase(animEasing)).Insert(intervalBetweenAnims, charPanelOne.GetComponent<CanvasGroup>().DOFade(1, animDuration * 0.5f).SetEase(animEasing))
            .Insert(intervalBetweenAnims, charPanelFour.DOAnchorPos(new Vector2(charPanelFour.anchoredPosition.x, 0f), animDuration).SetEase(animEasing)).Insert(intervalBetweenAnims, charPanelFour.GetComponent<CanvasGroup>().DOFade(1, animDuration * 0.5f).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.05f, charPanelTwo.DOAnchorPos(new Vector2(charPanelTwo.anchoredPosition.x, 0f), animDuration).SetEase(animEasing)).Insert(intervalBetweenAnims + 0.05f, charPanelTwo.GetComponent<CanvasGroup>().DOFade(1, animDuration * 0.5f).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.05f, charPanelThree.DOAnchorPos(new Vector2(charPanelThree.anchoredPosition.x, 0f), animDuration).SetEase(animEasing)).Insert(intervalBetweenAnims + 0.05f, charPanelThree.GetComponent<CanvasGroup>().DOFade(1, animDuration * 0.5f).SetEase(animEasing))
            .Insert(intervalBetweenAnims, charSlotOne.DOScale(1f, animDuration).SetEase(animEasing))
            .Insert(intervalBetweenAnims, charSlotTwo.DOScale(1f, animDuration).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.05f, charSlotThree.DOScale(1f, animDuration).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.05f, charSlotFour.DOScale(1f, animDuration).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.1f, charSlotFive.DOScale(1f, animDuration).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.1f, charSlotSix.DOScale(1f, animDuration).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.15f, charSlotSeven.DOScale(1f, animDuration).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.15f, charSlotEight.DOScale(1f, animDuration).SetEase(animEasing))
            .Insert(intervalBetweenAnims + 0.25f, fightButton.GetComponent<Image>().DOFade(1, 0.05f))
            .Insert(intervalBetweenAnims + 0.25f, fightButton.GetComponent<RectTransform>().DOScale(1f, animDuration * 0.5f).SetEase(animEasing))
            .OnComplete(() =>
            {
            }
                );
        return;
    }

    /// <summary>
    /// Returns true only after it has triggered the lobby's back action. Every earlier exit returns
    /// false, so an open sub-panel (modifiers, leave warning, difficulty picker) is handled, or
    /// blocks the back, in that order of priority.
    /// </summary>
    public override bool UndoPressed()
    {
        if (modifiersPanel.gameObject.activeInHierarchy)
            return false;

        if(leaveWarningPanel.gameObject.activeInHierarchy)
        {
            // With the leave warning showing, undo calls CheckSelectionConsistency on it and stops
            // there; the screen stays open.
            leaveWarningPanel.CheckSelectionConsistency();
            return false;
        }
        else if(difficultyPickerPanel.gameObject.activeInHierarchy)
        {
            difficultyPickerPanel.DismissPanel();
            return false;
        }

        // While in an online party, undo never backs out of this screen. Leaving goes through the
        // leave warning from BackPressedFromPanelRoot instead.
        if (NetworkLobby.isOnParty)
            return false;
        else
        {
            if(!GameManager.instance.isOnlinePlay)
            {
                // In both local and online play, a player 1 with a character selected blocks the
                // back action, so cancel is left to PlayerSelectedIndexChanged to undo the pick.
                Debug.Log("Trying to undo on local play --> charselected? " + GameManager.instance.player1.menuPlayer.isCharSelected);
                if (GameManager.instance.player1.menuPlayer.isCharSelected)
                    return false;
            }
            else
            {
                if (GameManager.instance.player1.menuPlayer.isCharSelected)
                    return false;
            }

            LobbyManager.instance.lobbyInput.ButtonPressedBack();
            return true;
        }
    }

    /// <summary>
    /// The subscriptions are paired with OnDisable, so player join and remove events only reach
    /// this panel while it is enabled.
    /// </summary>
    public override void OnEnable()
    {
        GameManager.OnPlayerJoined += HandleOnPlayerJoined;
        GameManager.OnPlayerRemoved += HandleOnPlayerRemoved;
    }

    private void OnDisable()
    {
        // Unity stops this object's coroutines when it is deactivated, so
        // CheckForAdvanceScreenConditions would never reach the line that clears the guard.
        // Clearing it here keeps FightBtnPressed usable the next time the screen opens.
        _checkForAdvanceScreenRoutine = null;
        GameManager.OnPlayerJoined -= HandleOnPlayerJoined;
        GameManager.OnPlayerRemoved -= HandleOnPlayerRemoved;
    }

    /// <summary>
    /// Runs CheckForStartingPlayers after t seconds and clears its handle.
    /// </summary>
    private IEnumerator CheckForStartingPlayersCR(float t)
    {
        yield return new WaitForSeconds(t);
        CheckForStartingPlayers();
        checkForStartingPlayersCR = null;
    }

    /// <summary>
    /// Marks every panel unused and then claims the panel at displayPlayerNumber - 1 for each
    /// playing player. Each player's team is reset to that panel's teamByContainer. A display
    /// number above the panel count, for example 5 with four panels, is logged and skipped.
    /// </summary>
    public void CheckForStartingPlayers()
    {
        foreach(CharInfoPanel panel in charPanels)
            panel.ToggleInUseByPlayer(false);

        foreach (PlayerInfo player in GameManager.instance.PlayersPlaying)
        {
            if(charPanels.Count <= player.displayPlayerNumber -1)
            {
                Debug.LogError("Panel " + (player.displayPlayerNumber - 1) + " doesn't exit!");
                continue;
            }
            
            charPanels[player.displayPlayerNumber - 1].ToggleInUseByPlayer(true);
            // The UI is refreshed both before and after ResetPlayerInfoSelections, so the panel
            // first binds to the player and then shows the cleared selection.
            charPanels[player.displayPlayerNumber - 1].UpdateUI(player);
            
            ResetPlayerInfoSelections(player, charPanels[player.displayPlayerNumber - 1].teamByContainer);
            charPanels[player.displayPlayerNumber - 1].UpdateUI(player);
            player.menuPlayer.UpdatePlayerChip();
        }
    }

    /// <summary>
    /// Uses playerNumber - 1 rather than displayPlayerNumber - 1 as the panel index. The panel is
    /// turned on, claimed and reset to its container's team before the readiness recount.
    /// </summary>
    private void HandleOnPlayerJoined(int playerNumber)
    {
        PlayerInfo newJoiner = GameManager.instance.GetPlayerByNumber(playerNumber);

        charPanels[playerNumber - 1].TogglePanel(true, CharInfoPanel.CharPanelType.NONE);

        charPanels[playerNumber - 1].ToggleInUseByPlayer(true);

        ResetPlayerInfoSelections(newJoiner, charPanels[playerNumber - 1].teamByContainer);

        charPanels[playerNumber - 1].UpdateUI(newJoiner);
        UpdateSceneStatus();

        LobbyManager.instance.lobbyInput.ButtonPressedCharacterJoinedIn();

        if(GameManager.instance.gameMode == GameManager.GameMode.LOCAL_PLAY)
        {
            // In local play the mode follows the head count. For example, a third joiner makes
            // is2v2 true, and dropping back to two players makes it false in
            // HandleOnPlayerRemoved.
            GameManager.instance.is2v2 = GameManager.instance.PlayersPlaying.Count > 2;
        }

        fightButton.UpdateFightBtnSlots();
    }

    /// <summary>
    /// Only local play recomputes is2v2 and readiness on removal. In the online modes only the
    /// fight button slots are refreshed.
    /// </summary>
    private void HandleOnPlayerRemoved(int playerNumber)
    {
        if(GameManager.instance.gameMode == GameManager.GameMode.LOCAL_PLAY)
        {
            GameManager.instance.is2v2 = GameManager.instance.PlayersPlaying.Count > 2;
            UpdateSceneStatus();
        }

        fightButton.UpdateFightBtnSlots();
    }

    #region Player Update & Game mode control methods

    /// <summary>
    /// Central handler for a player's menu input. Submit locks a character, opens team select, or
    /// fires the fight when all are locked. Cancel unlocks or backs out. Any other change moves the
    /// team arrow. Example in team-select mode: the first submit with a character chosen shows team
    /// select, and once isTeamSelected is true the next submit locks the panel.
    /// </summary>
    public void PlayerSelectedIndexChanged(PlayerInfo pInfo, bool submitBtnPressed = false, bool cancelButton = false)
    {
        CharInfoPanel panel = charPanels[pInfo.displayPlayerNumber - 1];
        panel.UpdateUI(pInfo);

        if (submitBtnPressed)
        {
            // This check prevents the FightBtnPressed event to be accidentally fired due to cancel button
            // when using a Controller on Mapped to Mouse mode
            if (pressingSubmitOnCancelButton)
            {
                pressingSubmitOnCancelButton = false;
                return;
            }

            // When all characters are locked, a submit from any local player starts the fight
            // check. Online, submits from other users' players are ignored.
            if (allCharsLocked)
            {
                if (GameManager.instance.isOnlinePlay && pInfo.userID != NetworkLobby.GetLocalID()) return; // Only the client can confirm the screen advancement

                FightBtnPressed();
                return;
            }

            if (pInfo.menuPlayer.isCharSelected)
            {
                if (GameManager.instance.gameModeHasTeamSelect)
                {
                    if (pInfo.menuPlayer.isTeamSelected)
                    {
                        panel.CharLocked();
                    }
                    else
                    {
                        panel.AnimateTeamSelectIntoView();
                    }
                }
                else
                {
                    panel.CharLocked();
                }
            }
        }
        else if (cancelButton)
        {
            // Cancel with a character selected only unlocks it in team-select mode while the team
            // is still unchosen. Otherwise nothing changes here apart from the refresh below.
            if (pInfo.menuPlayer.isCharSelected)
            {
                if (GameManager.instance.gameModeHasTeamSelect && !pInfo.menuPlayer.isTeamSelected)
                {
                    panel.CharUnlocked();
                }
            }
            else
            {
                // Cancel with no character selected first closes an open team-select view (team
                // mode) or unlocks a locked panel (other modes). Only when neither applies does it
                // back out of the panel itself.
                if (GameManager.instance.gameModeHasTeamSelect)
                {
                    if (panel.isTeamSelectActive)
                        panel.AnimateTeamSelectIntoView();
                    else
                        BackPressedFromPanelRoot(panel, pInfo);
                }
                else
                {
                    if (panel.isCharLocked)
                        panel.CharUnlocked();
                    else
                        BackPressedFromPanelRoot(panel, pInfo);
                }
            }
        }
        else
        {
            // Plain movement counts as a team-side change only while the player has a character
            // but no team yet.
            if (GameManager.instance.gameModeHasTeamSelect && !pInfo.menuPlayer.isTeamSelected && pInfo.menuPlayer.isCharSelected)
                panel.SideArrowPressed();
        }

        // Recounts readiness before the second UpdateUI so the panel reflects any allCharsLocked
        // change made by this input.
        UpdateSceneStatus();
        panel.UpdateUI(pInfo);

        if (StoryManager.campaignMode)
            campaignBook.UpdateUI();
    }

    /// <summary>
    /// Public entry that resolves the panel through the player's menuPlayer. A player without a
    /// menuPlayer is ignored.
    /// </summary>
    public void BackPressedFromPanelRoot(PlayerInfo pInfo)
    {
        if(pInfo.menuPlayer != null)
            BackPressedFromPanelRoot(pInfo.menuPlayer.charSelectInfoPanel, pInfo);
    }

    /// <summary>
    /// In local play, backing out of the root removes any player except player 1. Player 1 stays
    /// because the screen's own back action handles it. Online, only the local user in a party gets
    /// the leave warning, and every other case does nothing.
    /// </summary>
    private void BackPressedFromPanelRoot(CharInfoPanel playerPanel, PlayerInfo pInfo)
    {
        if (GameManager.instance.gameMode == GameManager.GameMode.LOCAL_PLAY)
        {
            if (pInfo != GameManager.instance.player1)
            {
                playerPanel.ToggleInUseByPlayer(false);
                GameManager.instance.DeletePlayer(pInfo.playerNumber); // This will notify player 1
            }
        }
        else // Online Play
        {
            if(NetworkLobby.isOnParty)
            {
                if (pInfo.userID == NetworkLobby.GetLocalID())
                    leaveWarningPanel.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Handles mouse hover and click on character slot index. Only mouse-owning PCController
    /// players whose panel is not locked react. Example: hovering slot 3 while on slot 1 moves the
    /// selection to 3. Clicking slot 3 while already on 3 submits. Clicking slot 3 while on 1 does
    /// nothing.
    /// </summary>
    public void CharSlotClicked(int index, bool submit)
    {
        // The loop iterates a copy, so if a submit adds or removes players from PlayersPlaying the
        // iteration is not disturbed.
        PlayerInfo[] players = GameManager.instance.PlayersPlaying.ToArray();
        foreach (PlayerInfo p in players)
        {
            PCController pc = p.charController as PCController;
            if (pc == null) continue;

            if (p.charController.playerInput.controllers.hasMouse)
            {
                if (p.menuPlayer.charSelectInfoPanel.isCharLocked)
                    continue;
                if (!submit && p.menuPlayer.selectedIndex != index)
                    p.menuPlayer.IndexMoved(0, 0, index);
                else
                {
                    // Hmm ok, this need some explanation. Because of how I made my input setup for mouse mode in this game
                    // Even if the mouse axis is locked to the left 
                    // it will "select" only the first char on that side, and will not move left again
                    //
                    // But if you click again on the char you want and the submit button is pressed, 
                    // this will only be called if the click comes from a different axis, otherwise will be locked
                    if (submit && p.menuPlayer.selectedIndex == index)
                        p.menuPlayer.SubmitBtnPressed();
                }
            }
        }
    }

    /// <summary>
    /// Opens the detail view on the panel at displayPlayerNumber - 1.
    /// </summary>
    public void PlayerPressedDetailsButton(PlayerInfo pInfo)
    {
        CharInfoPanel playerPanel = charPanels[pInfo.displayPlayerNumber - 1];
        playerPanel.AnimateDetailViewIntoView();
    }

    /// <summary>
    /// A player counts as ready with a character selected, plus a selected team in team-select
    /// modes. Local and custom play need every player ready. Online normal/ranked needs 1 (1v1), 2
    /// (2v2 in a party) or 1 (2v2 alone). With zero local players, 0 equals 0 and the all-ready
    /// branch runs.
    /// </summary>
    private void UpdateSceneStatus()
    {
        int ready = 0;
        int team1Ready = 0;
        int team2Ready = 0;

        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if (p.menuPlayer.isCharSelected)
            {
                // In scenes where both character and team are selected at the same time, just
                // double check if team is selected for party information update purposes, or just
                // count if it is even needed (LocalPlayGame)
                if (GameManager.instance.gameModeHasTeamSelect)
                {
                    if (p.menuPlayer.isTeamSelected)
                    {
                        ready++;
                        if (p.team == 1) team1Ready++;
                        else if (p.team == 2) team2Ready++;
                    }
                }
                else
                {
                    ready++;
                    if (p.team == 1) team1Ready++;
                    else if (p.team == 2) team2Ready++;
                }
            }
        }

        // Player >= 3 cannot be possible on Local Play just yet, but doesn't hurt to avoid errors further...
        if (GameManager.instance.gameMode == GameManager.GameMode.LOCAL_PLAY ||
            GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_CUSTOM)
        {
            // When everyone is ready in campaign mode, the difficulty picker opens and
            // allCharsLocked keeps its earlier value. Outside campaign, a lone local player gets
            // allCharsLocked without the ready bar, because the bar needs more than one player.
            if (ready == GameManager.instance.PlayersPlaying.Count)
            {
                if (StoryManager.campaignMode)
                    difficultyPickerPanel.gameObject.SetActive(true);
                else
                {
                    if (GameManager.instance.PlayersPlaying.Count > 1)
                    {
                        ToggleReadyBar(true, true);
                        fightButton.SetAllReady(true);
                    }

                    allCharsLocked = true;
                }
            }
            else
            {
                ToggleReadyBar(false, true);
                fightButton.SetAllReady(false);
                allCharsLocked = false;
            }
        }
        else if(GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ||
                GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED)
        {
            if (GameManager.instance.is2v2)
            {
                // In 2v2 matchmaking, a party supplies two local ready players, while a solo
                // queuer supplies one and the rest come from matchmaking.
                if ((ready == 2 && NetworkLobby.isOnParty) || (ready == 1 && !NetworkLobby.isOnParty))
                {
                    ToggleReadyBar(true, false);
                    fightButton.SetAllReady(true);
                    allCharsLocked = true;
                }
                else
                {
                    ToggleReadyBar(false, false);
                    fightButton.SetAllReady(false);
                    allCharsLocked = false;
                }
            }
            else
            {
                if(ready == 1)
                {
                    ToggleReadyBar(true, false);
                    fightButton.SetAllReady(true);
                    allCharsLocked = true;
                }
                else
                {
                    ToggleReadyBar(false, false);
                    fightButton.SetAllReady(false);
                    allCharsLocked = false;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the ready bar text. Local play that is not custom uses the local string. Otherwise
    /// the commanding player sees the online string with the loading icon, and everyone else sees
    /// WAIT_LEADER without it.
    /// </summary>
    void ToggleReadyBar(bool ready, bool localPlay)
    {
        string statuschargCharString = string.Empty;
        bool showLoadingIcon = true;

        if(localPlay && GameManager.instance.gameMode != GameManager.GameMode.PLAY_ONLINE_CUSTOM)
            statuschargCharString = LocalizationManager.Get("CHARSEL_READY_LOCAL");
        else
        {
            if (NetworkLobby.isCommandingPlayer)
                statuschargCharString = LocalizationManager.Get("CHARSEL_READY_ONLINE");
            else
            {
                statuschargCharString = LocalizationManager.Get("WAIT_LEADER");
                showLoadingIcon = false;
            }
        }

        readyBar.ToggleBar(ready, statuschargCharString, showLoadingIcon);
    }

    /// <summary>
    /// Only the commanding player can start the advance check. Another press while a check is
    /// running is dropped until the guard clears.
    /// </summary>
    public void FightBtnPressed()
    {
        if (NetworkLobby.isCommandingPlayer)
        {
            if (_checkForAdvanceScreenRoutine != null)
                return;

            _checkForAdvanceScreenRoutine = StartCoroutine(CheckForAdvanceScreenConditions());
        }
    }

    private IEnumerator CheckForAdvanceScreenConditions()
    {
        // FightBtnPressed stores this routine as its guard only once StartCoroutine returns; a
        // check that ran to its end inside that call would leave the guard set for good.
        yield return null;
        // Team-select modes validate or rebalance teams first. Other modes skip straight to the
        // optional modifier screen and the online queue.
        if (GameManager.instance.gameModeHasTeamSelect)
        {
            yield return CheckTeamSetupAcceptable();

            if (_teamSetupAcceptable)
            {
                // A press that had to swap panels stops here and clears the flag. The rearranged
                // teams are only acted on by the next fight press, which runs the check again.
                if (_hadToSwapTeams)
                {
                    _hadToSwapTeams = false;
                }
                else
                {
                    if (NetworkLobby.isCommandingPlayer)
                    {
                        if (GameManager.instance.isOnlinePlay)
                        {
                            // Online, stage select opens for the leader and a SCREEN_JOIN team
                            // message carries the local ID and the 1v1 or 2v2 pairing. If any
                            // party member is outside the lobby, a toast shows the name of the
                            // first such member instead.
                            if (NetworkLobby.areAllPartyMembersInLobby)
                            {
                                LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.STAGE_SELECT);

                                string pairingType = GameManager.instance.is2v2 ? "2v2" : "1v1";

                                NetworkLobby.Instance.SendTeamMessage("SCREEN_JOIN:" + NetworkLobby.GetLocalID() + ":STAGE_SELECT:CUSTOM:" + pairingType);
                            }
                            else
                            {
                                List<NetworkLobby.PartyMember> currParty = NetworkLobby.GetParty();

                                string namesNotInLobby = string.Empty;

                                foreach (NetworkLobby.PartyMember pm in currParty)
                                {
                                    if (!pm.isInLobby)
                                    {
                                        namesNotInLobby = string.Format(LocalizationManager.Get("CharSelect_NotInLobby"), pm.displayName);
                                        break;
                                    }
                                }

                                LobbyManager.instance.uiManager.ShowWarningToast(namesNotInLobby, 1.25f);
                                // Error: Not everyone from the party is in lobby. Cannot proceed
                            }
                        }
                        else // Local ONLY
                        {
                            // Local play opens stage select directly and confirms the character
                            // selection through lobby input.
                            LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.STAGE_SELECT);
                            LobbyManager.instance.lobbyInput.ButtonPressedConfirmCharacterSelect(true);
                        }
                    }
                }
            }
            else
            {
                // An unbalanced or one-sided setup shows the wrong-team warning and plays the deny
                // action. Nothing advances.
                LobbyManager.instance.uiManager.ShowWarningToast(LocalizationManager.Get("WRONG_TEAM_WARNING"), 0.9f);
                LobbyManager.instance.lobbyInput.ButtonPressedDeny();
            }
        }
        else
        {
            // With modifiers enabled on an online stream session, the first press opens the
            // modifier screen. A press after modifiers are chosen closes it and starts the queue.
            if(WelneBex.Twitch.instance.state == WelneBex.Twitch.TwitchState.ONLINE && WelneBex.Twitch.instance.accountDetails.userOptions.modifierEnabled)
            {
                if(!WelneBex.Twitch.instance.twitchInteraction.modifiersChosen)
                    ShowTwitchModifiersScreen(true);
                else
                {
                    ShowTwitchModifiersScreen(false);
                    LobbyManager.instance.TryToStartOnlineQueue();
                }
            }
            else
                LobbyManager.instance.TryToStartOnlineQueue();
        }

        // Reached on every path through the routine, so the next FightBtnPressed can start a new
        // check.
        _checkForAdvanceScreenRoutine = null;
    }

    /// <summary>
    /// Players asking to move to team 2 go into the red list and players asking for team 1 into the
    /// blue list. The shorter side is padded with unused panels from the opposite container, then
    /// red[i] swaps with blue[i]. Example: one team-1 player wants team 2 and team 2 has an empty
    /// panel, so they swap and _hadToSwapTeams is set. With no free panel the lists stay uneven and
    /// the setup is rejected.
    /// </summary>
    private IEnumerator CheckTeamSetupAcceptable()
    {
        // Brute force sorting wannabes
        List<CharInfoPanel> teamRedWannabees = new List<CharInfoPanel>();
        List<CharInfoPanel> teamBlueWannabees = new List<CharInfoPanel>();
        List<PlayerInfo> teamRedDefinite = new List<PlayerInfo>();
        List<PlayerInfo> teamBlueDefinite = new List<PlayerInfo>();

        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            if (p.menuPlayer.teamIWantToSelect == 1 && p.menuPlayer.wantToChangeTeam)
                teamBlueWannabees.Add(GetPanelByPinfo(p));
            else if (p.menuPlayer.teamIWantToSelect == 2 && p.menuPlayer.wantToChangeTeam)
                teamRedWannabees.Add(GetPanelByPinfo(p));

            if (p.team == 1 && !p.menuPlayer.wantToChangeTeam)
                teamBlueDefinite.Add(p);
            else if (p.team == 2 && !p.menuPlayer.wantToChangeTeam)
                teamRedDefinite.Add(p);
        }

        // Adding fake defining players
        if (teamRedWannabees.Count > teamBlueWannabees.Count)
        {
            // Padding stops as soon as the two lists are the same length, so at most the
            // difference in count of unused panels is added.
            foreach(CharInfoPanel panel in charPanels)
            {
                if (teamRedWannabees.Count > teamBlueWannabees.Count)
                {
                    if (!panel.isInUse && panel.teamByContainer == 2)
                        teamBlueWannabees.Add(panel);
                }
                else continue;
            }
        }
        else if (teamBlueWannabees.Count > teamRedWannabees.Count)
        {
            foreach (CharInfoPanel panel in charPanels)
            {
                if (teamBlueWannabees.Count > teamRedWannabees.Count)
                {
                    if (!panel.isInUse && panel.teamByContainer == 1)
                        teamRedWannabees.Add(panel);
                }
                else continue;
            }
        }

        // Unequal lists after padding mean not enough free slots exist on the target side, so the
        // setup is rejected.
        if (teamRedWannabees.Count > 0 || teamBlueWannabees.Count > 0)
        {
            if(teamRedWannabees.Count == teamBlueWannabees.Count)
            {
                for(int i = 0; i < teamRedWannabees.Count; i++)
                {
                    // Each swap is awaited, so pairs move one after another and AnimatePanelSwap
                    // never sees a panel still mid-swap from this loop.
                    yield return SetPanelTeamAnimated(teamRedWannabees[i], 2, teamBlueWannabees[i]);
                }

                _hadToSwapTeams = true;
            }
            else
            {
                _teamSetupAcceptable = false;
                yield break;
            }
        }
        else
        {
            // With no pending changes, both teams need at least one player who is staying. For
            // example, two players both on team 1 are rejected.
            if(teamRedDefinite.Count == 0 || teamBlueDefinite.Count == 0)
            {
                _teamSetupAcceptable = false;
                yield break;
            }
        }

        _teamSetupAcceptable = true;
    }

    // Sets up PlayerInfos mostly when coming back from
    // other screens like StageSelect
    public void ResetPlayerInfoSelections(PlayerInfo p, int team)
    {
        // Update Team
        p.team = team;
        // Reset his number on the team
        p.playerNumberOnTeam = ((p.displayPlayerNumber == 1 || p.displayPlayerNumber == 2) ? 1 : 2);
        // Reset player selections either way
        p.selectedCharacter = PlayerInfo.Strikers.NONE;
        // Character, skin, grid position and team-select state are all cleared. teamIWantToSelect
        // matches the current team so no move is pending. Combined with the team number from
        // displayPlayerNumber: player 3 gets team 1 and number 2 on the team, and player 2 gets
        // team 2 and number 1.
        p.namedSkin = string.Empty;
        p.menuPlayer.teamIWantToSelect = team;
        p.menuPlayer.isTeamSelected = false;
        p.menuPlayer.selectedIndex = 0; // Reset char grid position
        p.menuPlayer.UpdatePlayerChip();
    }

    // This is mostly so we can already have
    // Panels presenting, and reset the players
    private void ResetPlayerAndPanels()
    {
        // Reset player infos
        for (int i = 0; i < GameManager.instance.PlayersPlaying.Count; i++)
        {
            PlayerInfo p = GameManager.instance.PlayersPlaying[i];

            // Odd display numbers go to team 1 and even ones to team 2. This is provisional:
            // CheckForStartingPlayers later resets each player to its panel's teamByContainer.
            int panelTeam = (p.displayPlayerNumber == 1 || p.displayPlayerNumber == 3) ? 1 : 2;

            // Reset selections and panels
            ResetPlayerInfoSelections(p, panelTeam);
        }

        // Reset Panels
        foreach (CharInfoPanel panel in charPanels)
        {
            // All panels are detached under this object first. Each SetParent appends as the last
            // child, so reattaching in index order below puts P1 and P2 in team1Container and P3
            // and P4 in team2Container, in that order.
            panel.ResetPanel();
            panel.transform.SetParent(transform);
            panel.pInfo = null;
        }

        // Reset Panel Container
        for (int i = 0; i < charPanels.Count; i++)
        {
            if (i == 0 || i == 1)
                charPanels[i].transform.SetParent(team1Container);
            else if (i == 2 || i == 3)
                charPanels[i].transform.SetParent(team2Container);
        }
    }

    /// <summary>
    /// Detaches every panel, reconnects each playing player to the panel at displayPlayerNumber -
    /// 1, and parents team-1 panels first. Unused panels fill team 1 up to two and the rest go to
    /// team 2, then team-2 panels are appended. Example: player 1 on team 2 and player 2 on team 1
    /// gives team1 = P2, P3 and team2 = P4, P1.
    /// </summary>
    private void RebuildPanelsForExistingPlayers()
    {
        List<CharInfoPanel> localPanels = new List<CharInfoPanel>();

        foreach (CharInfoPanel panel in charPanels)
        {
            panel.ResetPanel();
            panel.transform.SetParent(null);
            panel.pInfo = null;
        }

        for (int i = 0; i < GameManager.instance.PlayersPlaying.Count; i++)
        {
            PlayerInfo p = GameManager.instance.PlayersPlaying[i];
            CharInfoPanel panel = charPanels[p.displayPlayerNumber - 1];

            // Re-connect player to panel
            panel.pInfo = p;

            // Team-select modes keep the chosen character and clear only the team. Other modes
            // clear the character and skin so players pick again.
            if (GameManager.instance.gameModeHasTeamSelect)
                p.menuPlayer.isTeamSelected = false; // Reset only team select
            else
            {
                p.selectedCharacter = PlayerInfo.Strikers.NONE;
                p.namedSkin = string.Empty;
            }

            // Sort panels into list for later use
            localPanels.Add(panel);
        }

        // Set Team 1 Panels
        int panelCounter = 0;

        foreach (CharInfoPanel panel in localPanels)
        {
            if (panel.pInfo.team == 1)
            {
                panel.transform.SetParent(team1Container);
                panelCounter++;
            }
            else continue;

            panel.ToggleInUseByPlayer(true);
            panel.UpdateUI(null);

            panel.AnimateTeamSelectIntoView();
            // Replays a cancel press. For example, in team-select mode with a character kept and
            // the team just cleared, this takes the CharUnlocked branch and refreshes readiness.
            PlayerSelectedIndexChanged(panel.pInfo, false, true);

            panel.pInfo.menuPlayer.UpdatePlayerChip();
        }

        foreach (CharInfoPanel panel in charPanels)
        {
            if (panel.pInfo == null)
            {
                // panelCounter already counts team-1 players, so team 1 is padded with unused
                // panels up to two.
                if (panelCounter < 2)
                {
                    panel.transform.SetParent(team1Container);
                    panelCounter++;
                }
                else
                {
                    panel.transform.SetParent(team2Container);
                }
            }
        }

        // Set Team 2 Panels
        foreach (CharInfoPanel panel in localPanels)
        {
            if (panel.pInfo.team == 2)
                panel.transform.SetParent(team2Container);
            else continue;

            panel.ToggleInUseByPlayer(true);
            panel.UpdateUI(null);

            panel.AnimateTeamSelectIntoView();
            PlayerSelectedIndexChanged(panel.pInfo, false, true);

            panel.pInfo.menuPlayer.UpdatePlayerChip();
        }
    }

    /// <summary>
    /// Each mode passes a team per panel index and a panel type. A team of 0 leaves that panel
    /// where it is, and NONE hides the panel. Campaign shows only the first panel. Custom 2v2 shows
    /// the fourth slot only when more than three players are playing.
    /// </summary>
    private void UpdatePanelsAcordingToGameType()
    {
        if (GameManager.instance.gameMode == GameManager.GameMode.LOCAL_PLAY)
        {
            if (!StoryManager.campaignMode)
                ToggleCharPanels(new int[] { 1, 2, 1, 2 }, new CharInfoPanel.CharPanelType[] { CharInfoPanel.CharPanelType.LOCAL_PLAYER_SLOT, CharInfoPanel.CharPanelType.LOCAL_PLAYER_SLOT, CharInfoPanel.CharPanelType.LOCAL_PLAYER_SLOT, CharInfoPanel.CharPanelType.LOCAL_PLAYER_SLOT });
            else
            {
                ToggleCharPanels(new int[] { 1, 0, 0, 0 }, new CharInfoPanel.CharPanelType[] { CharInfoPanel.CharPanelType.LOCAL_PLAYER_SLOT, CharInfoPanel.CharPanelType.NONE, CharInfoPanel.CharPanelType.NONE, CharInfoPanel.CharPanelType.NONE });
                campaignBook.gameObject.SetActive(true);
            }
        }
        else if (GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_NORMAL ||
          GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED)
        {
            if (!GameManager.instance.is2v2)
            {
                ToggleCharPanels(new int[] { 1, 2, 0, 0 },
                    new CharInfoPanel.CharPanelType[] { CharInfoPanel.CharPanelType.ONLINE_PARTY_SLOT, CharInfoPanel.CharPanelType.UNKNOWN_CHALLENGER, CharInfoPanel.CharPanelType.NONE, CharInfoPanel.CharPanelType.NONE });
            }
            else if (GameManager.instance.is2v2)
            {
                CharInfoPanel.CharPanelType challenger =
                    NetworkLobby.isOnParty ? CharInfoPanel.CharPanelType.AVAILABLE_ONLINE_PARTY_SLOT : CharInfoPanel.CharPanelType.UNKNOWN_CHALLENGER;

                ToggleCharPanels(new int[] { 1, 1, 2, 2 },
                    new CharInfoPanel.CharPanelType[] { CharInfoPanel.CharPanelType.ONLINE_PARTY_SLOT, challenger, CharInfoPanel.CharPanelType.UNKNOWN_CHALLENGER, CharInfoPanel.CharPanelType.UNKNOWN_CHALLENGER });
            }
        }
        else if (GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_CUSTOM)
        {
            if (!GameManager.instance.is2v2)
            {
                ToggleCharPanels(new int[] { 1, 2, 1, 2 },
                    new CharInfoPanel.CharPanelType[] { CharInfoPanel.CharPanelType.CUSTOM_SLOT, CharInfoPanel.CharPanelType.CUSTOM_SLOT, CharInfoPanel.CharPanelType.NONE, CharInfoPanel.CharPanelType.NONE });
            }
            else if (GameManager.instance.is2v2)
            {
                ToggleCharPanels(new int[] { 1, 2, 1, 2 },
                    new CharInfoPanel.CharPanelType[] { 
                        CharInfoPanel.CharPanelType.CUSTOM_SLOT, 
                        CharInfoPanel.CharPanelType.CUSTOM_SLOT, 
                        CharInfoPanel.CharPanelType.CUSTOM_SLOT,
                        GameManager.instance.PlayersPlaying.Count > 3 ? CharInfoPanel.CharPanelType.CUSTOM_SLOT : CharInfoPanel.CharPanelType.NONE});
            }
        }
    }

    // Stage Party can only be called when all players selected their characters and stage
    private void ToggleCharPanels(int[] team, CharInfoPanel.CharPanelType[] panelTypes = null)
    {
        // team and panelTypes are indexed by panel, so they need at least as many entries as
        // charPanels (four). With a null panelTypes only the team layout is applied.
        for (int i = 0; i < charPanels.Count; i++)
        {
            SetPanelTeam(charPanels[i], team[i]);

            if (panelTypes == null)
                continue;
            if (panelTypes[i] == CharInfoPanel.CharPanelType.NONE)
                charPanels[i].TogglePanel(false, CharInfoPanel.CharPanelType.NONE);
            else
            {
                // The panel is first switched on with a NONE type and then given its real type
                // with SetPanelType.
                charPanels[i].TogglePanel(true, CharInfoPanel.CharPanelType.NONE);
                charPanels[i].SetPanelType(panelTypes[i]);
            }
        }
    }

    /// <summary>
    /// The swap goes through StartCoroutine with animated set to false. AnimatePanelSwap then swaps
    /// before its first yield, so the panels are already reparented when this call returns.
    /// </summary>
    public void SetPanelTeam(CharInfoPanel panel, int team, CharInfoPanel panelToSwitchWith = null)
    {
        if (panel.teamByContainer == team || team == 0)
        {
            panel.UpdateTeam();
            return;
        }

        // Find a panel to switch this panel to (either an available one or the first one on the opposite team found)
        if (panelToSwitchWith == null)
            panelToSwitchWith = GetAvailablePanelToSwitchWith(team);

        StartCoroutine(AnimatePanelSwap(panel, panelToSwitchWith, team, false));
    }

    /// <summary>
    /// The yielding counterpart of SetPanelTeam. A caller that yields on it resumes only after the
    /// animated swap has finished and SwapPanels has run.
    /// </summary>
    private IEnumerator SetPanelTeamAnimated(CharInfoPanel panel, int team, CharInfoPanel panelToSwitchWith = null)
    {
        if (panel.teamByContainer == team || team == 0)
        {
            panel.UpdateTeam();
            yield break;
        }

        // Find a panel to switch this panel to (either an available one or the first one on the opposite team found)
        if (panelToSwitchWith == null)
            panelToSwitchWith = GetAvailablePanelToSwitchWith(team);

        yield return AnimatePanelSwap(panel, panelToSwitchWith, team, true);
    }

    /// <summary>
    /// Both loops stop at the first panel in charPanels whose teamByContainer equals team. The
    /// result is that panel whether or not it is in use, or null when no panel is on that team.
    /// </summary>
    private CharInfoPanel GetAvailablePanelToSwitchWith(int team)
    {
        CharInfoPanel availablePanelFound = null;

        foreach (CharInfoPanel panel in charPanels)
        {
            if (panel.teamByContainer == team)
            {
                if (!panel.isInUse)
                    availablePanelFound = panel;
                break;
            }
        }

        // Couldn't find an available panel to switch with. Just switches with the first panel on the team we want to switch
        if (availablePanelFound == null)
        {
            foreach (CharInfoPanel panel in charPanels)
            {
                if (panel.teamByContainer == team)
                {
                    availablePanelFound = panel;
                    break;
                }
            }
        }

        return availablePanelFound;
    }

    /// <summary>
    /// If either panel is already mid-swap, this swap is dropped. Each panel's end X is the other
    /// panel's position converted into its own container's space. Panel A dips 30 while B rises 30,
    /// both settle at y = 0 over 0.6 seconds, and only A's sequence triggers the reparenting.
    /// </summary>
    private IEnumerator AnimatePanelSwap(CharInfoPanel panelA, CharInfoPanel panelB, int team, bool animated)
    {
        if (panelA.animatingSwap || panelB.animatingSwap)
            yield break;

        panelA.animatingSwap = true;
        panelB.animatingSwap = true;

        bool animationEnded = false;

        if (!animated)
            animationEnded = true;

        RectTransform panelATransf = panelA.GetComponent<RectTransform>(), panelBTransf = panelB.GetComponent<RectTransform>();
        RectTransform panelAContainer = panelA.transform.parent.GetComponent<RectTransform>(), panelBContainer = panelB.transform.parent.GetComponent<RectTransform>();

        Vector2 panelAAnimEndPosInLocalSpace = FPMath.ConvertLocalPosToRectTransform(panelBTransf, panelAContainer);
        Vector2 panelBAnimEndPosInLocalSpace = FPMath.ConvertLocalPosToRectTransform(panelATransf, panelBContainer);

        float animDuration = 0.6f;
        Ease animEase = Ease.OutQuad;

        TweenCallback callback = () =>
        {
            SwapPanels(panelA, panelB, team);
            animationEnded = true;
        };

        if (animated)
        {
            Sequence a = DOTween.Sequence();
            a.Append(panelATransf.DOAnchorPosY(panelATransf.anchoredPosition.y - 30, animDuration / 2).SetEase(Ease.InQuad))
                .Append(panelATransf.DOAnchorPosY(0, animDuration / 2).SetEase(Ease.OutQuad))
                .Insert(0f, panelATransf.DOAnchorPosX(panelAAnimEndPosInLocalSpace.x, animDuration).SetEase(animEase))
                .OnComplete(callback);

            Sequence b = DOTween.Sequence();
            b.Append(panelBTransf.DOAnchorPosY(panelBTransf.anchoredPosition.y + 30, animDuration / 2).SetEase(Ease.InQuad))
                .Append(panelBTransf.DOAnchorPosY(0, animDuration / 2).SetEase(animEase))
                .Insert(0f, panelBTransf.DOAnchorPosX(panelBAnimEndPosInLocalSpace.x, animDuration).SetEase(Ease.OutQuad));
        }
        else
        {
            SwapPanels(panelA, panelB, team);
        }

        // Polls once per frame until the callback on A's sequence has run SwapPanels. With
        // animated false the flag is already true and the loop is skipped.
        while (!animationEnded)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Panel A goes to the container for team and panel B to the other one. Each player's team is
    /// then read back from the new parent. A player's number on the team is the opposite of its
    /// teammate's, for example 2 if the teammate holds 1, and is 1 when alone.
    /// </summary>
    private void SwapPanels(CharInfoPanel panelA, CharInfoPanel panelB, int team)
    {
        // Get current localPosition on future parent for animation
        RectTransform panelATransf = panelA.GetComponent<RectTransform>(), panelBTransf = panelB.GetComponent<RectTransform>();

        // Swap panel A to the right side, update UI, sync PlayerInfo team
        panelATransf.SetParent((team == 1) ? team1Container : team2Container);
        panelA.UpdateTeam();

        if (panelA.pInfo != null)
        {
            panelA.pInfo.menuPlayer.teamIWantToSelect = team;
            // Update PlayerInfo
            panelA.pInfo.team = (panelA.transform.parent == team1Container.transform) ? 1 : 2;

            bool otherPlayerExists = false;

            // Update his number on the team
            foreach (PlayerInfo p in panelA.pInfo.TeamInfo.members)
            {
                if (p != panelA.pInfo)
                {
                    otherPlayerExists = true;
                    panelA.pInfo.playerNumberOnTeam = (p.playerNumberOnTeam == 1)? 2 : 1;
                }
            }

            if (!otherPlayerExists) panelA.pInfo.playerNumberOnTeam = 1;
        }

        // Swap panel B to the right side, update UI, sync PlayerInfo team
        panelBTransf.SetParent((team == 1) ? team2Container : team1Container);
        panelB.UpdateTeam();

        if (panelB.pInfo != null)
        {
            panelB.pInfo.menuPlayer.teamIWantToSelect = (team == 1) ? 2 : 1;
            // Update PlayerInfo
            panelB.pInfo.team = (panelB.transform.parent == team1Container.transform) ? 1 : 2;

            bool otherPlayerExists = false;

            // Update his number on the team
            foreach (PlayerInfo p in panelB.pInfo.TeamInfo.members)
            {
                if (p != panelB.pInfo)
                {
                    otherPlayerExists = true;
                    panelB.pInfo.playerNumberOnTeam = (p.playerNumberOnTeam == 1) ? 2 : 1;
                }
            }

            if (!otherPlayerExists) panelB.pInfo.playerNumberOnTeam = 1;
        }

        // Clearing the swap flags lets the next AnimatePanelSwap on these panels proceed.
        // UpdateTeam runs again once both panels have moved so each reflects the final layout.
        panelA.animatingSwap = false;
        panelB.animatingSwap = false;

        panelA.UpdateTeam();
        panelB.UpdateTeam();
    }

    /// <summary>
    /// Linear search by reference. It returns null when no panel is bound to pInfo.
    /// </summary>
    private CharInfoPanel GetPanelByPinfo(PlayerInfo pInfo)
    {
        foreach (CharInfoPanel panel in charPanels)
        {
            if (panel.pInfo != null)
                if (panel.pInfo == pInfo)
                    return panel;
        }

        return null;
    }

    /// <summary>
    /// Applies the same partial reset as RebuildPanelsForExistingPlayers to every bound panel: team
    /// only in team-select modes, character and skin otherwise. It then replays a cancel for each
    /// player so panels and readiness update.
    /// </summary>
    public void UnlockAllPlayers()
    {
        foreach(CharInfoPanel panel in charPanels)
        {
            if(panel.pInfo != null)
            {
                PlayerInfo playerInfo = panel.pInfo;

                if (GameManager.instance.gameModeHasTeamSelect)
                {
                    playerInfo.menuPlayer.isTeamSelected = false;
                }
                else
                {
                    playerInfo.selectedCharacter = PlayerInfo.Strikers.NONE;
                    playerInfo.namedSkin = string.Empty;
                }

                PlayerSelectedIndexChanged(playerInfo, false, true);
            }
        }
    }
    #endregion

    /// <summary>
    /// While the modifier screen is open, both player input and the UI input module are disabled.
    /// Closing it restores both. The cast expects the current input module to be an FPInputModule.
    /// </summary>
    private void ShowTwitchModifiersScreen(bool active)
    {
        modifiersPanel.gameObject.SetActive(active);
        GameInputManager.instance.lockPlayersInput = active;
        FPInputModule fpInput = EventSystem.current.currentInputModule as FPInputModule;
        fpInput.inputEnabled = !active;
    }

    /// <summary>
    /// Hides the warning, leaves as a group through the online panel, and broadcasts SCREEN_LEAVE
    /// with the local ID to the team.
    /// </summary>
    public void LeaveCharSelectBtnPressed()
    {
        leaveWarningPanel.gameObject.SetActive(false);
        LobbyManager.instance.uiManager.onlinePanel.LeaveCharSelectAsGroup();
        NetworkLobby.Instance.SendTeamMessage("SCREEN_LEAVE:" + NetworkLobby.GetLocalID());
    }

    /// <summary>
    /// Sets the flag that the next submit in PlayerSelectedIndexChanged consumes, then returns UI
    /// focus to the screen's selectables.
    /// </summary>
    public void CancelLeaveCharSelectPressed()
    {
        pressingSubmitOnCancelButton = true;
        leaveWarningPanel.gameObject.SetActive(false);
        LobbyManager.instance.uiManager.RefocusSelectables();
    }

    /// <summary>
    /// Returns the inspector colour for each skill type. NONE and any unlisted value give
    /// transparent black, so such icons render invisible when this colour is applied as a tint.
    /// </summary>
    public Color ColorForSkillType(SkillType type)
    {
        switch(type)
        {
            case SkillType.NONE: return new Color(0, 0, 0, 0);
            case SkillType.DAMAGE: return damageColor;
            case SkillType.CROWD_CONTROL: return crowdControlColor;
            case SkillType.DEFENSE: return defenseColor;
            case SkillType.SUPPORT: return supportColor;

            default: return new Color(0, 0, 0, 0);
        }
    }
}
