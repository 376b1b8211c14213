using System;
using System.IO;
using Rewired;
using UnityEngine;
using Xunit;

/// <summary>Shared navigation for the job tests: taps of Rewired actions and a local match start.</summary>
public static class TestKit
{
	/// <summary>One press (Down for one frame) and its release.</summary>
	public static void Tap(int player, string action)
	{
		ReInput.Press(player, action);
		EngineLoop.Step();
		ReInput.Release(player, action);
		EngineLoop.Step();
	}

	public static void Until(Func<bool> done, float maxSeconds = 5f)
	{
		Assert.True(EngineLoop.RunUntil(done, maxSeconds));
	}

	/// <summary>GameHost.Quit: the world's objects leave the game's static events before the next test;
	/// a test's prefs file (PrefsFile) is deleted and PlayerPrefs are kept in memory again.</summary>
	public static void Teardown()
	{
		GameHost.Quit();
		if (PlayerPrefs.FilePath != null)
			File.Delete(PlayerPrefs.FilePath);
		PlayerPrefs.FilePath = null;
	}

	/// <summary>PlayerPrefs on a temporary file of the test's own, as the program's on the user's.</summary>
	public static void PrefsFile()
	{
		PlayerPrefs.FilePath = Path.GetTempFileName();
	}

	/// <summary>GameHost.Boot on a torn-down world, one frame run.</summary>
	public static void Boot()
	{
		GameHost.Quit();
		GameHost.Boot();
		EngineLoop.Step();
	}

	/// <summary>Boots, skips the intro and takes Play Local: character select with player 1 in.</summary>
	public static void OpenCharSelect()
	{
		Boot();
		LobbyUI ui = LobbyManager.instance.uiManager;
		Until(() => { Tap(0, "Submit"); return ui.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN; }, 10f);
		EngineLoop.RunFor(0.5f);
		Tap(0, "Submit");
		Until(() => ui.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT);
		EngineLoop.RunFor(0.2f);
	}

	/// <summary>Player p (Rewired id; above 0 joins first) moves right to slot ch and locks it and its default team.</summary>
	public static void Pick(int p, int ch)
	{
		if (p > 0)
			Tap(p, "Submit");
		for (int i = 0; i < ch; i++)
			Tap(p, "Right");
		Tap(p, "Submit");
		Tap(p, "Submit");
	}

	/// <summary>Character select where player i locks slot chars[i].</summary>
	public static void LocalCharSelect(params int[] chars)
	{
		OpenCharSelect();
		for (int p = 0; p < chars.Length; p++)
			Pick(p, chars[p]);
	}

	/// <summary>Fight from character select, the arena at index arena, and the countdown to ONGOING.</summary>
	public static StageManager Fight(int arena)
	{
		LobbyUI ui = LobbyManager.instance.uiManager;
		Tap(0, "Submit");
		Until(() => ui.currentSelectionMenuOpen == LobbyUI.SelectionPanels.STAGE_SELECT);
		EngineLoop.RunFor(0.5f);
		for (int i = 0; i < arena; i++)
			Tap(0, "Down");
		Tap(0, "Submit");
		Until(() => StageManager.instance != null && StageManager.instance.matchState == StageManager.MatchState.ONGOING, 10f);
		return StageManager.instance;
	}

	public static StageManager StartLocalMatch(int arena, params int[] chars)
	{
		LocalCharSelect(chars);
		return Fight(arena);
	}
}
