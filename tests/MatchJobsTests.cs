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

	[Fact]
	public void PlayLocalSetsUpAVersusMatchAndLoadsTheChosenArena()
	{
		StageManager stage = StartLocalMatch(1, 0, 3);
		Assert.Equal("StageScene", SceneManager.GetActiveScene().name);
		var players = Gm.PlayersPlaying;
		Assert.Equal(2, players.Count);
		Assert.Equal(PlayerInfo.Strikers.VALKYRIE, players[0].selectedCharacter);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
public class MatchProbe
{
	[Fact]
	public void Probe()
	{
		StartLocalMatch(0, 0, 3);
		var ps = GameManager.instance.PlayersPlaying;
		Character a = ps[0].charController.character, b = ps[1].charController.character;
		System.Console.WriteLine("PROBE a " + a.transform.position + " b " + b.transform.position + " tgt " + ps[0].charController.target.transform.position + " " + a.FSM.CurrentState);
		TestKit.Tap(0, "Shoot");
		for (int i = 0; i < 40; i++) { EngineLoop.Run(3); var w = Object.FindObjectsOfType<Weapon>(); System.Console.WriteLine("PROBE " + i + " " + a.FSM.CurrentState + " hp " + b.currentHP + " w " + string.Join(";", w.Select(x => x.transform.position + "/" + x.isHarmful))); }
		System.Console.WriteLine("PROBE exc " + EngineLoop.ExceptionCount);
	}
}
