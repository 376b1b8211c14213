// Stand-in for the Razer Chroma device service (the local Chroma SDK service and its devices):
// keeps the last static colour (BGR int) and the playing animation per device, logging each change.
// Extra API for the host and tests; cleared (service available again) on EngineLoop.WorldReset.
using System.Collections.Generic;
using UnityEngine;

namespace ChromaSDK
{
	public static class ChromaDevices
	{
		/// <summary>Whether the device service answers; a connection made while false fails.</summary>
		public static bool ServiceAvailable = true;
		/// <summary>Device name ("Keyboard", "Mouse", "Mousepad", "Headset", "Keypad", "ChromaLink") to its last static colour.</summary>
		public static readonly Dictionary<string, int> Colors = new Dictionary<string, int>();
		/// <summary>Device name to the animation playing on it (none once it stops or ends).</summary>
		public static readonly Dictionary<string, Object> Animations = new Dictionary<string, Object>();

		static ChromaDevices()
		{
			EngineLoop.WorldReset += () =>
			{
				ServiceAvailable = true;
				Colors.Clear();
				Animations.Clear();
			};
		}

		internal static void SetColor(string device, int bgr)
		{
			if (!ServiceAvailable) return;
			int old;
			if (Colors.TryGetValue(device, out old) && old == bgr) return;
			Colors[device] = bgr;
			Debug.Log("Chroma " + device + " static " + bgr.ToString("X6"));
		}

		internal static void SetAnimation(string device, Object anim, bool playing)
		{
			Object old;
			Animations.TryGetValue(device, out old);
			if (playing && ServiceAvailable && !ReferenceEquals(old, anim))
			{
				Animations[device] = anim;
				Debug.Log("Chroma " + device + " plays " + anim.name);
			}
			else if (!playing && ReferenceEquals(old, anim))
			{
				Animations.Remove(device);
				Debug.Log("Chroma " + device + " stops " + anim.name);
			}
		}
	}
}
