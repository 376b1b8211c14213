/*
 * Applies the same hue, saturation and lightness adjustment to the whole screen. Awake builds the
 * full-screen HSL material, and each frame the camera image is blitted through it with the five
 * parameters set, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HSLProcessFS : MonoBehaviour
{
    private Material material = null;

    [Range(0.0f, 1.0f)] public float hOffset = 0.0f;
    [Range(-1.0f, 1.0f)] public float sOffset = 0.0f;
    [Range(0.0f, 2.0f)] public float sScale = 1.0f;
    [Range(-1.0f, 1.0f)] public float lOffset = 0.0f;
    [Range(0.0f, 2.0f)] public float lScale = 1.0f;

    void Awake()
    {
        Shader shader = Shader.Find("StrikersEdge/HSL Process (FS)");
        material = new Material(shader);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetFloat("_HOffset", hOffset);
        material.SetFloat("_SOffset", sOffset);
        material.SetFloat("_SScale", sScale);
        material.SetFloat("_LOffset", lOffset);
        material.SetFloat("_LScale", lScale);

        Graphics.Blit(source, destination, material);
    }
}
