// Stand-in for TMPro.TMP_FontAsset, TMP_ColorGradient and ShaderUtilities (TextMesh Pro): assets with no data
// of their own; a font asset has one material of its own (shader "TextMeshPro/Distance Field", made on first
// use; labels with no font share one); the ShaderUtilities ids are Shader.PropertyToID of the shader names.
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : ScriptableObject
	{
		static Material noFontMaterial;
		[System.NonSerialized] Material material;

		internal static Material MaterialOf(TMP_FontAsset font)
		{
			if (font != null)
				return font.material != null ? font.material : (font.material = NewMaterial());
			return noFontMaterial != null ? noFontMaterial : (noFontMaterial = NewMaterial());
		}

		static Material NewMaterial() { return new Material(Shader.Find("TextMeshPro/Distance Field")); }
	}

	public class TMP_ColorGradient : ScriptableObject { }

	public static class ShaderUtilities
	{
		public static readonly int ID_FaceColor = Shader.PropertyToID("_FaceColor");
		public static readonly int ID_UnderlayColor = Shader.PropertyToID("_UnderlayColor");
	}
}
