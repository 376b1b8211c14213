using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Extends the graphic class to have opacity properties
/// </summary>
public static class GraphicOpacityExtension
{
	/// <summary>
	/// Update this graphic opacity
	/// </summary>
	/// <param name="graphic">Affected graphic.</param>
	/// <param name="opacity">The desired opacity. Should be normalized between 0 and 1</param>
	public static void SetOpacity(this Graphic graphic, float opacity)
	{
		// Values outside 0 to 1 are clamped, so 1.5 becomes fully opaque.
		opacity = Mathf.Clamp(opacity, 0.0f, 1.0f);

        var c = graphic.color;
        c.a = opacity;
        graphic.color = c;
	}

	/// <summary>
	/// Update this graphic and all its childs.
	/// </summary>
	/// <param name="opacity">The desired opacity. Should be normalized between 0 and 1</param>
	public static void SetAllChildsOpacity(this Graphic graphic, float opacity)
	{
		// Includes this graphic itself and inactive children are skipped.
		var elements = graphic.GetComponentsInChildren<Graphic>();

		foreach (var elem in elements)
		{
			elem.SetOpacity(opacity);
		}
	}

    public static void SetOpacity(this SpriteRenderer graphic, float opacity)
    {
        opacity = Mathf.Clamp(opacity, 0.0f, 1.0f);

        var c = graphic.color;
        c.a = opacity;
        graphic.color = c;
    }

    /// <summary>
    /// A separate overload so text can be faded without going through the Graphic one.
    /// </summary>
    public static void SetOpacity(this TextMeshProUGUI text, float opacity)
    {
        opacity = Mathf.Clamp(opacity, 0.0f, 1.0f);
        
        Color c = text.color;
        c.a = opacity;
        text.color = c;
    }
}
