// Stand-in for GameSparks RT (GameSparks real-time SDK) and GameSparksSettings: RTData (indexed values;
// number getters convert any stored number, int getters truncate; other kinds or absent indexes give
// null), RTPacket, and the two DeliveryIntent enums: the namespace GameSparksRT (what RemoteCtrl's
// `GameSparksRT.DeliveryIntent` binds to) and the one nested in GameSparks.RT.GameSparksRT. Every intent
// is delivered, in order.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameSparks.RT
{
	public class RTData : IDisposable
	{
		readonly Dictionary<uint, object> values = new Dictionary<uint, object>();

		public static RTData Get()
		{
			return new RTData();
		}

		internal RTData Copy()
		{
			RTData d = new RTData();
			foreach (KeyValuePair<uint, object> kv in values)
				d.values[kv.Key] = kv.Value;
			return d;
		}

		public void Dispose()
		{
			values.Clear();
		}

		public void SetInt(uint index, int value) { values[index] = value; }
		public void SetFloat(uint index, float value) { values[index] = value; }
		public void SetString(uint index, string value) { values[index] = value; }
		public void SetVector2(uint index, Vector2 value) { values[index] = value; }

		double? Num(uint index)
		{
			object v;
			if (!values.TryGetValue(index, out v) || v is string || !(v is IConvertible))
				return null;
			return Convert.ToDouble(v);
		}

		public int? GetInt(uint index) { double? n = Num(index); return n.HasValue ? (int?)(int)n.Value : null; }
		public float? GetFloat(uint index) { double? n = Num(index); return n.HasValue ? (float?)(float)n.Value : null; }
		public double? GetDouble(uint index) { return Num(index); }

		public string GetString(uint index)
		{
			object v;
			return values.TryGetValue(index, out v) ? v as string : null;
		}

		public Vector2? GetVector2(uint index)
		{
			object v;
			return values.TryGetValue(index, out v) && v is Vector2 ? (Vector2?)(Vector2)v : null;
		}
	}

	public class RTPacket
	{
		public int OpCode { get; internal set; }
		// 0 is the real-time server.
		public int Sender { get; internal set; }
		// Set for SendData packets.
		public RTData Data { get; internal set; }
		// Set for SendBytes packets.
		public Stream Stream { get; internal set; }
		public int StreamLength { get; internal set; }
	}

	public static class GameSparksRT
	{
		public enum DeliveryIntent { RELIABLE, UNRELIABLE, UNRELIABLE_SEQUENCED }
	}
}

namespace GameSparksRT
{
	public enum DeliveryIntent { RELIABLE, UNRELIABLE, UNRELIABLE_SEQUENCED }

	// Implemented by the project's GameSparks/Platforms interfaces; nothing calls their members.
	public interface IGameSparksTimer { }
	public interface IGameSparksWebSocket { }
}

public static class GameSparksSettings
{
	public static bool PreviewBuild;
}
