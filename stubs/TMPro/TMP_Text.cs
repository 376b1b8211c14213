// Stand-in for TMPro.TMP_Text and TextMeshProUGUI (TextMesh Pro): a UI text label that keeps its text, font,
// materials, gradient and visible-character limit and draws nothing. Setting font makes fontSharedMaterial the
// font's own material; setting fontMaterial makes it that material. Rule for preferredHeight: the number of
// lines (0 for empty text, else one more than the count of '\n') times fontSize.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] string m_text = "";
		[SerializeField] TMP_FontAsset m_fontAsset;
		[SerializeField] Material m_sharedMaterial;
		[SerializeField] TMP_ColorGradient m_fontColorGradientPreset;
		[SerializeField] bool m_enableVertexGradient;
		[SerializeField] float m_fontSize = 36f;
		[SerializeField] int m_maxVisibleCharacters = 99999;

		public virtual string text { get { return m_text; } set { m_text = value ?? ""; SetVerticesDirty(); } }

		public TMP_FontAsset font
		{
			get { return m_fontAsset; }
			set { m_fontAsset = value; m_sharedMaterial = null; SetAllDirty(); }
		}

		public Material fontSharedMaterial
		{
			get { return m_sharedMaterial != null ? m_sharedMaterial : TMP_FontAsset.MaterialOf(m_fontAsset); }
			set { m_sharedMaterial = value; SetMaterialDirty(); }
		}

		public Material fontMaterial { get { return fontSharedMaterial; } set { fontSharedMaterial = value; } }

		public TMP_ColorGradient colorGradientPreset { get { return m_fontColorGradientPreset; } set { m_fontColorGradientPreset = value; SetVerticesDirty(); } }
		public bool enableVertexGradient { get { return m_enableVertexGradient; } set { m_enableVertexGradient = value; SetVerticesDirty(); } }
		public float fontSize { get { return m_fontSize; } set { m_fontSize = value; SetVerticesDirty(); } }
		public int maxVisibleCharacters { get { return m_maxVisibleCharacters; } set { m_maxVisibleCharacters = value; SetVerticesDirty(); } }

		public float preferredHeight
		{
			get
			{
				if (m_text.Length == 0) return 0f;
				int lines = 1;
				foreach (char c in m_text)
					if (c == '\n') lines++;
				return lines * m_fontSize;
			}
		}

		// Where the mesh would be rebuilt from the current settings; nothing is drawn here.
		public void ForceMeshUpdate() { }
	}

	public class TextMeshProUGUI : TMP_Text { }
}
