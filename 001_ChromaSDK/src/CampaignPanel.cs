/*
 * Campaign menu screen. Presenting it switches to local play, sets the campaign title and opens
 * character select half a second later. The back action steps from stage select to character
 * select, and from character select to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class CampaignPanel : MenuPanel
{
    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void DismissScreen(Vector2 dir)
    {
        gameObject.SetActive(false);
    }

    public override void PresentScreen(Vector2 dir)
    {
        gameObject.SetActive(true);
        GameManager.instance.gameMode = GameManager.GameMode.PLAY_LOCAL;
        FireOnTopTitlesChanged(0, true, "CAMPAIGN_TITLE");
        LobbyManager.instance.uiManager.ResetCanChangeScreenTimer();
        // Invoke finds the method by its string name, so renaming LoadCharSelectWithDelay silently
        // stops character select from opening.
        Invoke("LoadCharSelectWithDelay", 0.5f);
    }

    private void LoadCharSelectWithDelay()
    {
        LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT, null, false);
    }

    /// <summary>
    /// Returns false whenever character select or stage select was open and the back press was
    /// handled here; returns true only when neither is open.
    /// </summary>
    public override bool UndoPressed()
    {   // backs out of the selection screen and refocuses screens
        // if on character select, dismiss; back out to main menu
        // if on stage select, back out of screen to character select

        if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT)
        {
            // Goes to the main menu only when the character select panel's own UndoPressed returns
            // true; otherwise that panel keeps the press.
            if (LobbyManager.instance.uiManager.charSelectPanel.UndoPressed())
            {
                LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, null);
            }

            return false;
        }
        else if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.STAGE_SELECT)
        {
            LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT, null,false);
            return false;
        }
        
        return true;
    }

}
