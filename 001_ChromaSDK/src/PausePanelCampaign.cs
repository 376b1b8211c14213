/*
 * Campaign pause menu built on the local one; leaving unpauses through StageManager, then opens
 * the main menu.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using GameSparks.Api.Responses;


public class PausePanelCampaign : PausePanelLocal
{

    public override void BackToMenuBtnPressed()
    {
        StageManager.instance.PausePressed(StageManager.instance.playerWhoPaused, false);
        GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);        
    }
}
