// Stand-in for UnityEngine.Debug (Unity engine): each log call writes one line to standard output
// ("Warning: ", "Error: ", "Exception: " prefixes) and raises Application.logMessageReceived.
// Non-static on purpose (the game declares an extension method on it). Drawing calls draw nothing;
// each line drawn (Debug.DrawLine, Gizmos.DrawLine) is handed to LineDrawn, so a run can see it.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	public class Debug
	{
		public static void Log(object message) { Write(LogType.Log, "", Text(message), ""); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, "Warning: ", Text(message), ""); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, "Error: ", Text(message), ""); }
		public static void LogError(object message, Object context) { LogError(message); }

		public static void LogException(Exception exception)
		{
			string where = "";
			var frames = new StackTrace(exception).GetFrames();
			if (frames != null && frames.Length > 0 && frames[0].GetMethod() != null)
			{
				var m = frames[0].GetMethod();
				where = " (at " + (m.DeclaringType == null ? "" : m.DeclaringType.Name + ".") + m.Name + ")";
			}
			Write(LogType.Exception, "Exception: ", exception.GetType().Name + ": " + exception.Message + where, exception.StackTrace ?? "");
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static event Action<Vector3, Vector3, Color> LineDrawn;

		public static void DrawLine(Vector3 start, Vector3 end) { DrawLine(start, end, Color.white); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { LineDrawn?.Invoke(start, end, color); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { DrawLine(start, end, color); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		static void Write(LogType type, string prefix, string text, string stack)
		{
			Console.Out.WriteLine(prefix + text.Replace("\r", "").Replace("\n", " | "));
			Application.RaiseLog(text, stack, type);
		}
	}
}
