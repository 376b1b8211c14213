/*
 * Pause menu for online matches, with a confirm step before leaving. Exit opens a confirm panel;
 * confirming unpauses, returns to the main menu and disconnects, while cancelling closes the panel
 * and returns focus to the first button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.PlayerLoop;

public class PausePanelOnline : MonoBehaviour
{
    private bool _isPaused;
    public Button firstButtonToFocus;
    public RectTransform confirmOnlineLeavePanel;
    public Button confirmPanelFirstButtonToFocus;
    /// <summary>
    /// An unpause request while the confirm panel is open only closes that panel and keeps the
    /// pause menu shown, so backing out takes two presses.
    /// </summary>
    public void PausePressed(bool isPaused)
    {
        _isPaused = isPaused;
        if (isPaused)
        {
            gameObject.SetActive(true);
            firstButtonToFocus.Select();
        }
        else if(confirmOnlineLeavePanel.gameObject.activeInHierarchy)
        {
            ToggleConfirmLeavePanel(false);
            firstButtonToFocus.Select();

        }
        else
        {
            gameObject.SetActive(false);
        }
        
        // Runs on every call, including when hiding, so the group matches whichever panel is now
        // visible.
        FPNavigationGroup group = GetComponentInChildren<FPNavigationGroup>();
        if (group)
        {
            group.RebuildNavigation();
        }
    }
    
    public void ResumeBtnPressed()
    {
        StageManager.instance.PausePressed(StageManager.instance.playerWhoPaused, false);
    }

    public void ExitBtnPressed()
    {
        ToggleConfirmLeavePanel(true);
    }

    private void ToggleConfirmLeavePanel(bool active)
    {
        confirmOnlineLeavePanel.gameObject.SetActive(active);
        if(active)
        {
            confirmPanelFirstButtonToFocus.Select();
        }
    }

    public void CancelLeavingBtnPressed()
    {
        ToggleConfirmLeavePanel(false);
        firstButtonToFocus.Select();
    }

    public void ConfirmLeaveBtnPressed()
    {
        StageManager.instance.PausePressed(StageManager.instance.playerWhoPaused, false);
        GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
        RemoteCtrl.Disconnect("Player left through pause menu");        
    }
}
