// Stand-in for UnityEngine.TextAsset, Font, the text enums and DrivenTransformProperties (Unity engine): a
// TextAsset holds its text (the host makes one from a string); fonts hold nothing.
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
}
