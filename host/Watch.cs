// What a player would see, printed when it changes ("[host] ..." lines): the scene, the lobby
// screen and selection panel, the focused UI element, the match state, scores, fighters' HP and the
// results screen. Only reads the game's state.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Watch
{
	static readonly Dictionary<string, string> last = new Dictionary<string, string>();

	public static void Clear()
	{
		last.Clear();
	}

	static void See(string what, string value)
	{
		string before;
		if (last.TryGetValue(what, out before) && before == value)
			return;
		last[what] = value;
		if (value != null)
			Debug.Log("[host] " + Time.unscaledTime.ToString("0.00") + "s " + what + ": " + value);
	}

	public static void Frame()
	{
		See("scene", SceneManager.GetActiveScene().name);
		if (LobbyManager.instance != null && LobbyManager.instance.uiManager != null)
		{
			LobbyUI ui = LobbyManager.instance.uiManager;
			See("lobby screen", ui.currentScreen.ToString());
			See("selection panel", ui.currentSelectionMenuOpen.ToString());
		}
		GameManager gm = Object.FindObjectOfType<GameManager>();
		if (gm != null)
		{
			string players = "";
			foreach (PlayerInfo p in gm.PlayersPlaying)
				players += (players.Length > 0 ? ", " : "") + "P" + p.playerNumber + " team " + p.team + " " + (p.selectedCharacter == PlayerInfo.Strikers.NONE ? "-" : p.selectedCharString) + (LobbyManager.instance != null && p.menuPlayer != null && p.menuPlayer.isTeamSelected ? " (team locked)" : "");
			See("players", players);
		}
		LoadingScreen loading = LoadingScreen.s_loadingScreen;
		if (loading != null)
			See("loading screen", loading.loadingScreenImage.gameObject.activeInHierarchy ? loading.text.text : "hidden");
		See("DBG transition", Transition.IsTransition().ToString());
		GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
		See("focus", selected != null ? selected.name : null);
		StageManager stage = Object.FindObjectOfType<StageManager>();
		if (stage == null)
			return;
		See("match", stage.matchState.ToString());
		if (gm != null)
		{
			See("score", gm.team1.CurrentPoints + " - " + gm.team2.CurrentPoints);
			foreach (PlayerInfo p in gm.PlayersPlaying)
			{
				Character c = p.charController != null ? p.charController.character : null;
				if (c != null)
					See("P" + p.playerNumber + " " + p.selectedCharString + " HP", c.currentHP.ToString());
			}
		}
		if (stage.stageUI != null && stage.stageUI.gameWonUI != null)
			See("results screen", stage.stageUI.gameWonUI.gameObject.activeInHierarchy ? "shown" : "hidden");
	}
}
