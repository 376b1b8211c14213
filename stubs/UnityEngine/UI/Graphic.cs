// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic, Image, Text and Mask (Unity UI): they keep their
// settings and draw nothing; the Set*Dirty calls are where a renderer would rebuild. A Graphic without its own
// material answers the shared default UI material ("UI/Default"); Image.fillAmount is clamped to 0..1.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Graphic, Image and Text setters for color, material, sprite, fill amount and text each end
	/// in a Set*Dirty call, but every such call is an empty body here, so unlike Unity no graphic
	/// is ever queued for a rebuild.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;

		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual Material defaultMaterial
		{
			get
			{
				if (s_DefaultMaterial == null)
					s_DefaultMaterial = new Material(Shader.Find("UI/Default"));
				return s_DefaultMaterial;
			}
		}

		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultMaterial; }
			set { m_Material = value; SetMaterialDirty(); }
		}

		public virtual void SetAllDirty() { SetVerticesDirty(); SetMaterialDirty(); }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetAllDirty(); } }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
		public bool fillClockwise { get; set; } = true;
		public int fillOrigin { get; set; }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; SetVerticesDirty(); } }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool alignByGeometry { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool resizeTextForBestFit { get; set; }
		public bool supportRichText { get; set; } = true;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Mask : UIBehaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public bool showMaskGraphic { get; set; } = true;
	}
}
