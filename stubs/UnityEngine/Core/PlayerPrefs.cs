// Stand-in for UnityEngine.PlayerPrefs (Unity engine): a key/value store in memory; when FilePath
// (extra) is set, the file is loaded, again at each EngineLoop.Reset (a new start), and Save rewrites
// it (one "type<TAB>key<TAB>value" line per key, tabs/newlines/backslashes escaped). The host saves
// as well when the program ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		/// <summary>Extra: backing file; null = memory only. Setting it loads the file if it exists.</summary>
		public static string FilePath
		{
			get { return path; }
			set
			{
				path = value;
				values.Clear();
				if (path == null || !File.Exists(path))
					return;
				foreach (var line in File.ReadAllLines(path))
				{
					var f = line.Split('\t');
					if (f.Length != 3)
						continue;
					string key = Unescape(f[1]), v = Unescape(f[2]);
					if (f[0] == "i")
						values[key] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (f[0] == "f")
						values[key] = float.Parse(v, CultureInfo.InvariantCulture);
					else
						values[key] = v;
				}
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static void DeleteKey(string key) { values.Remove(key); }

		public static void Save()
		{
			if (path == null)
				return;
			var sb = new StringBuilder();
			foreach (var kv in values)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		/// <summary>A new start: what was not saved is lost, the file is read again.</summary>
		internal static void ResetPrefs()
		{
			FilePath = path;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
