/*
 * Blits the screen through an ethereal shader, passing the distortion center, the distortion
 * strength and the fade from the inspector fields each frame; the material is created in Start.
 */
using System;
using UnityEngine;

public class Ethereal : MonoBehaviour {

	public Vector2 distortionCenter;
	[Range(0, 4)]
	public float distortionStrength = 0;
	[Range(0, 1)]
	public float effectStrength = 0.25f;
	private Material material;
	
	// Use this for initialization
	void Start () {

		material = new Material(Shader.Find("StrikersEdge/Ethereal"));
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		material.SetVector("_Center", distortionCenter);
		material.SetFloat("_Strength", distortionStrength);
		material.SetFloat("_Fade", effectStrength);

		Graphics.Blit(source, destination, material);
	}
}
