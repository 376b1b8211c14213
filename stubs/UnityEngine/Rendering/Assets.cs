// Stand-in for UnityEngine.TextAsset, Font, the text enums, DrivenRectTransformTracker and
// DrivenTransformProperties (Unity engine): a TextAsset holds its text (the host makes one from a string);
// fonts hold nothing; the tracker keeps nothing, as nothing reads back what a layout drives (it takes any
// Transform, so a RectTransform from the UI stand-in fits).
namespace UnityEngine
{
	public class TextAsset : Object
	{
		/// <summary>Stand-in extra: the host makes text assets from strings.</summary>
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public class Font : Object { }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	[System.Flags]
	public enum DrivenTransformProperties { None = 0, AnchoredPosition = 6, Anchors = 3840, SizeDelta = 12288 }

	public struct DrivenRectTransformTracker
	{
		public void Add(Object driver, Transform rectTransform, DrivenTransformProperties drivenProperties) { }
		public void Clear() { }
	}
}
