// Stand-in for UnityEngine.GameObject (Unity engine): a named, tagged node owning components and a
// Transform; activation sends Awake/OnEnable/OnDisable through EngineLoop. Find skips inactive objects
// and assets; GetComponent* match base types and interfaces.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool isAsset;
		internal Scene m_Scene;
		internal bool m_Active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, null) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tag = "Untagged";
			m_Scene = SceneManager.sceneForNewObjects;
			EngineLoop.objects.Add(this);
			EngineLoop.Attach(this, new Transform());
			if (components != null)
				foreach (var t in components)
					AddComponent(t);
		}

		/// <summary>
		/// Any string is accepted here, because this stub keeps no list of defined tags; Unity
		/// rejects a tag that is not defined in the project.
		/// </summary>
		public string tag { get; set; }
		/// <summary>
		/// Any int is stored here without a check; Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool isStatic { get; set; }
		public Scene scene { get { return m_Scene; } }
		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (var t = m_Transform; t != null; t = t.m_Parent)
					if (!t.owner.m_Active)
						return false;
				return true;
			}
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (value == m_Active)
				return;
			bool was = activeInHierarchy;
			m_Active = value;
			EngineLoop.ActiveChanged(this, was);
		}

		internal void SetScene(Scene s)
		{
			m_Scene = s;
			foreach (var c in m_Transform.children)
				c.owner.SetScene(s);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: invalid component type " + componentType);
				return null;
			}
			if (componentType.IsInstanceOfType(m_Transform))
				return m_Transform; // already has that kind of Transform
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && GetComponent(t) == null)
						AddComponent(t);
			var c = EngineLoop.Create(componentType, this);
			Cloner.FillDefaults(c);
			EngineLoop.Attach(this, c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>() { return Collect<T>(false, true, false); }
		public Component[] GetComponents(Type type) { return CollectT(type, false, true, false); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var a = CollectT(type, true, includeInactive, true);
			return a.Length > 0 ? a[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive, false); }
		public Component[] GetComponentsInChildren(Type type) { return CollectT(type, true, false, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return CollectT(type, true, includeInactive, false); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component GetComponentInParent(Type type)
		{
			for (var t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.owner.activeInHierarchy)
					continue;
				var c = t.owner.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var list = new List<T>();
			for (var t = m_Transform; t != null; t = t.m_Parent)
				if (includeInactive || t.owner.activeInHierarchy)
					foreach (var c in t.owner.components)
						if (!c.destroyed && c is T)
							list.Add((T)(object)c);
			return list.ToArray();
		}

		T[] Collect<T>(bool children, bool includeInactive, bool first)
		{
			var list = new List<Component>();
			Gather(typeof(T), children, includeInactive, first, list);
			var arr = new T[list.Count];
			for (int i = 0; i < arr.Length; i++)
				arr[i] = (T)(object)list[i];
			return arr;
		}

		Component[] CollectT(Type type, bool children, bool includeInactive, bool first)
		{
			var list = new List<Component>();
			Gather(type, children, includeInactive, first, list);
			var arr = (Component[])Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), list.Count);
			list.CopyTo(arr);
			return arr;
		}

		void Gather(Type type, bool children, bool includeInactive, bool first, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					list.Add(c);
					if (first)
						return;
				}
			if (!children)
				return;
			foreach (var ch in m_Transform.children.ToArray())
			{
				ch.owner.Gather(type, true, includeInactive, first, list);
				if (first && list.Count > 0)
					return;
			}
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = activeInHierarchy && EngineLoop.SendToObject(this, methodName, value);
			NoReceiver(any, methodName, options);
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			if (activeInHierarchy)
				for (var t = m_Transform; t != null; t = t.m_Parent)
					any |= EngineLoop.SendToObject(t.owner, methodName, value);
			NoReceiver(any, methodName, options);
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			NoReceiver(Broadcast(methodName, parameter), methodName, options);
		}

		bool Broadcast(string methodName, object parameter)
		{
			if (!activeInHierarchy)
				return false;
			bool any = EngineLoop.SendToObject(this, methodName, parameter);
			foreach (var ch in m_Transform.children.ToArray())
				any |= ch.owner.Broadcast(methodName, parameter);
			return any;
		}

		void NoReceiver(bool any, string methodName, SendMessageOptions options)
		{
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- static lookup ----
		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			bool rooted = name.StartsWith("/");
			var parts = (rooted ? name.Substring(1) : name).Split('/');
			foreach (var go in EngineLoop.objects)
			{
				if (go.destroyed || go.isAsset || !go.activeInHierarchy || go.name != parts[parts.Length - 1])
					continue;
				var t = go.m_Transform;
				bool ok = true;
				for (int i = parts.Length - 2; ok && i >= 0; i--)
				{
					t = t.m_Parent;
					ok = t != null && t.owner.name == parts[i];
				}
				if (ok && (!rooted || t.m_Parent == null))
					return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			var a = FindGameObjectsWithTag(tag);
			return a.Length > 0 ? a[0] : null;
		}

		/// <summary>
		/// Tags are matched as plain strings, so a tag that is not defined gives an empty array in
		/// this stub, unlike Unity, which throws a UnityException for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var go in EngineLoop.objects)
				if (!go.destroyed && !go.isAsset && go.activeInHierarchy && go.tag == tag)
					list.Add(go);
			return list.ToArray();
		}
	}
}
