// Stand-in for UnityEngine.Gradient, GradientColorKey, GradientAlphaKey (Unity engine): colour and alpha keys over 0..1,
// Evaluate blends linearly between neighbouring keys and holds end values; a new Gradient is opaque white.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	/// <summary>
	/// Unity's Gradient also has a mode that can switch Evaluate to stepped, unblended colours, and
	/// it is limited to eight keys of each kind. This stub always blends linearly and keeps any
	/// number of keys.
	/// </summary>
	[Serializable]
	public class Gradient
	{
		GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientColorKey[] colorKeys
		{
			get { return (GradientColorKey[])m_ColorKeys.Clone(); }
			set { m_ColorKeys = (GradientColorKey[])value.Clone(); Array.Sort(m_ColorKeys, (a, b) => a.time.CompareTo(b.time)); }
		}

		public GradientAlphaKey[] alphaKeys
		{
			get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
			set { m_AlphaKeys = (GradientAlphaKey[])value.Clone(); Array.Sort(m_AlphaKeys, (a, b) => a.time.CompareTo(b.time)); }
		}

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}

		public Color Evaluate(float time)
		{
			Color c = Color.white;
			int n = m_ColorKeys.Length;
			if (n > 0)
			{
				int i = 0;
				while (i < n && m_ColorKeys[i].time < time) i++;
				if (i == 0) c = m_ColorKeys[0].color;
				else if (i == n) c = m_ColorKeys[n - 1].color;
				else c = Color.Lerp(m_ColorKeys[i - 1].color, m_ColorKeys[i].color, Mathf.InverseLerp(m_ColorKeys[i - 1].time, m_ColorKeys[i].time, time));
			}
			n = m_AlphaKeys.Length;
			if (n > 0)
			{
				int i = 0;
				while (i < n && m_AlphaKeys[i].time < time) i++;
				if (i == 0) c.a = m_AlphaKeys[0].alpha;
				else if (i == n) c.a = m_AlphaKeys[n - 1].alpha;
				else c.a = Mathf.Lerp(m_AlphaKeys[i - 1].alpha, m_AlphaKeys[i].alpha, Mathf.InverseLerp(m_AlphaKeys[i - 1].time, m_AlphaKeys[i].time, time));
			}
			else c.a = 1f;
			return c;
		}
	}
}
