/*
 * Drives whole local matches through simulated controller input from TestKit: Play Local,
 * character and stage select, then fights checked through the game's own state. Each fact builds a
 * match with StartLocalMatch, acts by tapping or holding inputs and running EngineLoop for a
 * number of seconds, waits on conditions with Until, then checks fighter states, health, points,
 * stats and the stage UI. The helpers below reach players by their index in PlayersPlaying and
 * fighters through each player's controller; in four-player matches indexes 0 and 2 are team 1 and
 * 1 and 3 team 2. Dispose calls Teardown after every test, so each starts from a fresh world, and
 * each ends by asserting that EngineLoop counted no exceptions.
 */
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Xunit;
using static TestKit;

// Jobs 5-10 and 15 of shared/gaps/jobs.md: a local versus match from Play Local to its results.
public class MatchJobsTests : System.IDisposable
{
	/// <summary>
	/// xUnit calls Dispose after each test, so the world is torn down even when an assertion fails.
	/// </summary>
	public void Dispose() { Teardown(); }

	// Job 7, every striker: throw, special, a charged throw that hurts the foe (within the reach of
	// the viking's axes; the fencer's special has summoned its spear), special, dodge, block and a
	// full meter's ultimate run its own weapon and character code without an exception, and the
	// ultimate empties the team meter.
	[Fact]
	public void EveryStrikerThrowsUsesItsSpecialDodgesBlocksAndCastsItsUltimate()
	{
		// Each of the eight strikers fights its own match, torn down at the end of the iteration;
		// Dispose tears down the last one once more.
		for (int ch = 0; ch < 8; ch++)
		{
			StartLocalMatch(0, ch, 0);
			PlayerInfo p1 = GameManager.instance.player1;
			Character me = p1.charController.character, foe = GameManager.instance.player2.charController.character;
			foreach (string action in new[] { "Shoot", "Special", "Charge", "Special", "Dodge", "Block" })
			{
				if (action == "Charge")
				{
					// The foe is put 170 units to the right so the charged throw reaches it.
					foe.transform.position = me.transform.position + new Vector3(170f, 0f, 0f);
					float hp = foe.currentHP;
					ReInput.Press(0, "Shoot");
					// Holding for the charge time plus 0.8 seconds makes sure the charge has
					// finished before the release.
					EngineLoop.RunFor(me.timeForChargedShot + 0.8f);
					ReInput.Release(0, "Shoot");
					Until(() => foe.currentHP < hp, 3f);
				}
				else
					Tap(0, action);
				EngineLoop.RunFor(1f);
			}
			// 100 points fill the meter from any level, since gains are capped at the maximum.
			p1.TeamInfo.AddUltimatePoints(p1, TeamInfo.UltimatePointsType.HIT, 100);
			Tap(0, "Ultimate");
			EngineLoop.RunFor(1f);
			// Casting the ultimate spends the whole meter, down to zero.
			Assert.Equal(0, p1.TeamInfo.CurrentUltimate);
			Assert.Equal(0, EngineLoop.ExceptionCount);
			Teardown();
		}
	}

	static GameManager Gm { get { return GameManager.instance; } }

	/// <summary>
	/// Indexes follow PlayersPlaying, not team or controller number.
	/// </summary>
	static PlayerInfo P(int i) { return Gm.PlayersPlaying[i]; }
	static Character F(int i) { return P(i).charController.character; }
	static string State(int i) { return F(i).FSM.CurrentState.GetType().Name; }
	/// <summary>
	/// 500 damage exceeds a full 100 HP, so one call always kills.
	/// </summary>
	static void Kill(int i) { F(i).GotHit(false, 500f, Vector2.zero, Character.HitType.NORMAL, false, true); }
	/// <summary>
	/// A stat with no entry reads as 0, since TryGetValue leaves v at its default.
	/// </summary>
	static float Stat(int i, PlayerInfo.PlayerStats s) { float v; P(i).playerMatchStats.TryGetValue(s, out v); return v; }
	static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }

	[Fact]
	public void PlayLocalSetsUpAVersusMatchOnTheChosenArena()
	{
		LocalCharSelect(0);
		Tap(0, "Submit");
		EngineLoop.RunFor(0.5f);
		Assert.Equal(LobbyUI.SelectionPanels.CHAR_SELECT, LobbyManager.instance.uiManager.currentSelectionMenuOpen);
		Pick(1, 3);
		Fight(1);
		Assert.Equal("StageScene", SceneManager.GetActiveScene().name);
		Assert.Equal(2, Gm.PlayersPlaying.Count);
		// Character 0 is VALKYRIE and character 3 ARCHER, with one player on each team.
		Assert.Equal(new[] { PlayerInfo.Strikers.VALKYRIE, PlayerInfo.Strikers.ARCHER }, Gm.PlayersPlaying.Select(p => p.selectedCharacter));
		Assert.Equal(new[] { 1, 2 }, Gm.PlayersPlaying.Select(p => p.team));
		Assert.Equal(StageInfo.Arenas.SNOW, Gm.stageInfo.selectedArena);
		Assert.False(Gm.is2v2);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ACharacterPanelShownAgainSwaysItsArrowsFromTheirRest()
	{
		OpenCharSelect();
		CharInfoPanel panel = Gm.player1.menuPlayer.charSelectInfoPanel;
		// Steps 40 frames and returns the furthest x the left arrow reached, the peak of its sway.
		System.Func<float> sway = () => Enumerable.Range(0, 40).Max(i => { EngineLoop.Step(); return panel.leftArrow.anchoredPosition.x; });
		float rest = sway();
		// Hiding and showing the panel three times in mid-sway must not shift where the sway
		// starts from, so the peak stays within 0.5 of the first measure.
		for (int i = 0; i < 3; i++)
		{
			EngineLoop.RunFor(0.15f);
			panel.gameObject.SetActive(false);
			panel.gameObject.SetActive(true);
		}
		Assert.InRange(sway(), rest - 0.5f, rest + 0.5f);
	}

	[Fact]
	public void AFightPressedAsCharacterSelectIsLeftDoesNotBlockTheNextFight()
	{
		OpenCharSelect();
		LobbyUI ui = LobbyManager.instance.uiManager;
		Tap(0, "Submit");
		Tap(0, "Right");   // player 1 asks for team 2: the fight check swaps the panels, animated
		Tap(0, "Submit");
		Pick(1, 3);
		Tap(0, "Submit");   // fight
		for (int i = 0; i < 3; i++)
			Tap(0, "Cancel");   // unlocks team and character and leaves while the swap still plays
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, ui.currentScreen);
		EngineLoop.RunFor(1f);
		Tap(0, "Submit");
		// The lobby must offer a new character select; the earlier fight must not hold it up.
		Until(() => ui.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT);
		EngineLoop.RunFor(0.2f);
		Pick(0, 0);
		Tap(1, "Submit");   // player 2 is still in: locks its character and team
		Tap(1, "Submit");
		Tap(0, "Submit");
		Until(() => ui.currentSelectionMenuOpen == LobbyUI.SelectionPanels.STAGE_SELECT);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void TheArenaLoadsWithFightersAtTheirSpawnsAndFourPlayersScoreOnPoints()
	{
		// Four players on teams 1 and 2 load the two-versus-two snow arena; character 5 is the
		// Viking, at index 2.
		StartLocalMatch(1, 0, 3, 5, 7);
		Assert.True(Gm.is2v2);
		Assert.StartsWith("Snow2v2", Gm.stageInfo.currentLoadedStage.name);
		Assert.NotNull(Object.FindObjectOfType<WeatherManager>());
		Assert.Equal(MatchInfo.GameMode.POINTS, Gm.matchInfo.gameMode);
		Assert.IsType<Viking>(F(2));
		for (int t = 1; t <= 2; t++)
		{
			TeamInfo team = t == 1 ? Gm.team1 : Gm.team2;
			Assert.Equal(2, team.members.Count);
			for (int n = 0; n < 2; n++)
				Assert.Equal(GameObject.Find("spT" + t + "." + (n + 1)).transform.position, team.members[n].charController.character.transform.position);
		}
		Assert.Equal("CharMovingState", State(0));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	/// <summary>
	/// A weapon still flying is the one that can hurt; null once it has landed or none was thrown.
	/// </summary>
	static Weapon Flying() { return Object.FindObjectsOfType<Weapon>().FirstOrDefault(w => w.isHarmful); }

	/// <summary>Player 0 throws; when the weapon is at x, player 1 presses action (null: nothing); waits until it lands.</summary>
	static void ThrowAt1(float x, string action)
	{
		ThrowAt1(x, () => { if (action != null) Tap(1, action); });
		Until(() => Flying() == null, 3f);
		EngineLoop.RunFor(1f);
	}

	/// <summary>
	/// Waits for the weapon to appear before waiting for it to pass x; otherwise the second wait
	/// could end at once before the throw leaves. It stops early if the weapon lands, with a
	/// 3-second limit.
	/// </summary>
	static void ThrowAt1(float x, System.Action act)
	{
		Tap(0, "Shoot");
		Until(() => Flying() != null);
		Until(() => Flying() == null || Flying().transform.position.x > x, 3f);
		act();
	}

	[Fact]
	public void ThrownWeaponsHurtUnlessBlockedOrDodged()
	{
		StartLocalMatch(0, 0, 3);
		Character b = F(1);
		// An unblocked throw takes 10 HP: 100 becomes 90, and player 0's DAMAGE_DONE becomes 10.
		ThrowAt1(0f, (string)null);
		Assert.Equal(90, b.currentHP);
		Assert.Equal(10f, Stat(0, PlayerInfo.PlayerStats.DAMAGE_DONE));

		// Blocking as the weapon passes x 110 leaves HP at 90 and counts one block for player 1.
		ThrowAt1(110f, "Block");
		Assert.Equal(90, b.currentHP);
		Assert.Equal(1f, Stat(1, PlayerInfo.PlayerStats.BLOCK));

		// MoveVertical is held for three frames before the dodge tap.
		ThrowAt1(80f, () => { ReInput.SetAxis(1, "MoveVertical", 1f); EngineLoop.Run(3); Tap(1, "Dodge"); });
		Assert.Equal("CharRollingState", State(1));
		// A roll spends exactly its dodge cost from full stamina, compared to zero decimal places.
		Assert.Equal(b.maxStamina - b.staminaDodgeCost, b.CurrentStamina, 0);
		// The weapon passing x 250 while player 1 rolls must leave HP unchanged.
		Until(() => Flying() == null || Flying().transform.position.x > 250f, 3f);
		Assert.Equal(90, b.currentHP);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AChargedThrowHitsHarderAndAFullMeterCastsTheUltimate()
	{
		StageManager stage = StartLocalMatch(0, 0, 3);
		Character a = F(0), b = F(1);
		ReInput.Press(0, "Shoot");
		EngineLoop.RunFor(a.timeForChargedShot + 0.8f);
		Assert.Equal("CharChargingState", State(0));
		ReInput.Release(0, "Shoot");
		Until(() => Flying() != null);
		Assert.True(Flying().isCharged);
		// Stamina must have dropped by the charge cost; 0.5 of slack allows for regeneration since
		// the release.
		Assert.True(a.CurrentStamina < a.maxStamina - a.staminaChargeCost + 0.5f);
		Until(() => Flying() == null, 3f);
		// A charged throw takes 13 HP where a plain one takes 10.
		Assert.Equal(87, b.currentHP);

		Until(() => State(0) == "CharMovingState");
		Tap(0, "Ultimate");
		// With an empty meter the ultimate tap is ignored.
		Assert.NotEqual("CharUltimateState", State(0));
		Gm.team1.AddUltimatePoints(P(0), TeamInfo.UltimatePointsType.HIT, 100);
		Tap(0, "Ultimate");
		Assert.Equal("CharUltimateState", State(0));
		Assert.False(stage.CanUltimate());
		// Another ultimate is refused while one is running, and allowed again within 10 seconds.
		Until(() => stage.CanUltimate(), 10f);
		Assert.Equal(0, Gm.team1.CurrentUltimate);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	static void NextRound(StageManager stage)
	{
		// Waits for the round-won screen to accept input, then Submit starts the next round.
		EngineLoop.RunFor(1f);
		Tap(0, "Submit");
		Until(() => stage.matchState == StageManager.MatchState.ONGOING, 8f);
	}

	[Fact]
	public void AKillWinsTheRoundAndTheSecondWinTakesTheMatch()
	{
		StageManager stage = StartLocalMatch(0, 0, 3);
		StageUI ui = stage.stageUI;
		Kill(1);
		Until(() => Shown(ui.roundWonUI), 5f);
		Assert.Equal(new[] { 1, 0 }, new[] { Gm.team1.CurrentPoints, Gm.team2.CurrentPoints });
		Assert.True(Gm.team1.DidTeamWinRound());
		NextRound(stage);
		Assert.False(Shown(ui.roundWonUI));
		// The next round restores the loser to a full 100 HP and a moving state.
		Assert.Equal(100, F(1).currentHP);
		Assert.Equal("CharMovingState", State(1));

		Kill(1);
		Until(() => Shown(ui.gameWonUI), 5f);
		Assert.Equal(2, Gm.team1.CurrentPoints);
		Assert.Equal(StageManager.MatchState.ENDED, stage.matchState);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void TheResultsShowEachPlayersStatsAndRematchStartsOver()
	{
		StageManager stage = StartLocalMatch(0, 0, 3);
		GameWonUI won = stage.stageUI.gameWonUI;
		// One hit before the kills gives player 0 10 damage and 100 percent accuracy on one throw.
		ThrowAt1(0f, (string)null);
		Kill(1);
		Until(() => Shown(stage.stageUI.roundWonUI), 5f);
		NextRound(stage);
		Kill(1);
		Until(() => Shown(won), 5f);
		EngineLoop.RunFor(2f);
		PlayerEndGameFrame winner = won.playerFramesTeam1[0], loser = won.playerFramesTeam2[0];
		Assert.True(Shown(winner) && Shown(loser) && !Shown(won.playerFramesTeam1[1]));
		Assert.Equal(LocalizationManager.Get("WINNER"), winner.winnerText.text);
		Assert.Equal(LocalizationManager.Get("LOSER"), loser.winnerText.text);
		Assert.Equal(string.Format(LocalizationManager.Get("DAMAGE"), 10), winner.damageText.text);
		Assert.Equal(string.Format(LocalizationManager.Get("ACCURACY"), 100), winner.accuracyText.text);
		// The balance bar's x is negative when team 1 dominated.
		Assert.True(won.balanceSlider.rectTransform.anchoredPosition.x < -100f);   // the bar leans to team 1

		Assert.True(Shown(won.endGameAnimations.swooshAnim));   // swept in by the banner clip's event
		Assert.Same(won.groupButton[1].gameObject, EventSystem.current.currentSelectedGameObject);   // by the show clip's event

		Tap(0, "Submit");   // Rematch
		Until(() => stage.matchState == StageManager.MatchState.ONGOING, 8f);
		Assert.False(Shown(won));
		Assert.Equal(new[] { 0, 0 }, new[] { Gm.team1.CurrentPoints, Gm.team2.CurrentPoints });
		Assert.Equal(0f, Stat(0, PlayerInfo.PlayerStats.DAMAGE_DONE));
		// The selection is cleared so the wait below can tell when the show clip selects the
		// button again.
		EventSystem.current.SetSelectedGameObject(null);
		// This time team 2 wins both rounds, so the team 1 frame shows LOSER and the bar leans to
		// x above 100.
		Kill(0);
		Until(() => Shown(stage.stageUI.roundWonUI), 5f);
		NextRound(stage);
		Kill(0);
		Until(() => EventSystem.current.currentSelectedGameObject == won.groupButton[1].gameObject, 5f);   // the show clip plays again
		Assert.Equal(LocalizationManager.Get("LOSER"), winner.winnerText.text);
		EngineLoop.RunFor(1f);
		Assert.True(won.balanceSlider.rectTransform.anchoredPosition.x > 100f);
		won.damage = new[] { 60, 40 };   // a close match: the winner, team 2, dealt less damage
		// Only the damage array is replaced before the balance is worked out again.
		won.CalculateMatchBalanceAndPresent();
		Assert.Equal(LocalizationManager.Get("BALANCEBAR_FAIRFIGHT"), won.matchBalanceText.text);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void OnlyThePlayerWhoPausedResumesAndThePauseMenuRestartsOrExits()
	{
		StageManager stage = StartLocalMatch(0, 0, 3);
		PausePanelLocal pause = stage.stageUI.pausePanelLocal;
		Assert.DoesNotContain(new Component[] { pause, stage.stageUI.pausePanelCampaign, stage.stageUI.pausePanelOnline, stage.stageUI.roundWonUI }, Shown);   // until the game shows them
		Tap(1, "Pause");
		Assert.True(stage.isPaused && Shown(pause));
		Assert.Equal(0f, Time.timeScale);
		// The pause menu names the player who paused, counting from 1: index 1 is shown as player
		// 2.
		Assert.Equal(string.Format(LocalizationManager.Get("PLAYERNO"), 2), pause.playerNameLabel.text);
		// Player 1's Pause and Cancel do not resume a pause opened by player 2.
		Tap(0, "Pause");
		Tap(0, "Cancel");
		Assert.True(stage.isPaused);
		Tap(1, "Cancel");
		Assert.False(stage.isPaused || Shown(pause));
		Assert.Equal(1f, Time.timeScale);

		// The 30 damage shows that the restart brings back full HP.
		F(1).GotHit(false, 30f, Vector2.zero, Character.HitType.NORMAL, false, false);
		Tap(0, "Pause");
		EventSystem.current.Click(pause.restartRoundButtonRef.gameObject);
		Until(() => stage.matchState == StageManager.MatchState.ONGOING, 8f);
		Assert.False(stage.isPaused);
		Assert.Equal(100, F(1).currentHP);

		Tap(0, "Pause");
		EventSystem.current.Click(pause.exitButtonRef.gameObject);
		// Exiting returns to the lobby main menu, with time running again and only one player
		// left.
		Until(() => SceneManager.GetActiveScene().name == "LobbyScene" && LobbyManager.instance != null && LobbyManager.instance.uiManager.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN, 10f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Single(Gm.PlayersPlaying);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void APadPlayerCyclesTheAimingModeWithANotification()
	{
		StartLocalMatch(0, 0, 3);
		PlayerInfo pad = P(1);
		Tap(1, "ToggleAiming");
		// One toggle moves a pad player to ANGULAR_INCREMENTAL; three toggles end on
		// ANGULAR_MIXED.
		Assert.Equal(Target.TargetControlType.ANGULAR_INCREMENTAL, pad.controlType);
		Tap(1, "ToggleAiming");
		Tap(1, "ToggleAiming");
		Assert.Equal(Target.TargetControlType.ANGULAR_MIXED, pad.controlType);
		EngineLoop.RunFor(1.5f);
		// Each toggle left one notification cell, so three texts are expected in this order; the
		// third is a literal string.
		Assert.Equal(new[] { LocalizationManager.Get("NOTIF_SWAPPEDTARGETTOANGULAR"), LocalizationManager.Get("NOTIF_SWAPPEDTARGETTOTWINSTICK"), "Changed to Mixed" },
			Object.FindObjectsOfType<NotificationCell>().Select(c => c.notifText.text));
		P(0).useKeyboard = true;
		Tap(0, "ToggleAiming");   // the keyboard player keeps its mode
		// The keyboard player's mode stays ANGULAR_MIXED after the toggle.
		Assert.Equal(Target.TargetControlType.ANGULAR_MIXED, P(0).controlType);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	// Rules the jobs rest on.

	[Fact]
	public void APlayerHandedToTheAIAndBackThrowsWithItsOwnControls()
	{
		StartLocalMatch(0, 0, 3);
		PCController pc = P(1).GetComponent<PCController>();
		P(1).EnableAI(ScriptableObject.CreateInstance<AIParameters>());
		Assert.IsType<AIController>(P(1).charController);
		// The original PCController is back as the controller one frame after DisableAI.
		P(1).DisableAI();
		EngineLoop.Step();
		Assert.Same(pc, P(1).charController);
		Tap(1, "Shoot");
		Until(() => Flying() != null);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ATwoPlayerPointsMatchIsWonAtTheStockLives()
	{
		StartLocalMatch(0, 0, 3);
		Gm.matchInfo.gameMode = MatchInfo.GameMode.POINTS;
		// Stock lives are set after the match has started; one kill is then enough for team 1 to
		// win.
		Gm.matchInfo.stockLives = 1;
		Kill(1);
		Assert.True(Gm.team1.DidTeamWin());
	}

	[Fact]
	public void TheAimTargetTintsAgainAfterItWasHiddenMidTint()
	{
		StartLocalMatch(0, 0, 3);
		Target target = P(0).GetComponentInChildren<Target>();
		// The tint is cut off by hiding the target halfway through.
		target.TintTip(Color.red, 0.3f);
		target.gameObject.SetActive(false);
		EngineLoop.RunFor(0.5f);
		target.gameObject.SetActive(true);
		target.TintTip(Color.blue, 0.3f);
		// Right after the call the new tint must be on the tip, so the hidden first tint does not
		// hold it.
		Assert.Equal(Color.blue, target.tipSprite.color);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AWeaponStillFlyingFromTheFallenCanTurnTheRoundIntoATie()
	{
		StageManager stage = StartLocalMatch(0, 0, 3);
		// 95 damage leaves player 0 at 5 HP, within reach of the weapon player 1 throws next.
		F(0).GotHit(false, 95f, Vector2.zero, Character.HitType.NORMAL, false, false);
		EngineLoop.RunFor(1.5f);
		Tap(1, "Shoot");
		Until(() => Flying() != null);
		Kill(1);
		Until(() => Shown(stage.stageUI.roundWonUI), 6f);
		Assert.Equal(0, F(0).currentHP);
		// Both fighters die, so neither team scores and each gets a tie.
		Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { Gm.team1.CurrentPoints, Gm.team2.CurrentPoints, Gm.team1.ties, Gm.team2.ties });
		Assert.False(Gm.team1.DidTeamWinRound() || Gm.team2.DidTeamWinRound());
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void InPointsModeKillsScoreTheFallenReviveAndTeammatesAreSpared()
	{
		StageManager stage = StartLocalMatch(0, 0, 3, 5, 7);
		// Player 0's teammate stands at x 0 on the throw's path, yet keeps 100 HP while the foe
		// takes 10.
		F(2).transform.position = new Vector3(0f, F(0).transform.position.y, 0f);
		ThrowAt1(0f, (string)null);
		Assert.Equal(100, F(2).currentHP);
		Assert.Equal(90, F(1).currentHP);

		Kill(1);
		Assert.Equal(1, Gm.team1.CurrentPoints);
		// Kills score points without taking from the loser's three stock lives.
		Assert.Equal(3, Gm.team2.stockLives);
		EngineLoop.RunFor(F(1).reviveTime + 0.5f);
		Assert.Equal("CharMovingState", State(1));
		Assert.False(Shown(stage.stageUI.roundWonUI));
		Kill(1);
		Kill(3);
		// Kills of indexes 1 and 3 bring team 1 to 3 points; waiting the revive time lets index 3
		// rise and be killed for the fourth point, which ends the match.
		EngineLoop.RunFor(F(1).reviveTime + 0.5f);
		Kill(3);
		Until(() => Shown(stage.stageUI.gameWonUI), 5f);
		Assert.Equal(4, Gm.team1.CurrentPoints);
		Assert.Equal("CharDyingState", State(3));
		Assert.Equal(StageManager.MatchState.ENDED, stage.matchState);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ThrowsAndRollsCostStaminaThatComesBackOverTime()
	{
		StartLocalMatch(0, 0, 3);
		Character a = F(0);
		a.CurrentStamina = 0f;
		Tap(0, "Shoot");
		EngineLoop.RunFor(0.3f);
		// With no stamina the throw is refused, so no weapon appears.
		Assert.Null(Flying());
		a.CurrentStamina = a.staminaDodgeCost - 0.5f;
		ReInput.SetAxis(0, "MoveVertical", 1f);
		EngineLoop.Run(3);
		Tap(0, "Dodge");
		// Stamina 0.5 short of the dodge cost refuses the roll, yet still allows the throw that
		// follows.
		Assert.Equal("CharMovingState", State(0));
		Tap(0, "Shoot");
		Until(() => Flying() != null);
		ReInput.SetAxis(0, "MoveVertical", 0f);
		// Waits as long as a full refill from empty takes, which covers any lower starting point.
		EngineLoop.RunFor(a.maxStamina / a.staminaRegen);
		Assert.Equal(a.maxStamina, a.CurrentStamina);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void PauseOpensOnlyWithPauseInTheFightAndFreezesTheFighters()
	{
		StageManager stage = StartLocalMatch(0, 0, 3);
		Tap(0, "Cancel");
		Assert.False(stage.isPaused);
		Tap(0, "Pause");
		// While paused the Shoot tap must not leave the moving state.
		Tap(0, "Shoot");
		EngineLoop.RunFor(0.5f);
		Assert.Equal("CharMovingState", State(0));
		Tap(0, "Pause");
		Assert.False(stage.isPaused);

		Kill(1);
		// After the kill, time slows below normal speed; Pause is refused then and while the
		// round-won screen shows.
		Until(() => Time.timeScale < 1f, 1f);
		Tap(0, "Pause");
		Assert.False(stage.isPaused);
		Until(() => Shown(stage.stageUI.roundWonUI), 5f);
		Tap(0, "Pause");
		Assert.False(stage.isPaused);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
