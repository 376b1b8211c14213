using System.IO;
using UnityEngine;
using Xunit;

// The start: scenes built by the host, driven by the example input script.
public class HostTests
{
	static string Example()
	{
		for (string d = Directory.GetCurrentDirectory(); d != null; d = Path.GetDirectoryName(d))
			if (File.Exists(Path.Combine(d, "host", "example.txt")))
				return Path.Combine(d, "host", "example.txt");
		throw new FileNotFoundException("host/example.txt");
	}

	/// <summary>
	/// Title screens, main menu, Play Local, character select with a joining second player, stage
	/// select, two rounds won by player 1, the results screen — without an exception on the way.
	/// </summary>
	[Fact]
	public void ExampleRunPlaysALocalMatchToTheResults()
	{
		GameHost.Boot();
		ChromaSDK.ChromaDevices.ServiceAvailable = false;
		try
		{
			using (StreamReader script = File.OpenText(Example()))
				GameHost.RunScript(script);
			Check();
		}
		finally
		{
			GameHost.Quit();
		}
	}

	static void Check()
	{
		GameManager gm = GameManager.instance;
		Assert.Equal("StageScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(PlayerInfo.Strikers.VALKYRIE, gm.player1.selectedCharacter);
		Assert.Equal(PlayerInfo.Strikers.ARCHER, gm.player2.selectedCharacter);
		Assert.Equal(2, gm.team1.CurrentPoints);
		Assert.Equal(0, gm.team2.CurrentPoints);
		Assert.Equal(StageManager.MatchState.ENDED, StageManager.instance.matchState);
		Assert.True(StageManager.instance.stageUI.gameWonUI.gameObject.activeInHierarchy);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
