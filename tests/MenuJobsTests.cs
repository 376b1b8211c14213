/*
 * Drives the game from boot through the title screens, the main menu, a local match load and the
 * way back to the lobby, then checks the career stats, Extras, Options and language screens, all
 * with simulated input and frames. Each test builds its world with GameHost.Boot, directly or
 * through ToMainMenu or StartLocalMatch. Time moves only through EngineLoop, and buttons are
 * pressed as Rewired actions through TestKit.Tap. Static singletons such as GameManager.instance
 * are read afresh on each use. Tests that check saved values across a restart first move
 * PlayerPrefs to a temporary file with TestKit.PrefsFile, then quit and boot again within the
 * test.
 */
using System.Linq;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// Start-up, title, scene changes and the lobby return; career stats, extras, options and language
// (jobs 1-4 and 33-37), booted as the host boots the game.
public class MenuJobsTests : System.IDisposable
{
	/// <summary>Ends each run as quitting does, so the game's static events hold none of its objects.</summary>
	public void Dispose() { TestKit.Teardown(); }

	/// <summary>
	/// The getter runs on each access, so it follows whichever lobby manager the current boot
	/// created rather than a cached one.
	/// </summary>
	static LobbyUI Ui { get { return LobbyManager.instance.uiManager; } }
	static GameManager Gm { get { return GameManager.instance; } }
	static LoadingScreen Loader { get { return LoadingScreen.s_loadingScreen; } }

	/// <summary>
	/// True while any audio source on the sound manager's object plays a clip of this name; sources
	/// without a clip are skipped, so a null clip cannot throw.
	/// </summary>
	static bool SfxPlaying(string clip)
	{
		return SoundManager.instance.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
	}

	/// <summary>Boots, lets the intro screens play out and presses start.</summary>
	static void ToMainMenu()
	{
		GameHost.Boot();
		EngineLoop.Step();
		// Submit is pressed only once the title logo is up, since an earlier press acts on the
		// intro screens instead of starting the game.
		Assert.True(EngineLoop.RunUntil(() => Ui.logoAnim.gameObject.activeSelf, 10f));
		TestKit.Tap(0, "Submit");
		Assert.True(EngineLoop.RunUntil(() => Ui.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN, 1f));
		EngineLoop.RunFor(0.5f);   // the screen-change cooldown
	}

	/// <summary>Two local players as character and stage select leave them, then the arena load.</summary>
	static void StartLocalMatch()
	{
		ToMainMenu();
		Gm.player1.selectedCharacter = PlayerInfo.Strikers.VALKYRIE;
		Gm.player1.team = 1;
		// The guest is created after player 1 is set up, so both are in place before the scene
		// load reads the selections.
		Gm.CreateLocalPlayer(2, 1).selectedCharacter = PlayerInfo.Strikers.SPARTAN;
		Gm.stageInfo.selectedArena = StageInfo.Arenas.SACRED_TREE;
		// LoadScene returns false when a load is already under way, as the loading test shows, so
		// this must be the first load.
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
		// The two frames let the core start and read the values saved just above.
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
		// The reloaded lobby must not leave a second GameManager alongside the first.
		Assert.Single(Object.FindObjectsOfType<GameManager>());

		// time_played counts whole minutes, so 61 s of game time adds exactly 1.
		EngineLoop.RunFor(61f);
		Assert.Equal(1, Storage.GetInt("time_played", 0));
	}

	[Fact]
	public void TitleScreensPlayLastToFirstThenStartOpensTheMainMenu()
	{
		GameHost.Boot();
		EngineLoop.Step();
		// screens[1] shows first and screens[0] last, so the on-screen order runs against the list
		// order.
		TitlePanel studio = Ui.titlePanel.screens[0], logo = Ui.titlePanel.screens[1];
		TestKit.Tap(0, "Submit");   // too early to skip
		EngineLoop.RunFor(2f);
		Assert.True(logo.gameObject.activeSelf);
		// The logo screen ends between 2 and 3.5 s in, so the early tap did not shorten it.
		Assert.True(EngineLoop.RunUntil(() => !logo.gameObject.activeSelf, 1.5f));
		Assert.True(studio.gameObject.activeSelf);

		// After 2.1 s on the studio screen a press is allowed to skip it.
		EngineLoop.RunFor(2.1f);
		TestKit.Tap(0, "Submit");   // skips the last screen at once
		EngineLoop.Run(3);
		Assert.False(studio.gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => Ui.logoAnim.gameObject.activeSelf, 1f));
		Assert.Equal(LobbyUI.MenuScreens.TITLE_SCREEN, Ui.currentScreen);

		TestKit.Tap(0, "Submit");
		// Both clips start within the tap, before any further time passes.
		Assert.True(SfxPlaying("pressToStart") && SfxPlaying("strikersAnounce"));
		EngineLoop.RunFor(0.2f);
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, Ui.currentScreen);
		Assert.True(Ui.mainMenuPanel.gameObject.activeSelf);
	}

	[Fact]
	public void SceneLoadsBehindTheLoadingScreenWithInputLockedThenCountsDown()
	{
		StartLocalMatch();
		// The transition is already on right after LoadScene, before the loading screen shows.
		Assert.True(Transition.IsTransition());
		Assert.True(EngineLoop.RunUntil(Loader.isLoading, 2f));
		// The event system uses the game's own input module, which must be switched off while
		// loading.
		FPInputModule menuInput = (FPInputModule)EventSystem.current.currentInputModule;
		Assert.Equal("Loading", Loader.text.text);
		Assert.False(menuInput.inputEnabled);
		Assert.True(GameInputManager.instance.lockPlayersInput);

		// Held at 0.9 while the bar fills: the lobby stays and no second load starts.
		Assert.True(EngineLoop.RunUntil(() => Loader.progressBar.fillAmount > 0.3f && Loader.progressBar.fillAmount < 1f, 2f));
		Assert.Equal("LobbyScene", SceneManager.GetActiveScene().name);
		// A second request while a load is held is refused.
		Assert.False(Gm.LoadScene("TutorialScene"));

		// Once the new scene is ready, the message changes to the localized ready text.
		Assert.True(EngineLoop.RunUntil(() => Loader.text.text == LocalizationManager.Get("LoadingReady"), 2f));
		Assert.True(EngineLoop.RunUntil(() => !Loader.isLoading(), 3f));
		Assert.Equal("StageScene", SceneManager.GetActiveScene().name);
		Assert.False(GameInputManager.instance.lockPlayersInput);
		// The stage passes through COUNTDOWN, starting at 3, before play begins; the 5 s wait
		// covers the whole count.
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance.matchState == StageManager.MatchState.COUNTDOWN, 2f));
		Assert.Equal("3", StageManager.instance.stageUI.countdownText.text);
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance.matchState == StageManager.MatchState.ONGOING, 5f));
	}

	[Fact]
	public void ExitFromPauseReturnsToTheMainMenuWithoutTheGuest()
	{
		StartLocalMatch();
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance != null && StageManager.instance.matchState == StageManager.MatchState.ONGOING, 8f));
		TestKit.Tap(0, "Pause");
		// Pause freezes time with a time scale of 0, and the exit button must still work while
		// time is frozen.
		Assert.Equal(0f, Time.timeScale);
		EventSystem.current.Click(StageManager.instance.stageUI.pausePanelLocal.exitButtonRef.gameObject);

		Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "LobbyScene" && !Loader.isLoading(), 8f));
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, Ui.currentScreen);
		// Leaving the match drops the guest: player2 is cleared and only player 1 stays among the
		// players playing.
		Assert.Null(Gm.player2);
		Assert.Single(Gm.PlayersPlaying);
		// The time scale is back to 1 and the mode is still local play after the return.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameManager.GameMode.PLAY_LOCAL, Gm.gameMode);
		Assert.False(GameInputManager.instance.lockPlayersInput);
	}

	/// <summary>
	/// Clicks a main menu button found by its object name in the scene, then gives the panel 0.3 s
	/// to open.
	/// </summary>
	static void Open(string mainMenuButton)
	{
		EventSystem.current.Click(GameObject.Find(mainMenuButton));
		EngineLoop.RunFor(0.3f);
	}

	/// <summary>
	/// Reads a four-slot stat array in the order of the Extras columns Overall, Local, Online_QP
	/// and Online_Ranked; for example {1, 1, 0, 0} is one overall and one local.
	/// </summary>
	static int[] Slots(string key)
	{
		int[] v = new int[4];
		Storage.GetInt(key, v);
		return v;
	}

	/// <summary>
	/// Reaches the ExtrasPanel row through the public field named stat, then reads the text of its
	/// child named column; a name that matches nothing ends in an exception.
	/// </summary>
	static string Cell(ExtrasPanel extras, string stat, string column)
	{
		RectTransform row = (RectTransform)typeof(ExtrasPanel).GetField(stat).GetValue(extras);
		return row.Find(column).GetComponent<TextMeshProUGUI>().text;
	}

	/// <summary>
	/// Waits up to 8 s for the stage to exist and reach state; the null check covers the frames
	/// before the stage scene has loaded.
	/// </summary>
	static bool Running(StageManager.MatchState state)
	{
		return EngineLoop.RunUntil(() => StageManager.instance != null && StageManager.instance.matchState == state, 8f);
	}

	[Fact]
	public void WonLocalMatchAddsCareerStatsToTotalAndLocalSlotsAndUnlocksAchievements()
	{
		// Prefs go to a file so the quit and reboot at the end read the same saved stats.
		TestKit.PrefsFile();
		StartLocalMatch();
		Assert.True(Running(StageManager.MatchState.ONGOING));
		PlayerInfo p1 = Gm.player1;
		p1.AddStat(PlayerInfo.PlayerStats.SHOT_COUNT, 4);
		p1.AddStat(PlayerInfo.PlayerStats.HIT_DONE, 2);
		p1.AddStat(PlayerInfo.PlayerStats.HEADSHOT_DONE, 1);
		// The headshot unlocks its achievement at once, in the middle of the match.
		Assert.Equal(1, PlayerPrefs.GetInt("ACH_BOOM_HEADSHOT"));

		// This hit on player 2 ends the first round.
		Gm.player2.charController.character.GotHit(false, 500f, Vector2.zero, Character.HitType.NORMAL, false, true);
		Assert.True(Running(StageManager.MatchState.ENDED));
		Assert.Equal(new int[4], Slots("games_played"));   // a round is not a match
		// After 2 s, Submit starts the next round.
		EngineLoop.RunFor(2f);
		TestKit.Tap(0, "Submit");
		Assert.True(Running(StageManager.MatchState.ONGOING));
		Gm.player2.charController.character.GotHit(false, 500f, Vector2.zero, Character.HitType.NORMAL, false, true);
		Assert.True(Running(StageManager.MatchState.ENDED));

		// Only when the second round ends does the match count: the overall and local slots each
		// gain 1, and the shots, hits and headshots from round one are carried into both.
		Assert.Equal(new[] { 1, 1, 0, 0 }, Slots("games_played"));
		Assert.Equal(new[] { 1, 1, 0, 0 }, Slots("games_won"));
		Assert.Equal(new[] { 4, 4, 0, 0 }, Slots("shots_fired"));
		Assert.Equal(new[] { 2, 2, 0, 0 }, Slots("shots_hit"));
		Assert.Equal(new[] { 1, 1, 0, 0 }, Slots("headshots"));
		Assert.Equal(1, Storage.GetInt("characters_used"));   // Valkyrie's bit

		GameHost.Quit();   // the program ends and starts again: Extras shows the saved stats
		ToMainMenu();
		Open("ExtrasBtn");
		Assert.Equal("1", Cell(Ui.extrasPanel, "gamesPlayed", "Local"));
		Assert.Equal("1", Cell(Ui.extrasPanel, "gamesWon", "Overall"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACH_BOOM_HEADSHOT"));
	}

	[Fact]
	public void ExtrasShowsCareerStatsPerColumnFormatted()
	{
		ToMainMenu();
		// Minutes: 135 shows as 2h15m and 45 as 45m.
		Storage.SetInt("time_played", 135, 45);
		// Accuracy is hits over shots rounded down: 37 of 120 is 30.8% and shows 30%, no shots
		// shows 0%, and 3 of 3 shows 100%.
		Storage.SetInt("shots_fired", 120, 0, 3);
		Storage.SetInt("shots_hit", 37, 0, 3);
		// Large values are cut, not rounded: 12345 shows as 12.345K and 2345678 as 2.345M, while
		// 1000 still shows plain.
		Storage.SetInt("damage_done", 12345, 5, 2345678, 1000);
		Open("ExtrasBtn");
		ExtrasPanel extras = Ui.extrasPanel;

		Assert.Equal("2h15m", Cell(extras, "timePlayed", "Overall"));
		Assert.Equal("45m", Cell(extras, "timePlayed", "Local"));
		Assert.Equal("30%", Cell(extras, "accuracy", "Overall"));
		Assert.Equal("0%", Cell(extras, "accuracy", "Local"));
		Assert.Equal("100%", Cell(extras, "accuracy", "Online_QP"));
		Assert.Equal("12.345K", Cell(extras, "damageDone", "Overall"));
		Assert.Equal("5", Cell(extras, "damageDone", "Local"));
		Assert.Equal("2.345M", Cell(extras, "damageDone", "Online_QP"));
		Assert.Equal("1000", Cell(extras, "damageDone", "Online_Ranked"));
		Assert.Equal("0", Cell(extras, "kills", "Overall"));
		// The title cell holds the localized row label.
		Assert.Equal("Time played", Cell(extras, "timePlayed", "title"));
	}

	[Fact]
	public void CreditsTabListsTheSectionsAndScrollsDownUntilLeft()
	{
		ToMainMenu();
		Open("ExtrasBtn");
		ExtrasPanel extras = Ui.extrasPanel;
		// Passing true includes inactive texts, so the credits can be read before their tab is
		// shown.
		string[] lines = extras.creditsPanel.GetComponentsInChildren<TextMeshProUGUI>(true).Select(t => t.text).ToArray();
		// The list opens with the version line, the localized programming heading and the team
		// line.
		Assert.Equal(new[] { "Version 1.0.0(STEAM) / 1.0.0(NETWORK)", LocalizationManager.Get("CREDITS_PROGRAMMING"), "The development team" }, lines.Take(3));
		Assert.Contains("Testing", lines);
		Assert.Contains(LocalizationManager.Get("CREDITS_PLAYERS"), lines);
		// No heading is left showing its raw key.
		Assert.DoesNotContain("CREDITS_ART", lines);

		// Navleft from the stats tab opens the credits.
		TestKit.Tap(0, "Navleft");
		Assert.True(extras.creditsPanel.gameObject.activeSelf);
		Assert.False(extras.statsPanel.gameObject.activeSelf);
		// After 3 s the list has moved off the top but has not reached the bottom, and another
		// second moves it further down as normalized y falls toward 0.
		EngineLoop.RunFor(3f);
		float y = extras.scrollRect.normalizedPosition.y;
		Assert.InRange(y, 0.001f, 0.985f);
		EngineLoop.RunFor(1f);
		Assert.True(extras.scrollRect.normalizedPosition.y < y);

		TestKit.Tap(0, "NavRight");   // back to the stats: the credits stop at the top
		Assert.True(extras.statsPanel.gameObject.activeSelf);
		EngineLoop.RunFor(2f);
		Assert.True(extras.scrollRect.normalizedPosition.y > 0.99f);
		TestKit.Tap(0, "NavRight");   // wraps round to the streaming tab
		Assert.True(extras.twitchPanel.gameObject.activeSelf && !extras.statsPanel.gameObject.activeSelf);
	}

	[Fact]
	public void LanguageOptionSwitchesEveryTextAndIsSaved()
	{
		ToMainMenu();
		Open("OptionsBtn");
		OptionsCell[] cells = Ui.optionsPanel.optionCells.ToArray();
		TextMeshProUGUI rumble = cells[(int)OptionsPanel.OptionType.RUMBLE_ON].propertyText;
		// Waits for the cells to fill in before comparing the English text.
		Assert.True(EngineLoop.RunUntil(() => rumble.text == "On", 1f));
		// Right on the language cell moves to the next language, which is applied and saved at
		// once.
		EventSystem.current.SetSelectedGameObject(cells[(int)OptionsPanel.OptionType.LANGUAGE].gameObject);
		TestKit.Tap(0, "Right");
		Assert.Equal("Português", cells[(int)OptionsPanel.OptionType.LANGUAGE].propertyText.text);
		Assert.Equal("por", Storage.GetString("Language"));
		// Half a second lets the open panels and the top bar redraw in Portuguese.
		EngineLoop.RunFor(0.5f);
		Assert.Equal("Ligado", rumble.text);
		Assert.Equal("Opções", Object.FindObjectOfType<MenusTopBar>().titles[1].text);
		Assert.Equal("Carregando", LocalizationManager.Get("Loading"));

		TestKit.Tap(0, "Right");   // wraps round to the first language
		EngineLoop.Step();
		Assert.Equal("eng", Storage.GetString("Language"));
		Assert.Equal("On", rumble.text);
		// An unknown key comes back as itself.
		Assert.Equal("NO_SUCH_KEY", LocalizationManager.Get("NO_SUCH_KEY"));
	}

	[Fact]
	public void VolumeCellsStepByFiveRepeatWhileHeldAndRumbleToggles()
	{
		TestKit.PrefsFile();
		ToMainMenu();
		Open("OptionsBtn");
		OptionsCell[] cells = Ui.optionsPanel.optionCells.ToArray();
		// The first cell, master volume, is selected when Options opens.
		Assert.Same(cells[0].gameObject, EventSystem.current.currentSelectedGameObject);
		Assert.Equal("100", cells[0].propertyText.text);
		TestKit.Tap(0, "Right");   // already full
		Assert.Equal("100", cells[0].propertyText.text);
		TestKit.Tap(0, "Left");
		Assert.Equal("95", cells[0].propertyText.text);
		// Each step plays the menu select sound.
		Assert.True(SfxPlaying("uiSelect"));

		// Holding Left from 95 steps to 90 on the press, then to 85 at 0.4 s and 80 at 0.8 s, so
		// the readout ends at 80.
		ReInput.Press(0, "Left");
		EngineLoop.RunFor(1f);   // one step, then one more every 0.4 s held
		ReInput.Release(0, "Left");
		EngineLoop.Step();
		Assert.Equal("80", cells[0].propertyText.text);
		// The readout of 80 is saved as 0.8.
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("masterVolume"), 3);

		// Down moves to the music cell, where one Left takes 100 to 95.
		TestKit.Tap(0, "Down");
		TestKit.Tap(0, "Left");
		Assert.Equal("95", cells[1].propertyText.text);
		Assert.Equal(0.95f, SoundManager.instance.musicVolume, 3);
		// Left on the rumble cell switches rumble off and saves it as 0.
		EventSystem.current.SetSelectedGameObject(cells[(int)OptionsPanel.OptionType.RUMBLE_ON].gameObject);
		TestKit.Tap(0, "Left");
		Assert.False(GameInputManager.instance.rumble);
		Assert.Equal(0, PlayerPrefs.GetInt("rumble"));
		Assert.Equal("Off", cells[(int)OptionsPanel.OptionType.RUMBLE_ON].propertyText.text);

		GameHost.Quit();   // the program ends and starts again: Options shows the saved values
		ToMainMenu();
		Open("OptionsBtn");
		EngineLoop.RunFor(0.5f);
		// The cells run master, music, sfx, rumble, language; sfx was never changed and English
		// was never switched away from.
		Assert.Equal(new[] { "80", "95", "100", "Off", "English" }, Ui.optionsPanel.optionCells.Select(c => c.propertyText.text));
		Assert.False(GameInputManager.instance.rumble);
	}

	// ---- rules the jobs rest on

	[Fact]
	public void VersionTextParsesWithOrWithoutVAndOnlyOlderClientsAreRefused()
	{
		GameHost.Boot();
		EngineLoop.Step();
		// The V prefix is optional: both V1.4.12 and 2.0.3 parse into major, minor and build.
		Gm.version = new TextAsset("V1.4.12");
		Gm.ParseVersion();
		Assert.Equal(new[] { 1, 4, 12 }, new[] { Gm.clientMajor, Gm.clientMinor, Gm.clientBuild });
		// A version is accepted when it is no newer than the client's, compared by major, then
		// minor, then build: 0.9.99 passes, while 1.4.13 and 1.5.0 fail.
		Assert.True(Gm.AcceptVersion(1, 4, 12));
		Assert.True(Gm.AcceptVersion(1, 4, 10));
		Assert.True(Gm.AcceptVersion(0, 9, 99));
		Assert.False(Gm.AcceptVersion(1, 5, 0));
		Assert.False(Gm.AcceptVersion(1, 4, 13));
		Assert.False(Gm.AcceptVersion(2, 0, 0));
		Gm.version = new TextAsset("2.0.3");
		Gm.ParseVersion();
		Assert.Equal(new[] { 2, 0, 3 }, new[] { Gm.clientMajor, Gm.clientMinor, Gm.clientBuild });
	}

	[Fact]
	public void LocalizationFallsBackToTheKeyAndToEnglish()
	{
		// No game is booted here, so the manager is built by hand.
		EngineLoop.Reset();
		const string eng = "<translation><text><name>HI</name><value>Hello</value></text><text><name>TWO</name><value>a\\nb</value></text><text><name>BLANK</name><value></value></text></translation>";
		LocalizationManager loc = null;
		EngineLoop.Deferred(() =>
		{
			loc = new GameObject("loc").AddComponent<LocalizationManager>();
			loc.languages.Add(new LocalizationManager.Language { name = "Korean", language = "kor", xml = new TextAsset("") });
			loc.languages.Add(new LocalizationManager.Language { name = "English", language = "eng", xml = new TextAsset(eng) });
			loc.languages.Add(new LocalizationManager.Language { name = "Deutsch", language = "ger", xml = new TextAsset("<translation/>") });
		});
		// Korean, whose text is empty, has left the list, while German stays with a translation
		// that has no entries.
		Assert.Equal(new[] { "eng", "ger" }, loc.languages.Select(l => l.language));
		Assert.Equal("HI", LocalizationManager.Get("HI"));   // nothing loaded yet

		Storage.SetString("Language", "xx");   // saved language no longer offered
		loc.UpdateLangFromPlayerPrefs();
		EngineLoop.Step();
		Assert.Equal("eng", loc.currentLanguage);
		Assert.Equal("Hello", LocalizationManager.Get("HI"));
		// The escaped \n in the XML becomes a real line break.
		Assert.Equal("a\nb", LocalizationManager.Get("TWO"));
		// An empty value counts as missing, so the key comes back.
		Assert.Equal("BLANK", LocalizationManager.Get("BLANK"));
		Assert.Equal("MISSING", LocalizationManager.Get("MISSING"));

		loc.ChangeLanguage(false);   // wraps to the last
		EngineLoop.Step();
		Assert.Equal("ger", Storage.GetString("Language"));
		// German has no entry for HI, so the key comes back rather than the English text.
		Assert.Equal("HI", LocalizationManager.Get("HI"));
		// An empty saved language also falls back to English.
		Storage.SetString("Language", "");
		loc.UpdateLangFromPlayerPrefs();
		Assert.Equal("eng", loc.currentLanguage);
	}

	[Fact]
	public void VolumeReadoutRoundsDownToFivesAndStopsAtZero()
	{
		EngineLoop.Reset();
		SoundManager sound = new GameObject("sound").AddComponent<SoundManager>();
		OptionsCell cell = new GameObject("cell").AddComponent<OptionsCell>();
		cell.propertyText = new GameObject("text").AddComponent<TextMeshProUGUI>();
		cell.optionType = OptionsPanel.OptionType.SFX_VOLUME;
		// 0.63 shows 60: the percentage is rounded down to a multiple of five.
		sound.sfxVolume = 0.63f;
		cell.UpdateData();
		Assert.Equal("60", cell.propertyText.text);
		sound.sfxVolume = 0.02f;
		// true steps down: 0.02 less 0.05 stops at 0 instead of going negative.
		cell.OptionsChanged(true);
		Assert.Equal(0f, sound.sfxVolume);
		Assert.Equal("0", cell.propertyText.text);
		// false steps up, so 0 becomes 5.
		cell.OptionsChanged(false);
		Assert.Equal("5", cell.propertyText.text);
	}

	[Fact]
	public void MainMenuAskedForDuringALoadWaitsForTheSceneThenLoadsTheLobbyWithoutAFade()
	{
		StartLocalMatch();
		Assert.True(EngineLoop.RunUntil(Loader.isLoading, 2f));
		// A message set during the load survives the scene change.
		LoadingScreen.SetMessage("Custom");
		LoadingScreen.ForceMainMenu(2f);
		Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "StageScene", 3f));
		Assert.Equal("Custom", Loader.text.text);   // not replaced by the ready text
		// After the 2 s the caller asks for, the lobby load starts behind the screen.
		Assert.True(EngineLoop.RunUntil(() => Loader.text.text == "Loading", 3f));
		Assert.True(Loader.isLoading());
		// The lobby load runs without the transition, behind the loading screen alone.
		Assert.False(Transition.IsTransition());
		Assert.True(GameInputManager.instance.lockPlayersInput);

		Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "LobbyScene" && !Loader.isLoading(), 5f));
		Assert.False(GameInputManager.instance.lockPlayersInput);
		// Menu input is switched back on once the lobby is up.
		Assert.True(((FPInputModule)EventSystem.current.currentInputModule).inputEnabled);
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, Ui.currentScreen);
	}
}
