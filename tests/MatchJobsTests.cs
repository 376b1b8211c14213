using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestKit;

// Jobs 5-10 and 15 of shared/gaps/jobs.md: a local versus match from Play Local to its results.
public class MatchJobsTests
{
	static GameManager Gm { get { return GameManager.instance; } }

	static PlayerInfo P(int i) { return Gm.PlayersPlaying[i]; }
	static Character F(int i) { return P(i).charController.character; }
	static string State(int i) { return F(i).FSM.CurrentState.GetType().Name; }
	static void Kill(int i) { F(i).GotHit(false, 500f, Vector2.zero, Character.HitType.NORMAL, false, true); }
	static float Stat(int i, PlayerInfo.PlayerStats s) { float v; P(i).playerMatchStats.TryGetValue(s, out v); return v; }
	static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }

	[Fact]
	public void PlayLocalSetsUpAVersusMatchOnTheChosenArena()
	{
		StartLocalMatch(1, 0, 3);
		Assert.Equal("StageScene", SceneManager.GetActiveScene().name);
		Assert.Equal(2, Gm.PlayersPlaying.Count);
		Assert.Equal(new[] { PlayerInfo.Strikers.VALKYRIE, PlayerInfo.Strikers.ARCHER }, Gm.PlayersPlaying.Select(p => p.selectedCharacter));
		Assert.Equal(new[] { 1, 2 }, Gm.PlayersPlaying.Select(p => p.team));
		Assert.Equal(StageInfo.Arenas.SNOW, Gm.stageInfo.selectedArena);
		Assert.False(Gm.is2v2);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void TheArenaLoadsWithFightersAtTheirSpawnsAndFourPlayersScoreOnPoints()
	{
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
}
