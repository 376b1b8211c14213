/*
 * Shows and hides the between-rounds panel and lets player 1's Submit button advance the stage UI.
 * It passes -1 as the disconnected player, so no disconnect text appears.
 */
using Rewired;
using UnityEngine;

using LobbyScreens = LobbyUI.MenuScreens;
using UnityEngine.UI;
using SimpleJSON;
using TMPro;

public class RoundWonUI : MonoBehaviour
{
    public EndGameAnimations endGameAnims;

    public void ShowRoundPanel(int winningTeam, bool isTeam)
    {
        Cursor.visible = true;
        gameObject.SetActive(true);
        endGameAnims.DisplayWinEffects(winningTeam, true, -1);
    }

    private void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            // GetButton is true on every frame the button is held, so ABtnPressed can fire on
            // several frames in a row.
            if (ReInput.players.GetPlayer(GameManager.instance.player1.rewiredPlayerID).GetButton("Submit") == true)
            {
                StageManager.instance.stageUI.ABtnPressed();
            }
        }
    }

    public void HideRoundPanel()
    {
        Cursor.visible = false;
        gameObject.SetActive(false);
        endGameAnims.HideEffects();
    }


}
