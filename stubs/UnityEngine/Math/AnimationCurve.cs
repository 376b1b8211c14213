// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity engine): keys kept sorted by time; Evaluate interpolates
// linearly between neighbouring keys (tangents are kept but not used) and holds the end values outside them; 0 with no keys.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve() { m_Keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set
			{
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length { get { return m_Keys.Length; } }

		/// <summary>Adds a key in time order and returns its index; -1 (nothing added) when a key already sits at that time.</summary>
		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < m_Keys.Length && m_Keys[i].time < key.time) i++;
			if (i < m_Keys.Length && m_Keys[i].time == key.time) return -1;
			var list = new Keyframe[m_Keys.Length + 1];
			Array.Copy(m_Keys, 0, list, 0, i);
			list[i] = key;
			Array.Copy(m_Keys, i, list, i + 1, m_Keys.Length - i);
			m_Keys = list;
			return i;
		}

		public float Evaluate(float time)
		{
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float span = b.time - a.time;
			return span <= 0f ? b.value : a.value + (b.value - a.value) * ((time - a.time) / span);
		}
	}
}
