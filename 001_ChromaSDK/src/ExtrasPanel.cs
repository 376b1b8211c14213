/*
 * Runs the extras menu, which switches between a stats panel, a self-scrolling credits panel and a
 * Twitch panel, using tab buttons or player 0's nav actions. Every tab change, whether from input,
 * PresentScreen or the index property, ends in SideButtonPressed. That method hides all panels,
 * shows the chosen one and rebuilds scroll navigation. Stats are read from Storage as four-slot
 * arrays each time the screen is presented. Credits are built in Start from an XML asset into
 * prefab instances under the credits panel, which are tracked so they can be destroyed before a
 * rebuild.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using TMPro;
using DG.Tweening;
using Rewired.Integration.UnityUI;
using System;

using Rewired;
using System.Collections.Generic;
using System.Xml;
using Fightpainter.UI;

public class ExtrasPanel : MenuPanel
{
    [Header("---Nav Elements---")]
    public TabButton[] navButtons;

    public PlatformContextButton navLeftBtn;
    public PlatformContextButton navRightBtn;

    public Selectable contentPanelToFocus;
    public ScrollRect scrollRect;

    public RectTransform statsPanel;
    public RectTransform creditsPanel;

    [Header("---Stats Elements---")]
    public RectTransform timePlayed;
    public RectTransform gamesPlayed;
    public RectTransform gamesWon;
    public RectTransform ties;
    public RectTransform damageDone;
    public RectTransform damageTaken;
    public RectTransform kills;
    public RectTransform deaths;
    public RectTransform shotsFired;
    public RectTransform shotsHit;
    public RectTransform accuracy;
    public RectTransform headshots;
    public RectTransform blocks;

    [Header("---Twitch---")]
    public RectTransform twitchPanel;

    [Header("---Credits---")]
    public TextAsset creditsData;

    public GameObject namePrefab;

    public TextMeshProUGUI title;
    public TextMeshProUGUI version;

    public List<GameObject> sectionHeaderPrefabs;
    public List<GameObject> sectionDividerPrefab;

    /// <summary>
    /// Every header, name and divider that LoadSection instantiates; Start destroys these before
    /// rebuilding so the credits are not duplicated.
    /// </summary>
    private List<GameObject> creditsObjects;

    /// <summary>
    /// Handle of the running ScrollCredits coroutine, or null when no auto-scroll is active; both
    /// StopAutoScroll and the coroutine itself clear it.
    /// </summary>
    private Coroutine _creditsRoutine = null;

    private RewiredStandaloneInputModule _inputModule;
    /// <summary>
    /// Looked up lazily from the current EventSystem; it stays null, and is looked up again on the
    /// next access, while the active module is not a RewiredStandaloneInputModule.
    /// </summary>
    private RewiredStandaloneInputModule inputModule
    {
        get
        {
            if (_inputModule == null)
            {
                _inputModule = EventSystem.current.currentInputModule as RewiredStandaloneInputModule;
            }
            return _inputModule;
        }
        set
        {
            _inputModule = value;
        }
    }

    FPNavigationGroup _fpNav;
    /// <summary>
    /// Fetched lazily from the scroll rect's object; SideButtonPressed uses it to rebuild and
    /// select navigation after each panel switch.
    /// </summary>
    FPNavigationGroup fpNav
    {
        get
        {
            if (_fpNav == null)
                _fpNav = scrollRect.GetComponent<FPNavigationGroup>();
            return _fpNav;
        }
        set
        {
            _fpNav = value;
        }
    }

    /// <summary>
    /// Destroys any credits instances left from an earlier build, rebuilds them from the XML and
    /// opens the first tab.
    /// </summary>
    void Start()
    {
        if (creditsObjects != null)
        {
            foreach (GameObject obj in creditsObjects)
            {
                Destroy(obj);
            }
        }

        creditsObjects = new List<GameObject>();
        LoadCredits();

        currentlySelectedTabIndex = 0;
    }

    public override void OnEnable()
    {
        // Resets to the first tab only once an input module can be resolved.
        if(inputModule != null)
        {
            currentlySelectedTabIndex = 0;
        }
    }

    void Update()
    {
        // Navleft steps the index up and NavRight steps it down; the property setter wraps
        // out-of-range values and performs the actual switch.
        if (ReInput.players.GetPlayer(0).GetButtonDown("Navleft"))
        {
            currentlySelectedTabIndex++;
            navLeftBtn.ButtonPressed();
        }
        if (ReInput.players.GetPlayer(0).GetButtonDown("NavRight"))
        {
            currentlySelectedTabIndex--;
            navRightBtn.ButtonPressed();
        }
    }

    void ResetInstructionImages()
    {
    }

    /// <summary>
    /// The getter returns the position of the first tab whose isSelected is set, or -1 if none is.
    /// The setter wraps the requested index (past the end to 0, below 0 to the last tab), notes
    /// whether the move goes forward, and skips tab 2 when it is inactive. Example with three tabs
    /// and tab 2 hidden: from tab 1, a value of 2 is greater than 1, so the forward flag sends it
    /// to 0.
    /// </summary>
    private int currentlySelectedTabIndex
    {
        get
        {
            int index = 0;
            foreach (TabButton button in navButtons)
            {
                if (button.isSelected)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
        set
        {
            int currentIndex = currentlySelectedTabIndex;
            int nextIndex = 0;
            bool pressLeftBtn = false;
            // Wrapping past the end from the last tab counts as a forward move even though 0 is
            // not greater than the current index.
            if (value > (navButtons.Length - 1))
            {
                if (currentIndex == (navButtons.Length - 1))
                {
                    pressLeftBtn = true;
                }
                nextIndex = 0;
            }

            else if (value < 0)
            {
                if (currentIndex == 0)
                {
                    pressLeftBtn = false;
                }
                nextIndex = (navButtons.Length - 1);
            }
            else
                nextIndex = value;

            // When no tab is selected the current index is -1, so any target counts as forward.
            if (nextIndex > currentIndex)
            {
                pressLeftBtn = true;
            }

            // Tab 2 is the only tab this check can skip; activeInHierarchy also treats it as
            // hidden when a parent is inactive.
            if (nextIndex == 2 && !navButtons[2].gameObject.activeInHierarchy)
            {
                if (pressLeftBtn)
                {
                    nextIndex = 0;
                }
                else
                {
                    nextIndex = 1;
                }
            }

            SideButtonPressed(nextIndex);
        }
    }


    /// <summary>
    /// Restores one-element-per-press movement, which the stats panel turns off.
    /// </summary>
    public override void DismissScreen(Vector2 dir)
    {
        gameObject.SetActive(false);
        inputModule.MoveOneElementPerAxisPress = true;
    }

    /// <summary>
    /// Fresh stats are loaded before the first tab opens, so the stats panel shows current values;
    /// then the top title and button slots are set.
    /// </summary>
    public override void PresentScreen(Vector2 dir)
    {
        gameObject.SetActive(true);
        UpdateStats();
        SideButtonPressed(0);

        FireOnTopTitlesChanged(0, false);
        FireOnTopTitlesChanged(1, true, "EXTRAS_00000000000001d7");

        FireOnTopButtonsChanged(0, false);
        FireOnTopButtonsChanged(1, true, "Back");
    }

    public override bool UndoPressed()
    {
        return true;
    }

    /// <summary>
    /// Hides all three panels and restores one-step axis navigation; each focus method calls this
    /// first so that only its own panel stays visible.
    /// </summary>
    void ToggleAllPanelsOff()
    {
        statsPanel.gameObject.SetActive(false);
        twitchPanel.gameObject.SetActive(false);
        creditsPanel.gameObject.SetActive(false);
        inputModule.MoveOneElementPerAxisPress = true;
    }

    public void StatsBtnFocused()
    {
        ToggleAllPanelsOff();
        StopAutoScroll();
        statsPanel.gameObject.SetActive(true);
        scrollRect.verticalScrollbar.gameObject.SetActive(true);
        // Stats is the only panel that turns off one-element-per-press movement;
        // ToggleAllPanelsOff restores it on the next switch.
        inputModule.MoveOneElementPerAxisPress = false;

        // Requires an FPSnapScrollView among the children; without one, the following calls throw
        // a NullReferenceException.
        FPSnapScrollView snap = GetComponentInChildren<FPSnapScrollView>();
        snap.UpdateHierarchy();
        snap.snapToEdges = true;
        snap.shouldSnap = true;
    }

    public void TwitchBtnFocused()
    {
        ToggleAllPanelsOff();
        StopAutoScroll();
        twitchPanel.gameObject.SetActive(true);
    }

    public void AchievementsBtnPressed()
    {
        // Opens the Steam overlay on its achievements page without changing tabs or panels.
        Steamworks.SteamFriends.ActivateGameOverlay("Achievements");
    }

    public void CreditsBtnFocused()
    {
        ToggleAllPanelsOff();
        StopAutoScroll();
        creditsPanel.gameObject.SetActive(true);
        // The scrollbar is hidden while the credits scroll themselves.
        scrollRect.verticalScrollbar.gameObject.SetActive(false);
        // Any earlier auto-scroll was stopped just above, so at most one ScrollCredits runs at a
        // time.
        _creditsRoutine = StartCoroutine(ScrollCredits());
    }

    /// <summary>
    /// Stops the credits auto-scroll if one is running and returns the view to the top (normalized
    /// 1); otherwise it does nothing.
    /// </summary>
    void StopAutoScroll()
    {
        if(_creditsRoutine != null)
        {
            StopCoroutine(_creditsRoutine);
            scrollRect.verticalNormalizedPosition = 1f;
            _creditsRoutine = null;
        }
    }

    /// <summary>
    /// Central tab switch: it clears focus on every tab, focuses the chosen one, shows its panel,
    /// then rebuilds navigation and scrolls to the top. An index outside navButtons throws. An
    /// index above 2 that still fits the array focuses its tab without switching panels.
    /// </summary>
    public void SideButtonPressed(int index)
    {
        foreach(TabButton btn in navButtons)
        {
            btn.TabFocused(false);
        }
        navButtons[index].TabFocused(true);
        switch (index)
        {
            case 0:
                StatsBtnFocused();
                break;
            case 1:
                CreditsBtnFocused();
                break;
            case 2:
                TwitchBtnFocused();
                break;
        }
        // Navigation is rebuilt after the panel switch so that it reflects the newly active
        // content.
        fpNav.RebuildNavigation();
        fpNav.Select();
        // This runs after the focus methods, so every tab opens at the top.
        scrollRect.verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// Waits 0.7 s, then sets an upward velocity of 15 every frame so the ScrollRect keeps moving
    /// the content until the normalized y reaches 0, the bottom. Clearing the handle at the end
    /// lets StopAutoScroll skip its reset.
    /// </summary>
    IEnumerator ScrollCredits()
    {
        yield return new WaitForSeconds(0.7f);

        while (scrollRect.normalizedPosition.y > 0f)
        {
            scrollRect.velocity = new Vector2(0f, 15f);

            yield return null;
        }
        _creditsRoutine = null;
    }

    /// <summary>
    /// Each Storage.GetInt call fills a four-slot array for one stat key in the order Overall,
    /// Local, Online_QP, Online_Ranked, which is how SetStatWithValues reads them.
    /// </summary>
    void UpdateStats()
    {
        int[] value = new int[4];
        Storage.GetInt("time_played", value);
        SetStatWithValues(timePlayed, value, "h");
        int[] value2 = new int[4];
        Storage.GetInt("games_played", value2);
        SetStatWithValues(gamesPlayed, value2);
        int[] value3 = new int[4];
        Storage.GetInt("games_won", value3);
        SetStatWithValues(gamesWon, value3);
        int[] value4 = new int[4];
        Storage.GetInt("games_tied", value4);
        SetStatWithValues(ties, value4);

        int[] value5 = new int[4];
        Storage.GetInt(PlayerInfo.PlayerStatsToString(PlayerInfo.PlayerStats.DAMAGE_DONE), value5);
        SetStatWithValues(damageDone, value5);
        int[] value6 = new int[4];
        Storage.GetInt(PlayerInfo.PlayerStatsToString(PlayerInfo.PlayerStats.DAMAGE_TAKEN), value6);
        SetStatWithValues(damageTaken, value6);
        int[] value7 = new int[4];
        Storage.GetInt(PlayerInfo.PlayerStatsToString(PlayerInfo.PlayerStats.KILLING_BLOW), value7);
        SetStatWithValues(kills, value7);
        int[] value8 = new int[4];
        Storage.GetInt(PlayerInfo.PlayerStatsToString(PlayerInfo.PlayerStats.DEATH_COUNT), value8);
        SetStatWithValues(deaths, value8);

        int[] value9 = new int[4];
        Storage.GetInt(PlayerInfo.PlayerStatsToString(PlayerInfo.PlayerStats.SHOT_COUNT), value9);
        SetStatWithValues(shotsFired, value9);
        int[] value10 = new int[4];
        Storage.GetInt("shots_hit", value10);
        SetStatWithValues(shotsHit, value10);
        int[] value11 = new int[4];
        Storage.GetInt(PlayerInfo.PlayerStatsToString(PlayerInfo.PlayerStats.HEADSHOT_DONE), value11);
        SetStatWithValues(headshots, value11);

        // Accuracy is derived per slot as hits over shots, truncated to a whole percent, or 0 when
        // no shots were fired. For example, 30 hits out of 120 shots gives 25, shown as 25%.
        int[] value12 = new int[]
        {
            value9[0] != 0 ? (int)(((float)value10[0] / (float)value9[0]) * 100) : 0,
            value9[1] != 0 ? (int)(((float)value10[1] / (float)value9[1]) * 100) : 0,
            value9[2] != 0 ? (int)(((float)value10[2] / (float)value9[2]) * 100) : 0,
            value9[3] != 0 ? (int)(((float)value10[3] / (float)value9[3]) * 100) : 0
        };
        SetStatWithValues(accuracy, value12, "%");
        int[] value13 = new int[4];
        Storage.GetInt(PlayerInfo.PlayerStatsToString(PlayerInfo.PlayerStats.BLOCK), value13);
        SetStatWithValues(blocks, value13);
    }

    /// <summary>
    /// Writes one stat row by matching each TextMeshProUGUI child to a slot by object name. The
    /// child named title is left alone, and any other unmatched name gets 0. A slot whose value is
    /// -1 is also skipped.
    /// </summary>
    void SetStatWithValues(RectTransform obj, int[] values, string specialCharacter = "")
    {
        TextMeshProUGUI[] texts = obj.GetComponentsInChildren<TextMeshProUGUI>();
        foreach(TextMeshProUGUI text in texts)
        {
            int val = 0;
            switch (text.gameObject.name)
            {
                case "title":
                    val = -1;
                    break;
                case "Overall":
                    val = values[0];
                    break;
                case "Local":
                    val = values[1];
                    break;
                case "Online_QP":
                    val = values[2];
                    break;
                case "Online_Ranked":
                    val = values[3];
                    break;
            }
            if (val == -1)
                continue;
            // "h" formats a minute count as hours and minutes: 125 becomes 2h5m and 45 becomes
            // 45m.
            if (specialCharacter == "h")
            {
                int hours = val / 60;
                string strHours = hours > 0 ? hours + "h" : string.Empty;
                int min = val % 60;
                text.text = strHours + min + "m";
            }
            else
            {
                string decimals = string.Empty;
                string suffix = specialCharacter;
                // Values above 1000 get a K or M suffix with three truncated decimals, which
                // replaces specialCharacter. For example, 1500 becomes 1.500K, and 2345678 becomes
                // 2.345M because the remainder .345678 is cut to four characters. Exactly 1000
                // falls into neither branch and prints as 1000.
                if(val > 1000 && val < 1000000)
                {
                    int rest = val % 1000;
                    decimals = "." + rest.ToString("000");
                    val = val / 1000;
                    suffix = "K";
                }
                else if(val >= 1000000)
                {
                    int rest = val % 1000000;
                    decimals = "." + rest.ToString("000000");
                    val = val / 1000000;
                    suffix = "M";
                }

                if (decimals.Length > 4)
                    decimals = decimals.Substring(0, 4);

                text.text = val + decimals + suffix;
            }
        }
    }

    /// <summary>
    /// Parses the credits XML, fills the version label and builds one entry per section under the
    /// credits root; a parse failure is logged and leaves the credits empty.
    /// </summary>
    void LoadCredits()
    {
        XmlDocument xmlDoc = null;

        try
        {
            xmlDoc = new XmlDocument();
            // A null resolver keeps the parser from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(creditsData.text);
        }
        catch (Exception e)
        {
            Debug.LogError("Can't parse XML file for credits data: " + e.Message);
            return;
        }

        if (version != null)
        {
            version.text = "Version " + GameManager.instance.clientMajor + "." + GameManager.instance.clientMinor + "." + GameManager.instance.clientBuild + "(STEAM) / " + GameManager.instance.clientMajor + "." + GameManager.instance.clientMinor + "." + GameManager.instance.clientBuild + "(NETWORK)";
        }

        // The XML declaration node is named xml and is skipped silently; any other root-level node
        // apart from credits only logs a warning.
        foreach (XmlNode index in xmlDoc.ChildNodes)
        {
            if (index.Name == "credits")
            {
                foreach (XmlNode localIndex in index.ChildNodes)
                {
                    if (localIndex.Name == "section")
                    {
                        LoadSection(localIndex, 0);
                    }
                    else
                        Debug.LogWarning("Unknown node " + localIndex.Name + " for credits data!");
                }
            }
            else if (index.Name != "xml")
                Debug.LogWarning("Unknown node " + index.Name + " for root data!");
        }
    }

    /// <summary>
    /// Builds one section recursively: a header from sectionHeaderPrefabs at this depth, then each
    /// name entry and nested section in document order, then a divider from sectionDividerPrefab at
    /// this depth. Because both lists are indexed by depth, nesting deeper than either list throws.
    /// All instances go under creditsPanel in creation order and into creditsObjects.
    /// </summary>
    void LoadSection(XmlNode sectionNode, int sectionIndex)
    {
        // Section names are localization keys unless translation is set to false; a value that is
        // not a valid bool also turns translation off.
        bool translation = true;
        XmlAttribute translationAttribute = sectionNode.Attributes["translation"];

        if (translationAttribute != null && bool.TryParse(translationAttribute.Value, out translation) == false)
        {
            translation = false;
        }

        string sText = string.Empty;

        XmlAttribute nameAttribute = sectionNode.Attributes["name"];
        if (nameAttribute != null)
            sText = nameAttribute.Value;

        if (translation == true)
        {
            sText = LocalizationManager.Get(sText);
        }

        GameObject obj = (GameObject)Instantiate(sectionHeaderPrefabs[sectionIndex], creditsPanel.transform, false);
        TextMeshProUGUI _text = obj.GetComponent<TextMeshProUGUI>();

        if (_text != null)
        {
            _text.text = sText;
        }
        creditsObjects.Add(obj);


        foreach (XmlNode node in sectionNode)
        {
            if (node.Name == "name")
            {
                // The element text is shown as it is, unless the entry has a name attribute, which
                // is treated as a localization key and replaces it.
                sText = node.InnerText;

                XmlAttribute titleAttribute = node.Attributes["name"];
                if (titleAttribute != null)
                    sText = LocalizationManager.Get(titleAttribute.Value);

                obj = (GameObject)Instantiate(namePrefab, creditsPanel.transform, false);
                _text = obj.GetComponent<TextMeshProUGUI>();

                if (_text != null)
                {
                    _text.text = sText;
                }

                XmlAttribute heightAttribute = node.Attributes["height"];

                if (heightAttribute != null)
                {
                    LayoutElement element = obj.GetComponent<LayoutElement>();
                    if (element != null)
                    {
                        // Height must be an integer in invariant culture; anything else makes
                        // int.Parse throw out of LoadCredits, because only the XML parse is
                        // caught.
                        element.minHeight = int.Parse(heightAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }

                creditsObjects.Add(obj);
            }
            else if (node.Name == "section")
            {
                LoadSection(node, sectionIndex + 1);
            }
            else
                Debug.LogWarning("Unknown node " + node.Name + " for root data!");
        }
        // The divider is added after all children, so nested sections sit between their parent's
        // header and divider.
        obj = (GameObject)Instantiate(sectionDividerPrefab[sectionIndex], creditsPanel.transform, false);
        creditsObjects.Add(obj);
    }
}
