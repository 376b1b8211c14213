/*
 * Applies a full-screen color grade by sampling a 3D lookup texture during a post-process blit.
 * Start loads the shader and turns the 2D remap texture into that 3D lookup. SetTexture swaps in a
 * new source and rebuilds the lookup. OnRenderImage pushes the lookup, strength, mask and
 * modulation color every frame.
 */
using UnityEngine;

public class ColorRemap : MonoBehaviour {
	public Texture2D remapTexture2d;
	public Texture3D remapTexture3d;
	public Texture2D remapStrengthMask;
	[Range(0, 1)]
	public float remapStrength = 1;
	public Color remapColorModulation = new Color(1, 1, 1, 1);
	private Material material;

	// Use this for initialization
	void Start () {
		material = new Material(Shader.Find("StrikersEdge/colorRemap"));
		CalcTexture3D();
	}

    public void SetTexture( Texture2D tex )
    {
        this.remapTexture2d = tex;
        // Clearing the old lookup lets CalcTexture3D rebuild, since it skips work whenever a 3D
        // texture already exists.
        this.remapTexture3d = null;
        CalcTexture3D();
    }

	private void CalcTexture3D()
	{
		if(remapTexture2d && remapTexture3d == null)
		{
			// The cube size comes from the height, so the 2D texture must hold size³ pixels for
			// SetPixels, e.g. a strip 16 high and 256 wide.
			int size = remapTexture2d.height;
			Color[] pixels2d = remapTexture2d.GetPixels();
			remapTexture3d = new Texture3D(size, size, size, TextureFormat.RGBA32, false);
			remapTexture3d.SetPixels(pixels2d);
			remapTexture3d.wrapMode = TextureWrapMode.Clamp;
			remapTexture3d.filterMode = FilterMode.Bilinear;
			remapTexture3d.Apply();
		}
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		material.SetTexture("_RemapTex", remapTexture3d);
		material.SetFloat("_RemapStrength", remapStrength);
		material.SetTexture("_RemapStrengthMask", remapStrengthMask);
		material.SetColor("_RemapColorModulation", remapColorModulation);
		Graphics.Blit(source, destination, material);
	}
}
