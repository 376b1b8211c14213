// Scene-authoring helpers for the scene builders and the asset factory: plain and UI objects, blank
// assets, prefabs (EngineLoop.MarkAsset), and Fill, which sets the serialized references a scene
// author leaves assigned in the inspector. No game logic: only objects and references.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Kit
{
	/// <summary>A GameObject under parent (a UI object, with a RectTransform, when the parent is one).</summary>
	public static GameObject Go(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			if (parent is RectTransform)
				go.AddComponent<RectTransform>();
			go.transform.SetParent(parent, false);
		}
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	public static T Add<T>(Transform parent, string name) where T : Component
	{
		return Go(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>A root UI object: RectTransform, Canvas, full HD.</summary>
	public static RectTransform Canvas(string name)
	{
		GameObject go = new GameObject(name);
		RectTransform rt = go.AddComponent<RectTransform>();
		go.AddComponent<Canvas>();
		rt.sizeDelta = new Vector2(1920f, 1080f);
		return rt;
	}

	/// <summary>A UI child at a position with a size.</summary>
	public static RectTransform Rect(Transform parent, string name, float x, float y, float w, float h, params Type[] components)
	{
		GameObject go = new GameObject(name);
		RectTransform rt = go.AddComponent<RectTransform>();
		go.transform.SetParent(parent, false);
		rt.anchoredPosition = new Vector2(x, y);
		rt.sizeDelta = new Vector2(w, h);
		foreach (Type t in components)
			go.AddComponent(t);
		return rt;
	}

	/// <summary>A button with its label; onClick stands for the scene's persistent listener.</summary>
	public static Button Button(Transform parent, string name, float x, float y, UnityEngine.Events.UnityAction onClick)
	{
		RectTransform rt = Rect(parent, name, x, y, 300f, 60f, typeof(Image), typeof(Button));
		Button b = rt.GetComponent<Button>();
		Rect(rt, "Text", 0f, 0f, 280f, 50f, typeof(TMPro.TextMeshProUGUI));
		if (onClick != null)
			b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>Fills the hierarchy's references and makes it a prefab asset.</summary>
	public static GameObject Prefab(GameObject go)
	{
		Fill(go);
		EngineLoop.MarkAsset(go);
		return go;
	}

	static Texture2D blankTexture;

	public static Sprite Sprite(string name)
	{
		if (blankTexture == null)
			blankTexture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		Sprite s = UnityEngine.Sprite.Create(blankTexture, new UnityEngine.Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	public static AudioClip Clip(string name, float length = 1f)
	{
		return new AudioClip(name, length);
	}

	public static TextAsset Text(string name, string text)
	{
		TextAsset t = new TextAsset(text);
		t.name = name;
		return t;
	}

	#region Fill
	/// <summary>
	/// Component types a scene never gets a blank of: players, fighters and their weapons are made by
	/// the game, so a reference to one is set only when the hierarchy already holds one.
	/// </summary>
	static readonly string[] runtimeOnly = { "PlayerInfo", "Character", "CharController", "Weapon", "WeaponSocket", "AIBrain", "NetworkObject", "MenuPlayer" };

	const int MaxDepth = 2;

	/// <summary>
	/// Gives every game component under root the references a scene author assigns: a null
	/// inspector-visible field (public or [SerializeField], not [HideInInspector]) of an object type gets
	/// the singleton already in the scene, a component of that type inside root, or a blank child
	/// object / blank asset; empty arrays and lists of objects get a few blanks (points: 8). Fields already set
	/// stay.
	/// </summary>
	public static void Fill(GameObject root)
	{
		foreach (Component c in root.GetComponentsInChildren<Component>(true))
		{
			if (c is Selectable)
				Companions(c.gameObject, typeof(Image), typeof(Animator));
			if (!IsGame(c.GetType()))
				continue;
			Companions(c.gameObject);
			FillObject(c, c.transform, root, 0);
		}
		// The menus' navigation groups build their links and focus their first child.
		foreach (FPNavigationGroup nav in root.GetComponentsInChildren<FPNavigationGroup>(true))
			nav.buildNav = nav.focusFirstEnabledChild = true;
	}

	/// <summary>
	/// Components that the game's code takes from the object of one of its components, which a scene
	/// author adds beside it: UI elements carry an Image (unless another graphic), a CanvasGroup and
	/// an Animator; the listed types carry their navigation group or button.
	/// </summary>
	static readonly Dictionary<string, Type> besides = new Dictionary<string, Type>
	{
		{ "InvitePanel", typeof(FPNavigationGroup) },
		{ "StartCampaignPanel", typeof(FPNavigationGroup) },
		{ "DifficultyPickerPanel", typeof(FPNavigationGroup) },
		{ "CancelQueuePanel", typeof(FPNavigationGroup) },
		{ "ExitCampaignPanel", typeof(FPNavigationGroup) },
		{ "WarningLeaveCharSelectPanel", typeof(FPNavigationGroup) },
		{ "PartyMemberSlab", typeof(Button) },
		{ "SpriteColorRemap", typeof(SpriteRenderer) },
	};

	static readonly Dictionary<string, Type[]> hazards = new Dictionary<string, Type[]>
	{
		{ "poisonProjectilePrefab", new[] { typeof(CircleCollider2D), typeof(PoisonPool) } },
		{ "iciclePrefab", new[] { typeof(BoxCollider2D), typeof(Icicle), typeof(IcicleSpawn) } },
		{ "debrisPrefab", new[] { typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(ShadowObj) } },
		{ "bigDebrisPrefab", new[] { typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(ShadowObj) } },
	};

	/// <summary>Pop-ups a scene keeps inactive until the game opens them.</summary>
	static readonly string[] popups = { "InvitePanel", "CancelQueuePanel", "DifficultyPickerPanel", "WarningLeaveCharSelectPanel", "ExitCampaignPanel", "StartCampaignPanel" };

	static void Companions(GameObject go, params Type[] types)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			Type extra;
			if (c != null && besides.TryGetValue(c.GetType().Name, out extra) && go.GetComponent(extra) == null)
				go.AddComponent(extra);
		}
		if (types.Length == 0 && go.transform is RectTransform)
			types = new[] { typeof(Image), typeof(CanvasGroup), typeof(Animator) };
		foreach (Type t in types)
		{
			if (t == typeof(Image) && go.GetComponent<Graphic>() != null)
				continue;
			if (go.GetComponent(t) == null)
				go.AddComponent(t);
		}
	}

	static bool IsGame(Type t)
	{
		if (t == null || t.Assembly != typeof(GameManager).Assembly)
			return false;
		string ns = t.Namespace ?? "";
		return !(ns.StartsWith("UnityEngine") || ns.StartsWith("TMPro") || ns.StartsWith("DG.") || ns.StartsWith("Rewired")
			|| ns.StartsWith("Steamworks") || ns.StartsWith("GameSparks") || ns.StartsWith("PigeonCoopToolkit"));
	}

	/// <summary>Optional references a scene leaves empty: the game falls back when they are null.</summary>
	static readonly string[] leftEmpty = { "MenuPanel.firstButtonToFocus", "FPNavigationGroup.firstSelectable", "FPNavigationGroup.forceUp", "FPNavigationGroup.forceDown", "FPNavigationGroup.forceLeft", "FPNavigationGroup.forceRight", "Weapon.physicCollider", "Replayable.objectPrefabRef" };

	static bool Visible(FieldInfo f)
	{
		if (Array.IndexOf(leftEmpty, f.DeclaringType.Name + "." + f.Name) >= 0)
			return false;
		if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
			return false;
		if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
			return false;
		return f.GetCustomAttribute<HideInInspector>() == null;
	}

	static bool IsNull(object v)
	{
		Object o = v as Object;
		return v == null || (o is Object && o == null);
	}

	static void FillObject(object o, Transform owner, GameObject root, int depth)
	{
		for (Type t = o.GetType(); t != null && IsGame(t); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!Visible(f))
					continue;
				Type ft = f.FieldType;
				object v = f.GetValue(o);
				if (typeof(Object).IsAssignableFrom(ft))
				{
					if (IsNull(v))
					{
						Object made = Make(ft, f.Name, owner, root, depth);
						if (made != null)
							f.SetValue(o, made);
					}
				}
				else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
				{
					Array a = (Array)v;
					if (a == null || a.Length == 0)
					{
						Type et = ft.GetElementType();
						int n = et == typeof(Sprite) ? 12 : et == typeof(Transform) ? 8 : (et == typeof(AudioClip) || !typeof(Component).IsAssignableFrom(et) && et != typeof(GameObject)) ? 1 : 4;
						Array filled = Array.CreateInstance(et, n);
						for (int i = 0; i < n; i++)
							filled.SetValue(Make(et, f.Name + i, owner, root, depth, true), i);
						f.SetValue(o, filled);
					}
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
				{
					System.Collections.IList list = (System.Collections.IList)v;
					Type et = ft.GetGenericArguments()[0];
					if (list != null && list.Count == 0)
						for (int i = 0, n = et == typeof(Sprite) ? 12 : 1; i < n; i++)
							list.Add(Make(et, f.Name + i, owner, root, depth, true));
				}
				else if (ft.IsArray && v == null)
					f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsArray && IsGame(ft.GetElementType()))
				{
					Array a = (Array)v;
					for (int i = 0; i < a.Length; i++)
					{
						object e = a.GetValue(i);
						if (e != null && !(e is Object))
						{
							FillObject(e, owner, root, depth);
							a.SetValue(e, i);
						}
					}
				}
				else if (v != null && IsGame(ft) && !(v is System.Collections.IEnumerable) && !typeof(Delegate).IsAssignableFrom(ft))
				{
					FillObject(v, owner, root, depth);
					if (ft.IsValueType)
						f.SetValue(o, v);
				}
			}
		}
	}

	static bool IsSingleton(Type t)
	{
		const BindingFlags S = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (FieldInfo f in t.GetFields(S))
			if (f.FieldType == t)
				return true;
		foreach (PropertyInfo p in t.GetProperties(S))
			if (p.PropertyType == t)
				return true;
		return false;
	}

	static Object Make(Type ft, string name, Transform owner, GameObject root, int depth, bool fresh = false)
	{
		if (ft == typeof(GameObject))
		{
			// A blank prefab is a poolable sprite effect (what the game spawns from such fields), plus
			// the behaviour of the arena hazards.
			if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				GameObject prefab = Go(name, null, typeof(SpriteRenderer), typeof(Animator), typeof(ParticleSystem), typeof(FPPoolObject));
				Type[] behaviour;
				if (hazards.TryGetValue(name, out behaviour))
					foreach (Type b in behaviour)
						prefab.AddComponent(b);
				return Prefab(prefab);
			}
			return Go(name, owner);
		}
		if (typeof(Component).IsAssignableFrom(ft))
		{
			if (ft.IsAbstract || ft.IsInterface || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour))
				return null;
			if (ft == typeof(Transform))
				return Go(name, owner).transform;
			if (IsGame(ft))
			{
				if (IsSingleton(ft))
					return Object.FindObjectOfType(ft);
				if (!fresh)
				{
					Component inside = root.GetComponentInChildren(ft, true);
					if (inside != null)
						return inside;
				}
				for (Type b = ft; b != null; b = b.BaseType)
					if (Array.IndexOf(runtimeOnly, b.Name) >= 0)
						return null;
			}
			GameObject go = Go(name, owner);
			Component c = ft == typeof(RectTransform) ? go.AddComponent<RectTransform>() : go.AddComponent(ft);
			if (c is Selectable)
				Companions(go, typeof(Image), typeof(Animator));
			else if (c is SpriteRenderer)
				Companions(go, typeof(Animator));
			else if (IsGame(ft) || ft == typeof(RectTransform))
				Companions(go);
			if (Array.IndexOf(popups, ft.Name) >= 0)
				go.SetActive(false);
			if (IsGame(ft) && depth < MaxDepth)
				FillObject(c, go.transform, root, depth + 1);
			return c;
		}
		if (ft == typeof(Sprite))
			return Sprite(name);
		if (ft == typeof(AudioClip))
			return Clip(name);
		if (ft == typeof(TextAsset))
			return Text(name, "");
		if (ft == typeof(Material))
			return new Material(Shader.Find("Sprites/Default")) { name = name };
		if (ft == typeof(Texture2D) || ft == typeof(Texture))
			return new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = name };
		if (ft == typeof(Texture3D))
			return new Texture3D(2, 2, 2, TextureFormat.RGBA32, false) { name = name };
		if (typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract)
		{
			ScriptableObject so = ScriptableObject.CreateInstance(ft);
			so.name = name;
			if (depth < MaxDepth)
				FillObject(so, owner, root, depth + 1);
			return so;
		}
		if (!ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
		{
			Object o = (Object)Activator.CreateInstance(ft);
			o.name = name;
			return o;
		}
		return null;
	}
	#endregion
}
