// The engine's part of a run: a fresh world, the scenes and assets, LobbyScene first, then frames,
// with Rewired input pressed and released as an input script says.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameHost
{
	// Every later fresh world (Boot's, and a test's own EngineLoop.Reset after a boot) starts as a new
	// process: the game's static events hold no handlers of the last world's objects.
	static GameHost()
	{
		EngineLoop.WorldReset += () =>
		{
			foreach (Type t in typeof(GameManager).Assembly.GetTypes())
				if (string.IsNullOrEmpty(t.Namespace) && !t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsLiteral && !f.IsInitOnly)
							f.SetValue(null, null);
			// ...and the network tables that RemoteCtrlSE registers once per process start from scratch.
			typeof(NetworkDefs).GetField("gMessageDeclsCounter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 100u);
			typeof(NetworkDefs).GetField("gAttrDeclsCounter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0u);
		};
	}

	/// <summary>
	/// Fresh world (as a new process: the game's static events hold no handlers), blank assets, the
	/// four scenes registered, LobbyScene loaded.
	/// </summary>
	public static void Boot()
	{
		EngineLoop.Reset();
		Watch.Clear();
		Assets.Make();
		Scenes.Register();
		SceneManager.LoadScene("LobbyScene");
	}

	/// <summary>
	/// Runs frames while applying the script's lines in time order. A line is
	/// "&lt;seconds&gt; &lt;player&gt; &lt;action&gt; press|release|&lt;axis value&gt;" (player: the
	/// Rewired player id, 0 for the first), "&lt;seconds&gt; type &lt;text&gt;" (keys typed into the
	/// focused text field), "&lt;seconds&gt; replay Playback|Record" (the replay system's inspector
	/// setting) or "&lt;seconds&gt; end"; '#' starts a comment. Times are
	/// unscaled seconds since the boot. The run stops at the "end" line, or one second after the
	/// last line.
	/// </summary>
	public static void RunScript(TextReader script)
	{
		List<string[]> lines = new List<string[]>();
		float end = 0f;
		bool hasEnd = false;
		string line;
		while ((line = script.ReadLine()) != null)
		{
			int hash = line.IndexOf('#');
			if (hash >= 0)
				line = line.Substring(0, hash);
			string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				continue;
			float t = float.Parse(parts[0], CultureInfo.InvariantCulture);
			if (parts.Length == 2 && parts[1] == "end")
			{
				end = t;
				hasEnd = true;
				break;
			}
			if (parts.Length >= 3 && parts[1] == "type")
				parts = new[] { parts[0], "type", line.Substring(line.IndexOf("type") + 5).Trim() };
			else if (parts.Length != 4 && !(parts.Length == 3 && parts[1] == "replay"))
				throw new FormatException("bad script line: " + line);
			lines.Add(parts);
			end = Math.Max(end, t + 1f);
		}
		lines.Sort((x, y) => float.Parse(x[0], CultureInfo.InvariantCulture).CompareTo(float.Parse(y[0], CultureInfo.InvariantCulture)));
		if (!hasEnd && lines.Count == 0)
			end = 1f;

		int next = 0;
		while (Time.unscaledTime < end && !EngineLoop.QuitRequested)
		{
			while (next < lines.Count && float.Parse(lines[next][0], CultureInfo.InvariantCulture) <= Time.unscaledTime)
				Apply(lines[next++]);
			EngineLoop.Step();
			Watch.Frame();
		}
	}

	/// <summary>
	/// Ends the run as quitting does: every live object is destroyed with its OnDisable/OnDestroy,
	/// so the game lets go of its static event subscriptions; then the PlayerPrefs are written.
	/// </summary>
	public static void Quit()
	{
		GameObject[] all = UnityEngine.Object.FindObjectsOfType<GameObject>();
		// Newest first, so the managers made at boot outlive the objects that call them on the way out.
		for (int i = all.Length - 1; i >= 0; i--)
			if (all[i] != null && all[i].transform.parent == null)
				UnityEngine.Object.DestroyImmediate(all[i]);
		PlayerPrefs.Save();
	}

	static void Apply(string[] l)
	{
		if (l[1] == "type")
		{
			Debug.Log("[input] " + l[0] + "s type " + l[2]);
			GameObject focus = UnityEngine.EventSystems.EventSystem.current != null ? UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject : null;
			TMPro.TMP_InputField field = focus != null ? focus.GetComponent<TMPro.TMP_InputField>() : null;
			if (field != null)
				field.Type(l[2]);
			return;
		}
		if (l[1] == "replay")
		{
			Debug.Log("[input] " + l[0] + "s replay " + l[2]);
			foreach (ReplaySystem replay in UnityEngine.Object.FindObjectsOfType<ReplaySystem>())
				replay.mode = (ReplaySystem.Mode)Enum.Parse(typeof(ReplaySystem.Mode), l[2]);
			return;
		}
		int player = int.Parse(l[1], CultureInfo.InvariantCulture);
		string action = l[2];
		Debug.Log("[input] " + l[0] + "s player " + player + " " + action + " " + l[3]);
		if (l[3] == "press")
			ReInput.Press(player, action);
		else if (l[3] == "release")
			ReInput.Release(player, action);
		else
			ReInput.SetAxis(player, action, float.Parse(l[3], CultureInfo.InvariantCulture));
	}
}
