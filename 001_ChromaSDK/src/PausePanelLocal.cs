/*
 * Pause menu for local and campaign matches. StageManager toggles it through PausePressed, which
 * records the pausing player, labels the panel with that player's number and rearranges the
 * buttons for the tutorial arena. Every button handler unpauses through StageManager before it
 * restarts or leaves.
 */
using System;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameSparks.Api.Responses;

public class PausePanelLocal : MonoBehaviour
{
    private PlayerInfo playerToConfig;
    private bool _isPaused;
    public Button firstButtonToFocus;
    [SerializeField]
    public TextMeshProUGUI playerNameLabel;
    public Button resumeButtonRef;
    public Button restartRoundButtonRef;
    public Button exitButtonRef;


    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// On pause in the tutorial, the restart button is hidden and resume and exit link directly;
    /// other arenas put restart between them. The exit label changes to match.
    /// </summary>
    public void PausePressed(bool isPaused)
    {
        _isPaused = isPaused;
        gameObject.SetActive(isPaused);

        if (isPaused)
        {
            playerToConfig = StageManager.instance.playerWhoPaused;
            exitButtonRef.Select();
            // Exit is selected before the first button, so focus ends on firstButtonToFocus.
            firstButtonToFocus.Select();
            playerNameLabel.text = string.Format(LocalizationManager.Get("PLAYERNO"), playerToConfig.playerNumber);
            if (GameManager.instance.stageInfo.selectedArena == StageInfo.Arenas.TUTORIAL)
            {
                
                // The null check lets this run with no restart button assigned.
                if(restartRoundButtonRef)restartRoundButtonRef.gameObject.SetActive(false);
                Navigation nav = resumeButtonRef.navigation;
                nav.selectOnDown = exitButtonRef;
                resumeButtonRef.navigation = nav;

                nav = exitButtonRef.navigation;
                nav.selectOnUp = resumeButtonRef;
                exitButtonRef.navigation = nav;
                
                TextMeshProUGUI text = exitButtonRef.GetComponentInChildren<TextMeshProUGUI>();
                text.text = LocalizationManager.Get("EXIT_TUTORIAL");
                
            }
            else
            {
                
                if(restartRoundButtonRef)restartRoundButtonRef.gameObject.SetActive(true);
                Navigation nav = resumeButtonRef.navigation;
                nav.selectOnDown = restartRoundButtonRef;
                resumeButtonRef.navigation = nav;

                nav = exitButtonRef.navigation;
                nav.selectOnUp = restartRoundButtonRef;
                exitButtonRef.navigation = nav;

                TextMeshProUGUI text = exitButtonRef.GetComponentInChildren<TextMeshProUGUI>();
                text.text = LocalizationManager.Get("EXIT_MATCH");
            }


            // Rebuilt after the button changes so the group's navigation follows the hidden or
            // shown restart button.
            FPNavigationGroup group = GetComponentInChildren<FPNavigationGroup>();
            if (group)
            {
                group.RebuildNavigation();
            }

        }
    }

    void ToggleOptions()
    {
        
    }

    /// <summary>
    /// Unpauses first, then resets the scene; the argument is true when two or fewer players are
    /// playing.
    /// </summary>
    public void RestartBtnPressed()
    {
        StageManager.instance.PausePressed(StageManager.instance.playerWhoPaused, false);
        StageManager.instance.ResetScene((GameManager.instance.PlayersPlaying.Count <= 2));
    }

    public void ResumeBtnPressed()
    {
        StageManager.instance.PausePressed(StageManager.instance.playerWhoPaused, false);
    }

    /// <summary>
    /// Virtual so PausePanelCampaign can replace the return-to-menu step.
    /// </summary>
    public virtual void BackToMenuBtnPressed()
    {
        StageManager.instance.PausePressed(StageManager.instance.playerWhoPaused, false);
        GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
    }
    
}
