/*
 * Arena selection screen driven by Rewired input. Update lets players 0–3 move UI focus up or down
 * with wraparound and handles Submit. ButtonSelected lets only the commanding player apply a
 * choice through UpdateUI, which sets texts, map and GameManager's selected arena, reorders the
 * buttons, and in online play broadcasts the index. StageButtonPressed may first show a modifiers
 * panel, then either starts an online game or loads the stage scene locally. Online, Back toggles
 * a leave warning instead of leaving.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FPInput;
using WelneBex;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StageSelectPanel : MenuPanel
{
    public RectTransform leaveWarningPanel;

    public Image arenaBgImage;
    public TextMeshProUGUI arenaTitle;
    public TextMeshProUGUI arenaDescription;
    StageInfo.Arenas currentlySelectedArena;

    public Button[] arenaButtons;

    public RectTransform buttonsContainer;

    public RectTransform topArrow;
    public RectTransform botArrow;

    [Header("Map")][Space]
    public StagesMap map;

    /// <summary>
    /// Each entry pairs an arena with a sprite; its position in stagesProperties is the button
    /// index that UpdateUI reads.
    /// </summary>
    [System.Serializable]
    public struct StageSelectionProperties
    {
        public StageInfo.Arenas arenaToSelect;
        public Sprite bgImage;
    }
    public List<StageSelectionProperties> stagesProperties = new List<StageSelectionProperties>();
    
    /// <summary>
    /// Index of the arena last applied by UpdateUI; keyboard and pad navigation steps from it.
    /// </summary>
    private int _buttonSelectedIndex = 0;

    private Tweener topArrowTween;
    private Tweener botArrowTween;
    private Coroutine arrangeCR;

    /// <summary>
    /// Index last received from another player; non-commanding players fall back to it when their
    /// local focus changes.
    /// </summary>
    private int _lastRemoteSelectedButtonIndex = 0;
    
    [Header("Twitch Elements")]
    public RectTransform modifiersPanel;

    public override void OnEnable()
    {
        base.OnEnable();
        
        TweenParams arrowsTweenParams =
            new TweenParams().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutCubic);

        // Rewinding before Kill returns each arrow to its start position, so the new tween, built
        // from the current anchoredPosition, does not add another 3.5 offset each time the panel
        // is enabled.
        if (topArrowTween != null && topArrowTween.IsActive()) { topArrowTween.Rewind(); topArrowTween.Kill(); }
        if (botArrowTween != null && botArrowTween.IsActive()) { botArrowTween.Rewind(); botArrowTween.Kill(); }

        // Each arrow yoyos 3.5 units outward, the top one up and the bottom one down, every 0.2 s,
        // looping forever.
        topArrowTween = topArrow.DOAnchorPos(new Vector2(topArrow.anchoredPosition.x, topArrow.anchoredPosition.y + 3.5f), 0.2f).SetAs(arrowsTweenParams);
        botArrowTween = botArrow.DOAnchorPos(new Vector2(botArrow.anchoredPosition.x, botArrow.anchoredPosition.y - 3.5f), 0.2f).SetAs(arrowsTweenParams);

        topArrowTween.Play();
        botArrowTween.Play();
    }

    private void Update()
    {
        int newButtonSelectedIndex = 0;
        // All four players are polled, so any of them can navigate.
        for (int i = 0; i < 4; i++)
        {
            if (ReInput.players.GetPlayer(i).GetButtonDown("Down"))
            {
                // Steps wrap: with four buttons, Down from index 3 gives 4, which becomes 0.
                newButtonSelectedIndex = _buttonSelectedIndex + 1;
                if (newButtonSelectedIndex < 0)
                {
                    newButtonSelectedIndex = arenaButtons.Length - 1;
                }
                else if (newButtonSelectedIndex > arenaButtons.Length - 1)
                {
                    newButtonSelectedIndex = 0;
                }

                // Select only moves focus; _buttonSelectedIndex changes only when UpdateUI runs.
                arenaButtons[newButtonSelectedIndex].Select();
            }
            if (ReInput.players.GetPlayer(i).GetButtonDown("Up"))
            {
                // Up from index 0 gives −1, which wraps to the last button.
                newButtonSelectedIndex = _buttonSelectedIndex - 1;
                if (newButtonSelectedIndex < 0)
                {
                    newButtonSelectedIndex = arenaButtons.Length - 1;
                }
                else if (newButtonSelectedIndex > arenaButtons.Length - 1)
                {
                    newButtonSelectedIndex = 0;
                }

                arenaButtons[newButtonSelectedIndex].Select();
            }
            if (ReInput.players.GetPlayer(i).GetButtonDown("Submit"))
            {
                // Submit keeps the current index, refocuses that button and confirms it.
                newButtonSelectedIndex = _buttonSelectedIndex;
                arenaButtons[newButtonSelectedIndex].Select();
                StageButtonPressed();
            }
        }
    }

    public override void DismissScreen(Vector2 dir)
    {
        gameObject.SetActive(false);
    }

    public override void PresentScreen(Vector2 dir)
    {
        gameObject.SetActive(true);
        FireOnTopTitlesChanged(1, true, "ARENA SELECT");
        FireOnTopButtonsChanged(0, true, "Select");
        FireOnTopButtonsChanged(1, true, "Back");

        // Presenting always starts on the first arena.
        UpdateUI(0);
    }

    public override bool UndoPressed()
    {
        // Online, Back never leaves directly: the first press opens the warning with YesBtn
        // focused, the second closes it, and false is returned either way.
        if (GameManager.instance.isOnlinePlay)
        {
            if (!leaveWarningPanel.gameObject.activeInHierarchy)
            {
                leaveWarningPanel.gameObject.SetActive(true);
                Transform yesButton = leaveWarningPanel.Find("YesBtn");
                EventSystem.current.SetSelectedGameObject(yesButton.gameObject);
            }
            else
            {
                leaveWarningPanel.gameObject.SetActive(false);
            }
            return false;
        }
        
        LobbyManager.instance.lobbyInput.ButtonPressedBack();
        return true;
    }

    public void ButtonSelected(int buttonSelected)
    {
        // Only the commanding player's focus changes choose the arena; others reapply the last
        // remote index, so their own focus cannot change the selection.
        if(NetworkLobby.isCommandingPlayer)
        {
            UpdateUI(buttonSelected);
           
            if(GameManager.instance.isOnlinePlay)
            {
                // Message format is STAGE_SELECT:<local id>:<index>, using the index UpdateUI just
                // stored.
                NetworkLobby.Instance.SendTeamMessage("STAGE_SELECT:" + NetworkLobby.GetLocalID() + ":" + _buttonSelectedIndex);
            }
            
        } else {
            UpdateUI(_lastRemoteSelectedButtonIndex);
        }
    }

    
    
    private void UpdateUI(int buttonSelected)
    {
        _buttonSelectedIndex = buttonSelected;

        // buttonSelected must be a valid stagesProperties index; the localization keys are the
        // arena enum name plus _Title or _Desc.
        StageSelectionProperties props = stagesProperties[buttonSelected];
        arenaTitle.text = LocalizationManager.Get(props.arenaToSelect.ToString() + "_Title");
        arenaDescription.text = LocalizationManager.Get(props.arenaToSelect.ToString() + "_Desc");
        
        map.LerpMapTo(buttonSelected);

        currentlySelectedArena = props.arenaToSelect;
        GameManager.instance.stageInfo.selectedArena = currentlySelectedArena;

        if(arrangeCR != null)
            StopCoroutine(arrangeCR);

        // The coroutine does all its reordering before its single yield, so starting it applies
        // the new order at once.
        arrangeCR = StartCoroutine(RearrangeUI());
    }
    
    private IEnumerator RearrangeUI()
    {
        int arenaButtonsLength = arenaButtons.Length;
        Transform[] newOrder = new Transform[4];
        // Maps each button to a slot so the selected one ends last, right after the buttons before
        // it, with the buttons after it leading. With four buttons and index 1, button 0 goes to
        // slot 2, 1 to 3, 2 to 0 and 3 to 1, giving the order 2, 3, 0, 1.
        for(int i = 0; i < arenaButtonsLength; i++)
        {
            int indexToUse = 0;
            if(i < _buttonSelectedIndex)
            {
                indexToUse = (arenaButtonsLength - 1) - (_buttonSelectedIndex - i);
            }
            else if(i == _buttonSelectedIndex)
            {
                indexToUse = arenaButtonsLength - 1;
            }
            else if(i > _buttonSelectedIndex)
            {
                indexToUse = i - _buttonSelectedIndex - 1;
            }

            newOrder[indexToUse] = arenaButtons[i].transform;
            // Detaching every button and then reparenting them in slot order sets the sibling
            // order, because SetParent appends each one as the last child.
            arenaButtons[i].transform.parent = null;
        }
        for(int i = 0; i < newOrder.Length; i++)
        {
            Transform getIt = newOrder[i];
            getIt.SetParent(buttonsContainer);
        }

        yield return null;
    }
    
    public void SelectedArenaRemoteChanged(int index)
    {
        // Stores the index that ButtonSelected reapplies for non-commanding players, and moves
        // focus to that button.
        _lastRemoteSelectedButtonIndex = index;
        
        arenaButtons[index].Select();
    }

    public void StageButtonPressed()
    {
        // Only the commanding player can confirm; anyone else's press does nothing here.
        if (NetworkLobby.isCommandingPlayer)
        {
            LobbyManager.instance.lobbyInput.ButtonPressedConfirmCharacterSelect(true);

            // With the Twitch object online, outside training and with modifiers enabled, the
            // first confirm opens the modifiers panel and stops. Once modifiersChosen is true, the
            // panel is closed and the start continues.
            if (Twitch.instance.state == Twitch.TwitchState.ONLINE && GameManager.instance.gameMode != GameManager.GameMode.TRAINING && Twitch.instance.accountDetails.userOptions.modifierEnabled == true)
            {
                if (!Twitch.instance.twitchInteraction.modifiersChosen)
                {
                    ShowTwitchModifiersScreen(true);
                    return;
                }

                ShowTwitchModifiersScreen(false);
            }
            
            if(GameManager.instance.isOnlinePlay)
            {
                // Online, the whole group leaves character select together, and the others are
                // told with SCREEN_LEAVE:<local id>.
                LobbyManager.instance.TryToStartOnlineCustomGame();

                LobbyManager.instance.uiManager.onlinePanel.LeaveCharSelectAsGroup();
                NetworkLobby.Instance.SendTeamMessage("SCREEN_LEAVE:" + NetworkLobby.GetLocalID());
            }
            else
            {
                // Offline, a logged-in player's match is registered before StageScene loads.
                if (NetworkLobby.isLogged)
                {
                    NetworkLobby.Instance.RegisterLocalMatch();
                }
                GameManager.instance.LoadScene("StageScene");
            }
        }
    }

    public void LeaveStageSelectBtnPressed()
    {
        // Confirms the online leave warning, with the same group leave and broadcast as starting a
        // match.
        leaveWarningPanel.gameObject.SetActive(false);
        LobbyManager.instance.uiManager.onlinePanel.LeaveCharSelectAsGroup();
        NetworkLobby.Instance.SendTeamMessage("SCREEN_LEAVE:" + NetworkLobby.GetLocalID());
    }
    
    public void CancelLeaveStageSelectPressed()
    {
        leaveWarningPanel.gameObject.SetActive(false);
        // Cancelling hands focus back through RefocusSelectables.
        LobbyManager.instance.uiManager.RefocusSelectables();
    }

    void ShowTwitchModifiersScreen(bool active)
    {
        modifiersPanel.gameObject.SetActive(active);
        // While the panel shows, player input is locked and the input module is disabled; the cast
        // expects the current input module to be an FPInputModule.
        GameInputManager.instance.lockPlayersInput = active;
        FPInputModule inputModuleInst = EventSystem.current.currentInputModule as FPInputModule;
        inputModuleInst.inputEnabled = !active;
    }
}
