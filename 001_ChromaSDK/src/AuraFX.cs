/*
 * Draws an animated aura around a linked sprite by giving this object its own mesh and a generated
 * shader material. OnEnable makes sure a MeshFilter and MeshRenderer exist and calls Refresh.
 * Refresh builds a subdivided quad that matches the sprite's bounds and UVs, and creates the
 * material once, copied from any existing one. Update rebuilds through Refresh whenever the linked
 * sprite changes while the renderer is enabled. Every frame it pushes the aura parameters and a
 * time vector to the material. The replay methods record those parameters per time and, on
 * playback, restore them and use the replayed time in place of level time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs in edit mode too, which is why every material assignment branches on Application.isPlaying.
/// </summary>
[ExecuteInEditMode]
public class AuraFX : MonoBehaviour, IReplayableScript
{
	/// <summary>
	/// Position and UV pair collected by the Subdivide overloads before being split into separate
	/// mesh arrays.
	/// </summary>
	private struct Vertex
	{
		public Vector3 pos;
		public Vector2 uv;
	}

	public GameObject linkedObject;
	public GameObject pivotPoint;
	/// <summary>
	/// Grid points per side for GenQuadMesh; the minimum of 2 keeps the step 1/(subDivisions-1)
	/// finite.
	/// </summary>
	[Range(2, 16)]
	public int subDivisions = 4;
	/// <summary>
	/// Limit for the edge-length product in the threshold overload of Subdivide; triangles above it
	/// are split at their centroid.
	/// </summary>
	[Range(50, 2000)]
	public float triangleThreshould = 500;

	[Header("Aura Parameters")]
	public Color auraColor = new Color(1, 1, 0, 1);
	[Range(1, 4)]
	public int auraWidth = 1;
	public float amplitude = 0.33f;
	public float frequency = 11.8f;
	public float distanceDistortion = 0.082f;

	/// <summary>
	/// Sprite seen on the last Update, so the mesh is rebuilt only when the linked sprite changes.
	/// </summary>
	private Sprite prevSprite;

	/// <summary>
	/// Generated aura material owned by this component; created in Refresh and destroyed in
	/// OnDisable.
	/// </summary>
	private Material material;
	/// <summary>
	/// Material the renderer had before the aura one was assigned, put back on disable.
	/// </summary>
	private Material originalMaterial;

	private MeshFilter meshFilter;
	private MeshRenderer meshRenderer;

	private void OnEnable()
	{
		// get mesh filter component (or add it if not already there)
		meshFilter = GetComponent<MeshFilter>();
		if (meshFilter == null)
			meshFilter = gameObject.AddComponent<MeshFilter>();

		// get mesh renderer component (or add it if not already there)
		meshRenderer = GetComponent<MeshRenderer>();
		if (meshRenderer == null)
			meshRenderer = gameObject.AddComponent<MeshRenderer>();

		Refresh();
	}

	private void OnDisable()
	{
		// renderer.material makes a per-renderer instance, so it is used only in play mode; edit
		// mode goes through sharedMaterial.
		if (Application.isPlaying)
			meshRenderer.material = originalMaterial;
		else
			meshRenderer.sharedMaterial = originalMaterial;

		DestroyImmediate(material);
		// Clearing the reference lets the next OnEnable's Refresh create a fresh material.
		material = null;
	}

	/// <summary>
	/// Set by replay SetState; once it has a value it replaces level time as the shader clock.
	/// </summary>
	private float? fxTime;
	private void Update()
	{
		float time = Time.timeSinceLevelLoad;
		if (fxTime.HasValue)
			time = fxTime.Value;

		if (linkedObject)
		{
			// Base Data
			Sprite sprite;
			SpriteRenderer spr = linkedObject.GetComponent<SpriteRenderer>();

			// Update if sprite/anim changed
			if (meshRenderer.enabled)
			{
				sprite = spr.sprite;
				if (sprite != prevSprite)
				{
					Refresh();
					prevSprite = sprite;
				}
			}
		}

		if (material)
		{
			if (pivotPoint)
			{
				Vector3 pivotPos = pivotPoint.transform.localPosition;
				material.SetVector("_ReferencePoint", new Vector4(pivotPos.x, pivotPos.y, pivotPos.z, 0));
			}

			material.SetColor("_AuraColor", auraColor);
			material.SetFloat("_OutlineWidth", auraWidth);
			material.SetFloat("_DistortAmplitude", amplitude);
			material.SetFloat("_DistortFrequency", frequency);
			material.SetFloat("_AmplitudeDistance", distanceDistortion);
			// Example: time 10 gives (0.5, 10, 20, 30).
			material.SetVector("_FXTime", new Vector4(time / 20f, time, time * 2f, time * 3f));

			if (Application.isPlaying)
				meshRenderer.material = material;
			else
				meshRenderer.sharedMaterial = material;
		}
	}

	public void StartAura()
	{
		meshRenderer.enabled = true;
	}

	public void StopAura()
	{
		meshRenderer.enabled = false;
	}

	public void Refresh()
	{
		if (linkedObject)
		{
			SpriteRenderer spr = linkedObject.GetComponent<SpriteRenderer>();
			Sprite sprite = spr.sprite;

			// This only logs; the Tight case itself is rejected later inside GenQuadMesh.
			if (sprite.packed && sprite.packingMode != SpritePackingMode.Rectangle)
				Debug.LogError("Can't use textures that are set as Tight instead of Full Rect, results may be wrong!");

			Refresh(spr, sprite);
			// The texture is rebound on every Refresh because a new sprite can come from a
			// different texture.
			if (material)
				material.SetTexture("_MainTex", sprite.texture);
		}
	}

	private void Refresh(SpriteRenderer spriteRenderer, Sprite sprite)
	{
		// figure out sprite render position and dimensions
		Bounds bounds = sprite.bounds;
		Mesh mesh = GenQuadMesh(sprite, subDivisions, bounds);

		// When the sprite is rejected, the previous mesh and material stay in place.
		if (mesh == null)
			return;

		// set mesh properties
		meshFilter.mesh = mesh;

		// The material is built only once; later refreshes reuse it and only the mesh changes.
		if (!material)
		{
			// find default material
			if (Application.isPlaying)
				originalMaterial = meshRenderer.material;
			else
				originalMaterial = meshRenderer.sharedMaterial;
			// create shader material
			Shader shader = Shader.Find("StrikersEdge/Aura");
			// Copying the existing material keeps its other properties, and the shader is then
			// forced to the aura one in both branches.
			if (originalMaterial)
				material = new Material(originalMaterial);
			else
				material = new Material(shader);
			material.shader = shader;
			material.name = "AuraMaterial (Generated)";

			material.SetColor("_AuraColor", auraColor);
			material.SetFloat("_OutlineWidth", auraWidth);
			material.SetFloat("_DistortAmplitude", amplitude);
			material.SetFloat("_DistortFrequency", frequency);
			material.SetFloat("_AmplitudeDistance", distanceDistortion);

			// set mesh material
			if (Application.isPlaying)
				meshRenderer.material = material;
			else
				meshRenderer.sharedMaterial = material;
		}
	}

	private Mesh GenQuadMesh(Sprite sprite, int subDivisions, Bounds bounds)
	{
		if (sprite.packed && sprite.packingMode == SpritePackingMode.Tight)
		{
			Debug.LogError("Can't use Aura effect on tightly packed sprites!");
			return null;
		}

		// textureRect is in pixels, so dividing by texture size gives 0..1 UVs. Example: x 64 and
		// width 128 on a 256-wide texture give xMin 0.25 and width 0.5.
		Rect uvRect = sprite.textureRect;
		uvRect.x = uvRect.x / sprite.texture.width;
		uvRect.y = uvRect.y / sprite.texture.height;
		uvRect.width = uvRect.width / sprite.texture.width;
		uvRect.height = uvRect.height / sprite.texture.height;

		// Generate vertex and uv list
		Vector3[] verts = new Vector3[subDivisions * subDivisions];
		Vector2[] uv = new Vector2[subDivisions * subDivisions];

		float width = bounds.extents.x * 2.0f;
		float height = bounds.extents.y * 2.0f;
		// Example: subDivisions 4 gives fraction 1/3, a 4x4 grid of 16 vertices, 9 cells and 54
		// triangle indices.
		float fraction = 1.0f / (subDivisions - 1);

		float uv_width	= (uvRect.xMax - uvRect.xMin) * fraction;
		float uv_height = (uvRect.yMax - uvRect.yMin) * fraction;

		int i = 0;
		Vector2 uvs		= new Vector2(uvRect.xMin, uvRect.yMin);
		Vector3 pos		= new Vector3(bounds.min.x, bounds.min.y, 0f);
		// Rows advance upward from bounds.min and each row resets x, so grid point (x, y) lands at
		// index x + y * subDivisions.
		for (int y = 0; y < subDivisions; y++)
		{
			uvs.x	= uvRect.xMin;
			pos.x	= bounds.min.x;

			for (int x = 0; x < subDivisions; x++)
			{
				verts[i]	= pos;
				uv[i]		= uvs;

				pos.x		+= width * fraction;
				uvs.x		+= uv_width;
				i++;
			}
			pos.y	+= height * fraction;
			uvs.y	+= uv_height;
		}

		// Generate triangles from vertices
		int[] tri = new int[(subDivisions - 1) * (subDivisions - 1) * 6];

		i = 0;
		for (int y = 0; y < subDivisions - 1; y++)
		{
			for (int x = 0; x < subDivisions - 1; x++)
			{
				// Each cell splits into two triangles: bottom-left, bottom-right, top-right, then
				// bottom-left, top-right, top-left.
				tri[i]		= x + y * subDivisions;
				tri[i + 1]	= x + 1 + y * subDivisions;
				tri[i + 2]	= x + 1 + (y + 1) * subDivisions;

				tri[i + 3]	= x + y * subDivisions;
				tri[i + 4]	= x + 1 + (y + 1) * subDivisions;
				tri[i + 5]	= x + (y + 1) * subDivisions;

				i += 6;
			}
		}

		return new Mesh()
		{
			vertices	= verts,
			uv			= uv,
			triangles	= tri,
			name		= "Generated Sprite Mesh"
		};
	}

	/// <summary>
	/// Builds an unindexed mesh. Every source triangle of the sprite is split four levels deep, so
	/// each one becomes 81 triangles and 243 vertices, and the index list is just 0..n-1.
	/// </summary>
	private Mesh GenMeshBySubdivision(Sprite sprite)
	{
		List<Vertex> vertices = new List<Vertex>();
		ushort[] indices = sprite.triangles;
		Vector2[] spriteVerts = sprite.vertices;
		Vector2[] spriteUv = sprite.uv;

		for (int i = 0; i < indices.Length; i += 3)
		{
			int i1 = indices[i];
			int i2 = indices[i + 1];
			int i3 = indices[i + 2];

			Subdivide(
				spriteVerts[i1], spriteUv[i1],
				spriteVerts[i2], spriteUv[i2],
				spriteVerts[i3], spriteUv[i3],
				vertices, 4
			);
		}

		Vector3[] outputVerts = new Vector3[vertices.Count];
		Vector2[] outputUv = new Vector2[vertices.Count];
		int[] outputTriangles = new int[vertices.Count];
		for (int i = 0; i < vertices.Count; i++)
		{
			outputVerts[i] = vertices[i].pos;
			outputUv[i] = vertices[i].uv;
			outputTriangles[i] = i;
		}

		Mesh mesh = new Mesh()
		{
			vertices = outputVerts,
			uv = outputUv,
			triangles = outputTriangles,
			name = "Generated Sprite Mesh"
		};

		return mesh;
	}

	void Subdivide(Vector2 v1, Vector2 uv1, Vector2 v2, Vector2 uv2, Vector2 v3, Vector2 uv3, List<Vertex> dest)
	{
		// Half the product of two edge lengths. A zero value drops the triangle; otherwise the
		// triangle is split at its centroid until the value is at most triangleThreshould.
		float area = (v2 - v1).magnitude * (v3 - v1).magnitude * 0.5f;

		if (area == 0f)
		{
			return;
		}

		if (area > triangleThreshould)
		{
			Vector2 mid = (v1 + v2 + v3) / 3.0f;
			Vector2 uvMid = (uv1 + uv2 + uv3) / 3.0f;

			Subdivide(mid, uvMid, v1, uv1, v2, uv2, dest);
			Subdivide(mid, uvMid, v2, uv2, v3, uv3, dest);
			Subdivide(mid, uvMid, v3, uv3, v1, uv1, dest);
		}
		else
		{
			Vertex v;
			v.pos = new Vector3(v1.x, v1.y, 0);
			v.uv = uv1;
			dest.Add(v);
			v.pos = new Vector3(v2.x, v2.y, 0);
			v.uv = uv2;
			dest.Add(v);
			v.pos = new Vector3(v3.x, v3.y, 0);
			v.uv = uv3;
			dest.Add(v);
		}
	}

	/// <summary>
	/// Each level splits at the centroid into three triangles that share it, so count n emits 3^n
	/// triangles in the order they are reached.
	/// </summary>
	void Subdivide(Vector2 v1, Vector2 uv1, Vector2 v2, Vector2 uv2, Vector2 v3, Vector2 uv3, List<Vertex> dest, int count)
	{
		if (count > 0)
		{
			Vector2 mid = (v1 + v2 + v3) / 3.0f;
			Vector2 uvMid = (uv1 + uv2 + uv3) / 3.0f;

			Subdivide(mid, uvMid, v1, uv1, v2, uv2, dest, count - 1);
			Subdivide(mid, uvMid, v2, uv2, v3, uv3, dest, count - 1);
			Subdivide(mid, uvMid, v3, uv3, v1, uv1, dest, count - 1);
		}
		else
		{
			Vertex v;
			v.pos = new Vector3(v1.x, v1.y, 0);
			v.uv = uv1;
			dest.Add(v);
			v.pos = new Vector3(v2.x, v2.y, 0);
			v.uv = uv2;
			dest.Add(v);
			v.pos = new Vector3(v3.x, v3.y, 0);
			v.uv = uv3;
			dest.Add(v);
		}
	}

	// Replayable Additional Calls
	// -Statics
	private static int SlotAuraColor = -1;
	private static int SlotAuraWidth = -1;
	private static int SlotAuraAmplitude = -1;
	private static int SlotAuraFrequency = -1;
	private static int SlotAuraDistanceDistort = -1;

	// -Others
	string IReplayableScript.GetName()
	{
		return "AuraFX";
	}

	// -Functions
	void IReplayableScript.GetInitData(ReplayableObject objData)
	{
		if (objData.additionalParams == null)
			objData.additionalParams = new Dictionary<string, System.Object>();

		if (linkedObject)
		{
			Replayable linkedRep = linkedObject.GetComponent<Replayable>();
			if (linkedRep)
				objData.additionalParams.Add("Aura/linkedObject", linkedRep.replayID);
		}

		if (pivotPoint)
		{
			Replayable pivotRep = pivotPoint.GetComponent<Replayable>();
			if (pivotRep)
				objData.additionalParams.Add("Aura/pivotPoint", pivotRep.replayID);
		}

		objData.additionalParams.Add("Aura/subDivisions", subDivisions);

		SlotAuraColor = ReplaySystem.SetupDataPositionColor("Aura/Color", objData);
		SlotAuraWidth = ReplaySystem.SetupDataPositionInt("Aura/Width", objData);
		SlotAuraAmplitude = ReplaySystem.SetupDataPositionFloat("Aura/Amplitude", objData);
		SlotAuraFrequency = ReplaySystem.SetupDataPositionFloat("Aura/Frequency", objData);
		SlotAuraDistanceDistort = ReplaySystem.SetupDataPositionFloat("Aura/DistanceDistort", objData);
	}

	void IReplayableScript.SetInitData(ReplayableObject objData)
	{
		// LinkedObject
		object linkedRep;
		object pivotRep;
		Replayable tRep;
		// A missing key leaves the link null; subDivisions below has no such check, and the
		// dictionary indexer throws if that key is absent.
		linkedObject = objData.additionalParams.TryGetValue("Aura/linkedObject", out linkedRep) ? ReplaySystem.GetGameObjectByReplayID((int)linkedRep, out tRep) : null;
		pivotPoint = objData.additionalParams.TryGetValue("Aura/pivotPoint", out pivotRep) ? ReplaySystem.GetGameObjectByReplayID((int)pivotRep, out tRep) : null;

		subDivisions = (int)objData.additionalParams["Aura/subDivisions"];

		// Slot indices are looked up again by the same names and in the same order as when
		// recording.
		SlotAuraColor = ReplaySystem.SetupDataPositionColor("Aura/Color", null);
		SlotAuraWidth = ReplaySystem.SetupDataPositionInt("Aura/Width", null);
		SlotAuraAmplitude = ReplaySystem.SetupDataPositionFloat("Aura/Amplitude", null);
		SlotAuraFrequency = ReplaySystem.SetupDataPositionFloat("Aura/Frequency", null);
		SlotAuraDistanceDistort = ReplaySystem.SetupDataPositionFloat("Aura/DistanceDistort", null);
	}

	void IReplayableScript.GetState(float time, ReplayableObject objData)
	{
		// Records one sample per parameter at this time into the slots set up in GetInitData.
		objData.colors[SlotAuraColor].Add(time, auraColor);
		objData.ints[SlotAuraWidth].Add(time, auraWidth);
		objData.floats[SlotAuraAmplitude].Add(time, amplitude);
		objData.floats[SlotAuraFrequency].Add(time, frequency);
		objData.floats[SlotAuraDistanceDistort].Add(time, distanceDistortion);
	}

	void IReplayableScript.SetState(float time, ReplayableObject objData)
	{
		// From here on, Update drives the shader clock with replay time instead of level time.
		fxTime = time;

		auraColor = objData.colors[SlotAuraColor].GetInterpolated(time);
		// Width is an int, so it takes the stored value rather than an interpolated one.
		auraWidth = objData.ints[SlotAuraWidth].Get(time);
		amplitude = objData.floats[SlotAuraAmplitude].GetInterpolated(time);
		frequency = objData.floats[SlotAuraFrequency].GetInterpolated(time);
		distanceDistortion = objData.floats[SlotAuraDistanceDistort].GetInterpolated(time);
	}
}
