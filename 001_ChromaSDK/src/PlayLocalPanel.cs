/*
 * Local-play menu entry: presenting it sets the game mode to PLAY_LOCAL, sets the title and opens
 * character select after 0.5 s. Back presses step from stage select to character select and from
 * character select to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayLocalPanel : MenuPanel {

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void DismissScreen(Vector2 dir)
    {
        this.gameObject.SetActive(false);
    }

    public override void PresentScreen(Vector2 dir)
    {
        this.gameObject.SetActive(true);
        GameManager.instance.gameMode = GameManager.GameMode.PLAY_LOCAL;
        
        FireOnTopTitlesChanged(0, true, "Play_Local_00000000000003a1");

        LobbyManager.instance.uiManager.ResetCanChangeScreenTimer();
        // Invoke calls LoadCharSelectWithDelay by name once the delay passes.
        Invoke("LoadCharSelectWithDelay", 0.5f);
    }

    private void LoadCharSelectWithDelay()
    {
        LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT);
    }

    /// <summary>
    /// Returns false whenever a selection panel handled the back press itself, and true only when
    /// neither character nor stage select is open.
    /// </summary>
    public override bool UndoPressed()
    {
        if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT)
        {
            if(LobbyManager.instance.uiManager.charSelectPanel.UndoPressed())
            {
                Debug.Log("SOMEHOW BACK WAS PRESSED FROM CHAR SELECT PANEL");
                LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
            }
            return false;
        }

        if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.STAGE_SELECT)
        {
            LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT);
            return false;
        }

        return true;
    }
}
