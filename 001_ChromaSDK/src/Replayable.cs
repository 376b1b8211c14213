using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using System;

/// <summary>
/// Replayable object generator; this is supposed to be added per game object and gets Get calls when the game renders.
/// </summary>
public class Replayable : MonoBehaviour {
	#region "Object properties"/	

	/// <summary>
	/// Replay ID for accessing the object data
	/// </summary>
	public int replayID { get { return replayData.replayID; } } private ReplayableObject replayData;
	/// <summary>
	/// Some replay flags. These decide what the system does with the object
	/// </summary>
	[BitMask(typeof(ReplayFlags))]
	public ReplayFlags replayFlags = ReplayFlags.Recursive | ReplayFlags.Dynamic | ReplayFlags.PositionInterpolation | ReplayFlags.RotationInterpolation | ReplayFlags.ScaleInterpolation;
	/// <summary>
	/// The prefab seed object that the replayable object will rebuild upon playback.
	/// If this is not used, one object for the whole replay system is instanced only.
	/// </summary>
	public GameObject objectPrefabRef;

	/// <summary>
	/// the replay flags declared as property for easier access
	/// </summary>
	public bool isDynamic {
		get {
			return (this.replayFlags & ReplayFlags.Dynamic) != 0;
		}
		set {
			if (value)
				this.replayFlags |= ReplayFlags.Dynamic;
			else
				this.replayFlags &= ~ReplayFlags.Dynamic;
		}
	}
	public bool hasDynamicChildren {
		get {
			return (this.replayFlags & ReplayFlags.DynamicChildren) != 0;
		}
		set {
			if (value)
				this.replayFlags |= ReplayFlags.DynamicChildren;
			else
				this.replayFlags &= ~ReplayFlags.DynamicChildren;
		}
	}
	public bool isRecursive {
		get {
			return (this.replayFlags & ReplayFlags.Recursive) != 0;
		}
		set {
			if (value)
				this.replayFlags |= ReplayFlags.Recursive;
			else
				this.replayFlags &= ~ReplayFlags.Recursive;
		}
	}
	public bool isActiveChildSearch {
		get {
			return (this.replayFlags & ReplayFlags.ActiveChildSearch) != 0;
		}
		set {
			if (value)
				this.replayFlags |= ReplayFlags.ActiveChildSearch;
			else
				this.replayFlags &= ~ReplayFlags.ActiveChildSearch;
		}
	}

	/// <summary>
	/// 62 is the value of the default flag set.
	/// </summary>
	public const int ReplayFlagsDefault = 62;

	#endregion
	#region "Propagated references"/

	/// <summary>
	/// Sprite renderer to use
	/// </summary>
	private SpriteRenderer spriteRenderer;
	/// <summary>
	/// Material to use
	/// </summary>
	private Material material;
	/// <summary>
	/// The last shader applied in the above material
	/// </summary>
	private Shader lastShader;

	/// <summary>
	/// MeshRenderer to use
	/// </summary>
	private MeshRenderer meshRenderer;

	/// <summary>
	/// ParticleSystem and ParticleSystemRenderer to use
	/// </summary>
	private ParticleSystem particleSystem;
	private ParticleSystemRenderer particleSystemRenderer;

	/// <summary>
	/// AudioSource to use
	/// </summary>
	private AudioSource audioSource;

	/// <summary>
	/// Canvas items
	/// </summary>
	private RectTransform rectTransform;
	private Canvas canvas;
	private CanvasScaler canvasScaler;
	private Image image;

	/// <summary>
	/// Trail renderer to use
	/// </summary>
	private TrailRenderer trail;

	/// <summary>
	/// Common Renderer components
	/// </summary>
	private Renderer render;
	private bool hasRender;

	/// <summary>
	/// Camera
	/// </summary>
	private Camera camera;

	/// <summary>
	/// Additional effects
	/// </summary>
	private DistortEffect distortEffect;

	/// <summary>
	/// UI
	/// </summary>
	private Mask mask;
	private Text text;

	/// <summary>
	/// Replay override effects 
	/// </summary>
	private VignetteAndChromaticAberration vignetteEffect;

	#endregion
	#region "Instance"/

	private void Awake() {
	}

	// Use this for initialization
	private void Start () {
		// Do nothing if the replay system should not run and destroy this object
		if (!ReplaySystem.Enabled()) {
			Destroy(this);
			return;
		}

		InitData();

		// Registration is deferred until the system adds it, so objects built in the same frame
		// can be set up first.
		ReplaySystem.DelayedAdd(this);
	}

	/// <summary>
	/// Link the object to its replay data; when none is given, the object is registered on the replay system
	/// </summary>
	/// <param name="inReplayData"></param>
	public void SetupReplayData(ReplayableObject inReplayData) {
		// Already linked, only refresh the component references
		if (this.replayData != null) {
			InitData();
			return;
		}
		this.replayData = inReplayData;
		if (this.replayData == null) {
			this.replayData = ReplaySystem.Add(this, this.isRecursive);
			if (this.replayData == null)
				return;
			// No additional script means init is marked done up front, so the recording and
			// playback paths never try to create one.
			if (this.additionalScript == string.Empty) {
				this.replayData.additionalScriptInit = true;
				this.replayData.additionalScript = string.Empty;
			} else {
				this.replayData.additionalScript = this.additionalScript;
			}
			this.replayData.objectPrefab = ReplaySystem.GetPrefabName(this.objectPrefabRef);
			if (this.objectPrefabRef != null && this.replayData.objectPrefab == string.Empty) {
				Debug.LogError("Can't fetch prefab name from prefab " + this.objectPrefabRef.name + ": probably indexed to a scene object instead of a prefab object!");
				this.replayData.objectPrefab = ReplaySystem.GetPrefabName(this.objectPrefabRef);
			}
		}
		// Flags come from the replay data, so a replayed object behaves the way it was set up when
		// recorded, not by its prefab defaults.
		this.replayFlags = this.replayData.replayFlags;
		InitData();
	}

	/// <summary>
	/// Set readable components references
	/// </summary>
	private void InitData() {
		// Get sprite component references
		this.spriteRenderer = GetComponent<SpriteRenderer>();
		this.meshRenderer = GetComponent<MeshRenderer>();
		this.particleSystem = GetComponent<ParticleSystem>();
		if (this.particleSystem)
			this.particleSystemRenderer = GetComponent<ParticleSystemRenderer>();
		this.audioSource = GetComponent<AudioSource>();
		this.trail = GetComponent<TrailRenderer>();

		this.rectTransform = GetComponent<RectTransform>();
		if (this.rectTransform) {
			this.canvas = GetComponent<Canvas>();
			// The CanvasScaler is left unset when a render target is active, so a replay drawn
			// off-screen doesn't resize it to the screen.
			if(this.canvas && ReplaySystem.GetCurrentRenderTarget() == null)
				this.canvasScaler = GetComponent<CanvasScaler>();
			this.image = GetComponent<Image>();
			this.text = GetComponent<Text>();
			this.mask = GetComponent<Mask>();
		}
		// Default rendering components
		this.render = GetComponent<Renderer>();
		if (this.render != null)
			this.hasRender = true;
		// Camera
		this.camera = GetComponent<Camera>();
		if (this.camera) {
			// Additional camera effects
			this.distortEffect = GetComponent<DistortEffect>();
			this.vignetteEffect = GetComponent<VignetteAndChromaticAberration>();
		}

		// Get/Set the material reference
		this.material = GetCurrentMaterial();

		// Unique for each replay object - link possible additional objects to allow creation during replay setup
		var additional = GetComponent<IReplayableScript>();
		if (additional != null)
			this.additionalScript = additional.GetName();
	}

	/// <summary>
	/// object update
	/// </summary>
	private void Update() {
		// if in playback, sync the audio source properties
		if (ReplaySystem.GetMode() == ReplaySystem.Mode.Playback && this.audioSource) {
			// During playback the live AudioSource drifts from the recorded playhead. It is
			// re-seeked only when the gap passes 0.5 s, so small jitter does not cause audible
			// skips. A playhead of -1 means no clip has been set.
			if (audioSourcePlayHead >= 0.0f) {
				var gap = Mathf.Abs(this.audioSourcePlayHead - this.audioSource.time);
				if(gap > 0.5f && this.audioSource.clip) {
					// The seek is clamped to 0.01 s before the clip's end, because seeking to the
					// full length falls outside the clip's valid range.
					this.audioSource.time = Mathf.Min(audioSourcePlayHead, this.audioSource.clip.length - 0.01f);
				}
			}
			// Pausing mutes by zeroing volume rather than stopping, so the source keeps its
			// position. Pitch scales with replay speed, so at 2x speed a recorded pitch of 1 plays
			// at 2.
			this.audioSource.volume = this.audioSourceVolume * (ReplaySystem.IsPaused() ? 0.0f : 1.0f);
			this.audioSource.pitch = ReplaySystem.GetReplaySpeed() * this.audioSourcePitch;
		}
	}

	/// <summary>
	/// Upon destroy, remove object from the replay system instances
	/// </summary>
	private void OnDestroy() {
		ReplaySystem.Remove(this);
	}
	#endregion

	/// <summary>
	/// Helper to fetch the current material
	/// </summary>
	/// <returns></returns>
	private Material GetCurrentMaterial() {
		if (this.hasRender) {
			// Renderer.material returns a per-renderer instance, so changes made during playback
			// don't alter the shared asset.
			return this.render.material;
		}
		return this.material;
	}

	#region "Recording"/

	/// <summary>
	/// Say whether this object is the first frame (can be used for instantneously creating scripts, for instance)
	/// </summary>
	private bool firstFrame = true;

	/// <summary>
	/// Additional script to grab (if any)
	/// </summary>
	private string additionalScript = string.Empty;

	/// <summary>
	/// ---- Get replay ----
	/// Main Get function, writes all object data back
	/// </summary>
	/// <param name="time"></param>
	public void GetState(float time) {
		// object state
		if(replayData != null)
			replayData.bools[ReplaySystem.SlotEnabled].Add(time, this.gameObject.activeSelf);

		// Only write this data if the object is described as dynamic or on the first frame
		if (this.isDynamic || this.firstFrame) {
			ReplayableObject data = this.replayData;
			if(data == null) {
				Debug.LogError("Replayable object " + name + " is not part of the system for some reason (active search?!)");
				return;
			}
			// Call additional script functions when needed
			if (data.additionalScript != string.Empty) {
				// The additional script is found by type name, so the name from GetName must
				// resolve through Type.GetType, otherwise the component lookup gets a null type.
				var comp = data.activeObject.GetComponent(System.Type.GetType(data.additionalScript)) as IReplayableScript;
				// Additional script init
				if (!data.additionalScriptInit) {
					// No instance was located, create one now
					if (comp != null) {
						comp.GetInitData(data);
					}
					data.additionalScriptInit = true;
				}
				// Normal replay put
				if (comp != null) {
					comp.GetState(time, this.replayData);
				}
			}

			// Transform key data
			int parent = -1;
			if (this.transform.parent) {
				Replayable parentReplayable = this.transform.parent.GetComponent<Replayable>();
				if (parentReplayable) {
					parent = parentReplayable.replayID;
				}
			}
			data.ints[ReplaySystem.SlotTransformParent].Add(time, parent);

			data.ints[ReplaySystem.SlotTransformLayer].Add(time, gameObject.layer);

			// UI objects record RectTransform data in their own slots instead of the plain
			// transform ones. Sprite, mesh, particle, trail and camera data are recorded only for
			// non-UI objects.
			if (this.rectTransform) {
				if (ReplaySystem.GetReferenceMode() == ReplaySystem.ReferenceMode.World) {
					data.vec3s[ReplaySystem.SlotRectTransformPos].Add(time, this.rectTransform.position);
					data.quats[ReplaySystem.SlotRectTransformRotation].Add(time, this.rectTransform.rotation);
				} else {
					data.vec3s[ReplaySystem.SlotRectTransformPos].Add(time, this.rectTransform.localPosition);
					data.quats[ReplaySystem.SlotRectTransformRotation].Add(time, this.rectTransform.localRotation);
				}

				data.vec2s[ReplaySystem.SlotRectTransformSize].Add(time, this.rectTransform.sizeDelta);
				data.vec2s[ReplaySystem.SlotRectTransformAnchorMin].Add(time, this.rectTransform.anchorMin);
				data.vec2s[ReplaySystem.SlotRectTransformAnchorMax].Add(time, this.rectTransform.anchorMax);
				data.vec2s[ReplaySystem.SlotRectTransformPivot].Add(time, this.rectTransform.pivot);

				data.vec3s[ReplaySystem.SlotRectTransformScale].Add(time, this.rectTransform.localScale);

				if (this.canvas) {
					// Canvas
					data.ints[ReplaySystem.SlotCanvasRenderMode].Add(time, (int)this.canvas.renderMode);
					data.bools[ReplaySystem.SlotCanvasPixelPerfect].Add(time, this.canvas.pixelPerfect);
					data.ints[ReplaySystem.SlotCanvasSortLayer].Add(time, this.canvas.sortingLayerID);
					data.ints[ReplaySystem.SlotCanvasSortOrder].Add(time, this.canvas.sortingOrder);
					data.ints[ReplaySystem.SlotCanvasTargetDisplay].Add(time, this.canvas.targetDisplay);
					// Canvas Scaler
					if (this.canvasScaler) {
						data.ints[ReplaySystem.SlotCanvasScalerScaleMode].Add(time, (int)this.canvasScaler.uiScaleMode);
						data.vec2s[ReplaySystem.SlotCanvasScalerRefResolution].Add(time, this.canvasScaler.referenceResolution);
						data.ints[ReplaySystem.SlotCanvasScalerScreenMatchMode].Add(time, (int)this.canvasScaler.screenMatchMode);
						data.floats[ReplaySystem.SlotCanvasScalerMatch].Add(time, this.canvasScaler.matchWidthOrHeight);
						data.floats[ReplaySystem.SlotCanvasScalerRefPixels].Add(time, this.canvasScaler.referencePixelsPerUnit);
					}
				}
				// Image
				if (this.image) {
					data.bools[ReplaySystem.SlotImageEnabled].Add(time, this.image.enabled);
					data.refs[ReplaySystem.SlotImageImage].Add(time, this.image.sprite);
					data.colors[ReplaySystem.SlotImageColor].Add(time, this.image.color);
					data.bools[ReplaySystem.SlotImagePreserveAspect].Add(time, this.image.preserveAspect);
					data.ints[ReplaySystem.SlotImageType].Add(time, (int)this.image.type);
					data.ints[ReplaySystem.SlotImageFillMethod].Add(time, (int)this.image.fillMethod);
					data.ints[ReplaySystem.SlotImageFillOrigin].Add(time, this.image.fillOrigin);
					data.floats[ReplaySystem.SlotImageFillAmount].Add(time, this.image.fillAmount);
					data.bools[ReplaySystem.SlotImageFillClockwise].Add(time, this.image.fillClockwise);
				}
				// Mask
				if (this.mask) {
					data.bools[ReplaySystem.SlotMaskEnable].Add(time, mask.enabled);
					data.bools[ReplaySystem.SlotMaskGraphic].Add(time, mask.showMaskGraphic);
				}
				// Text (incl. TextMeshPro?)
				if (this.text) {
					data.bools[ReplaySystem.SlotTextEnable].Add(time, text.enabled);
					data.strs[ReplaySystem.SlotTextText].Add(time, text.text);
					data.refs[ReplaySystem.SlotTextFont].Add(time, text.font);
					data.ints[ReplaySystem.SlotTextStyle].Add(time, (int)text.fontStyle);
					data.ints[ReplaySystem.SlotTextSize].Add(time, text.fontSize);
					data.floats[ReplaySystem.SlotTextSpacing].Add(time, text.lineSpacing);
					data.bools[ReplaySystem.SlotTextRichText].Add(time, text.supportRichText);
					data.ints[ReplaySystem.SlotTextAlignment].Add(time, (int)text.alignment);
					data.bools[ReplaySystem.SlotTextAlignmentByGeometry].Add(time, text.alignByGeometry);
					data.ints[ReplaySystem.SlotTextHorizontalOverflow].Add(time, (int)text.horizontalOverflow);
					data.ints[ReplaySystem.SlotTextVerticalOverflow].Add(time, (int)text.verticalOverflow);
					data.bools[ReplaySystem.SlotTextBestFit].Add(time, text.resizeTextForBestFit);
					data.colors[ReplaySystem.SlotTextColor].Add(time, text.color);
				}
			} else {
				// Transform with interpolation
				if (ReplaySystem.GetReferenceMode() == ReplaySystem.ReferenceMode.World) {
					data.vec3s[ReplaySystem.SlotTransformPos].Add(time, this.transform.position);
					data.quats[ReplaySystem.SlotTransformRot].Add(time, this.transform.rotation);
				} else {
					data.vec3s[ReplaySystem.SlotTransformPos].Add(time, this.transform.localPosition);
					data.quats[ReplaySystem.SlotTransformRot].Add(time, this.transform.localRotation);
				}

				data.vec3s[ReplaySystem.SlotTransformScale].Add(time, this.transform.localScale);

				// Sprite renderer data
				// -> add the data to the correct positions
				if (this.spriteRenderer) {
					data.bools[ReplaySystem.SlotSpriteEnable].Add(time, this.spriteRenderer.enabled);
					data.colors[ReplaySystem.SlotSpriteColor].Add(time, this.spriteRenderer.color);
					data.refs[ReplaySystem.SlotSpriteSprite].Add(time, this.spriteRenderer.sprite);
					data.ints[ReplaySystem.SlotSpriteLayer].Add(time, this.spriteRenderer.sortingLayerID);
					data.ints[ReplaySystem.SlotSpriteOrder].Add(time, this.spriteRenderer.sortingOrder);
				}

				// Mesh renderer data
				if (this.meshRenderer) {
					data.bools[ReplaySystem.SlotMeshRendererEnable].Add(time, this.meshRenderer.enabled);
				}

				// Particle system data
				if (this.particleSystem) {
					GetState_ParticleSystem(time, data);
				}

				// Trail renderer data
				if (this.trail) {
					data.bools[ReplaySystem.SlotTrailEnable].Add(time, this.trail.enabled);
					data.floats[ReplaySystem.SlotTrailTime].Add(time, this.trail.time);
					data.floats[ReplaySystem.SlotTrailStartWidth].Add(time, this.trail.startWidth);
					data.floats[ReplaySystem.SlotTrailEndWidth].Add(time, this.trail.endWidth);
					data.bools[ReplaySystem.SlotTrailAutodestruct].Add(time, this.trail.autodestruct);
				}

				// Camera
				if (this.camera) {
					data.ints[ReplaySystem.SlotCameraClearFlags].Add(time, (int)camera.clearFlags);
					data.colors[ReplaySystem.SlotCameraClearColor].Add(time, this.camera.backgroundColor);
					data.ints[ReplaySystem.SlotCameraCullingMask].Add(time, this.camera.cullingMask);
					data.bools[ReplaySystem.SlotCameraOrtographic].Add(time, this.camera.orthographic);
					data.floats[ReplaySystem.SlotCameraOrtographicSize].Add(time, this.camera.orthographicSize);
					data.vec2s[ReplaySystem.SlotCameraClipPlanes].Add(time, new Vector2(this.camera.nearClipPlane, this.camera.farClipPlane));
					data.vec2s[ReplaySystem.SlotCameraViewportPos].Add(time, new Vector2(this.camera.rect.x, this.camera.rect.y));
					data.vec2s[ReplaySystem.SlotCameraViewportSize].Add(time, new Vector2(this.camera.rect.width, this.camera.rect.height));
					data.floats[ReplaySystem.SlotCameraDepth].Add(time, this.camera.depth);
					data.refs[ReplaySystem.SlotCameraTarget].Add(time, (Texture)this.camera.targetTexture);
					// Additional effects
					if (this.distortEffect) {
						data.refs[ReplaySystem.SlotCameraDistortTarget].Add(time, this.distortEffect.distortTexture);
						data.floats[ReplaySystem.SlotCameraDistortStrength].Add(time, this.distortEffect.distortStrength);
					}
					// Vignette effect
					if (this.vignetteEffect) {
						data.floats[ReplaySystem.SlotCameraVignetteIntensity].Add(time, this.vignetteEffect.intensity);
						data.floats[ReplaySystem.SlotCameraVignetteBlur].Add(time, this.vignetteEffect.blur);
						data.floats[ReplaySystem.SlotCameraVignetteBlurSpread].Add(time, this.vignetteEffect.blurSpread);
						data.floats[ReplaySystem.SlotCameraVignetteBlurDistance].Add(time, this.vignetteEffect.blurDistance);
						data.ints[ReplaySystem.SlotCameraVignetteAberration].Add(time, (int)this.vignetteEffect.mode);
						data.floats[ReplaySystem.SlotCameraVignetteChromaticAberration].Add(time, this.vignetteEffect.chromaticAberration);
						data.floats[ReplaySystem.SlotCameraVignetteAxialAberration].Add(time, this.vignetteEffect.axialAberration);
						data.floats[ReplaySystem.SlotCameraVignetteLuminanceDependency].Add(time, this.vignetteEffect.luminanceDependency);
					}
				}
			}

			// has audio source
			if (this.audioSource) {
				GetState_AudioSource(time, data);
			}

			// If the object has material replay, add the necessary data
			if(this.material) {
				GetState_Material(time, data);
			}
		}
		// Unlike Recursive, take inside children transforms that are scriptless and serialize their internal object definition.
		// Such child objects won't be instanced on playback, but instead their internal object properties will be added to the current object.
		if(this.isActiveChildSearch || this.firstFrame) {
			foreach (Transform trans in transform) {
				var comp = trans.GetComponent<Replayable>();
				// Allow recursive from children inside the first object
				if (comp == null && this.isRecursive) {
					comp = trans.gameObject.AddComponent<Replayable>();
				}
				// Dynamic add
				if (comp != null) {
					comp.SetupReplayData(null);
				}
			}
		}
		// Process children (if they wish dynamic or for the first frame)
		if(this.isDynamic || this.hasDynamicChildren || this.firstFrame) {
			foreach (Transform child in transform) {
				var comp = child.gameObject.GetComponent<Replayable>();
				if (comp) {
					comp.GetState(time);
				}
			}
		}
		//after first run is done, disable :)
		this.firstFrame = false;
	}

	/// <summary>
	/// Material-specific serialization
	/// </summary>
	/// <param name="time"></param>
	/// <param name="objData"></param>
	public void GetState_Material(float time, ReplayableObject objData) {
		// Record the shader this material contains, or make sure it was added from setup
		this.material = this.GetCurrentMaterial();
		var shader = this.material.shader;
		// Shader put state
		if (shader != this.lastShader) {
			var id = -1;
			if (ReplayShaderInfo.shaderToId.ContainsKey(shader)) {
				id = ReplayShaderInfo.shaderToId[shader];
				// Per-shader data slots are set up only when the shader key was actually added, so
				// repeated values don't allocate slots again.
				if (objData.ints[ReplaySystem.SlotMaterialShader].Add(time, id)) {
					ReplayShaderInfo.SetupDataPosition(id, objData);
				}
			} else {
				// An unknown shader leaves the cached ID at -1, and material parameters are then
				// recorded under that ID.
				Debug.LogWarning("Shader " + shader.name + "is not setup on ReplayShaderInfo - Rebuild Replay Shader Info!");
			}
			this.lastShader = shader;
			this.lastShaderID = id;
		}
		ReplayShaderInfo.GetState_Material(time, this.lastShaderID, this.material, objData);
	}

	int lastShaderID = -1;

	/// <summary>
	/// ParticleSystem-specific serialization
	/// </summary>
	public void GetState_ParticleSystem(float time, ReplayableObject objData) {
		objData.bools[ReplaySystem.SlotPSEnable].Add(time, this.particleSystemRenderer.enabled);
		objData.bools[ReplaySystem.SlotPSPlay].Add(time, this.particleSystem.isPlaying);
		objData.bools[ReplaySystem.SlotPSEmitterEnable].Add(time, this.particleSystem.emission.enabled);
		objData.floats[ReplaySystem.SlotPSTime].Add(time, this.particleSystem.time);
	}
	/// <summary>
	/// AudioSource-specific serialization
	/// </summary>
	public void GetState_AudioSource(float time, ReplayableObject objData) {
		if (this.audioSource.isPlaying) {
			var clip = this.audioSource.clip;
			if(clip) {
				objData.refs[ReplaySystem.SlotAudioClip].Add(time, clip);
				objData.floats[ReplaySystem.SlotAudioTime].Add(time, this.audioSource.time);
				objData.floats[ReplaySystem.SlotAudioVolume].Add(time, this.audioSource.volume);
				objData.floats[ReplaySystem.SlotAudioPitch].Add(time, this.audioSource.pitch);
			}
		} else {
			// An idle source records a null clip instead of its position, so playback knows to
			// stop. Time, volume and pitch are kept only while playing.
			objData.refs[ReplaySystem.SlotAudioClip].Add(time, (AudioClip)null);
		}
	}
	#endregion
	#region "Playback"/

	private float audioSourcePlayHead = -1.0f;
	private float audioSourceVolume = 1.0f;
	private float audioSourcePitch = 1.0f;

	public void SetState(float t, float timeDir) {
		SetState(t);
	}
	/// <summary>
	/// ---- Set replay ----
	/// Main Set function, gets from the replay engine the values and apply to the described content
	/// </summary>
	/// <param name="time"></param>
	private void SetState(float time) {
		// Setup the glob global state (active status)
		if(replayData != null)
			gameObject.SetActive(replayData.bools[ReplaySystem.SlotEnabled].Get(time));

		// Only write this data if the object is described as dynamic or on the first playback frame
		if (this.isDynamic || this.firstFrame) {
			// No data
			if (this.replayData == null) {
				UnityEngine.Debug.LogError("Error in flow: No replay data in replayable object " + name + "!");
				return;
			}
			// In case this is replayable, set data on it
			if(this.replayData.additionalScript != string.Empty && replayData.activeObject) {
				var comp = replayData.activeObject.GetComponent(System.Type.GetType(this.replayData.additionalScript)) as IReplayableScript;
				// Additional initialization of data on the system
				if (!this.replayData.additionalScriptInit) {
					// During playback a missing additional script is added to this object before
					// its init data is applied, so it exists on rebuilt objects.
					if (comp == null) {
						comp = this.gameObject.AddComponent(System.Type.GetType(this.replayData.additionalScript)) as IReplayableScript;
					}
					if(comp != null) {
						comp.SetInitData(this.replayData);
					}
					this.replayData.additionalScriptInit = true;
				}
				// Replay setting
				if (comp != null) {
					comp.SetState(time, this.replayData);
				}
			}

			SetState_Transform(time);

			// The layer is restored before the replay layer remap below, which checks it for the
			// Distort layer.
			gameObject.layer = replayData.ints[ReplaySystem.SlotTransformLayer].Get(time);

			#region "Rendering layers for lo-fi replay and the glow, outline, and distortion effects"/
			// Objects are moved onto replay-only layers so the replay cameras can draw them apart
			// from live objects. Distort sources keep a separate layer for the distortion pass.
			if (ReplaySystem.IsRenderTarget()) {
				// Differentiate whether the current replaying object is the distortion source or not, and rasterize that
				if (gameObject.layer == LayerMask.NameToLayer("Distort")) {
					var layerMask = LayerMask.NameToLayer("Replay_Distort");
					gameObject.layer = layerMask; // current rendering layer;
				} else {
					var layerMask = LayerMask.NameToLayer("Replay");
					gameObject.layer = layerMask; // current rendering layer;
				}
			}
			#endregion

			if (this.rectTransform) {
				// RectTransform
				rectTransform.sizeDelta = replayData.vec2s[ReplaySystem.SlotRectTransformSize].GetInterpolated(time);
				rectTransform.anchorMin = replayData.vec2s[ReplaySystem.SlotRectTransformAnchorMin].GetInterpolated(time);
				rectTransform.anchorMax = replayData.vec2s[ReplaySystem.SlotRectTransformAnchorMax].GetInterpolated(time);
				rectTransform.pivot = replayData.vec2s[ReplaySystem.SlotRectTransformPivot].GetInterpolated(time);

				if (this.canvas) {
					// Canvas
					canvas.renderMode = (RenderMode)replayData.ints[ReplaySystem.SlotCanvasRenderMode].Get(time);
					canvas.pixelPerfect = replayData.bools[ReplaySystem.SlotCanvasPixelPerfect].Get(time);
					canvas.sortingLayerID = replayData.ints[ReplaySystem.SlotCanvasSortLayer].Get(time);
					canvas.sortingOrder = replayData.ints[ReplaySystem.SlotCanvasSortOrder].Get(time);
					canvas.targetDisplay = replayData.ints[ReplaySystem.SlotCanvasTargetDisplay].Get(time);
					// Canvas Scaler
					if (this.canvasScaler) {
						canvasScaler.uiScaleMode = (CanvasScaler.ScaleMode)replayData.ints[ReplaySystem.SlotCanvasScalerScaleMode].Get(time);
						canvasScaler.referenceResolution = replayData.vec2s[ReplaySystem.SlotCanvasScalerRefResolution].Get(time);
						canvasScaler.screenMatchMode = (CanvasScaler.ScreenMatchMode)replayData.ints[ReplaySystem.SlotCanvasScalerScreenMatchMode].Get(time);
						canvasScaler.matchWidthOrHeight = replayData.floats[ReplaySystem.SlotCanvasScalerMatch].Get(time);
						canvasScaler.referencePixelsPerUnit = replayData.floats[ReplaySystem.SlotCanvasScalerRefPixels].Get(time);
					}
				}
				// Image
				if (this.image) {
					image.enabled = replayData.bools[ReplaySystem.SlotImageEnabled].Get(time);
					image.sprite = ReplaySystem.GetSprite(replayData.refs[ReplaySystem.SlotImageImage].Get(time));
					image.color = replayData.colors[ReplaySystem.SlotImageColor].Get(time);
					image.preserveAspect = replayData.bools[ReplaySystem.SlotImagePreserveAspect].Get(time);
					image.type = (Image.Type)replayData.ints[ReplaySystem.SlotImageType].Get(time);
					image.fillMethod = (Image.FillMethod)replayData.ints[ReplaySystem.SlotImageFillMethod].Get(time);
					image.fillOrigin = replayData.ints[ReplaySystem.SlotImageFillOrigin].Get(time);
					image.fillAmount = replayData.floats[ReplaySystem.SlotImageFillAmount].GetInterpolated(time);
					image.fillClockwise = replayData.bools[ReplaySystem.SlotImageFillClockwise].Get(time);
				}
				// Mask
				if (this.mask) {
					mask.enabled = replayData.bools[ReplaySystem.SlotMaskEnable].Get(time);
					mask.showMaskGraphic = replayData.bools[ReplaySystem.SlotMaskGraphic].Get(time);
				}
				// Text (incl. TextMeshPro?)
				if (this.text) {
					text.enabled = replayData.bools[ReplaySystem.SlotTextEnable].Get(time);
					text.text = replayData.strs[ReplaySystem.SlotTextText].Get(time);
					text.font = ReplaySystem.GetFont(replayData.refs[ReplaySystem.SlotTextFont].Get(time));
					text.fontStyle = (FontStyle)replayData.ints[ReplaySystem.SlotTextStyle].Get(time);
					text.fontSize = replayData.ints[ReplaySystem.SlotTextSize].GetInterpolated(time);
					text.lineSpacing = replayData.floats[ReplaySystem.SlotTextSpacing].GetInterpolated(time);
					text.supportRichText = replayData.bools[ReplaySystem.SlotTextRichText].Get(time);
					text.alignment = (TextAnchor)replayData.ints[ReplaySystem.SlotTextAlignment].Get(time);
					text.alignByGeometry = replayData.bools[ReplaySystem.SlotTextAlignmentByGeometry].Get(time);
					text.horizontalOverflow = (HorizontalWrapMode)replayData.ints[ReplaySystem.SlotTextHorizontalOverflow].Get(time);
					text.verticalOverflow = (VerticalWrapMode)replayData.ints[ReplaySystem.SlotTextVerticalOverflow].Get(time);
					text.resizeTextForBestFit = replayData.bools[ReplaySystem.SlotTextBestFit].Get(time);
					text.color = replayData.colors[ReplaySystem.SlotTextColor].Get(time);
				}
			} else {

				// Normal Sprite renderer data
				// -> add the data to the correct positions
				if (this.spriteRenderer) {
					spriteRenderer.enabled = replayData.bools[ReplaySystem.SlotSpriteEnable].Get(time);
					spriteRenderer.color = replayData.colors[ReplaySystem.SlotSpriteColor].GetInterpolated(time);
					spriteRenderer.sprite = ReplaySystem.GetSprite(replayData.refs[ReplaySystem.SlotSpriteSprite].Get(time));
					spriteRenderer.sortingLayerID = replayData.ints[ReplaySystem.SlotSpriteLayer].Get(time);
					spriteRenderer.sortingOrder = replayData.ints[ReplaySystem.SlotSpriteOrder].Get(time);
				}

				// Mesh renderer data
				if (this.meshRenderer) {
					this.meshRenderer.enabled = replayData.bools[ReplaySystem.SlotMeshRendererEnable].Get(time);
				}

				// Particle system data
				if (particleSystem) {
					SetState_ParticleSystem(time);
				}

				// Trail renderer data
				if (this.trail) {
					this.trail.enabled = replayData.bools[ReplaySystem.SlotTrailEnable].Get(time);
					this.trail.time = replayData.floats[ReplaySystem.SlotTrailTime].GetInterpolated(time);
					this.trail.startWidth = replayData.floats[ReplaySystem.SlotTrailStartWidth].GetInterpolated(time);
					this.trail.endWidth = replayData.floats[ReplaySystem.SlotTrailEndWidth].GetInterpolated(time);
					this.trail.autodestruct = replayData.bools[ReplaySystem.SlotTrailAutodestruct].Get(time);
				}

				// Camera
				if (this.camera) {
					camera.clearFlags = (CameraClearFlags)replayData.ints[ReplaySystem.SlotCameraClearFlags].Get(time);
					camera.backgroundColor = replayData.colors[ReplaySystem.SlotCameraClearColor].GetInterpolated(time);
					camera.cullingMask = replayData.ints[ReplaySystem.SlotCameraCullingMask].Get(time);

					// When replaying into a render target, only the replay layers are rendered.
					// Cameras that saw the Distort layer switch to Replay_Distort, and all others
					// to Replay, matching the layer remap applied to objects above.
					if (ReplaySystem.IsRenderTarget()) {
						// Differentiate whether the current replaying object is the distortion source or not, and set the replay camera accordingly
						if ((camera.cullingMask & LayerMask.GetMask("Distort")) != 0) {
							camera.cullingMask = (LayerMask.GetMask("Replay_Distort"));
						} else {
							camera.cullingMask = (LayerMask.GetMask("Replay"));
						}
					}

					camera.orthographic = replayData.bools[ReplaySystem.SlotCameraOrtographic].Get(time);
					camera.orthographicSize = replayData.floats[ReplaySystem.SlotCameraOrtographicSize].GetInterpolated(time);

					var clipPlanes = replayData.vec2s[ReplaySystem.SlotCameraClipPlanes].GetInterpolated(time);
					camera.nearClipPlane = clipPlanes.x;
					camera.farClipPlane = clipPlanes.y;

					var viewport = new Rect();
					clipPlanes = replayData.vec2s[ReplaySystem.SlotCameraViewportPos].GetInterpolated(time);
					viewport.x = clipPlanes.x;
					viewport.y = clipPlanes.y;
					clipPlanes = replayData.vec2s[ReplaySystem.SlotCameraViewportSize].GetInterpolated(time);
					viewport.width = clipPlanes.x;
					viewport.height = clipPlanes.y;
					this.camera.rect = viewport;

					// The recorded depth is lowered by 2 so replayed cameras draw before any
					// camera at the original depth.
					camera.depth = replayData.floats[ReplaySystem.SlotCameraDepth].GetInterpolated(time) - 2.0f;

					// The target here may be null for switching to the playback target
					var targetTexture = replayData.refs[ReplaySystem.SlotCameraTarget].Get(time);
					// A reference of -1 means no target texture was recorded. The camera then
					// renders into the replay system's current render target instead of the
					// screen.
					if (targetTexture != -1) {
						camera.targetTexture = ReplaySystem.GetRenderTexture(targetTexture);
					} else {
						camera.targetTexture = ReplaySystem.GetCurrentRenderTarget();
					}

					// Additional effects
					if (this.distortEffect) {
						distortEffect.distortTexture = ReplaySystem.GetRenderTexture(replayData.refs[ReplaySystem.SlotCameraDistortTarget].Get(time));
						distortEffect.distortStrength = replayData.floats[ReplaySystem.SlotCameraDistortStrength].GetInterpolated(time);
					}

					// Vignette effect
					if (this.vignetteEffect) {
						vignetteEffect.intensity = replayData.floats[ReplaySystem.SlotCameraVignetteIntensity].GetInterpolated(time);
						vignetteEffect.blur = replayData.floats[ReplaySystem.SlotCameraVignetteBlur].GetInterpolated(time);
						vignetteEffect.blurSpread = replayData.floats[ReplaySystem.SlotCameraVignetteBlurSpread].GetInterpolated(time);
						vignetteEffect.blurDistance = replayData.floats[ReplaySystem.SlotCameraVignetteBlurDistance].GetInterpolated(time);
						vignetteEffect.mode = (VignetteAndChromaticAberration.AberrationMode)replayData.ints[ReplaySystem.SlotCameraVignetteAberration].Get(time);
						vignetteEffect.chromaticAberration = replayData.floats[ReplaySystem.SlotCameraVignetteChromaticAberration].GetInterpolated(time);
						vignetteEffect.axialAberration = replayData.floats[ReplaySystem.SlotCameraVignetteAxialAberration].GetInterpolated(time);
						vignetteEffect.luminanceDependency = replayData.floats[ReplaySystem.SlotCameraVignetteLuminanceDependency].GetInterpolated(time);
					}
				}
			}

			// has audio source
			if (this.audioSource) {
				SetState_AudioSource(time);
			}

			// If the object has material replay, add the necessary data
			if (this.material) {
				SetState_Material(time);
			}
		}
		// Process children (if they wish dynamic or for the first frame)
		if(this.isDynamic || this.hasDynamicChildren || this.firstFrame) {
			foreach (Transform child in transform) {
				var comp = child.gameObject.GetComponent<Replayable>();
				if (comp == null) {
					// Every child of a replayed object must carry a Replayable, because recording
					// adds one to any child when Recursive is set.
					UnityEngine.Debug.LogError("Object " + child.name + " doesn't have a replayable component, even being son of a replayable object!");
					continue;
				}
				comp.SetState(time);
			}
		}
		//after first run is done, disable :)
		this.firstFrame = false;
	}

	#region "-> Playback states"/

	/// <summary>
	/// Transform replay serialization
	/// </summary>
	/// <param name="time"></param>
	void SetState_Transform(float time, bool setParent = false) {
		Replayable parentReplayable = null;
		bool hasChangedState = false;
		Transform targetParentTransform = null;

		// Parent and position are applied at most once per distinct time, so repeated calls from
		// children or the particle loop at the same time cost nothing. The sentinel -1 forces the
		// first call through.
		if(this.lastTransformTime != time) {
			var parent = replayData.ints[ReplaySystem.SlotTransformParent].Get(time);
			// The parent is reassigned only when the recorded parent ID changes. Reparenting every
			// frame would resend hierarchy change events and, for RectTransforms, redo layout.
			if (parent != this.lastParentID) {
				// Set DIRECT parent
				if (parent != -1) {
					var goParent = ReplaySystem.GetGameObjectByReplayID(parent, out parentReplayable);
					if (goParent) {
						targetParentTransform = goParent.transform;
					} else {
						goParent = ReplaySystem.GetReplayPlaceholder();
						if (goParent) {
							targetParentTransform = goParent.transform;
						} else {
							targetParentTransform = null;
						}
					}
				} else {
					var goParent = ReplaySystem.GetReplayPlaceholder();
					if (goParent) {
						targetParentTransform = goParent.transform;
					} else {
						targetParentTransform = null;
					}
				}

				this.lastParentID = parent;
				hasChangedState = true;
			}
		}

		// Since Canvas objects are sort of seemless, setting parent here won't happen since the parent has not time to setup itself properly
		// To solve it, and because Canvas needs to be in the whole tree hierarchy, set the parent state prior to setting the object properly
		if(setParent && parentReplayable != null) {
			parentReplayable.SetState_Transform(time, true);
		}

		if (this.lastTransformTime != time) {
			// If the parent changed, update it
			if (hasChangedState) {
				if (this.rectTransform) {
					// Passing false keeps the recorded local values. Keeping world position would
					// bake in the placeholder's or old parent's transform.
					this.rectTransform.SetParent(targetParentTransform, false);
				} else {
					this.transform.parent = targetParentTransform;
				}
			}

			// Positions are applied after reparenting because local-mode values only make sense
			// under the final parent.
			SetState_TransformPositions(time);


			this.lastTransformTime = time;
		}
	}

	void SetState_TransformPositions(float time) {
		if (this.rectTransform) {
			// Set transform data
			Vector3 pos;
			Quaternion rot;
			Vector3 scale;
			// Each of position, rotation and scale uses its own interpolation flag. When a flag is
			// cleared, that channel snaps to the last recorded key.
			if ((this.replayFlags & ReplayFlags.PositionInterpolation) != 0) {
				pos = replayData.vec3s[ReplaySystem.SlotRectTransformPos].GetInterpolated(time);
			} else {
				pos = replayData.vec3s[ReplaySystem.SlotRectTransformPos].Get(time);
			}
			if ((this.replayFlags & ReplayFlags.RotationInterpolation) != 0) {
				rot = replayData.quats[ReplaySystem.SlotRectTransformRotation].GetInterpolated(time);
			} else {
				rot = replayData.quats[ReplaySystem.SlotRectTransformRotation].Get(time);
			}
			if ((this.replayFlags & ReplayFlags.ScaleInterpolation) != 0) {
				scale = replayData.vec3s[ReplaySystem.SlotRectTransformScale].GetInterpolated(time);
			} else {
				scale = replayData.vec3s[ReplaySystem.SlotRectTransformScale].Get(time);
			}
			// The reference mode must match the one used while recording. World values applied as
			// local ones, or the other way round, would offset everything by the parent's
			// transform.
			if (ReplaySystem.GetReferenceMode() == ReplaySystem.ReferenceMode.World) {
				this.rectTransform.position = pos;
				this.rectTransform.rotation = rot;
			} else {
				this.rectTransform.localPosition = pos;
				this.rectTransform.localRotation = rot;
			}
			this.rectTransform.localScale = scale;
		} else {
			// Set transform data
			Vector3 pos;
			Quaternion rot;
			Vector3 scale;
			if ((this.replayFlags & ReplayFlags.PositionInterpolation) != 0) {
				pos = replayData.vec3s[ReplaySystem.SlotTransformPos].GetInterpolated(time);
			} else {
				pos = replayData.vec3s[ReplaySystem.SlotTransformPos].Get(time);
			}
			if ((this.replayFlags & ReplayFlags.RotationInterpolation) != 0) {
				rot = replayData.quats[ReplaySystem.SlotTransformRot].GetInterpolated(time);
			} else {
				rot = replayData.quats[ReplaySystem.SlotTransformRot].Get(time);
			}
			if ((this.replayFlags & ReplayFlags.ScaleInterpolation) != 0) {
				scale = replayData.vec3s[ReplaySystem.SlotTransformScale].GetInterpolated(time);
			} else {
				scale = replayData.vec3s[ReplaySystem.SlotTransformScale].Get(time);
			}
			if (ReplaySystem.GetReferenceMode() == ReplaySystem.ReferenceMode.World) {
				this.transform.position = pos;
				this.transform.rotation = rot;
			} else {
				this.transform.localPosition = pos;
				this.transform.localRotation = rot;
			}
			this.transform.localScale = scale;
		}
	}

	/// <summary>
	/// Material-specific replay serialization
	/// </summary>
	/// <param name="time"></param>
	void SetState_Material(float time) {
		// Get shader
		var shaderID = replayData.ints[ReplaySystem.SlotMaterialShader].Get(time);
		// The shader ID read here must be one recorded through the shaderToId table, otherwise the
		// reverse lookup throws.
		material.shader = ReplayShaderInfo.shaderIdToShader[shaderID];

		// Additional material params
		ReplayShaderInfo.SetState_Material(time, shaderID, material, replayData);
	}
	/// <summary>
	/// ParticleSystem-specific replay serialization
	/// </summary>
	void SetState_ParticleSystem(float time) {
		// This could be setup by adding it as a parameter on each object instead
		//fetch bulk data - replay time
		this.particleSystem.randomSeed = (uint)replayData.additionalParams["PS/Seed"];

		// Get emission module (to only disable emission and keep particles in place while paused)
		var emission = this.particleSystem.emission;

		// Play from time0
		this.particleSystem.time = 0.0f;
		// Emission at birth needs both the emitter and play flags recorded as on. Either one off
		// keeps the system silent at the start.
		emission.enabled = replayData.bools[ReplaySystem.SlotPSEmitterEnable].Get(replayData.timeBorn) && replayData.bools[ReplaySystem.SlotPSPlay].Get(replayData.timeBorn);

		// Setup initial transform so that particle emits to the right place always (trickier particle systems may have issues with it)
		SetState_Transform(replayData.timeBorn, true);

		// Start from 0 and accumulate time until we are on the right spot (this case is fun)
		this.particleSystem.Simulate(0.0f, true);
		// Steps the particle system forward from its birth time to the target time, landing on
		// each recorded state change so emission and play toggles take effect in order. The Get
		// overloads give the value at t and the time of the next change in each track.
		for (var t = replayData.timeBorn; t < time; ) {
			var emitOn = replayData.bools[ReplaySystem.SlotPSEmitterEnable].Get(t, out bool curVal_EmitEnabled, out float stateCounter_EmitEnabled);
			var psOn = replayData.bools[ReplaySystem.SlotPSPlay].Get(t, out bool curVal_PSEnabled, out float stateCounter_PSEnabled);
			var psTime = replayData.floats[ReplaySystem.SlotPSTime].Get(t, out float curVal_PSTime, out float stateCounter_PSTime);

			// Setup the transform for this time
			SetState_Transform(t, true);

			// Setup current state
			emission.enabled = emitOn && psOn;

			// certain curve in the interpolation, need to rewind
			if (this.particleSystem.time == this.particleSystem.duration && psTime < this.particleSystem.duration && emission.enabled) {
				this.particleSystem.Simulate(0.0f, true);
			}
			// To account for spaps in data, sync to the nearest state change... eventually time could step too much if the time gap is bigger than one state
			var nextT = Mathf.Min(stateCounter_EmitEnabled, stateCounter_PSEnabled, stateCounter_PSTime);
			if (nextT > time)
				nextT = time;
			// Simulation TICK update!!!!
			var delta = nextT - t;
			// Each step is at least 0.02 s of simulation. A zero or tiny delta would add no
			// particles and could stall progress, so the loop can overshoot the target by up to
			// 0.02 s per step.
			if (delta < 0.02f)
				delta = 0.02f;
			// sync time
			this.particleSystem.time = psTime;
			// simulate
			this.particleSystem.Simulate(delta, true, false);
			// No further state change, stop stepping
			if (t == nextT)
				break;
			t = nextT;
		}
		// The transform is applied again at the final time because the loop left it at the last
		// stepped time, which can be earlier than the target.
		this.particleSystemRenderer.enabled = replayData.bools[ReplaySystem.SlotPSEnable].Get(time);
		SetState_Transform(time, true);
	}
	/// <summary>
	/// AudioSource-specific replay serialization
	/// </summary>
	void SetState_AudioSource(float time) {
		var curClip = this.replayData.refs[ReplaySystem.SlotAudioClip].Get(time);
		// A clip reference of -1 means nothing was playing at that time, because recording writes
		// a null clip whenever the source is idle.
		if (curClip != -1) {
			this.audioSourcePlayHead = this.replayData.floats[ReplaySystem.SlotAudioTime].GetInterpolated(time);
			this.audioSourceVolume = this.replayData.floats[ReplaySystem.SlotAudioVolume].GetInterpolated(time);
			this.audioSourcePitch = this.replayData.floats[ReplaySystem.SlotAudioPitch].GetInterpolated(time);
			var nativeClip = ReplaySystem.GetAudioClip(curClip);
			// Something stopped and the source is the same to avoid gaps
			if (this.audioSource.clip != nativeClip || !this.audioSource.isPlaying) {
				this.audioSource.clip = nativeClip;
				this.audioSource.time = Mathf.Min(this.audioSourcePlayHead, nativeClip.length - 0.01f);
				this.audioSource.volume = this.audioSourceVolume;
				this.audioSource.pitch = this.audioSourcePitch * ReplaySystem.GetReplaySpeed();
				this.audioSource.Play();
			}
		} else {
			this.audioSource.Stop();
		}
	}
	#endregion
	#endregion
	#region "Utility"/

	/// <summary>
	/// this time
	/// </summary>
	float lastTransformTime = -1.0f;

	/// <summary>
	/// last parent assigned
	/// </summary>
	int lastParentID = -1;

	/// <summary>
	/// Helper to fetch the direct Replay parent for an object
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	public int GetReplayParent(float time) {
		var parent = replayData.ints[ReplaySystem.SlotTransformParent].Get(time);
		return parent;
	}
	#endregion
}
