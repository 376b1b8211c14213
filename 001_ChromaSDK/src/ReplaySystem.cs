using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The stage's replay recorder and player. Its settings decide the work of each frame: in Record
/// mode every registered Replayable writes its state at the recording clock; in Playback mode the
/// recording is rebuilt as copies (from the recorded prefab, else a blank object) and each copy gets
/// the recorded state at the replay clock. The recording, the track slots and the tables of
/// referenced objects and prefabs are kept by the class, so a scene with a system in Playback mode
/// plays the last recording; a system in Record mode starts a new one when it wakes.
/// </summary>
public class ReplaySystem : MonoBehaviour
{
	public enum Mode { Record, Playback }
	public enum ReferenceMode { World, Local }

	#region "Settings"/
	public Mode mode = Mode.Record;
	/// <summary>
	/// Playback speed; a negative speed plays backwards.
	/// </summary>
	public float speed = 1.0f;
	/// <summary>
	/// Stops the clock: nothing is recorded, playback holds its time.
	/// </summary>
	public bool paused;
	/// <summary>
	/// Whether positions and rotations are kept in world or parent space.
	/// </summary>
	public ReferenceMode referenceMode = ReferenceMode.World;
	/// <summary>
	/// When set, playback draws into this texture, on the replay layers.
	/// </summary>
	public RenderTexture renderTarget;
	#endregion

	#region "Track slots"/
	private enum Kind { Float, Vec2, Vec3, Vec4, Quat, Color, Int, Str, Bool, Ref }

	private static readonly int[] slotCounts = new int[10];
	/// <summary>
	/// Slot counts of Replayable's own tracks, which every added object gets.
	/// </summary>
	private static readonly int[] baseCounts;
	private static readonly Dictionary<string, int> slotNames = new Dictionary<string, int>();

	private static int Next(Kind kind)
	{
		return slotCounts[(int)kind]++;
	}

	// floats
	public static int
		SlotAudioPitch = Next(Kind.Float),
		SlotAudioTime = Next(Kind.Float),
		SlotAudioVolume = Next(Kind.Float),
		SlotCameraDepth = Next(Kind.Float),
		SlotCameraDistortStrength = Next(Kind.Float),
		SlotCameraOrtographicSize = Next(Kind.Float),
		SlotCameraVignetteAxialAberration = Next(Kind.Float),
		SlotCameraVignetteBlur = Next(Kind.Float),
		SlotCameraVignetteBlurDistance = Next(Kind.Float),
		SlotCameraVignetteBlurSpread = Next(Kind.Float),
		SlotCameraVignetteChromaticAberration = Next(Kind.Float),
		SlotCameraVignetteIntensity = Next(Kind.Float),
		SlotCameraVignetteLuminanceDependency = Next(Kind.Float),
		SlotCanvasScalerMatch = Next(Kind.Float),
		SlotCanvasScalerRefPixels = Next(Kind.Float),
		SlotImageFillAmount = Next(Kind.Float),
		SlotPSTime = Next(Kind.Float),
		SlotTextSpacing = Next(Kind.Float),
		SlotTrailEndWidth = Next(Kind.Float),
		SlotTrailStartWidth = Next(Kind.Float),
		SlotTrailTime = Next(Kind.Float);
	// vec2s
	public static int
		SlotCameraClipPlanes = Next(Kind.Vec2),
		SlotCameraViewportPos = Next(Kind.Vec2),
		SlotCameraViewportSize = Next(Kind.Vec2),
		SlotCanvasScalerRefResolution = Next(Kind.Vec2),
		SlotRectTransformAnchorMax = Next(Kind.Vec2),
		SlotRectTransformAnchorMin = Next(Kind.Vec2),
		SlotRectTransformPivot = Next(Kind.Vec2),
		SlotRectTransformSize = Next(Kind.Vec2);
	// vec3s
	public static int
		SlotRectTransformPos = Next(Kind.Vec3),
		SlotRectTransformScale = Next(Kind.Vec3),
		SlotTransformPos = Next(Kind.Vec3),
		SlotTransformScale = Next(Kind.Vec3);
	// quats
	public static int
		SlotRectTransformRotation = Next(Kind.Quat),
		SlotTransformRot = Next(Kind.Quat);
	// colors
	public static int
		SlotCameraClearColor = Next(Kind.Color),
		SlotImageColor = Next(Kind.Color),
		SlotSpriteColor = Next(Kind.Color),
		SlotTextColor = Next(Kind.Color);
	// ints
	public static int
		SlotCameraClearFlags = Next(Kind.Int),
		SlotCameraCullingMask = Next(Kind.Int),
		SlotCameraVignetteAberration = Next(Kind.Int),
		SlotCanvasRenderMode = Next(Kind.Int),
		SlotCanvasScalerScaleMode = Next(Kind.Int),
		SlotCanvasScalerScreenMatchMode = Next(Kind.Int),
		SlotCanvasSortLayer = Next(Kind.Int),
		SlotCanvasSortOrder = Next(Kind.Int),
		SlotCanvasTargetDisplay = Next(Kind.Int),
		SlotImageFillMethod = Next(Kind.Int),
		SlotImageFillOrigin = Next(Kind.Int),
		SlotImageType = Next(Kind.Int),
		SlotMaterialShader = Next(Kind.Int),
		SlotSpriteLayer = Next(Kind.Int),
		SlotSpriteOrder = Next(Kind.Int),
		SlotTextAlignment = Next(Kind.Int),
		SlotTextHorizontalOverflow = Next(Kind.Int),
		SlotTextSize = Next(Kind.Int),
		SlotTextStyle = Next(Kind.Int),
		SlotTextVerticalOverflow = Next(Kind.Int),
		SlotTransformLayer = Next(Kind.Int),
		SlotTransformParent = Next(Kind.Int);
	// strs
	public static int
		SlotTextText = Next(Kind.Str);
	// bools
	public static int
		SlotCameraOrtographic = Next(Kind.Bool),
		SlotCanvasPixelPerfect = Next(Kind.Bool),
		SlotEnabled = Next(Kind.Bool),
		SlotImageEnabled = Next(Kind.Bool),
		SlotImageFillClockwise = Next(Kind.Bool),
		SlotImagePreserveAspect = Next(Kind.Bool),
		SlotMaskEnable = Next(Kind.Bool),
		SlotMaskGraphic = Next(Kind.Bool),
		SlotMeshRendererEnable = Next(Kind.Bool),
		SlotPSEmitterEnable = Next(Kind.Bool),
		SlotPSEnable = Next(Kind.Bool),
		SlotPSPlay = Next(Kind.Bool),
		SlotSpriteEnable = Next(Kind.Bool),
		SlotTextAlignmentByGeometry = Next(Kind.Bool),
		SlotTextBestFit = Next(Kind.Bool),
		SlotTextEnable = Next(Kind.Bool),
		SlotTextRichText = Next(Kind.Bool),
		SlotTrailAutodestruct = Next(Kind.Bool),
		SlotTrailEnable = Next(Kind.Bool);
	// refs
	public static int
		SlotAudioClip = Next(Kind.Ref),
		SlotCameraDistortTarget = Next(Kind.Ref),
		SlotCameraTarget = Next(Kind.Ref),
		SlotImageImage = Next(Kind.Ref),
		SlotSpriteSprite = Next(Kind.Ref),
		SlotTextFont = Next(Kind.Ref);

	static ReplaySystem()
	{
		baseCounts = (int[])slotCounts.Clone();
		ReplayShaderInfo.Init();
	}

	/// <summary>
	/// The slot registered under name for this kind of track, registered now when new.
	/// </summary>
	private static int NamedSlot(Kind kind, string name)
	{
		string key = (int)kind + ":" + name;
		int slot;
		if (!slotNames.TryGetValue(key, out slot))
		{
			slot = Next(kind);
			slotNames.Add(key, slot);
		}
		return slot;
	}

	/// <summary>
	/// Grows a track list to size entries, each new one an empty track.
	/// </summary>
	private static void Grow<T>(ref List<T> list, int size) where T : new()
	{
		if (list == null)
			list = new List<T>();
		while (list.Count < size)
			list.Add(new T());
	}

	public static int SetupDataPositionFloat(string name, ReplayableObject objData)
	{
		int slot = NamedSlot(Kind.Float, name);
		SetupDataPositionFloat(slot, objData);
		return slot;
	}

	public static void SetupDataPositionFloat(int slot, ReplayableObject objData)
	{
		if (objData != null)
			Grow(ref objData.floats, slot + 1);
	}

	public static int SetupDataPositionInt(string name, ReplayableObject objData)
	{
		int slot = NamedSlot(Kind.Int, name);
		if (objData != null)
			Grow(ref objData.ints, slot + 1);
		return slot;
	}

	public static int SetupDataPositionColor(string name, ReplayableObject objData)
	{
		int slot = NamedSlot(Kind.Color, name);
		SetupDataPositionColor(slot, objData);
		return slot;
	}

	public static void SetupDataPositionColor(int slot, ReplayableObject objData)
	{
		if (objData != null)
			Grow(ref objData.colors, slot + 1);
	}

	public static int SetupDataPositionRef(string name, ReplayableObject objData)
	{
		int slot = NamedSlot(Kind.Ref, name);
		SetupDataPositionRef(slot, objData);
		return slot;
	}

	public static void SetupDataPositionRef(int slot, ReplayableObject objData)
	{
		if (objData != null)
			Grow(ref objData.refs, slot + 1);
	}

	public static int SetupDataPositionVec4(string name, ReplayableObject objData)
	{
		int slot = NamedSlot(Kind.Vec4, name);
		SetupDataPositionVec4(slot, objData);
		return slot;
	}

	public static void SetupDataPositionVec4(int slot, ReplayableObject objData)
	{
		if (objData != null)
			Grow(ref objData.vec4s, slot + 1);
	}
	#endregion

	#region "Recording state"/
	private sealed class SameObject<T> : IEqualityComparer<T> where T : class
	{
		public bool Equals(T a, T b) { return ReferenceEquals(a, b); }
		public int GetHashCode(T o) { return RuntimeHelpers.GetHashCode(o); }
	}

	private static ReplaySystem instance;

	/// <summary>
	/// Recorded objects; an object's replayID is its index.
	/// </summary>
	private static readonly List<ReplayableObject> records = new List<ReplayableObject>();
	/// <summary>
	/// Recorded scene objects, and the copies built for playback.
	/// </summary>
	private static readonly Dictionary<Replayable, ReplayableObject> live = new Dictionary<Replayable, ReplayableObject>(new SameObject<Replayable>());
	private static readonly Dictionary<Replayable, ReplayableObject> copies = new Dictionary<Replayable, ReplayableObject>(new SameObject<Replayable>());
	/// <summary>
	/// Objects given to DelayedAdd this frame, and those given last frame (added now).
	/// </summary>
	private static List<Replayable> pending = new List<Replayable>();
	private static List<Replayable> due = new List<Replayable>();

	private static readonly List<Object> refObjects = new List<Object>();
	private static readonly Dictionary<Object, int> refIds = new Dictionary<Object, int>(new SameObject<Object>());
	private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	private static GameObject placeholder;
	private static bool playing;
	private static float recordTime;
	private static float playTime;
	#endregion

	#region "Instance"/
	private void Awake()
	{
		instance = this;
		playing = false;
		copies.Clear();
		placeholder = null;
		if (this.mode == Mode.Record)
		{
			records.Clear();
			live.Clear();
			pending.Clear();
			due.Clear();
			refObjects.Clear();
			refIds.Clear();
			prefabs.Clear();
			recordTime = 0.0f;
		}
	}

	private void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	private void LateUpdate()
	{
		if (instance != this)
			return;
		// Objects handed over last frame join now
		var ready = due;
		due = pending;
		pending = new List<Replayable>();
		foreach (var replayable in ready)
		{
			if (replayable)
				replayable.SetupReplayData(null);
		}

		if ((this.mode == Mode.Playback) != playing)
		{
			if (playing)
				EndPlayback();
			else
				BeginPlayback();
		}

		if (playing)
		{
			ApplyPlayback(playTime);
			if (!this.paused)
				playTime = Mathf.Clamp(playTime + Time.unscaledDeltaTime * this.speed, 0.0f, recordTime);
		}
		else if (!this.paused)
		{
			// Children are recorded by their parents; the list may grow while it is walked
			for (int i = 0; i < records.Count; i++)
			{
				var replayable = records[i].activeObject;
				if (replayable && IsRoot(replayable))
					replayable.GetState(recordTime);
			}
			recordTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// An object whose parent carries no Replayable gets its state from the system; the others
	/// from their parent.
	/// </summary>
	private static bool IsRoot(Replayable replayable)
	{
		var parent = replayable.transform.parent;
		return parent == null || parent.GetComponent<Replayable>() == null;
	}

	private static bool Alive(ReplayableObject objData, float time)
	{
		return time >= objData.timeBorn && time <= objData.timeDie;
	}
	#endregion

	#region "Objects"/
	public static ReplayableObject Add(Replayable replayable, bool recursive)
	{
		if (replayable == null)
			return null;
		ReplayableObject objData;
		if (live.TryGetValue(replayable, out objData) || copies.TryGetValue(replayable, out objData))
			return objData;
		// Playback records nothing new
		if (playing)
			return null;

		objData = new ReplayableObject();
		objData.replayID = records.Count;
		objData.name = replayable.name;
		objData.timeBorn = recordTime;
		objData.timeDie = float.MaxValue;
		objData.replayFlags = replayable.replayFlags;
		objData.flags = (int)replayable.replayFlags;
		objData.activeObject = replayable;
		objData.additionalParams = new Dictionary<string, object>();
		// Playback re-simulates particles from the same seed
		var particles = replayable.GetComponent<ParticleSystem>();
		if (particles)
			objData.additionalParams.Add("PS/Seed", particles.randomSeed);

		Grow(ref objData.floats, baseCounts[(int)Kind.Float]);
		Grow(ref objData.vec2s, baseCounts[(int)Kind.Vec2]);
		Grow(ref objData.vec3s, baseCounts[(int)Kind.Vec3]);
		Grow(ref objData.vec4s, baseCounts[(int)Kind.Vec4]);
		Grow(ref objData.quats, baseCounts[(int)Kind.Quat]);
		Grow(ref objData.colors, baseCounts[(int)Kind.Color]);
		Grow(ref objData.ints, baseCounts[(int)Kind.Int]);
		Grow(ref objData.strs, baseCounts[(int)Kind.Str]);
		Grow(ref objData.bools, baseCounts[(int)Kind.Bool]);
		Grow(ref objData.refs, baseCounts[(int)Kind.Ref]);

		records.Add(objData);
		live.Add(replayable, objData);

		if (recursive)
		{
			foreach (Transform child in replayable.transform)
			{
				var comp = child.GetComponent<Replayable>();
				if (comp == null)
					comp = child.gameObject.AddComponent<Replayable>();
				comp.SetupReplayData(null);
			}
		}
		return objData;
	}

	/// <summary>
	/// The object joins the system next frame, once objects built with it are set up.
	/// </summary>
	public static void DelayedAdd(Replayable replayable)
	{
		if (!pending.Contains(replayable) && !due.Contains(replayable))
			pending.Add(replayable);
	}

	/// <summary>
	/// A recorded object that goes away ends its record: it reads as disabled from then on.
	/// </summary>
	public static void Remove(Replayable replayable)
	{
		pending.Remove(replayable);
		due.Remove(replayable);
		ReplayableObject objData;
		if (live.TryGetValue(replayable, out objData))
		{
			live.Remove(replayable);
			if (!playing)
			{
				objData.timeDie = recordTime;
				objData.bools[SlotEnabled].Add(recordTime, false);
			}
			if (ReferenceEquals(objData.activeObject, replayable))
				objData.activeObject = null;
		}
		if (copies.TryGetValue(replayable, out objData))
		{
			copies.Remove(replayable);
			if (ReferenceEquals(objData.activeObject, replayable))
				objData.activeObject = null;
		}
	}

	public static GameObject GetGameObjectByReplayID(int replayID, out Replayable replayable)
	{
		replayable = replayID >= 0 && replayID < records.Count ? records[replayID].activeObject : null;
		if (replayable == null)
		{
			replayable = null;
			return null;
		}
		return replayable.gameObject;
	}

	/// <summary>
	/// Name under which a prefab is kept for rebuilding its instances on playback; empty for no
	/// prefab or a scene object.
	/// </summary>
	public static string GetPrefabName(GameObject prefab)
	{
		if (prefab == null || prefab.scene.IsValid())
			return string.Empty;
		prefabs[prefab.name] = prefab;
		return prefab.name;
	}

	/// <summary>
	/// Blank root that holds the replayed objects that have no replayed parent.
	/// </summary>
	public static GameObject GetReplayPlaceholder()
	{
		if (placeholder == null)
			placeholder = new GameObject("ReplayPlaceholder");
		return placeholder;
	}
	#endregion

	#region "Playback"/
	private static void BeginPlayback()
	{
		playing = true;
		playTime = 0.0f;
		foreach (var objData in records)
			objData.activeObject = null;
	}

	private static void EndPlayback()
	{
		playing = false;
		foreach (var copy in copies.Keys)
		{
			if (copy)
				Destroy(copy.gameObject);
		}
		copies.Clear();
		if (placeholder)
			Destroy(placeholder);
		placeholder = null;
		foreach (var pair in live)
			pair.Value.activeObject = pair.Key;
	}

	private static void ApplyPlayback(float time)
	{
		for (int i = 0; i < records.Count; i++)
		{
			if (records[i].activeObject == null && Alive(records[i], time))
				BuildCopy(records[i], time);
		}
		float direction = IsPaused() ? 0.0f : Mathf.Sign(GetReplaySpeed());
		for (int i = 0; i < records.Count; i++)
		{
			var copy = records[i].activeObject;
			if (copy == null)
				continue;
			if (!Alive(records[i], time))
				copy.gameObject.SetActive(false);
			else if (IsRoot(copy))
				copy.SetState(time, direction);
		}
	}

	private static void BuildCopy(ReplayableObject objData, float time)
	{
		GameObject prefab;
		GameObject copy;
		if (objData.objectPrefab != string.Empty && prefabs.TryGetValue(objData.objectPrefab, out prefab) && prefab)
			copy = Instantiate(prefab);
		else
			copy = new GameObject();
		Link(copy, objData, time);
	}

	/// <summary>
	/// Ties a built object to its record; the children a prefab brings take the records of the
	/// children recorded under that record with their names.
	/// </summary>
	private static void Link(GameObject copy, ReplayableObject objData, float time)
	{
		copy.name = objData.name;
		var replayable = copy.GetComponent<Replayable>();
		if (replayable == null)
			replayable = copy.AddComponent<Replayable>();
		objData.activeObject = replayable;
		objData.additionalScriptInit = objData.additionalScript == string.Empty;
		copies[replayable] = objData;
		replayable.SetupReplayData(objData);

		foreach (Transform child in copy.transform)
		{
			ReplayableObject childData = null;
			foreach (var candidate in records)
			{
				if (candidate.activeObject == null && candidate.name == child.name && Alive(candidate, time) &&
					candidate.ints[SlotTransformParent].Get(time) == objData.replayID)
				{
					childData = candidate;
					break;
				}
			}
			if (childData != null)
			{
				Link(child.gameObject, childData, time);
			}
			else
			{
				var unused = child.GetComponent<Replayable>();
				if (unused)
					Destroy(unused);
			}
		}
	}
	#endregion

	#region "Settings access"/
	public static bool Enabled()
	{
		return instance != null && instance.isActiveAndEnabled;
	}

	public static Mode GetMode()
	{
		return instance != null ? instance.mode : Mode.Record;
	}

	public static ReferenceMode GetReferenceMode()
	{
		return instance != null ? instance.referenceMode : ReferenceMode.World;
	}

	public static bool IsPaused()
	{
		return instance != null && instance.paused;
	}

	public static float GetReplaySpeed()
	{
		return instance != null ? instance.speed : 1.0f;
	}

	/// <summary>
	/// The texture playback draws into; none while recording.
	/// </summary>
	public static RenderTexture GetCurrentRenderTarget()
	{
		return instance != null && instance.mode == Mode.Playback ? instance.renderTarget : null;
	}

	public static bool IsRenderTarget()
	{
		return GetCurrentRenderTarget() != null;
	}
	#endregion

	#region "Referenced objects"/
	/// <summary>
	/// Id of an object in the reference table, given out at its first use; -1 for none.
	/// </summary>
	public static int GetRefId(Object value)
	{
		if (value == null)
			return -1;
		int id;
		if (!refIds.TryGetValue(value, out id))
		{
			id = refObjects.Count;
			refObjects.Add(value);
			refIds.Add(value, id);
		}
		return id;
	}

	private static T GetRef<T>(int refId) where T : Object
	{
		return refId >= 0 && refId < refObjects.Count ? refObjects[refId] as T : null;
	}

	public static Texture GetTexture(int refId) { return GetRef<Texture>(refId); }
	public static Texture2D GetTexture2D(int refId) { return GetRef<Texture2D>(refId); }
	public static RenderTexture GetRenderTexture(int refId) { return GetRef<RenderTexture>(refId); }
	public static Sprite GetSprite(int refId) { return GetRef<Sprite>(refId); }
	public static Font GetFont(int refId) { return GetRef<Font>(refId); }
	public static AudioClip GetAudioClip(int refId) { return GetRef<AudioClip>(refId); }
	#endregion
}
