// Stand-in for UnityEngine.Resources, Input, Screen, Cursor, QualitySettings, Random and LayerMask
// (Unity engine): plain state. Resources.Load answers what Resources.Register (extra) stored; Input's
// mouse position and the screen size are set by the host (extra setters); Random is a seeded
// xorshift128 stream reseeded by EngineLoop.Reset; LayerMask names come from a fixed table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

		/// <summary>Extra: makes o loadable under path (cleared by EngineLoop.Reset).</summary>
		public static void Register(string path, Object o) { registry[path] = o; }

		public static Object Load(string path)
		{
			Object o;
			return path != null && registry.TryGetValue(path, out o) && o ? o : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Input
	{
		/// <summary>Settable (extra) by the host or a test.</summary>
		public static Vector3 mousePosition { get; set; }
	}

	public static class Screen
	{
		/// <summary>Settable (extra) by the host or a test.</summary>
		public static int width { get; set; } = 1920;
		/// <summary>Settable (extra) by the host or a test.</summary>
		public static int height { get; set; } = 1080;
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Random
	{
		static uint x, y, z, w;

		static Random() { Reseed(); }

		internal static void Reseed()
		{
			x = 123456789u;
			y = 362436069u;
			z = 521288629u;
			w = 88675123u;
		}

		static uint Next()
		{
			uint t = x ^ (x << 11);
			x = y;
			y = z;
			z = w;
			return w = w ^ (w >> 19) ^ t ^ (t >> 8);
		}

		/// <summary>0..1, both ends included.</summary>
		public static float value { get { return (Next() & 0x7FFFFF) / 8388607f; } }

		/// <summary>min..max, both included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>min..max-1; min when equal; max+1..min when max &lt; min.</summary>
		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			if (min < max)
				return (int)(min + (long)(Next() % (uint)((long)max - min)));
			return (int)(max + 1 + (long)(Next() % (uint)((long)min - max)));
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			names[8] = "Distort";
			names[9] = "Replay_Distort";
			names[10] = "Replay";
		}

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		/// <summary>Extra: names a layer for other stand-ins (survives EngineLoop.Reset).</summary>
		public static void AddLayer(int layer, string name) { names[layer] = name; }

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (var n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0)
					mask |= 1 << l;
			}
			return mask;
		}
	}
}
