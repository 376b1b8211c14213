// The start: dotnet run --project host -- <input script>
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project host -- <input script>");
			return 2;
		}
		// HOST_TRACE=1 adds the first stack frames to each exception the engine logs.
		if (Environment.GetEnvironmentVariable("HOST_TRACE") == "1")
			UnityEngine.Application.logMessageReceived += (text, stack, type) =>
			{
				if (type == UnityEngine.LogType.Exception)
					foreach (string l in stack.Split('\n'))
						if (l.Contains(" in "))
							Console.WriteLine("   " + l.Trim());
			};
		// The user's saved data (PlayerPrefs): read at boot, written when the game saves and at the end.
		string saves = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
			Environment.SpecialFolderOption.Create), "arena-fighter");
		Directory.CreateDirectory(saves);
		UnityEngine.PlayerPrefs.FilePath = Path.Combine(saves, "playerprefs.txt");
		GameHost.Boot();
		// No Razer Chroma service unless HOST_CHROMA=1: its per-frame lighting changes would fill the log.
		ChromaSDK.ChromaDevices.ServiceAvailable = Environment.GetEnvironmentVariable("HOST_CHROMA") == "1";
		// HOST_TWITCH=<token>:<user>: the Twitch service stand-in accepts that token as the user's.
		string[] twitch = (Environment.GetEnvironmentVariable("HOST_TWITCH") ?? "").Split(':');
		if (twitch.Length == 2)
			WelneBex.TwitchService.AcceptToken(twitch[0], twitch[1]);
		using (StreamReader script = File.OpenText(args[0]))
			GameHost.RunScript(script);
		GameHost.Quit();
		return 0;
	}
}
