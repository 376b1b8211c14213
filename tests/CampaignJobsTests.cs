/*
 * Drives the story campaign through the running game as a player would. Each test boots the host,
 * steers menus by clicking named objects or tapping inputs, advances the engine loop, and then
 * checks the active scene, the saved Storage keys and StoryManager's fields. The helpers build on
 * each other: Boot clears the recorded dialogue, Until pumps frames while pulsing Submit and
 * records each finished dialogue line into said, and WinRound uses Until to wait for a fight, kill
 * the loser and wait for the new score. Dispose tears the host down after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The story campaign (jobs 16-19): start, continue, play and progress, exit; its save and skill rules.
public class CampaignJobsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and disposes it afterwards, so Teardown runs after
	/// every test, including failing ones.
	/// </summary>
	public void Dispose() { TestKit.Teardown(); }


	/// <summary>
	/// These shortcuts look the singletons up on each access rather than caching them, so after a
	/// scene load a test reads whatever instance is current.
	/// </summary>
	static StoryManager Story { get { return StoryManager.Instance; } }
	static GameManager Gm { get { return GameManager.instance; } }
	static LobbyUI Ui { get { return LobbyManager.instance.uiManager; } }
	static StageManager.MatchState State { get { return StageManager.instance.matchState; } }
	/// <summary>
	/// Dialogue lines recorded by Until, in order. The list is static, so it holds lines from every
	/// Until call since the last Boot, which clears it.
	/// </summary>
	static readonly List<string> said = new List<string>();

	/// <summary>
	/// GameObject.Find only sees active objects, so a button must be shown before a test can click
	/// it by name.
	/// </summary>
	static void Click(string name) { EventSystem.current.Click(GameObject.Find(name)); }
	/// <summary>
	/// A scene counts as entered only when it is active and the loading screen exists with its
	/// image hidden, so tests do not act while the loading overlay is still up.
	/// </summary>
	static bool In(string scene) { return SceneManager.GetActiveScene().name == scene && LoadingScreen.s_loadingScreen != null && !LoadingScreen.s_loadingScreen.loadingScreenImage.gameObject.activeSelf; }

	/// <summary>
	/// Boot(0f) returns right after the host starts; Boot(2f) gives the lobby time to start, as
	/// Play notes.
	/// </summary>
	static void Boot(float seconds)
	{
		GameHost.Boot();
		said.Clear();
		EngineLoop.RunFor(seconds);
	}

	/// <summary>Past the title screens to the main menu.</summary>
	static void Menu()
	{
		Boot(0f);
		// Taps Submit and checks the screen on each attempt until the main menu is current, within
		// a 10 second limit.
		TestKit.Until(() => { TestKit.Tap(0, "Submit"); return Ui.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN; }, 10f);
		EngineLoop.RunFor(1f);
	}

	/// <summary>The player mashes Submit (skipping speech, taking round results) until done; the lines said are kept.</summary>
	static void Until(Func<bool> done, float seconds = 20f)
	{
		// Frame counter for the Submit pulse. Submit is pressed on frames 20, 40, 60 and so on and
		// released on all others, so each press arrives as a fresh edge rather than a held button.
		int f = 0;
		bool ok = EngineLoop.RunUntil(() =>
		{
			DialogBox box = DialogBox.masterDialog;
			// A line is recorded only once the box is visible and has finished typing, and only if
			// it differs from the last recorded line. A line that stays on screen for many frames
			// is therefore added once, and two identical lines in a row would merge into one.
			if (box != null && box.text.gameObject.activeInHierarchy && !box.talking && (said.Count == 0 || said[said.Count - 1] != box.text.text))
				said.Add(box.text.text);
			// done is checked before the press, so no extra Submit goes out on the frame where the
			// condition first holds.
			if (done()) return true;
			if (++f % 20 == 0) ReInput.Press(0, "Submit"); else ReInput.Release(0, "Submit");
			return false;
		}, seconds);
		// On a time-out, the failure message gives the scene, the exception count and every line
		// said, which shows where the run stalled.
		Assert.True(ok, SceneManager.GetActiveScene().name + " exceptions " + EngineLoop.ExceptionCount + " said " + string.Join("|", said));
		// Leaves Submit released so that a press cannot carry into the next step.
		ReInput.Release(0, "Submit");
	}

	static void Wait(string scene) { Assert.True(EngineLoop.RunUntil(() => In(scene), 6f), scene); }

	/// <summary>
	/// A 500-point hit, more than any of the max health values the skill test sees (48, 188), used
	/// to end the loser's round.
	/// </summary>
	static void Kill(PlayerInfo p) { p.charController.character.GotHit(false, 500f, Vector2.zero, Character.HitType.NORMAL, false, true); }

	/// <summary>One round to the given team: its opponent dies, the result and the dialogue play.</summary>
	static void WinRound(TeamInfo winner, PlayerInfo loser)
	{
		// The score is read before the fight so the final wait can tell this round's point from
		// earlier ones.
		int points = winner.CurrentPoints;
		Until(() => State == StageManager.MatchState.ONGOING);
		Kill(loser);
		// The round counts as done once the score has risen and either the next round is under way
		// or the end panel shows with a button selected, the point at which its campaign buttons
		// can be clicked.
		Until(() => winner.CurrentPoints > points && (State == StageManager.MatchState.ONGOING || Stage().gameWonUI.gameObject.activeSelf && EventSystem.current.currentSelectedGameObject != null));
	}

	static StageUI Stage() { return StageManager.instance.stageUI; }

	static void Save(string striker, int stage, string skill)
	{
		// A campaign save consists of these three keys: striker name, stage index and skill name.
		Storage.SetString("StoryCharacter", striker);
		Storage.SetInt("StoryStage", stage);
		Storage.SetString("StorySkill", skill);
	}

	/// <summary>A saved campaign's stage, loaded as Continue does.</summary>
	static void Play(string striker, int stage, string skill)
	{
		Boot(2f);   // the lobby has started
		// Save must come before Load, since Load reads these keys; Setup(true) then starts the
		// stage the way the Continue button does.
		Save(striker, stage, skill);
		Story.Load();
		Story.Setup(true);
		Wait("StageScene");
	}

	[Fact]
	public void NewCampaignPicksADifficultySavesAndOpensTheStoryMap()
	{
		Menu();
		// Only the HARD finish flag is set, so only the hard badge should be opaque (alpha 1) and
		// the others hidden (alpha 0).
		Storage.SetBool("VALKYRIE_Finish_HARD", true);
		Click("CampaignBtn");
		EngineLoop.RunFor(1.2f);
		// Continue starts disabled in this run.
		Assert.False(Ui.campaignStartPanel.continueButton.interactable);
		Click("NewBtn");
		EngineLoop.RunFor(2f);
		Assert.Equal(LobbyUI.SelectionPanels.CHAR_SELECT, Ui.currentSelectionMenuOpen);
		CampaignBook book = Ui.charSelectPanel.campaignBook;
		Assert.Equal(new[] { 0f, 0f, 1f }, new[] { book.easyBadge.color.a, book.normalBadge.color.a, book.hardBadge.color.a });

		TestKit.Tap(0, "Submit");   // Valkyrie locked: the difficulty picker opens instead of the ready bar
		EngineLoop.RunFor(1f);
		Assert.True(Ui.charSelectPanel.difficultyPickerPanel.gameObject.activeSelf);
		// Picking Normal saves at once with stage -1, meaning begun but before stage 0; HasSave
		// does not count -1, as the stage range test shows.
		Click("NormalBtn");
		Wait("StoryScene");
		Assert.Equal("Valkyrie", Storage.GetString("StoryCharacter", ""));
		Assert.Equal(-1, Storage.GetInt("StoryStage", 0));
		Assert.Equal("NORMAL", Storage.GetString("StorySkill", ""));
		// On the first visit the map shows the lore and the intro joined by a newline.
		Assert.Equal(Story.GetLore() + "\n" + Story.GetIntro(), UnityEngine.Object.FindObjectOfType<StoryMapPanel>().loreText.text);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ContinueLoadsTheSavedStageStraightAway()
	{
		Menu();
		// A save of stage 2 for the Knight on EASY must resolve to the Spartan as the AI opponent
		// on the Ships arena.
		Save("Knight", 2, "EASY");
		Click("CampaignBtn");
		EngineLoop.RunFor(1.2f);
		Assert.True(Ui.campaignStartPanel.continueButton.interactable);
		Click("ContinueBtn");
		Wait("StageScene");
		Assert.True(Story.isCampaign);
		Assert.Equal(PlayerInfo.Strikers.KNIGHT, Gm.player1.selectedCharacter);
		Assert.Equal(PlayerInfo.Strikers.SPARTAN, Gm.player2.selectedCharacter);
		Assert.Equal(StageInfo.Arenas.SHIPS, Gm.stageInfo.selectedArena);
		Assert.Equal(StoryManager.SkillLevel.EASY, Story.skill);
		Assert.IsType<AIController>(Gm.player2.charController);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AStageIsTalkedThroughFoughtAndWonThenTheMapShowsTheNextOne()
	{
		TestKit.PrefsFile();
		Boot(2f);
		Story.New(PlayerInfo.Strikers.VALKYRIE, StoryManager.SkillLevel.NORMAL);
		Gm.LoadScene("StoryScene");
		Wait("StoryScene");
		// Until presses through the map's dialogue until the stage scene loads.
		Until(() => In("StageScene"));
		// Entering stage 0 saves stage 0 at once.
		Assert.Equal(0, Storage.GetInt("StoryStage", -1));
		Assert.NotNull(Gm.player2.aiBrain);
		WinRound(Gm.team1, Gm.player2);
		// One round win leaves the stage unchanged; the second win ends it.
		Assert.Equal(0, Story.storyStage);
		WinRound(Gm.team1, Gm.player2);
		// Each key is translated and compared in order: map text, two opening lines, the round-win
		// line and the stage-win line.
		Assert.Equal(new[] { "STORY_MAP_0", "STORY_VALKYRIE_0_START1", "STORY_VALKYRIE_0_START2", "STORY_ROUND_WIN", "STORY_WIN_0" }.Select(LocalizationManager.Get), said);
		// Winning the stage saved the next index, 1.
		Assert.Equal(1, Storage.GetInt("StoryStage", -1));
		Assert.Contains(SoundManager.instance.GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == "game");   // the ending's jingle
		GameWonUI won = Stage().gameWonUI;
		Button next = won.firstOptionsBtnCampaign;
		Assert.Equal(LocalizationManager.Get("CONTINUE"), next.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
		Assert.Equal(LocalizationManager.Get("MAIN_MENU"), won.groupButton[3].GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
		Assert.DoesNotContain(won.playerFramesTeam1.Concat(won.playerFramesTeam2), f => f.gameObject.activeSelf);   // only the options show

		Click(next.name);
		Wait("StoryScene");
		StagesMap map = UnityEngine.Object.FindObjectOfType<StagesMap>();
		Assert.Equal(1f, map.forestVisuals.alpha);   // stage 1 is in the grove
		// After a stage the lore text is empty, unlike the first visit.
		Assert.Equal("", UnityEngine.Object.FindObjectOfType<StoryMapPanel>().loreText.text);
		Assert.Equal(0, EngineLoop.ExceptionCount);

		GameHost.Quit();   // the program ends and starts again: Continue takes the next stage
		Menu();
		Click("CampaignBtn");
		EngineLoop.RunFor(1.2f);
		Assert.True(Ui.campaignStartPanel.continueButton.interactable);
		Click("ContinueBtn");
		Wait("StageScene");
		// After the restart, Continue resumes at stage 1 on the Forest arena with the saved skill.
		Assert.Equal(1, Story.storyStage);
		Assert.Equal(StageInfo.Arenas.FOREST, Gm.stageInfo.selectedArena);
		Assert.Equal(StoryManager.SkillLevel.NORMAL, Story.skill);
	}

	[Fact]
	public void ExitFromTheMapGoesBackToTheMainMenu()
	{
		Boot(2f);
		Story.New(PlayerInfo.Strikers.NINJA, StoryManager.SkillLevel.HARD);
		Gm.LoadScene("StoryScene");
		Wait("StoryScene");
		// Cancel opens the exit confirmation; Right then Submit picks the option that leaves, as
		// the wait for the lobby shows.
		TestKit.Tap(0, "Cancel");
		EngineLoop.RunFor(1f);
		Assert.True(UnityEngine.Object.FindObjectOfType<StoryMapPanel>().exitPanel.gameObject.activeSelf);
		TestKit.Tap(0, "Right");
		TestKit.Tap(0, "Submit");
		Wait("LobbyScene");
		// Leaving the map ends campaign mode.
		Assert.False(Story.isCampaign);
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, Ui.currentScreen);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ASaveCountsOnlyForStagesZeroToThreeAndADeletedOneDoesNotLoad()
	{
		Boot(0.1f);
		Story.New(PlayerInfo.Strikers.FENCER, StoryManager.SkillLevel.HARD);
		List<bool> has = new List<bool>();
		// Only stages 0 to 3 count as a save. -1 (begun, before stage 0) and 4 (past the last
		// stage) do not, which gives false, true, true, false.
		foreach (int stage in new[] { -1, 0, 3, 4 })
		{
			Storage.SetInt("StoryStage", stage);
			has.Add(Story.HasSave());
		}
		Assert.Equal(new[] { false, true, true, false }, has);

		// The Ninja campaign is replaced by the saved one: Load maps "Fencer" and "HARD" onto
		// their enum values and returns true.
		Story.New(PlayerInfo.Strikers.NINJA, StoryManager.SkillLevel.EASY);
		Save("Fencer", 2, "HARD");
		Assert.True(Story.Load());
		Assert.Equal(new object[] { PlayerInfo.Strikers.FENCER, 2, StoryManager.SkillLevel.HARD }, new object[] { Story.characterSelected, Story.storyStage, Story.skill });
		// An unknown skill name makes Load fail.
		Storage.SetString("StorySkill", "IMPOSSIBLE");
		Assert.False(Story.Load());
		// After DeleteSave, neither HasSave nor Load finds a campaign.
		Story.DeleteSave();
		Assert.False(Story.HasSave() || Story.Load());
	}

	[Fact]
	public void ALostStageIsRetriedWithoutProgress()
	{
		Play("Valkyrie", 1, "NORMAL");
		// Two rounds to team 2 lose the stage for player 1, and the last line said is the losing
		// line.
		WinRound(Gm.team2, Gm.player1);
		WinRound(Gm.team2, Gm.player1);
		Assert.Equal(LocalizationManager.Get("STORY_LOSE"), said[said.Count - 1]);
		Button retry = Stage().gameWonUI.firstOptionsBtnCampaign;
		Assert.Equal(LocalizationManager.Get("RETRY"), retry.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
		// The lost StageManager is kept so that the wait can tell when retry has built a new one.
		StageManager lost = StageManager.instance;
		Click(retry.name);
		Until(() => StageManager.instance != lost && State == StageManager.MatchState.ONGOING);
		// Retry keeps stage 1 and resets both scores to 0, against the same stage 1 opponent, the
		// Archer.
		Assert.Equal(new[] { 1, 0, 0 }, new[] { Story.storyStage, Gm.team1.CurrentPoints, Gm.team2.CurrentPoints });
		Assert.Equal(PlayerInfo.Strikers.ARCHER, Gm.player2.selectedCharacter);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void WinningTheLastStageMarksTheStrikerAndSkillDoneAndEndsTheCampaign()
	{
		Play("Valkyrie", 3, "HARD");
		WinRound(Gm.team1, Gm.player2);
		WinRound(Gm.team1, Gm.player2);
		// Winning stage 3 on HARD sets the finish flag for that striker and skill only, and
		// removes the save.
		Assert.True(Storage.GetBool("VALKYRIE_Finish_HARD"));
		Assert.True(Story.HasCompleted(PlayerInfo.Strikers.VALKYRIE));
		Assert.False(Story.HasCompleted(PlayerInfo.Strikers.VALKYRIE, StoryManager.SkillLevel.NORMAL));
		Assert.False(Story.HasSave());
		Click(Stage().gameWonUI.firstOptionsBtnCampaign.name);
		Wait("LobbyScene");
		// The character key reads back as an empty string, not the "-" default passed here.
		Assert.Equal("", Storage.GetString("StoryCharacter", "-"));
		Assert.False(Story.isCampaign);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void SkillScalesTheOpponentFromTheStoryValues()
	{
		Boot(2f);
		AIParameters easy = Story.easyParameters;
		// The easy preset's values are copied before the loop, so the end of the test can check
		// that scaling left the shared preset unchanged.
		float aggression = easy.aggression, error = easy.targetError;
		List<string> seen = new List<string>();
		foreach (PlayerInfo.Strikers striker in new[] { PlayerInfo.Strikers.VALKYRIE, PlayerInfo.Strikers.ARCHER, PlayerInfo.Strikers.VALKYRIE })
		{
			// The third pass (two entries seen) uses HARD on stage 3; the first two use EASY on
			// stage 0.
			bool hard = seen.Count == 2;
			Story.New(striker, hard ? StoryManager.SkillLevel.HARD : StoryManager.SkillLevel.EASY);
			Story.storyStage = hard ? 3 : 0;
			// Captured so that the wait needs a newly built StageManager, not the one from the
			// previous pass.
			StageManager before = StageManager.instance;
			Story.Setup(true);
			Assert.True(EngineLoop.RunUntil(() => StageManager.instance != before && In("StageScene"), 6f));
			Character c = Gm.player2.charController.character;
			// The prefab's own Character speed is the base for the speed ratio.
			float speed = ((GameObject)Assets.Current.characters[PlayerInfo.StrikerEnumToString(Gm.player2.selectedCharacter)]).GetComponentInChildren<Character>(true).maxSpeed;
			AIParameters ai = Gm.player2.aiBrain.config;
			// Each entry holds the opponent, its max health, and its speed, aggression and aim
			// error as ratios to the base values rounded to two places. For example, "SPARTAN 48
			// 0.6 0.8 1.2".
			seen.Add(Gm.player2.selectedCharacter + " " + c.maxHP + " " + Math.Round(c.maxSpeed / speed, 2) + " " + Math.Round(ai.aggression / aggression, 2) + " " + Math.Round(ai.targetError / error, 2));
			// The AI gets its own parameter object, not the shared preset.
			Assert.NotSame(hard ? Story.hardParameters : easy, ai);
		}
		// Stage 0 opponents have health 0.8, aggression 0.8, aim error 1.2; stage 3's 1.5, 1.2, 0.8.
		Assert.Equal(new[] { "SPARTAN 48 0.6 0.8 1.2", "KNIGHT 48 0.8 0.8 1.2", "NINJA 188 1 1.2 0.8" }, seen);
		// The shared easy preset is unchanged after scaling.
		Assert.Equal(new[] { aggression, error }, new[] { easy.aggression, easy.targetError });
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void VikingFinalStagePlaysTheExtraSceneOnceWhenTheFoeNearlyFalls()
	{
		Play("Viking", 3, "NORMAL");
		WinRound(Gm.team1, Gm.player2);
		Character foe = Gm.player2.charController.character;
		// A hit of 80% of max health leaves the foe low, which starts the extra scene and makes
		// both fighters harmless.
		foe.GotHit(false, foe.maxHP * 0.8f, Vector2.zero, Character.HitType.NORMAL, false, false);
		EngineLoop.RunFor(1f);
		Assert.IsType<CharHarmlessState>(foe.FSM.CurrentState);
		Assert.IsType<CharHarmlessState>(Gm.player1.charController.character.FSM.CurrentState);
		// Presses through until the extra line has been said and the foe has left the harmless
		// state.
		Until(() => said.Contains(LocalizationManager.Get("STORY_EXTRA1")) && !(foe.FSM.CurrentState is CharHarmlessState));
		Assert.True(foe.currentHP > foe.maxHP * 0.9f);   // restored (the snow's icicles may hit it since)
		// A second hit of the same size does not start the scene again.
		foe.GotHit(false, foe.maxHP * 0.8f, Vector2.zero, Character.HitType.NORMAL, false, false);
		EngineLoop.RunFor(1f);
		Assert.False(foe.FSM.CurrentState is CharHarmlessState);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AfterTheVikingFinalStageALocalMatchHasNoExtraSceneWhenTheFoeNearlyFalls()
	{
		Play("Viking", 3, "NORMAL");
		Until(() => State == StageManager.MatchState.ONGOING);
		TestKit.Tap(0, "Pause");
		Click(Stage().pausePanelLocal.exitButtonRef.name);   // back to the main menu, then Play Local
		Wait("LobbyScene");
		TestKit.Tap(0, "Submit");
		TestKit.Until(() => Ui.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT);
		EngineLoop.RunFor(0.2f);
		// Both players pick and start a local fight, outside the campaign.
		TestKit.Pick(0, 0);
		TestKit.Pick(1, 3);
		TestKit.Fight(0);
		WinRound(Gm.team1, Gm.player2);
		Character foe = Gm.player2.charController.character;
		foe.GotHit(false, foe.maxHP * 0.8f, Vector2.zero, Character.HitType.NORMAL, false, false);
		EngineLoop.RunFor(1f);
		// Outside the campaign, the same low-health hit leaves both fighters able to act.
		Assert.False(foe.FSM.CurrentState is CharHarmlessState);
		Assert.False(Gm.player1.charController.character.FSM.CurrentState is CharHarmlessState);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
