/*
 * Extends the color remap for UI images. On enable it replaces the base shader with an outline
 * variant, and after each base update it pushes the outline color and width to the material. For
 * an object without an Image, OnEnable only logs an error instead of switching the shader.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class SpriteColorRemapOutline : SpriteColorRemap
{
	public Color outlineColor = new Color(1f, 1f, 1f, 1f);
	[Range(1, 4)]
	public float outlineWidth;
	protected override void OnEnable()
	{
		base.OnEnable();

		// setup shader
		if (imageRenderer)
		{
			var shader = Shader.Find("StrikersEdge/SpriteColorRemapOutlineUI");
			if (shader)
				material.shader = shader;
			else
				Debug.LogError("Can't find shader SpriteColorRemapOutlineUI");
		}
		else
		{
			Debug.LogError("Can only use SpriteColorRemapOutlineUI with UI elements!");
		}

		UpdateMaterial();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void Update()
	{
		base.Update();
		UpdateMaterial();		
	}

	void UpdateMaterial()
	{
		material.SetColor("_OutlineColor", outlineColor);
		material.SetFloat("_OutlineWidth", outlineWidth);
	}
}
