/*
 * Runs a full-screen distortion pass, blitting the camera image through a material driven by a
 * distortion texture and a strength. OnEnable picks the normal or inverted-UV shader once, so
 * toggling invertScreenUV takes effect only after the component is re-enabled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DistortEffect : MonoBehaviour
{
	private Material material;
	
	public float distortStrength = 1f;

	public Texture distortTexture;

	public bool invertScreenUV;

	void OnEnable()
	{
		Shader shader = null;

		if (this.invertScreenUV)
		{
			shader = Shader.Find("StrikersEdge/DistortInv");
			
			if (shader == null)
				Debug.LogError("Can't find StrikersEdge/DistortInv shader (move it to Resources?!)");
		}
		else
		{
			shader = Shader.Find("StrikersEdge/Distort");
			
			if (shader == null)
				Debug.LogError("Can't find StrikersEdge/Distort shader (move it to Resources?!)");
		}

		material = new Material(shader);
	}
	
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Both values are set every frame, so inspector edits apply at once.
		material.SetTexture("_DistortTex", distortTexture);
		material.SetFloat("_DistortStrength", distortStrength);
		
		Graphics.Blit(source, destination, material);
	}
}
