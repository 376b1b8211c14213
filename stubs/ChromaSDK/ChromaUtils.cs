// Stand-in for ChromaUtils and the Color.ToBGR extension (Razer Chroma SDK): the device stand-in is
// always present, so every platform is supported.
using UnityEngine;

namespace ChromaSDK
{
	public static class ChromaUtils
	{
		public static bool IsPlatformSupported() { return true; }

		public static void SetActive(GameObject go, bool active)
		{
			if (go != null) go.SetActive(active);
		}

		/// <summary>0xBBGGRR, each channel clamped and rounded to 0-255.</summary>
		public static int ToBGR(this Color color)
		{
			return Byte(color.b) << 16 | Byte(color.g) << 8 | Byte(color.r);
		}

		static int Byte(float v)
		{
			return Mathf.RoundToInt(Mathf.Clamp01(v) * 255f);
		}
	}
}
