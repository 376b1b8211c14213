/*
 * Feeds a wave shader on a UI image, built on the color remap base class. OnEnable swaps the base
 * material's shader, resets the clock and pushes the first values. Update then advances a
 * speed-scaled time each frame and calls UpdateMaterial, which sends the image's viewport
 * rectangle, the wave settings and that time to the material.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteColorRemapWaveUI : SpriteColorRemap
{
    private float timeElapsed;
    private float lastTime;

    [Range(-0.05f, 0.05f)]
    public float xDistortion = 0.005f;
    [Range(0, 50.0f)]
    public float frequency = 0.05f;
    [Range(0.1f, 20.0f)]
    public float speed = 2;
    [Range(-0.05f, 0.05f)]
    public float xScale = 0.005f;
    [Range(0.1f, 4.0f)]
    public float tension = 2;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Only UI images are supported; otherwise only an error is logged and the shader is left
        // unchanged.
        if (imageRenderer)
        {
            var shader = Shader.Find("StrikersEdge/SpriteColorRemapWaveUI");
            if (shader)
            {
                material.shader = shader;
            }
            else
            {
                Debug.LogError("Can't find shader SpriteColorRemapWaveUI");
            }
        }
        else
        {
            Debug.LogError("Can only use SpriteColorRemapWaveUI with UI elements!");
        }

        lastTime = Time.realtimeSinceStartup;
        timeElapsed = 0;
        UpdateMaterial();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void Update()
    {
        base.Update();

        // At speed 2 the clock advances two units per second of game time, for example about 0.033
        // per frame at 60 frames per second.
        timeElapsed += Time.deltaTime * speed;
        UpdateMaterial();
    }

    void UpdateMaterial()
    {
        RectTransform rectTransform = imageRenderer.rectTransform;

        // The corners are in world space, so min and max over all four give a bounding box even if
        // the rect is rotated.
        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);

        // The box is converted to screen pixels with the main camera, then to viewport fractions;
        // pixels 0 to 960 on a 1920-wide screen become 0 to 0.5.
        Vector2 minCorner = Camera.main.ScreenToViewportPoint(RectTransformUtility.WorldToScreenPoint(Camera.main, Vector2.Min(corners[0], Vector2.Min(corners[1], Vector2.Min(corners[2], corners[3])))));
        Vector2 maxCorner = Camera.main.ScreenToViewportPoint(RectTransformUtility.WorldToScreenPoint(Camera.main, Vector2.Max(corners[0], Vector2.Max(corners[1], Vector2.Max(corners[2], corners[3])))));

        Vector4 rect = new Vector4(minCorner.x, minCorner.y, maxCorner.x, maxCorner.y);

        material.SetVector("_Rect", rect);
        // speed is sent here as well as scaling the clock, and xScale is sent negated.
        material.SetVector("_WaveParams", new Vector4(xDistortion, frequency, speed, -xScale));
        material.SetFloat("_Tension", tension);
        material.SetFloat("_TimeElapsed", timeElapsed);
    }

}
