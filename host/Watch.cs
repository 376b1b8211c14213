// What a player would see, printed when it changes ("[host] ..." lines): the scene, the lobby
// screen and selection panel, the version in Extras, the focused UI element, the online status
// bar, notifications, the Twitch tab's notice and user name, opened addresses, the match state,
// scores, fighters' HP, power-ups, replay copies and the results screen. Only reads the game's
// state.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Watch
{
	/// <summary>
	/// Holds the last text for each label. See prints only when a label's text differs from what is
	/// stored here, so a label first reported as null or empty is stored but prints nothing.
	/// </summary>
	static readonly Dictionary<string, string> last = new Dictionary<string, string>();

	/// <summary>
	/// Forgets every label, so the next Frame prints each current non-empty value again, as if seen
	/// for the first time.
	/// </summary>
	public static void Clear()
	{
		last.Clear();
	}

	static void See(string what, string value)
	{
		string before;
		// A label with no entry yet counts as changed, even when the new value is empty; the value
		// is then recorded without printing.
		if (last.TryGetValue(what, out before) && before == value)
			return;
		last[what] = value;
		// An empty or null value still updates the record. For example, "Menu" then null prints
		// nothing for the null, but a later "Menu" prints again.
		if (!string.IsNullOrEmpty(value))
			Debug.Log("[host] " + Time.unscaledTime.ToString("0.00") + "s " + what + ": " + value);
	}

	/// <summary>
	/// Reads everything on each call and relies on See to drop repeats. Labels before the
	/// StageManager check are watched in every scene; the ones after it are watched only while a
	/// StageManager exists.
	/// </summary>
	public static void Frame()
	{
		See("scene", SceneManager.GetActiveScene().name);
		if (LobbyManager.instance != null && LobbyManager.instance.uiManager != null)
		{
			LobbyUI ui = LobbyManager.instance.uiManager;
			See("lobby screen", ui.currentScreen.ToString());
			See("selection panel", ui.currentSelectionMenuOpen.ToString());
			if (ui.extrasPanel.version.gameObject.activeInHierarchy)
				See("extras version", ui.extrasPanel.version.text);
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
		GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
		// Null when nothing has focus, so losing focus is recorded silently, and the next focused
		// element prints even if it had focus before.
		See("focus", selected != null ? selected.name : null);
		OnlineStatusBar bar = Object.FindObjectOfType<OnlineStatusBar>();   // sign-in, search and its cancel
		See("online bar", bar != null ? bar.stateText.text : null);
		string notes = "";
		foreach (NotificationCell cell in Object.FindObjectsOfType<NotificationCell>())
			notes += (notes.Length > 0 ? " | " : "") + cell.notifText.text;
		See("notifications", notes);
		TwitchPanel twitch = Object.FindObjectOfType<TwitchPanel>();
		if (twitch != null)
		{
			See("Twitch notice", twitch.notifText.text);
			See("Twitch user", twitch.userNameText.gameObject.activeInHierarchy ? twitch.userNameText.text : null);
		}
		// The count is part of the label, so each newly opened address gets its own label. It
		// prints once even when it repeats the previous address, and only the latest one is read.
		if (Application.OpenedURLs.Count > 0)
			See("opened address " + Application.OpenedURLs.Count, Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
		StageManager stage = Object.FindObjectOfType<StageManager>();
		// With no StageManager, the arena, match, score, HP, power-up, replay and results labels
		// keep their last values and print nothing.
		if (stage == null)
			return;
		See("arena", gm != null ? gm.stageInfo.selectedArenaString : null);
		See("match", stage.matchState + (stage.isPaused ? " (paused)" : ""));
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
		string pups = "";
		foreach (PowerUp pup in Object.FindObjectsOfType<PowerUp>())
			pups += (pups.Length > 0 ? ", " : "") + pup.powerUpType + " at " + (Vector2)pup.transform.position;
		// Reports "none" rather than an empty string, so the last power-up disappearing prints a
		// line.
		See("power-ups", pups.Length > 0 ? pups : "none");
		// In replay playback, the copies of the fighters (blank objects under the fighters' name), to 10 units.
		string copies = "";
		ReplaySystem replay = Object.FindObjectOfType<ReplaySystem>();
		if (replay != null && replay.mode == ReplaySystem.Mode.Playback)
			foreach (Replayable r in Object.FindObjectsOfType<Replayable>())
				if (r.name == "Body" && r.GetComponent<Character>() == null && r.gameObject.activeInHierarchy)
					copies += (copies.Length > 0 ? ", " : "") + "(" + Mathf.Round(r.transform.position.x / 10f) * 10f + ", " + Mathf.Round(r.transform.position.y / 10f) * 10f + ")";
		// Empty when not in playback, which updates the record without printing.
		See("replay copies of the fighters", copies);
		GameWonUI won = stage.stageUI != null ? stage.stageUI.gameWonUI : null;
		if (won == null)
			return;
		See("results screen", won.gameObject.activeInHierarchy ? "shown" : "hidden");
		// While the results screen is hidden, the per-frame results labels keep their last values.
		if (!won.gameObject.activeInHierarchy)
			return;
		// Team 1's frames come first, then team 2's; only active frames are reported.
		List<PlayerEndGameFrame> frames = new List<PlayerEndGameFrame>(won.playerFramesTeam1);
		frames.AddRange(won.playerFramesTeam2);
		foreach (PlayerEndGameFrame f in frames)
			if (f.gameObject.activeInHierarchy)
				See("results " + f.name, string.Join(" | ", f.playerText.text, f.winnerText.text, f.damageText.text, f.headshotText.text, f.blocksText.text, f.accuracyText.text, f.dodgesText.text));
		float lean = won.balanceSlider.rectTransform.anchoredPosition.x;
		// An anchored x within 1 unit of zero adds no direction. For example, -30 adds "bar
		// towards team 1" and 12 adds "bar towards team 2".
		See("results balance", won.matchBalanceText.text + (lean < -1f ? ", bar towards team 1" : lean > 1f ? ", bar towards team 2" : ""));
	}
}
