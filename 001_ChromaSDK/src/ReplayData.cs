using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// One recorded track of a replayed object: samples (time, value) kept in time order. Add stores a
/// sample only when the value differs from the one in force; Get answers the value in force at a
/// time (the first sample before the track starts).
/// </summary>
[Serializable]
public abstract class ReplayData<T>
{
	public List<float> times = new List<float>();
	public List<T> values = new List<T>();

	/// <summary>
	/// Time of the last Add call, changed or not: where a held value ends.
	/// </summary>
	[NonSerialized]
	private float lastAddTime = float.MinValue;

	/// <summary>
	/// Value answered by an empty track.
	/// </summary>
	protected virtual T Empty { get { return default(T); } }

	/// <summary>
	/// Interpolated tracks also key the end of a held value, so the blend only spans the frames in
	/// which the value moved.
	/// </summary>
	protected virtual bool KeepsHolds { get { return false; } }

	public bool Add(float time, T value)
	{
		int n = this.times.Count;
		if (n > 0 && EqualityComparer<T>.Default.Equals(this.values[n - 1], value))
		{
			this.lastAddTime = time;
			return false;
		}
		if (n > 0 && this.KeepsHolds && this.lastAddTime > this.times[n - 1] && this.lastAddTime < time)
		{
			this.times.Add(this.lastAddTime);
			this.values.Add(this.values[n - 1]);
			n++;
		}
		// Samples keep increasing times: a change at the time of the last sample replaces it
		if (n > 0 && time <= this.times[n - 1])
		{
			this.values[n - 1] = value;
		}
		else
		{
			this.times.Add(time);
			this.values.Add(value);
		}
		this.lastAddTime = time;
		return true;
	}

	/// <summary>
	/// Index of the last sample at or before time, -1 when time is before the first sample.
	/// </summary>
	protected int IndexAt(float time)
	{
		int lo = 0, hi = this.times.Count - 1, found = -1;
		while (lo <= hi)
		{
			int mid = (lo + hi) / 2;
			if (this.times[mid] <= time)
			{
				found = mid;
				lo = mid + 1;
			}
			else
			{
				hi = mid - 1;
			}
		}
		return found;
	}

	public T Get(float time)
	{
		if (this.times.Count == 0)
			return this.Empty;
		int i = IndexAt(time);
		return this.values[i < 0 ? 0 : i];
	}

	/// <summary>
	/// Value at time, also given in curVal; stateCounter is the time of the next sample after time
	/// (float.MaxValue when the value does not change again).
	/// </summary>
	public T Get(float time, out T curVal, out float stateCounter)
	{
		int next = IndexAt(time) + 1;
		curVal = Get(time);
		stateCounter = next < this.times.Count ? this.times[next] : float.MaxValue;
		return curVal;
	}
}

/// <summary>
/// A track whose values blend between samples.
/// </summary>
[Serializable]
public abstract class ReplayDataLerp<T> : ReplayData<T>
{
	protected override bool KeepsHolds { get { return true; } }

	protected abstract T Lerp(T a, T b, float t);

	/// <summary>
	/// Blends the samples on either side of time; before the first and after the last sample the
	/// end value holds.
	/// </summary>
	public T GetInterpolated(float time)
	{
		int n = this.times.Count;
		if (n == 0)
			return this.Empty;
		int i = IndexAt(time);
		if (i < 0)
			return this.values[0];
		if (i >= n - 1)
			return this.values[n - 1];
		float t = (time - this.times[i]) / (this.times[i + 1] - this.times[i]);
		return Lerp(this.values[i], this.values[i + 1], t);
	}
}

[Serializable]
public class ReplayDataFloat : ReplayDataLerp<float>
{
	protected override float Lerp(float a, float b, float t) { return Mathf.Lerp(a, b, t); }
}

[Serializable]
public class ReplayDataInt : ReplayDataLerp<int>
{
	protected override int Lerp(int a, int b, float t) { return Mathf.RoundToInt(Mathf.Lerp(a, b, t)); }
}

[Serializable]
public class ReplayDataColor : ReplayDataLerp<Color>
{
	protected override Color Lerp(Color a, Color b, float t) { return Color.Lerp(a, b, t); }
}

[Serializable]
public class ReplayDataVec2 : ReplayDataLerp<Vector2>
{
	protected override Vector2 Lerp(Vector2 a, Vector2 b, float t) { return Vector2.Lerp(a, b, t); }
}

[Serializable]
public class ReplayDataVec3 : ReplayDataLerp<Vector3>
{
	protected override Vector3 Lerp(Vector3 a, Vector3 b, float t) { return Vector3.Lerp(a, b, t); }
}

[Serializable]
public class ReplayDataVec4 : ReplayDataLerp<Vector4>
{
	protected override Vector4 Lerp(Vector4 a, Vector4 b, float t) { return new Vector4(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t), Mathf.Lerp(a.w, b.w, t)); }
}

[Serializable]
public class ReplayDataQuat : ReplayDataLerp<Quaternion>
{
	protected override Quaternion Lerp(Quaternion a, Quaternion b, float t) { return Quaternion.Slerp(a, b, t); }
}

[Serializable]
public class ReplayDataBool : ReplayData<bool>
{
}

[Serializable]
public class ReplayDataStr : ReplayData<string>
{
}

/// <summary>
/// Object references kept as ids of the replay system's reference table; -1 stands for none.
/// </summary>
[Serializable]
public class ReplayDataRef : ReplayData<int>
{
	protected override int Empty { get { return -1; } }

	public bool Add(float time, Object value)
	{
		return Add(time, ReplaySystem.GetRefId(value));
	}
}
