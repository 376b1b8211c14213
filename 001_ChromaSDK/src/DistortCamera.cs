/*
 * Renders only the Distort layer into a render texture by mirroring the parent camera every frame
 * and clearing to a flat color.
 */
using UnityEngine;

public class DistortCamera : MonoBehaviour
{
	public Camera parentCamera;
	public RenderTexture renderTexture;

	private Camera thisCamera;

	private void Start()
	{
		thisCamera = GetComponent<Camera>();
		if (thisCamera == null)
			thisCamera = gameObject.AddComponent<Camera>();
	}
	
	private void Update()
	{
		if (parentCamera)
		{
			thisCamera.CopyFrom(parentCamera);
			thisCamera.targetTexture = renderTexture;
			thisCamera.clearFlags = CameraClearFlags.SolidColor;
			thisCamera.backgroundColor = new Color(0.5f, 0.5f, 1);
			thisCamera.cullingMask = 1 << LayerMask.NameToLayer("Distort");
			// CopyFrom resets depth every frame, so this stays one below the parent's depth.
			thisCamera.depth--;
		}
	}
}
