using UnityEngine;

public static class RectExtensions
{
	/// <summary>
	/// The rect as (x, y, width, height) in 0..1 of a texture of the given size, e.g. a 32x32
	/// sprite at (64, 0) of a 128x64 atlas gives (0.5, 0, 0.25, 0.5).
	/// </summary>
	public static Vector4 NormalizeAndToVector4(this Rect rect, float width, float height)
	{
		return new Vector4(rect.x / width, rect.y / height, rect.width / width, rect.height / height);
	}
}
