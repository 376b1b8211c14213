// Stand-in for UnityEngine.Graphics and UnityEngine.Gizmos (Unity engine): nothing is drawn, so Blit and
// the gizmo calls do nothing; Gizmos.color is kept and a gizmo line is handed on as Debug.DrawLine's.
// Also gives the UnityEngine.Rendering namespace its one type, since a file imports it without using it.
namespace UnityEngine
{
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { Debug.DrawLine(from, to, color); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1 }
}
