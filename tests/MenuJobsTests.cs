using System.Linq;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// Start-up, title, scene changes and the lobby return; career stats, extras, options and language
// (jobs 1-4 and 33-37), booted as the host boots the game.
public class MenuJobsTests
{
	static LobbyUI Ui { get { return LobbyManager.instance.uiManager; } }
	static GameManager Gm { get { return GameManager.instance; } }
	static LoadingScreen Loader { get { return LoadingScreen.s_loadingScreen; } }

	static void Tap(int player, string action)
	{
		ReInput.Press(player, action);
		EngineLoop.Step();
		ReInput.Release(player, action);
		EngineLoop.Step();
	}

	static bool SfxPlaying(string clip)
	{
		return SoundManager.instance.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
	}

	/// <summary>Boots, lets the intro screens play out and presses start.</summary>
	static void ToMainMenu()
	{
		GameHost.Boot();
		EngineLoop.Step();
		Assert.True(EngineLoop.RunUntil(() => Ui.logoAnim.gameObject.activeSelf, 10f));
		Tap(0, "Submit");
		Assert.True(EngineLoop.RunUntil(() => Ui.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN, 1f));
	}

	/// <summary>Two local players as character and stage select leave them, then the arena load.</summary>
	static void StartLocalMatch()
	{
		ToMainMenu();
		Gm.player1.selectedCharacter = PlayerInfo.Strikers.VALKYRIE;
		Gm.CreateLocalPlayer(2, 1).selectedCharacter = PlayerInfo.Strikers.SPARTAN;
		Gm.stageInfo.selectedArena = StageInfo.Arenas.SACRED_TREE;
		Assert.True(Gm.LoadScene("StageScene"));
	}

	[Fact]
	public void BootAppliesSavedSettingsCapsFrameRateAndCountsPlayTime()
	{
		GameHost.Boot();
		// Saved by an earlier run; read when the core starts.
		Storage.SetString("Language", "por");
		PlayerPrefs.SetFloat("masterVolume", 0.5f);
		PlayerPrefs.SetInt("rumble", 0);
		EngineLoop.Run(2);

		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal("Opções", LocalizationManager.Get("OPTIONS"));
		Assert.Equal(0.5f, SoundManager.instance.masterVolume);
		Assert.False(GameInputManager.instance.rumble);
		Assert.NotNull(Gm.GetCharacterAsset("Valkyrie"));

		GameManager core = Gm;
		SceneManager.LoadScene("LobbyScene");   // a later lobby load keeps the first core
		EngineLoop.Run(2);
		Assert.Same(core, Gm);
		Assert.Single(Object.FindObjectsOfType<GameManager>());

		EngineLoop.RunFor(61f);
		Assert.Equal(1, Storage.GetInt("time_played", 0));
	}

	[Fact]
	public void TitleScreensPlayLastToFirstThenStartOpensTheMainMenu()
	{
		GameHost.Boot();
		EngineLoop.Step();
		TitlePanel studio = Ui.titlePanel.screens[0], logo = Ui.titlePanel.screens[1];
		Tap(0, "Submit");   // too early to skip
		EngineLoop.RunFor(2f);
		Assert.True(logo.gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => !logo.gameObject.activeSelf, 1.5f));
		Assert.True(studio.gameObject.activeSelf);

		EngineLoop.RunFor(2.1f);
		Tap(0, "Submit");   // skips the last screen at once
		EngineLoop.Run(3);
		Assert.False(studio.gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => Ui.logoAnim.gameObject.activeSelf, 1f));
		Assert.Equal(LobbyUI.MenuScreens.TITLE_SCREEN, Ui.currentScreen);

		Tap(0, "Submit");
		Assert.True(SfxPlaying("pressToStart") && SfxPlaying("strikersAnounce"));
		EngineLoop.RunFor(0.2f);
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, Ui.currentScreen);
		Assert.True(Ui.mainMenuPanel.gameObject.activeSelf);
	}

	[Fact]
	public void SceneLoadsBehindTheLoadingScreenWithInputLockedThenCountsDown()
	{
		StartLocalMatch();
		Assert.True(Transition.IsTransition());
		Assert.True(EngineLoop.RunUntil(Loader.isLoading, 2f));
		FPInputModule menuInput = (FPInputModule)EventSystem.current.currentInputModule;
		Assert.Equal("Loading", Loader.text.text);
		Assert.False(menuInput.inputEnabled);
		Assert.True(GameInputManager.instance.lockPlayersInput);

		// Held at 0.9 while the bar fills: the lobby stays and no second load starts.
		Assert.True(EngineLoop.RunUntil(() => Loader.progressBar.fillAmount > 0.3f && Loader.progressBar.fillAmount < 1f, 2f));
		Assert.Equal("LobbyScene", SceneManager.GetActiveScene().name);
		Assert.False(Gm.LoadScene("TutorialScene"));

		Assert.True(EngineLoop.RunUntil(() => Loader.text.text == LocalizationManager.Get("LoadingReady"), 2f));
		Assert.True(EngineLoop.RunUntil(() => !Loader.isLoading(), 3f));
		Assert.Equal("StageScene", SceneManager.GetActiveScene().name);
		Assert.False(GameInputManager.instance.lockPlayersInput);
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance.matchState == StageManager.MatchState.COUNTDOWN, 2f));
		Assert.Equal("3", StageManager.instance.stageUI.countdownText.text);
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance.matchState == StageManager.MatchState.ONGOING, 5f));
	}

	[Fact]
	public void ExitFromPauseReturnsToTheMainMenuWithoutTheGuest()
	{
		StartLocalMatch();
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance != null && StageManager.instance.matchState == StageManager.MatchState.ONGOING, 8f));
		Tap(0, "Pause");
		Assert.Equal(0f, Time.timeScale);
		EventSystem.current.Click(StageManager.instance.stageUI.pausePanelLocal.exitButtonRef.gameObject);

		Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "LobbyScene" && !Loader.isLoading(), 8f));
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, Ui.currentScreen);
		Assert.Null(Gm.player2);
		Assert.Single(Gm.PlayersPlaying);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameManager.GameMode.PLAY_LOCAL, Gm.gameMode);
		Assert.False(GameInputManager.instance.lockPlayersInput);
	}
}
