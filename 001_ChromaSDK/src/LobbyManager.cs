using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu scene's entry point: holds the screen switcher and the menu sounds, makes sure the
/// campaign manager exists, and starts online matches from the selection screens.
/// </summary>
public class LobbyManager : MonoBehaviour
{
    public static LobbyManager instance;

    public LobbyUI uiManager;
    public LobbyInput lobbyInput;

    private void Awake()
    {
        instance = this;

        // The campaign manager lives on across scenes; the first lobby load makes it from the
        // prefab GameManager holds.
        if (StoryManager.Instance == null && GameManager.instance.storyManagerPrefab != null)
        {
            Instantiate(GameManager.instance.storyManagerPrefab);
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// Quick or ranked matchmaking for the current mode and team size (called by the commanding
    /// player once everyone has picked). Ignored while a search is already running.
    /// </summary>
    public void TryToStartOnlineQueue()
    {
        NetworkLobby lobby = NetworkLobby.Instance;
        if (!EnsureLoggedIn())
            return;
        if (lobby.queueState == NetworkLobby.QueueState.WAIT || lobby.queueState == NetworkLobby.QueueState.MATCH)
            return;

        bool ranked = GameManager.instance.gameMode == GameManager.GameMode.PLAY_ONLINE_RANKED;
        if (GameManager.instance.is2v2)
            lobby.autoJoinMode = ranked ? ELORating.RankType.RANKED_2VS2 : ELORating.RankType.UNRANKED_2VS2;
        else
            // NetworkLobby sends "Unranked1vs1" for NONE.
            lobby.autoJoinMode = ranked ? ELORating.RankType.RANKED_1VS1 : ELORating.RankType.NONE;

        lobbyInput.ButtonPressedConfirm();
        lobby.RandomMatchmaking(lobby.funMode);
    }

    /// <summary>
    /// The party leader's custom match: every player in the lobby with their team and character,
    /// on the arena chosen in stage select.
    /// </summary>
    public void TryToStartOnlineCustomGame()
    {
        if (!EnsureLoggedIn())
            return;

        List<string> playerIDs = new List<string>();
        List<int> teams = new List<int>();
        List<string> characters = new List<string>();
        foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
        {
            playerIDs.Add(p.userID);
            teams.Add(p.team);
            characters.Add(PlayerInfo.StrikerEnumToString(p.selectedCharacter));
        }

        NetworkLobby.Instance.CustomGame(playerIDs, teams, characters, (int)GameManager.instance.stageInfo.selectedArena, NetworkLobby.Instance.funMode);
    }

    /// <summary>
    /// Online matches need the backend session; without one the press is refused and a login is
    /// started (the status bar shows its progress).
    /// </summary>
    private bool EnsureLoggedIn()
    {
        if (NetworkLobby.isLogged)
            return true;
        if (!NetworkLobby.isLogging)
            NetworkLobby.Instance.Login();
        lobbyInput.ButtonPressedDeny();
        return false;
    }
}
