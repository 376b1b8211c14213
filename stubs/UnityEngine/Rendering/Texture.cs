// Stand-in for UnityEngine.Texture, Texture2D, Texture3D, RenderTexture and Sprite (Unity engine): textures
// keep their size, sampling settings and pixels (Texture2D/Texture3D; SetPixels checks the length as the
// engine does); Apply uploads nothing. Sprite.Create makes a full-rect sprite of 100 pixels per unit.
using System;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum SpritePackingMode { Tight = 0, Rectangle = 1 }

	public class Texture : Object
	{
		protected int w, h;

		public int width { get { return w; } }
		public int height { get { return h; } }
		public Vector2 texelSize { get { return new Vector2(1f / w, 1f / h); } }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
			filterMode = FilterMode.Bilinear;
		}

		/// <summary>Row by row from the bottom-left pixel.</summary>
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public void SetPixels32(Color32[] colors)
		{
			if (colors.Length != pixels.Length)
				throw new ArgumentException("Texture2D.SetPixels32: array size does not match the texture");
			for (int i = 0; i < colors.Length; i++)
				pixels[i] = colors[i];
		}

		public void Apply() { }
	}

	public class Texture3D : Texture
	{
		int d;
		Color[] pixels;

		public Texture3D(int width, int height, int depth, TextureFormat format, bool mipChain)
		{
			w = width;
			h = height;
			d = depth;
			pixels = new Color[width * height * depth];
			filterMode = FilterMode.Bilinear;
		}

		public int depth { get { return d; } }

		/// <summary>Stand-in extra: the pixels last set (x fastest, then y, then z).</summary>
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length)
				throw new ArgumentException("Texture3D.SetPixels: array size does not match the texture");
			colors.CopyTo(pixels, 0);
		}

		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
	}

	public sealed class Sprite : Object
	{
		Texture2D tex;
		Rect r;
		Vector2 piv;
		const float ppu = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { tex = texture, r = rect, piv = pivot };
		}

		public Texture2D texture { get { return tex; } }
		public Rect rect { get { return r; } }
		public Rect textureRect { get { return r; } }
		public bool packed { get { return false; } }
		public SpritePackingMode packingMode { get { return SpritePackingMode.Rectangle; } }

		/// <summary>Local bounds in world units: the rect's size over 100 pixels per unit, pivot at the origin.</summary>
		public Bounds bounds
		{
			get
			{
				var size = new Vector2(r.width, r.height) / ppu;
				var center = new Vector2((0.5f - piv.x) * size.x, (0.5f - piv.y) * size.y);
				return new Bounds(center, size);
			}
		}

		/// <summary>The full-rect quad: bottom-left, bottom-right, top-right, top-left.</summary>
		public Vector2[] vertices
		{
			get
			{
				Bounds b = bounds;
				return new[] { new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.min.y), new Vector2(b.max.x, b.max.y), new Vector2(b.min.x, b.max.y) };
			}
		}

		public Vector2[] uv
		{
			get
			{
				float x0 = r.xMin / tex.width, x1 = r.xMax / tex.width, y0 = r.yMin / tex.height, y1 = r.yMax / tex.height;
				return new[] { new Vector2(x0, y0), new Vector2(x1, y0), new Vector2(x1, y1), new Vector2(x0, y1) };
			}
		}

		public ushort[] triangles { get { return new ushort[] { 0, 3, 2, 2, 1, 0 }; } }
	}
}
