// Stand-in for UnityEngine.Renderer and its kinds (SpriteRenderer, MeshRenderer, LineRenderer, TrailRenderer,
// SpriteMask, ParticleSystemRenderer), MeshFilter, Mesh and SortingLayer (Unity engine): they keep what is
// set on them and draw nothing. Renderer.material makes the renderer its own copy of the shared material
// on first use (a default-shader material when none is set); bounds is the world box of the sprite.
// Sorting layers: "Default" is id 0; any other name gets the next id the first time it is used.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class SortingLayer
	{
		static readonly List<string> names = new List<string> { "Default" };

		/// <summary>
		/// A name not seen before is added and given the next index, so every name resolves. In
		/// Unity, sorting layers come only from the project settings, and a lookup never adds one.
		/// </summary>
		public static int NameToID(string name)
		{
			int i = names.IndexOf(name);
			if (i < 0)
			{
				names.Add(name);
				i = names.Count - 1;
			}
			return i;
		}

		public static string IDToName(int id) { return id >= 0 && id < names.Count ? names[id] : ""; }
	}

	public class Renderer : Component
	{
		[System.NonSerialized] bool ownMaterial;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }

		public string sortingLayerName
		{
			get { return SortingLayer.IDToName(sortingLayerID); }
			set { sortingLayerID = SortingLayer.NameToID(value); }
		}

		public Material material
		{
			get
			{
				if (!ownMaterial || sharedMaterial == null)
				{
					sharedMaterial = sharedMaterial == null ? new Material(Shader.Find("Sprites/Default")) : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}

		/// <summary>
		/// Only sprites give a size here, so a MeshRenderer or ParticleSystemRenderer reports a
		/// zero-size box at its transform's position. In Unity, a renderer's bounds encloses what
		/// it draws, such as the MeshFilter's mesh.
		/// </summary>
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }

		public Bounds bounds
		{
			get
			{
				Bounds lb = LocalBounds;
				var b = new Bounds(transform.TransformPoint(lb.min), Vector3.zero);
				b.Encapsulate(transform.TransformPoint(new Vector3(lb.max.x, lb.min.y, lb.min.z)));
				b.Encapsulate(transform.TransformPoint(new Vector3(lb.min.x, lb.max.y, lb.min.z)));
				b.Encapsulate(transform.TransformPoint(lb.max));
				return b;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
		internal override Bounds LocalBounds { get { return sprite != null ? sprite.bounds : base.LocalBounds; } }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public class SpriteMask : Renderer
	{
		public Sprite sprite { get; set; }
		internal override Bounds LocalBounds { get { return sprite != null ? sprite.bounds : base.LocalBounds; } }
	}

	public class TrailRenderer : Renderer
	{
		public bool autodestruct { get; set; }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float time { get; set; } = 5f;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];

		public bool useWorldSpace { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public int positionCount { get { return points.Length; } }

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetVertexCount(int count) { System.Array.Resize(ref points, count); }

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= points.Length)
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
			else
				points[index] = position;
		}

		public void SetPositions(Vector3[] positions)
		{
			for (int i = 0; i < positions.Length && i < points.Length; i++)
				points[i] = positions[i];
		}

		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
	}
}
