/*
 * Tests single game components against one another with hand-built GameObjects, not a loaded
 * scene: the team ultimate meter and its change event, a portrait reacting to its own player's
 * gains and hits, power-ups spawned by long defences, the party screen message in the lobby, orbs
 * flying to the ultimate bar and the arena ambience fading out. The constructor resets EngineLoop,
 * so each test starts from an empty world. In finally blocks the tests remove handlers they added
 * to static events, and most disable the components they built, so nothing is left reacting in
 * later tests.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Members the first commit left empty or wrong on a job's path: the ultimate meter, its portrait
// feedback, the defence-zone power-up and the party's stage-select sync.
public class GapsTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this reset runs before every test.
	/// </summary>
	public GapsTests() { EngineLoop.Reset(); }

	/// <summary>
	/// Names the GameObject after the component type unless a name is given.
	/// </summary>
	static T Make<T>(string name = null) where T : Component { return new GameObject(name ?? typeof(T).Name).AddComponent<T>(); }

	[Fact]
	public void UltimateMeterFillsFromActionsUntilFull()
	{
		TeamInfo team = new TeamInfo(1);
		int gained = -1;
		// Records only the gain argument, so each assertion checks the amount added by the last
		// call.
		TeamInfo.UltimateChanged seen = (cur, max, gain, t, type, p) => gained = gain;
		TeamInfo.OnUltimateChanged += seen;
		try
		{
			// A null player is allowed here; a HIT adds 5 points, and the test expects 5 percent
			// as well, which fits a maximum of 100.
			team.AddUltimatePoints(null, TeamInfo.UltimatePointsType.HIT);
			Assert.Equal(5, team.CurrentUltimate);
			Assert.Equal(5, team.CurrentUltimatePercent);
			Assert.Equal(5, gained);
			// 500 points are capped at the maximum, and the reported gain is what was actually
			// added: 100 - 5 = 95.
			team.AddUltimatePoints(null, TeamInfo.UltimatePointsType.BLOCK, 500);
			Assert.Equal(team.ultimateMaxValue, team.CurrentUltimate);
			Assert.Equal(95, gained);
			team.ResetUltimatePoints();
			Assert.Equal(0, team.CurrentUltimate);
		}
		finally { TeamInfo.OnUltimateChanged -= seen; }
	}

	[Fact]
	public void PortraitShowsItsPlayersUltimateGainsAndHits()
	{
		CharPortraitUI portrait = new GameObject("Portrait").AddComponent<CharPortraitUI>();
		// Assertions below read notifText and charBG, so these references must be in place before
		// the first AddUltimatePoints call.
		EngineLoop.Deferred(() =>
		{
			portrait.charPortrait = Make<Animator>();
			portrait.notifText = Make<Text>();
			portrait.charBG = Make<Image>();
			portrait.dcIcon = Make<Image>();
			portrait.ultimateBG = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
			portrait.damageBG = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
			// Together with playerNumberOnTeam, these tell the portrait whose gains to show; mine
			// is on team 2 and other on team 1.
			portrait.teamNumber = 2;
			portrait.playerNumberOnTeam = 1;
		});
		PlayerInfo mine = Make<PlayerInfo>(), other = Make<PlayerInfo>();
		mine.defaultTeam = 2;
		other.defaultTeam = 1;
		TeamInfo team = new TeamInfo(2);
		try
		{
			// A gain by the other team's player must leave the text empty.
			team.AddUltimatePoints(other, TeamInfo.UltimatePointsType.HIT);
			Assert.Equal(string.Empty, portrait.notifText.text);
			team.AddUltimatePoints(mine, TeamInfo.UltimatePointsType.HIT);
			Assert.Equal("+5", portrait.notifText.text);
			Assert.Same(portrait.ultimateBG, portrait.charBG.sprite);
			// Being hit swaps the background from the ultimate sprite to the damage sprite.
			team.AddUltimatePoints(mine, TeamInfo.UltimatePointsType.GET_HIT);
			Assert.Same(portrait.damageBG, portrait.charBG.sprite);
		}
		finally { portrait.enabled = mine.enabled = other.enabled = false; }
	}

	[Fact]
	public void LongDefenceSpawnsOneBlockPowerUpOnThatTeamsSide()
	{
		ArenaEvents arena = Make<ArenaEvents>();
		PowerUp pup = Make<PowerUp>("RecoverBlock");
		// The assertion that no PowerUp exists after the first defence holds only if the marked
		// prefab itself is not found by FindObjectsOfType.
		EngineLoop.MarkAsset(pup.gameObject);
		arena.recoverBlockPUP = pup;
		// Each zone is 40 wide, so left spawns land between x -320 and -280 and right spawns
		// between 280 and 320.
		BoxCollider2D left = Make<BoxCollider2D>("Left"), right = Make<BoxCollider2D>("Right");
		left.transform.position = new Vector3(-300, 0, 0);
		right.transform.position = new Vector3(300, 0, 0);
		left.size = right.size = new Vector2(40, 40);
		arena.leftPowerUpSpawnZone = left;
		arena.rightPowerUpSpawnZone = right;
		// OnDefense is read through reflection as its private static delegate, so the handler the
		// arena subscribed can be called directly with a null character, a defence length and a
		// team.
		var defense = (Delegate)typeof(Character).GetField("OnDefense", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		TeamInfo team1 = new TeamInfo(1), team2 = new TeamInfo(2);
		try
		{
			float half = 5f;
			// A 5-second defence is too short to spawn anything.
			defense.DynamicInvoke(null, half, team1);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<PowerUp>());
			defense.DynamicInvoke(null, half, team1);
			defense.DynamicInvoke(null, half * 2f, team1);   // one on that side at a time
			PowerUp[] spawned = UnityEngine.Object.FindObjectsOfType<PowerUp>();
			Assert.Single(spawned);
			// Any x below -250 can only be inside the left zone, team 1's side.
			Assert.True(spawned[0].transform.position.x < -250f);
			// A long defence by team 2 spawns on its own side, next to team 1's power-up.
			defense.DynamicInvoke(null, half * 2f, team2);
			Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<PowerUp>().Length);
		}
		finally { Character.OnDefense -= (Character.DefenseHandler)Delegate.CreateDelegate(typeof(Character.DefenseHandler), arena, "HandleOnCharacterDefense"); }
	}

	[Fact]
	public void PartyLeaderMovingToStageSelectTakesMembersThere()
	{
		NetworkLobby lobby = Make<NetworkLobby>();
		LobbyUI.SelectionPanels screen = LobbyUI.SelectionPanels.NONE;
		NetworkLobby.JoinScreen seen = (mode, is2v2, s) => screen = s;
		NetworkLobby.OnJoinScreen += seen;
		try
		{
			// The private TeamMessage(string, string) overload is chosen by its parameter types;
			// the message names STAGE_SELECT, which OnJoinScreen must pass on.
			typeof(NetworkLobby).GetMethod("TeamMessage", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(string) }, null)
				.Invoke(lobby, new object[] { "leader", "SCREEN_JOIN:leader:STAGE_SELECT:CUSTOM:1v1" });
			Assert.Equal(LobbyUI.SelectionPanels.STAGE_SELECT, screen);
		}
		finally { NetworkLobby.OnJoinScreen -= seen; lobby.enabled = false; }
	}

	[Fact]
	public void UltimateGainsSendOrbsFromThePortraitToTheTeamsBar()
	{
		StageManager stage = Make<StageManager>();
		stage.stageUI = Make<StageUI>();
		ScoreUI score = Make<ScoreUI>();
		// The score panel is given but kept inactive.
		score.gameObject.SetActive(false);
		stage.stageUI.scorePanel = score;
		UltimateBarOrbsManager orbs = Make<UltimateBarOrbsManager>();
		orbs.orbPrefab = Make<UltimateBarOrb>().gameObject;
		EngineLoop.MarkAsset(orbs.orbPrefab);
		// All four portrait spawn points share one transform, so whatever player index the orb
		// manager uses, the spawn point exists.
		Transform bar = new GameObject("Bar").transform, portrait = new GameObject("Portrait").transform;
		orbs.team1UltimateEndPoints = orbs.team2UltimateEndPoints = new[] { bar };
		orbs.playerPortraitSpawnPoints = new[] { portrait, portrait, portrait, portrait };
		PlayerInfo player = Make<PlayerInfo>();
		try
		{
			// The two orbs for these 5 points are counted right after the call, with no frame run
			// in between.
			new TeamInfo(1).AddUltimatePoints(player, TeamInfo.UltimatePointsType.HIT);   // 5 points: 2 orbs
			Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<UltimateBarOrb>().Length);
		}
		finally { stage.enabled = player.enabled = false; }
	}

	[Fact]
	public void ClearingTheArenaFadesItsAmbienceOut()
	{
		// GameManager.instance is read two lines later, so this setup must have run by then; the
		// three dictionaries are added before the components that may look them up.
		EngineLoop.Deferred(() =>
		{
			GameObject gm = new GameObject("GameManager");
			FPDictionariesGroup dicts = gm.AddComponent<FPDictionariesGroup>();
			dicts.AddDict("Characters");
			dicts.AddDict("Stages");
			dicts.AddDict("Weather");
			gm.AddComponent<MatchInfo>();
			gm.AddComponent<StageInfo>();
			gm.AddComponent<GameManager>();
		});
		SoundManager sound = Make<SoundManager>();
		ArenaEvents arena = Make<ArenaEvents>();
		// The clip is 3 seconds long, so it is still playing 1.5 seconds after the arena is
		// cleared unless the fade stopped it.
		arena.environmentSound = new AudioClip("ambience", 3f);
		GameManager.instance.stageInfo.currentLoadedStage = arena;
		sound.PlaySingleSfx(0.7f, true, arena.environmentSound);
		try
		{
			arena.DestroyArena();
			EngineLoop.RunFor(1.5f);
			Assert.False(sound.isSingleSfxPlaying(arena.environmentSound));
		}
		finally { arena.enabled = false; }
	}
}
