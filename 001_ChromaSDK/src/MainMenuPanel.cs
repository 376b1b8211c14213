using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu screen (LobbyUI.mainMenuPanel). Its public methods are the menu buttons'
/// handlers. Starting a mode is for the commanding player only, so those buttons follow the
/// party's leadership.
/// </summary>
public class MainMenuPanel : MenuPanel
{
    [Tooltip("Buttons only the party leader (or a player with no party) may press.")]
    public Selectable[] leaderOnlyButtons;

    private LobbyUI ui { get { return LobbyManager.instance.uiManager; } }

    public override void PresentScreen(Vector2 dir)
    {
        gameObject.SetActive(true);
        FireOnTopTitlesChanged(0, false, null);
        FireOnTopTitlesChanged(1, false, null);
        FireOnTopButtonsChanged(0, true, "Select");
        FireOnTopButtonsChanged(1, false, null);
        OnlinePartyRefreshed();
    }

    public override void DismissScreen(Vector2 dir)
    {
        gameObject.SetActive(false);
    }

    public override void OnlinePartyRefreshed()
    {
        bool commanding = NetworkLobby.Instance == null || NetworkLobby.isCommandingPlayer;
        foreach (Selectable s in leaderOnlyButtons)
        {
            if (s != null)
                s.interactable = commanding;
        }
    }

    /// <summary>
    /// Back closes the popups opened from here; there is no screen behind the main menu.
    /// </summary>
    public override bool UndoPressed()
    {
        if (ui.campaignStartPanel.gameObject.activeInHierarchy)
        {
            ui.campaignStartPanel.DismissPanel(false);
        }
        else if (ui.friendsListPanel.gameObject.activeInHierarchy)
        {
            if (ui.friendsListPanel.leaderOptionsCanvasGroup.gameObject.activeInHierarchy)
                ui.friendsListPanel.UndoPressed();
            else
                ui.friendsListPanel.HideFriendsList();
        }
        return false;
    }

    private bool Accept()
    {
        if (!ui.CanChangeScreen())
            return false;
        LobbyManager.instance.lobbyInput.ButtonPressedConfirm();
        return true;
    }

    public void PlayLocalPressed()
    {
        if (Accept())
            ui.ShowScreen(LobbyUI.MenuScreens.PLAY_LOCAL_SCREEN, Vector2.left);
    }

    public void PlayOnlinePressed()
    {
        if (Accept())
            ui.ShowScreen(LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN, Vector2.left);
    }

    /// <summary>
    /// Opens the new/continue popup; Continue is offered only when a campaign is saved.
    /// </summary>
    public void CampaignPressed()
    {
        if (!Accept())
            return;
        ui.campaignStartPanel.continueButton.interactable = StoryManager.Instance.HasSave();
        ui.campaignStartPanel.gameObject.SetActive(true);
    }

    public void OptionsPressed()
    {
        if (Accept())
            ui.ShowScreen(LobbyUI.MenuScreens.OPTIONS_SCREEN, Vector2.left);
    }

    public void ExtrasPressed()
    {
        if (Accept())
            ui.ShowScreen(LobbyUI.MenuScreens.EXTRAS_SCREEN, Vector2.left);
    }

    /// <summary>
    /// The tutorial is a local 1v1 on the tutorial arena; TutorialManager adds the teacher as
    /// player 2. Player 1 keeps the last character picked, or the first striker.
    /// </summary>
    public void TutorialPressed()
    {
        if (!Accept())
            return;
        GameManager gm = GameManager.instance;
        gm.gameMode = GameManager.GameMode.PLAY_LOCAL;
        gm.is2v2 = false;
        gm.stageInfo.selectedArena = StageInfo.Arenas.TUTORIAL;
        if (gm.player1.selectedCharacter == PlayerInfo.Strikers.NONE)
            gm.player1.selectedCharacter = PlayerInfo.Strikers.VALKYRIE;
        gm.player1.team = 1;
        gm.LoadScene("TutorialScene");
    }

    public void FriendsPressed()
    {
        if (!NetworkLobby.isLogged)
        {
            LobbyManager.instance.lobbyInput.ButtonPressedDeny();
            return;
        }
        LobbyManager.instance.lobbyInput.ButtonPressedConfirm();
        ui.friendsListPanel.DisplayFriendsListWithFriends(NetworkLobby.GetFriendList());
    }

    public void QuitPressed()
    {
        Application.Quit();
    }
}
