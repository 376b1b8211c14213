// Stand-in for Unity's Instantiate copy and serialized-field defaults (Unity engine).
// Clone rule: every component of the hierarchy is built anew (field initialisers run) and gets the
// source's fields: for game types, Unity's serialized fields (public or [SerializeField], not static,
// readonly, const or [NonSerialized], of serializable types); for types in UnityEngine.* namespaces,
// all instance fields except [NonSerialized] ones and delegates. Arrays, List<T> (and other collections),
// [Serializable] classes/structs and UnityEngine.* plain classes are copied deeply; references to
// objects of the source hierarchy point at their clones, others (assets) stay. A plain Object (e.g.
// ScriptableObject, Material) is built with its parameterless constructor, or uninitialised and then
// given all fields. As the engine's serializer does, null serialized strings, arrays, lists and
// [Serializable] class fields of game types become "", empty or new instances (on AddComponent,
// CreateInstance and clones).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		const int MaxDepth = 7;
		const TypeAttributes SerializableFlag = (TypeAttributes)0x2000; // [Serializable] in metadata

		static bool NotSerialized(FieldInfo f) { return (f.Attributes & (FieldAttributes)0x80) != 0; } // [NonSerialized]

		static bool IsCore(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(ScriptableObject);
		}

		static bool IsEngine(Type t) { return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.")); }

		public static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (!Object.Alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject;
			if (srcGo == null && original is Component)
				srcGo = ((Component)original).owner;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (srcGo == null)
			{
				var copy = ClonePlain(original, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Object result = null;
			EngineLoop.Deferred(() =>
			{
				var root = CloneTree(srcGo, map);
				root.name = srcGo.name + "(Clone)";
				var st = srcGo.m_Transform;
				var t = root.m_Transform;
				t.m_LocalPosition = st.position;
				t.m_LocalRotation = st.rotation;
				foreach (var kv in new List<KeyValuePair<object, object>>(map))
					if (kv.Key is Component)
					{
						CopyFields(kv.Key, kv.Value, map, 0);
						FillDefaults(kv.Value);
					}
				if (parent != null)
					t.SetParent(parent, worldStays);
				if (pos.HasValue)
				{
					t.position = pos.Value;
					t.rotation = rot.Value;
				}
				result = (Object)map[original];
			});
			return result;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			go.m_Active = src.activeSelf;
			var st = src.m_Transform;
			if (st.GetType() != typeof(Transform))
				EngineLoop.Attach(go, EngineLoop.Create(st.GetType(), go));
			var tt = go.m_Transform;
			map[st] = tt;
			tt.m_LocalPosition = st.m_LocalPosition;
			tt.m_LocalRotation = st.m_LocalRotation;
			tt.m_LocalScale = st.m_LocalScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				var nc = EngineLoop.Create(c.GetType(), go);
				if (c is Behaviour)
					((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
				nc.hideFlags = c.hideFlags;
				map[c] = nc;
				EngineLoop.Attach(go, nc);
			}
			foreach (var ch in st.children)
			{
				var cg = CloneTree(ch.owner, map);
				cg.m_Transform.m_Parent = tt;
				tt.children.Add(cg.m_Transform);
			}
			return go;
		}

		static Object ClonePlain(Object original, Dictionary<object, object> map)
		{
			var type = original.GetType();
			bool hasCtor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
			var copy = (Object)(hasCtor ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
			copy.instanceId = Object.NewId();
			copy.hideFlags = original.hideFlags;
			map[original] = copy;
			if (hasCtor)
			{
				CopyFields(original, copy, map, 0);
				FillDefaults(copy);
			}
			else
				for (var t = type; !IsCore(t); t = t.BaseType)
					foreach (var f in t.GetFields(Fields))
						f.SetValue(copy, CopyAny(f.GetValue(original), map, 1));
			return copy;
		}

		/// <summary>Copies src's fields into dst (same type) per the clone rule.</summary>
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			var receiver = src as ISerializationCallbackReceiver;
			if (receiver != null)
				receiver.OnBeforeSerialize();
			for (var t = src.GetType(); !IsCore(t); t = t.BaseType)
			{
				bool engine = IsEngine(t);
				foreach (var f in t.GetFields(Fields))
				{
					if (NotSerialized(f) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (engine)
						f.SetValue(dst, CopyAny(f.GetValue(src), map, depth + 1));
					else if (IsSerialized(f))
						f.SetValue(dst, CopyAny(f.GetValue(src), map, depth + 1));
				}
			}
			if (dst is ISerializationCallbackReceiver)
				((ISerializationCallbackReceiver)dst).OnAfterDeserialize();
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !NotSerialized(f)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType, true);
		}

		static bool IsSerializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition)
				return false;
			if (IsEngine(t))
				return true;
			return IsGameSerializable(t) && !t.IsGenericType;
		}

		// [Serializable] types of this assembly (the game's and the stand-ins'), not the base library's
		static bool IsGameSerializable(Type t) { return (t.Attributes & SerializableFlag) != 0 && t.Assembly == typeof(Cloner).Assembly; }

		/// <summary>Deep copy of a field value: Objects remapped, collections and serializable plain values copied.</summary>
		static object CopyAny(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
				return null;
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is Type)
				return v;
			object mapped;
			if (!t.IsValueType && map.TryGetValue(v, out mapped))
				return mapped;
			if (v is Object)
				return v;
			if (depth > MaxDepth)
				return t.IsValueType ? v : null;
			if (t.IsArray)
			{
				var a = (Array)v;
				var na = (Array)a.Clone();
				map[v] = na;
				if (t.GetArrayRank() == 1)
					for (int i = 0; i < a.Length; i++)
						na.SetValue(CopyAny(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (var e in (IList)v)
					list.Add(CopyAny(e, map, depth + 1));
				return list;
			}
			if (t.IsGenericType && t.Namespace == "System.Collections.Generic" && v is IEnumerable)
			{
				// other collections (dictionaries, sets, queues): a new collection with the same items
				var ctor = t.GetConstructor(new[] { t });
				foreach (var c in t.GetConstructors())
					if (ctor == null && c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsAssignableFrom(t))
						ctor = c;
				return ctor != null ? ctor.Invoke(new[] { v }) : v;
			}
			if (!IsEngine(t) && !IsGameSerializable(t))
				return v;
			if (t.IsValueType && IsEngine(t))
				return v;
			bool hasCtor = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
			if (v is ISerializationCallbackReceiver)
				((ISerializationCallbackReceiver)v).OnBeforeSerialize();
			var copy = hasCtor ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType)
				map[v] = copy;
			for (var bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
			{
				bool engine = IsEngine(bt);
				foreach (var f in bt.GetFields(Fields))
					if (!hasCtor || ((engine ? !NotSerialized(f) : IsSerialized(f)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)))
						f.SetValue(copy, CopyAny(f.GetValue(v), map, depth + 1));
			}
			if (copy is ISerializationCallbackReceiver)
				((ISerializationCallbackReceiver)copy).OnAfterDeserialize();
			return copy;
		}

		/// <summary>Null serialized fields of game types get "", empty collections or new instances.</summary>
		internal static void FillDefaults(object o) { FillDefaults(o, 0); }

		static void FillDefaults(object o, int depth)
		{
			for (var t = o.GetType(); !IsCore(t) && t != typeof(ValueType); t = t.BaseType)
			{
				if (IsEngine(t))
					continue;
				foreach (var f in t.GetFields(Fields))
				{
					if (!IsSerialized(f) || f.GetValue(o) != null || f.FieldType.IsValueType)
						continue;
					var ft = f.FieldType;
					object v = null;
					if (ft == typeof(string))
						v = "";
					else if (ft.IsArray)
						v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (typeof(Object).IsAssignableFrom(ft))
						continue;
					else if (depth < MaxDepth && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					{
						try
						{
							v = Activator.CreateInstance(ft, true);
						}
						catch (Exception)
						{
							continue; // a constructor that fails outside the editor leaves the field null
						}
						if (!(v is IList))
							FillDefaults(v, depth + 1);
					}
					if (v != null)
						f.SetValue(o, v);
				}
			}
		}
	}
}
