// Stand-in for UnityEngine.Application (Unity engine): a playing, non-editor player. Quit() only sets
// EngineLoop.QuitRequested (OnApplicationQuit is sent at the end of that frame); OpenURL records the
// URL in OpenedURLs (extra) and opens nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		/// <summary>Extra: URLs passed to OpenURL, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static void OpenURL(string url) { OpenedURLs.Add(url); }
		public static void Quit() { EngineLoop.QuitRequested = true; }

		internal static void RaiseLog(string condition, string stack, LogType type)
		{
			var h = logMessageReceived;
			if (h == null)
				return;
			foreach (LogCallback cb in h.GetInvocationList())
			{
				try
				{
					cb(condition, stack, type);
				}
				catch (Exception)
				{
					// a failing log listener must not recurse into the log
				}
			}
		}
	}
}
