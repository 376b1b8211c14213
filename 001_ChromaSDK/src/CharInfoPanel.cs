/*
 * Runs one character slot on the character select screen. It decides which sub-panels the slot
 * shows, fills in the chosen character's art, name, type and four skills, applies team colours,
 * and plays the tweens that slide the detail, team-select and lock layouts. TogglePanel,
 * SetPanelType and ToggleInUseByPlayer set the slot's kind (panelType) and whether a player
 * occupies it (isInUse). Each of them goes through UpdatePanelType, which blanks the slot with
 * ResetPanel and then turns on what that kind needs. UpdateUI then fills the visible elements from
 * the bound PlayerInfo and the owning CharSelectPanel's character data, and the three slide
 * animations share one busy flag so that only one runs at a time.
 */
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class CharInfoPanel : MonoBehaviour 
{
    /// <summary>
    /// Slot kinds read by UpdatePanelType. AVAILABLE_ONLINE_PARTY_SLOT is laid out exactly like
    /// ONLINE_PARTY_SLOT, and NONE leaves the slot blank.
    /// </summary>
    public enum CharPanelType
    {
        NONE,
        LOCAL_PLAYER_SLOT,
        ONLINE_PARTY_SLOT,
        UNKNOWN_CHALLENGER,
        CUSTOM_SLOT,
        AVAILABLE_ONLINE_PARTY_SLOT,
    }

    CharPanelType _panelType;
    [HideInInspector]
    public CharPanelType panelType
    {
        get { return _panelType; }
        private set { _panelType = value; }
    }

    /// <summary>
    /// -1000 marks a slot that has no number yet. While it keeps that value, Update skips the
    /// join-prompt glyph logic for this slot.
    /// </summary>
    [HideInInspector]
    public int panelNumber = -1000;

    bool _isInUse;
    [HideInInspector]
    public bool isInUse
    {
        get { return _isInUse; }
        private set { _isInUse = value; }
    }
    /// <summary>
    /// The team comes from placement in the hierarchy, not from the player. A panel whose parent is
    /// the CharSelectPanel's team1Container counts as team 1, and any other parent counts as team
    /// 2. Mirroring and default slot colours follow from this.
    /// </summary>
    [HideInInspector]
    public int teamByContainer
    {
        get { return transform.parent == charSelectPanel.team1Container ? 1 : 2; }
    }

    CharSelectPanel _charSelectPanel;
    public CharSelectPanel charSelectPanel
    {
        get
        {
            // Found lazily by searching up the hierarchy on first access, then cached. The search
            // repeats on later reads while the result is still null.
            if (_charSelectPanel == null)
            {
                _charSelectPanel = GetComponentInParent<CharSelectPanel>();
            }

            return _charSelectPanel;
        }
        private set { _charSelectPanel = value; }
    }
    /// <summary>
    /// Player bound to this slot. UpdateUI replaces it when a PlayerInfo is passed, and
    /// TeamChangeClicked, TeamConfirm and CharLocked read it.
    /// </summary>
    public PlayerInfo pInfo;

    //General
    public Image charBG;
    public Image slotBG;
    public Image teamFrame;
    public Animator charModel;
    public TMPro.TextMeshProUGUI playerNumberText;
    public TMPro.TextMeshProUGUI playerNameText;
    public TMPro.TextMeshProUGUI charNameText;
    public RectTransform charNameContainer;
    public Image[] charNameDividers;
    public TMPro.TextMeshProUGUI charTypeText;
    public Image charTypeImage;

    //Character Select
    public Animator frameAnim;
    public ImageUIAnimation bgAnim;

    //Inactive Panels
    [Header("---Inactive Panels---")]
    public RectTransform pressToJoinPanel;
    public PlatformContextButton platformButton;
    public RectTransform leavePlayInfoPanel;
    public RectTransform waitingForPlayerPanel;
    public RectTransform unknownChallengerPanel;
    public TMPro.TextMeshProUGUI backInfoText;

    [Header("---Team Assets---")]
    //Asstes
    public Color team1Color;
    public Color team2Color;
    public Color defaultSlotColorTeam1;
    public Color defaultSlotColorTeam2;
    public Material retroStrikeTeam1Mat;
    public Material retroStrikeTeam2Mat;
    public Material helvetiPixelTeam1Mat;
    public Material helvetiPixelTeam2Mat;

    //Edit Player Info Panel
    [Header("---Edit Player Panel---")]
    public RectTransform editPlayerPanel;
    public RectTransform controllerContainer;
    public TMPro.TextMeshProUGUI controllerPlayerNumber;
    public Image keyboardImage;

    //Team Select Panel
    [Header("---Team Select Panel---")]
    public RectTransform teamSelectPanelContainer;
    public Image teamBanner;
    public Image teamDivider;
    public RectTransform leftArrow;
    public RectTransform rightArrow;
    public RectTransform chooseTeamLabel;
    public TMPro.TextMeshProUGUI teamSelectedLabel;
    /// <summary>
    /// Flipped each time AnimateTeamSelectIntoView actually starts a slide, so it tracks the layout
    /// the slide is heading to.
    /// </summary>
    bool _isTeamSelectActive = false;
    public bool isTeamSelectActive
    {
        get
        {
            return _isTeamSelectActive;
        }
        private set
        {
            _isTeamSelectActive = value;
        }
    }
    [HideInInspector]
    public bool animatingSwap;

    [Header("---Char Details---")]
    public RectTransform charDetailsPanelContainer;
    /// <summary>
    /// _isDetailActive flips on each accepted AnimateDetailViewIntoView call. _isAnimatingDetails
    /// is the busy flag shared by the detail, team-select and lock slides. It is set when a
    /// sequence starts and cleared by that sequence's OnComplete. While it is set, all three entry
    /// points return without changing anything.
    /// </summary>
    bool _isDetailActive = false;
    bool _isAnimatingDetails = false;

    //Skills Details
    public Image divider;
    public Image icon1;
    public TMPro.TextMeshProUGUI title1;
    public Image overlay1;
    public Image icon2;
    public TMPro.TextMeshProUGUI title2;
    public Image overlay2;
    public Image icon3;
    public TMPro.TextMeshProUGUI title3;
    public Image overlay3;
    public Image icon4;
    public TMPro.TextMeshProUGUI title4;
    public Image overlay4;

    /// <summary>
    /// Set by CharLocked and cleared by CharUnlocked and ResetPanel. Update on other slots reads
    /// player 1's copy.
    /// </summary>
    [HideInInspector]
    public bool isCharLocked;

    [HideInInspector]
    public bool isEditingPlayer = false;

    /// <summary>
    /// Captured in CharLocked. Free local slots use player 1's value so their join prompt keeps the
    /// glyph of the device that did the locking.
    /// </summary>
    [HideInInspector]
    public GameInputManager.UIInputMethod inputMethodAtCharLockTime;

    public void OnEnable()
    {
        // These loops are made on every enable. The previous enable's loops are first put back
        // to their start and killed, so the targets are 3.5 units from the arrows' rest positions.
        if (leftArrowTween != null) { leftArrowTween.Rewind(); leftArrowTween.Kill(); }
        if (rightArrowTween != null) { rightArrowTween.Rewind(); rightArrowTween.Kill(); }
        // A loop count of -1 with Yoyo ping-pongs forever at 0.3 s per leg. The left arrow moves
        // left and the right arrow moves right.
        leftArrowTween = leftArrow.DOAnchorPos(new Vector2(leftArrow.anchoredPosition.x - 3.5f, leftArrow.anchoredPosition.y), 0.3f)
            .SetAs(new TweenParams().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutBack));

        rightArrowTween = rightArrow.DOAnchorPos(new Vector2(rightArrow.anchoredPosition.x + 3.5f, rightArrow.anchoredPosition.y), 0.3f)
            .SetAs(new TweenParams().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutBack));

        leftArrowTween.Play();
        rightArrowTween.Play();
    }

    /// <summary>
    /// Kept so that the next OnEnable can rewind and kill these loops before it builds new ones.
    /// </summary>
    DG.Tweening.Tweener leftArrowTween;
    DG.Tweening.Tweener rightArrowTween;
    /// <summary>
    /// Guards Shake against overlapping shakes. It is cleared in the shake's OnComplete.
    /// </summary>
    bool shaking;

    /// <summary>
    /// Each frame, keeps the button glyph of a free local-party slot in step with player 1's input
    /// device. It returns at once if player 1 has no character select panel yet. It acts only on
    /// unused, numbered slots in LOCAL_PARTY mode.
    /// </summary>
    void Update()
    {
        if(GameManager.instance.player1.menuPlayer.charSelectInfoPanel == null) { return; }
        if (!isInUse && panelNumber != -1000 && GameManager.instance.gameMode == GameManager.GameMode.LOCAL_PARTY)
        {
            // Only the slot just past the current joysticks and players qualifies. For example,
            // with 1 joystick and 1 player playing, slot 2 passes both tests (1 < 2 and 1 == 2 -
            // 1), while slot 3 fails the joystick test.
            if (GameManager.instance.PlayersPlaying.Count < panelNumber && ReInput.controllers.joystickCount == panelNumber - 1)
            {
                // While player 1 is still choosing, the glyph follows the latest input method.
                // Once player 1 is locked, it uses the method captured at lock time. Any method
                // other than an Xbox controller shows the mouse glyph.
                if (!GameManager.instance.player1.menuPlayer.charSelectInfoPanel.isCharLocked)
                {
                    if (GameInputManager.instance.lastInputMethod == GameInputManager.UIInputMethod.CONTROLLER_XBOX)
                    {
                        platformButton.SetButtonToPlatform(GameInputManager.UIInputMethod.CONTROLLER_XBOX);
                    }
                    else if (GameInputManager.instance.lastInputMethod != GameInputManager.UIInputMethod.CONTROLLER_XBOX)
                    {
                        platformButton.SetButtonToPlatform(GameInputManager.UIInputMethod.MOUSE);
                    }
                }
                else
                {
                    if (GameManager.instance.player1.menuPlayer.charSelectInfoPanel.inputMethodAtCharLockTime == GameInputManager.UIInputMethod.CONTROLLER_XBOX)
                    {
                        platformButton.SetButtonToPlatform(GameInputManager.UIInputMethod.CONTROLLER_XBOX);
                    }
                    else
                    {
                        platformButton.SetButtonToPlatform(GameInputManager.UIInputMethod.MOUSE);
                    }
                }
            }
        }        
    }

    public void TeamChangeClicked()
    {
        if (pInfo != null)
        {
            // Asks the bound player's menu player to move its index by +1. It does nothing when no
            // player is bound.
            pInfo.menuPlayer.IndexMoved(1);
        }
    }

    public void TeamConfirm()
    {
        // Forwarded as a submit only while the team-select view is open and the character is not
        // yet locked.
        if (pInfo != null && isTeamSelectActive && !isCharLocked)
        {
            pInfo.menuPlayer.SubmitBtnPressed();
        }
    }

    public void TogglePanel(bool active, CharPanelType type = CharPanelType.NONE)
    {
        // Activation always changes. Type and layout change only when a type other than NONE is
        // given, so TogglePanel(true) re-shows the slot with its previous layout.
        gameObject.SetActive(active);
        
        if(type != CharPanelType.NONE)
        {
            panelType = type;
            UpdatePanelType();
        }
    }

    ///This will render the panel active due to a player joining this panel
    public void ToggleInUseByPlayer(bool inUse)
    {
        // Occupancy must be stored before UpdatePanelType runs, because every case branches on
        // isInUse.
        isInUse = inUse;
        UpdatePanelType();
        // Starts at the controller glyph. For free local slots, Update may switch it to the mouse
        // glyph on later frames.
        platformButton.SetButtonToPlatform(GameInputManager.UIInputMethod.CONTROLLER_XBOX);
    }

    public void SetPanelType(CharPanelType type)
    {
        panelType = type;
        UpdatePanelType();
    }

    /// <summary>
    /// Starts from ResetPanel's blank state, so each case only turns on what it needs. Local slots
    /// add the player number and leave info, online slots add the remote name, and custom slots add
    /// both. Unused slots show a join or waiting panel instead. UNKNOWN_CHALLENGER shows its panel
    /// whether or not the slot is in use.
    /// </summary>
    void UpdatePanelType()
    {
        ResetPanel();
        switch (panelType)
        {
            case CharPanelType.LOCAL_PLAYER_SLOT:
            {
                if (isInUse)
                {
                    ToggleCharElements(true);
                    ToggleLocalPlayerElements(true);
                }
                else
                {
                    pressToJoinPanel.gameObject.SetActive(true);
                }
                break;
            }
            case CharPanelType.AVAILABLE_ONLINE_PARTY_SLOT:
            case CharPanelType.ONLINE_PARTY_SLOT:
            {
                if (isInUse)
                {
                    ToggleCharElements(true);
                    ToggleRemotePlayerElements(true);
                }
                else
                {
                    waitingForPlayerPanel.gameObject.SetActive(true);
                }
                break;
            }
            case CharPanelType.CUSTOM_SLOT:
            {
                if (isInUse)
                {
                    ToggleCharElements(true);
                    ToggleLocalPlayerElements(true);
                    ToggleRemotePlayerElements(true);
                }
                else
                {
                    waitingForPlayerPanel.gameObject.SetActive(true);
                }
                break;
            }
            case CharPanelType.UNKNOWN_CHALLENGER:
            {
                unknownChallengerPanel.gameObject.SetActive(true);
                break;
            }
            default:
                break;
        }
    }

    /// <summary>
    /// The model is switched by activating its GameObject. The name, type and background are
    /// switched by enabling only their component.
    /// </summary>
    void ToggleCharElements(bool active)
    {
        charBG.enabled          = active;
        charModel.gameObject.SetActive(active);
        charNameText.enabled    = active;
        charTypeText.enabled    = active;
        charTypeImage.enabled   = active;
    }

    void ToggleLocalPlayerElements(bool active)
    {
        playerNumberText.enabled                = active;
        leavePlayInfoPanel.gameObject.SetActive(active);
    }

    void ToggleRemotePlayerElements(bool active)
    {
        playerNameText.enabled  = active;
    }

    /// <summary>
    /// Shows or hides the character elements together with the edit panel and records
    /// isEditingPlayer. Player-number and name elements are left as they are.
    /// </summary>
    public void ToggleEditPlayerPanel(bool active)
    {
        ToggleCharElements(active);
        isEditingPlayer = active;
        editPlayerPanel.gameObject.SetActive(active);
    }

    /// <summary>
    /// Returns the slot to an unlocked, blank state. The slot colour comes from the container's
    /// team default, the background animation stops, and all character and player elements are
    /// hidden.
    /// </summary>
    public void ResetPanel()
    {
        isCharLocked = false;

        slotBG.color = teamByContainer == 1 ? defaultSlotColorTeam1 : defaultSlotColorTeam2;
        
        bgAnim.Stop();

        ToggleCharElements(false);
        ToggleLocalPlayerElements(false);
        ToggleRemotePlayerElements(false);

        // AnimateTeamSelectIntoView is a toggle, so calling it while the view is open slides it
        // closed. If another slide is running the call is dropped and the view stays open.
        if (isTeamSelectActive)
        { 
            AnimateTeamSelectIntoView(); 
        }

        pressToJoinPanel.gameObject.SetActive(false);
        unknownChallengerPanel.gameObject.SetActive(false);
        waitingForPlayerPanel.gameObject.SetActive(false);
        // Re-shown here because AnimateCharLockedWithTeamSelect hides the label and arrow images
        // on lock.
        chooseTeamLabel.gameObject.SetActive(true);
        leftArrow.GetComponent<Image>().enabled = true;
        rightArrow.GetComponent<Image>().enabled = true;
    }

    public void SideArrowPressed()
    {
    }

    public void UpdateUI(PlayerInfo _pInfo = null)
    {
        // A passed PlayerInfo replaces the bound one. With none passed, the last bound player is
        // reused. Nothing happens if there is no player or it has no menu player.
        if (_pInfo != null)
        {
            pInfo = _pInfo;
        }
        else if (pInfo == null)
        {
            return;
        }

        if (pInfo.menuPlayer == null)
        {
            return;
        }

        int characterIndex      = pInfo.menuPlayer.selectedIndex;
        // selectedIndex indexes charactersData directly, so it must be within that array's range.
        var charData            = charSelectPanel.charactersData[characterIndex];
        
        // Team 1 gets -1 and team 2 gets +1. The background is scaled by the opposite sign and the
        // model by this sign. In team 1 the background's x scale is 1 and the model's is -|x|;
        // team 2 mirrors both.
        float horizontalFlip = teamByContainer == 1 ? -1 : 1;

        charBG.sprite = charData.charBg;
        charBG.rectTransform.localScale = new Vector3(-horizontalFlip, 1f, 1f);
        
        charModel.runtimeAnimatorController     = charData.charAnimator;

        // Abs keeps the current magnitude, for example 0.65 while a detail or team view is open,
        // and sets only the sign. z is forced to 1.
        charModel.transform.localScale = new Vector3(Mathf.Abs(charModel.transform.localScale.x) * horizontalFlip, charModel.transform.localScale.y, 1f);

        // Toggling the Animator off and on restarts it with the newly assigned controller.
        charModel.enabled = false;
        charModel.enabled = true;

        // For example, displayPlayerNumber 2 gives "P2".
        playerNumberText.text       = "P" + pInfo.displayPlayerNumber;
        charNameText.text           = charData.charName.ToUpper();
        charTypeText.SetLocalizedText(charData.charType);
        charTypeImage.sprite        = charData.charUltimateType;

        // 0 means no team is wanted yet, so the frame colour and font materials keep their current
        // values.
        if(pInfo.menuPlayer.teamIWantToSelect != 0)
        {
            UpdateTeam(pInfo.menuPlayer.teamIWantToSelect);
        }

        playerNameText.text         = pInfo.userDisplayName;

        // The hint key depends on progress. UNLOCK_CHARSELECT is used when the character is chosen
        // and, in team modes, the team too. BACK_CHARSELECT is used when only the character is
        // chosen in a team mode. LEAVE_CHARSELECT is used before any character is chosen.
        if (pInfo.menuPlayer.isCharSelected && (!GameManager.instance.gameModeHasTeamSelect || pInfo.menuPlayer.isTeamSelected))
        {
            backInfoText.text = LocalizationManager.Get("UNLOCK_CHARSELECT");
        }
        else if (GameManager.instance.gameModeHasTeamSelect && pInfo.menuPlayer.isCharSelected && !pInfo.menuPlayer.isTeamSelected)
        {
            backInfoText.text = LocalizationManager.Get("BACK_CHARSELECT");
        }
        else if(!pInfo.menuPlayer.isCharSelected)
        {
            backInfoText.text = LocalizationManager.Get("LEAVE_CHARSELECT");
        }

        // Any value other than 1, including 0, picks team 2's colour here and the RED label below.
        Color bannerColor       = pInfo.menuPlayer.teamIWantToSelect == 1 ? team1Color : team2Color;
        teamBanner.color        = bannerColor;
        teamDivider.sprite      = charData.charSkills.divider;

        // A locked slot takes the banner colour. Otherwise it takes the default colour of the
        // wanted team, which may differ from the container's team used in ResetPanel.
        slotBG.color = isCharLocked ? bannerColor :
            pInfo.menuPlayer.teamIWantToSelect == 1 ? defaultSlotColorTeam1 : defaultSlotColorTeam2;

        teamSelectedLabel.text = LocalizationManager.Get(pInfo.menuPlayer.teamIWantToSelect == 1 ? "BLUE" : "RED");

        if(pInfo.menuPlayer.denySameChar)
        {
            // Shake ignores calls while a shake is running, so repeated UpdateUI calls while
            // denySameChar stays true do not stack shakes.
            Shake();
        }

        divider.sprite          = charData.charSkills.divider;
        icon1.sprite            = charData.charSkills.icon1;
        title1.text             = charData.charSkills.title1;
        // Each skill row takes its icon and title from the character data. Its overlay colour is
        // looked up on CharSelectPanel from the skill's type.
        overlay1.color          = charSelectPanel.ColorForSkillType(charData.charSkills.type1);

        icon2.sprite            = charData.charSkills.icon2;
        title2.text             = charData.charSkills.title2;
        overlay2.color          = charSelectPanel.ColorForSkillType(charData.charSkills.type2);
        
        icon3.sprite            = charData.charSkills.icon3;
        title3.text             = charData.charSkills.title3;
        overlay3.color          = charSelectPanel.ColorForSkillType(charData.charSkills.type3);
        
        icon4.sprite            = charData.charSkills.icon4;
        title4.text             = charData.charSkills.title4;
        overlay4.color          = charSelectPanel.ColorForSkillType(charData.charSkills.type4);
    }

    public void UpdateTeam(int? team = null)
    {
        // With no argument, the team comes from the container. Team 1 gets team 1's frame colour
        // and font materials, and any other number gets team 2's.
        int teamNumber = 0;
        if(team != null)
        {
            teamNumber = (int)team;
        }
        else
        {
            teamNumber = teamByContainer;
        }

        if (teamNumber == 1)
        {
            teamFrame.color             = team1Color;
            playerNumberText.fontMaterial = retroStrikeTeam1Mat;
            playerNameText.fontMaterial   = helvetiPixelTeam1Mat;
        }
        else
        {
            teamFrame.color             = team2Color;
            playerNumberText.fontMaterial = retroStrikeTeam2Mat;
            playerNameText.fontMaterial   = helvetiPixelTeam2Mat;
        }
    }

    public void CharLocked()
    {
        // Ignored while already locked, so the Selected trigger and the background animation start
        // only once per lock.
        if(isCharLocked) { return; }
        charModel.SetTrigger("Selected");
        isCharLocked = true;
        frameAnim.SetBool("Locked", true);

        if(StoryManager.Instance.isCampaign)
        {
            // In campaign mode the leave-info panel is hidden outright. In every mode it still
            // slides to y -190, and CharUnlocked slides it back to -219.
            leavePlayInfoPanel.gameObject.SetActive(false);
        }

        leavePlayInfoPanel.DOAnchorPos(new Vector2(-2,-190), 0.15f)
            .SetEase(Ease.OutQuad);

        if (GameManager.instance.gameModeHasTeamSelect)
        {
            // In team-select modes the team panel is raised and its arrows and label hidden. This
            // is skipped if another slide is running.
            AnimateCharLockedWithTeamSelect(true);
        }

        bgAnim.Play();

        // Records CONTROLLER_XBOX when the Submit action came from a joystick and MOUSE otherwise.
        // Free slots read player 1's value in Update.
        inputMethodAtCharLockTime = pInfo.charController.playerInput.IsCurrentInputSource("Submit", ControllerType.Joystick)
            ? GameInputManager.UIInputMethod.CONTROLLER_XBOX
            : GameInputManager.UIInputMethod.MOUSE;
    }

    public void CharUnlocked()
    {
        // Mirrors CharLocked. It runs even when the slot is already unlocked, replaying the slide
        // and stopping the background animation again.
        isCharLocked = false;
        frameAnim.SetBool("Locked", false);

        if(StoryManager.Instance.isCampaign)
        {
            leavePlayInfoPanel.gameObject.SetActive(true);
        }

        leavePlayInfoPanel.DOAnchorPos(new Vector2(-2, -219), 0.15f)
            .SetEase(Ease.OutQuad);

        if(GameManager.instance.gameModeHasTeamSelect)
        {
            AnimateCharLockedWithTeamSelect(false);
        }

        bgAnim.Stop();
    }

    /// <summary>
    /// Toggle. Each accepted call flips _isDetailActive and slides every element to the matching
    /// layout over 0.15 s, with all tweens starting at time 0. Open: name to y -84, type panel to
    /// -101, details to 0, model to -36 at 0.65 scale, background alpha to 0.5. Closed: -187, -203,
    /// -136 and -109 at full scale, alpha 1. A call made during any slide is dropped without
    /// flipping the flag.
    /// </summary>
    public void AnimateDetailViewIntoView()
    {
        if (_isAnimatingDetails) { return; }
        _isAnimatingDetails = true;

        _isDetailActive = !_isDetailActive;

        float animDuration              = 0.15f;
        Ease tweenEase                  = Ease.OutQuad;

        // Moves the type text's parent RectTransform, so everything under that parent moves
        // together.
        RectTransform charTypePanel     = charTypeText.rectTransform.parent.GetComponent<RectTransform>();
        RectTransform charModelRect     = charModel.GetComponent<RectTransform>();

        TweenCallback animationComplete = () =>
        {
            _isAnimatingDetails = false;
        };

        if (_isDetailActive)
        {
            Sequence animationSequence = DOTween.Sequence();
            // Sign keeps the model's team mirroring while its size changes. For example, a team 1
            // model at x -1 scales to -0.65.
            animationSequence
                .Append(charNameText.rectTransform.DOAnchorPos(new Vector2(charNameText.rectTransform.anchoredPosition.x, -84), animDuration).SetEase(tweenEase))
                .Insert(0, charTypePanel.DOAnchorPos(new Vector2(charTypePanel.anchoredPosition.x, -101), animDuration).SetEase(tweenEase))
                .Insert(0, charDetailsPanelContainer.DOAnchorPos(new Vector2(charDetailsPanelContainer.anchoredPosition.x, 0), animDuration).SetEase(tweenEase))
                .Insert(0, charModelRect.DOAnchorPos(new Vector2(charModelRect.anchoredPosition.x, -36f), animDuration).SetEase(tweenEase))
                .Insert(0, charModelRect.DOScale(new Vector3(0.65f * Mathf.Sign(charModelRect.localScale.x), 0.65f, 1.0f), animDuration).SetEase(tweenEase))
                .Insert(0, charBG.DOColor(new Color(255, 255, 255, 0.5f), animDuration).SetEase(tweenEase))
                .OnComplete(animationComplete);
        }
        else
        {
            Sequence animationSequence = DOTween.Sequence();
            animationSequence
                .Append(charNameText.rectTransform.DOAnchorPos(new Vector2(charNameText.rectTransform.anchoredPosition.x, -187), animDuration).SetEase(tweenEase))
                .Insert(0, charTypePanel.DOAnchorPos(new Vector2(charTypePanel.anchoredPosition.x, -203), animDuration).SetEase(tweenEase))
                .Insert(0, charDetailsPanelContainer.DOAnchorPos(new Vector2(charDetailsPanelContainer.anchoredPosition.x, -136), animDuration).SetEase(tweenEase))
                .Insert(0, charModelRect.DOAnchorPos(new Vector2(charModelRect.anchoredPosition.x, -109f), animDuration).SetEase(tweenEase))
                .Insert(0, charModelRect.DOScale(new Vector3(1f * Mathf.Sign(charModelRect.localScale.x), 1f, 1.0f), animDuration).SetEase(tweenEase))
                .Insert(0, charBG.DOColor(new Color(255, 255, 255, 1), animDuration).SetEase(tweenEase))
                .OnComplete(animationComplete);
        }        
    }

    /// <summary>
    /// Toggle with the same timing and y targets as the detail view. It moves the whole name
    /// container instead of just the name text, and fades the first two name dividers in or out, so
    /// charNameDividers needs at least two entries. Because both views share the busy flag, a call
    /// during a detail slide is dropped.
    /// </summary>
    public void AnimateTeamSelectIntoView()
    {
        if (_isAnimatingDetails) { return; }
        _isAnimatingDetails = true;

        _isTeamSelectActive = !_isTeamSelectActive;

        float animDuration              = 0.15f;
        Ease tweenEase                  = Ease.OutQuad;

        RectTransform charTypePanel     = charTypeText.rectTransform.parent.GetComponent<RectTransform>();
        RectTransform charModelRect     = charModel.GetComponent<RectTransform>();

        TweenCallback animationComplete = () =>
        {
            _isAnimatingDetails = false;
        };

        if (_isTeamSelectActive)
        {
            Sequence animationSequence = DOTween.Sequence();
            animationSequence
                .Append(charNameContainer.DOAnchorPos(new Vector2(charNameContainer.anchoredPosition.x, -84), animDuration).SetEase(tweenEase))
                .Insert(0, charTypePanel.DOAnchorPos(new Vector2(charTypePanel.anchoredPosition.x, -101), animDuration).SetEase(tweenEase))
                .Insert(0, teamSelectPanelContainer.DOAnchorPos(new Vector2(teamSelectPanelContainer.anchoredPosition.x, 0), animDuration).SetEase(tweenEase))
                .Insert(0, charNameDividers[0].DOFade(1, animDuration).SetEase(tweenEase))
                .Insert(0, charNameDividers[1].DOFade(1, animDuration).SetEase(tweenEase))
                .Insert(0, charModelRect.DOAnchorPos(new Vector2(charModelRect.anchoredPosition.x, -36f), animDuration).SetEase(tweenEase))
                .Insert(0, charModelRect.DOScale(new Vector3(0.65f * Mathf.Sign(charModelRect.localScale.x), 0.65f, 1.0f), animDuration).SetEase(tweenEase))
                .Insert(0, charBG.DOColor(new Color(255, 255, 255, 0.5f), animDuration).SetEase(tweenEase))
                .OnComplete(animationComplete);
        }
        else
        {
            Sequence animationSequence = DOTween.Sequence();
            animationSequence
                .Append(charNameContainer.DOAnchorPos(new Vector2(charNameContainer.anchoredPosition.x, -187), animDuration).SetEase(tweenEase))
                .Insert(0, charTypePanel.DOAnchorPos(new Vector2(charTypePanel.anchoredPosition.x, -203), animDuration).SetEase(tweenEase))
                .Insert(0, teamSelectPanelContainer.DOAnchorPos(new Vector2(teamSelectPanelContainer.anchoredPosition.x, -136), animDuration).SetEase(tweenEase))
                .Insert(0, charNameDividers[0].DOFade(0, animDuration).SetEase(tweenEase))
                .Insert(0, charNameDividers[1].DOFade(0, animDuration).SetEase(tweenEase))
                .Insert(0, charModelRect.DOAnchorPos(new Vector2(charModelRect.anchoredPosition.x, -109f), animDuration).SetEase(tweenEase))
                .Insert(0, charModelRect.DOScale(new Vector3(1f * Mathf.Sign(charModelRect.localScale.x), 1f, 1.0f), animDuration).SetEase(tweenEase))
                .Insert(0, charBG.DOColor(new Color(255, 255, 255, 1), animDuration).SetEase(tweenEase))
                .OnComplete(animationComplete);
        }        
    }

    /// <summary>
    /// When a slide is running, the method returns before touching the label and arrows, so they
    /// keep their previous state.
    /// </summary>
    public void AnimateCharLockedWithTeamSelect(bool locked)
    {
        if (_isAnimatingDetails) { return; }

        chooseTeamLabel.gameObject.SetActive(!locked);
        leftArrow.GetComponent<Image>().enabled = !locked;
        rightArrow.GetComponent<Image>().enabled = !locked;

        _isAnimatingDetails = true;

        float animDuration = 0.15f;
        Ease tweenEase = Ease.OutQuad;

        TweenCallback animationComplete = () =>
        {
            _isAnimatingDetails = false;
        };

        if (locked)
        {
            // On lock, the banner's sprite animation freezes at its end and the team panel rises
            // to y 15. On unlock, the animation resumes and the panel returns to y 0.
            teamBanner.GetComponent<SpriteAnimation>().PauseAtPercentage(1f);
            Sequence animationSequence = DOTween.Sequence();
            animationSequence
                .Append(teamSelectPanelContainer.DOAnchorPos(new Vector2(teamSelectPanelContainer.anchoredPosition.x, 15), animDuration).SetEase(tweenEase))
                .OnComplete(animationComplete);
        }
        else
        {
            teamBanner.GetComponent<SpriteAnimation>().Resume();
            Sequence animationSequence = DOTween.Sequence();
            animationSequence
                .Append(teamSelectPanelContainer.DOAnchorPos(new Vector2(teamSelectPanelContainer.anchoredPosition.x, 0), animDuration).SetEase(tweenEase))
                .OnComplete(animationComplete);
        }
    }

    /// <summary>
    /// Shakes the slot's anchored position for 0.2 s with strength 10, vibrato 100 and randomness
    /// 90, fading out. It then snaps back to the position saved at the start, so repeated shakes
    /// leave no drift.
    /// </summary>
    public void Shake()
    {
        if (shaking) return;

        shaking = true;
        RectTransform myRect = GetComponent<RectTransform>();
        Vector2 originPos = myRect.anchoredPosition;

        myRect.DOShakeAnchorPos(0.2f, 10, 100, 90, false, true).OnComplete(() =>
        {
            myRect.anchoredPosition = originPos;
            shaking = false;
        });
    }
}
