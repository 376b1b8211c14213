// Stand-in for GameSparks.Core (GameSparks client SDK): GSData is a JSON-like tree (string, bool, numbers,
// GSData, lists) read back by typed getters. Rule: number getters convert any stored number (int getters
// truncate); a getter whose key is absent or holds another kind gives null; a list getter on an object
// value reads the object's values in their insertion order.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GameSparks.Core
{
	public class GSData
	{
		internal readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public GSData()
		{
		}

		public GSData(IDictionary<string, object> values)
		{
			foreach (KeyValuePair<string, object> kv in values)
				data[kv.Key] = Import(kv.Value);
		}

		// Deep copy of a value into the tree's own kinds (GSData, List<object>, scalars).
		static object Import(object v)
		{
			GSData g = v as GSData;
			if (g != null)
				return new GSData(g.data);
			IDictionary<string, object> d = v as IDictionary<string, object>;
			if (d != null)
				return new GSData(d);
			IList l = v as IList;
			if (l != null)
			{
				List<object> copy = new List<object>();
				foreach (object o in l)
					copy.Add(Import(o));
				return copy;
			}
			return v;
		}

		internal GSData Put(string key, object value)
		{
			data[key] = Import(value);
			return this;
		}

		internal GSData Clone()
		{
			return new GSData(data);
		}

		object Get(string key)
		{
			object v;
			return key != null && data.TryGetValue(key, out v) ? v : null;
		}

		static double? Num(object v)
		{
			if (v == null || v is string || v is bool || !(v is IConvertible))
				return null;
			return Convert.ToDouble(v);
		}

		List<T> List<T>(string key, Func<object, T> convert)
		{
			object v = Get(key);
			IEnumerable items = v is GSData ? (IEnumerable)((GSData)v).data.Values : v as IList;
			if (items == null)
				return null;
			List<T> list = new List<T>();
			foreach (object o in items)
				list.Add(convert(o));
			return list;
		}

		public bool ContainsKey(string key) { return data.ContainsKey(key); }
		public string GetString(string key) { return Get(key) as string; }
		public bool? GetBoolean(string key) { object v = Get(key); return v is bool ? (bool?)(bool)v : null; }
		public double? GetDouble(string key) { return Num(Get(key)); }
		public float? GetFloat(string key) { double? n = Num(Get(key)); return n.HasValue ? (float?)(float)n.Value : null; }
		public int? GetInt(string key) { double? n = Num(Get(key)); return n.HasValue ? (int?)(int)n.Value : null; }
		public GSData GetGSData(string key) { return Get(key) as GSData; }
		public List<GSData> GetGSDataList(string key) { return List(key, o => o as GSData); }
		public List<string> GetStringList(string key) { return List(key, o => o as string); }
		public List<int> GetIntList(string key) { return List(key, o => (int)(Num(o) ?? 0)); }
		public List<float> GetFloatList(string key) { return List(key, o => (float)(Num(o) ?? 0)); }

		public string JSON
		{
			get { return JsonConvert.SerializeObject(Plain(this)); }
		}

		static object Plain(object v)
		{
			GSData g = v as GSData;
			if (g != null)
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (KeyValuePair<string, object> kv in g.data)
					d[kv.Key] = Plain(kv.Value);
				return d;
			}
			List<object> l = v as List<object>;
			return l != null ? l.ConvertAll(Plain) : v;
		}

		public override string ToString()
		{
			return JSON;
		}
	}

	public class GSRequestData : GSData
	{
		public GSRequestData AddString(string key, string value) { Put(key, value); return this; }
		public GSRequestData AddNumber(string key, double value) { Put(key, value); return this; }
		public GSRequestData Add(string key, List<GSRequestData> value) { Put(key, value); return this; }
	}

	public class GSEnumerable<T> : IEnumerable<T>
	{
		readonly List<T> items;

		internal GSEnumerable(List<T> items)
		{
			this.items = items;
		}

		public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}
}
