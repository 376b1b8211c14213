/*
 * Applies a wave shader to a UI Image, in edit mode as well as play mode. OnEnable builds a fresh
 * material from the shader, remembers the Image's previous material and installs the new one.
 * Update advances a speed-scaled clock and calls UpdateMaterial to push the rect, wave settings
 * and time. OnDisable puts the original material back and destroys the created one.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIWave : MonoBehaviour
{
    Material originalMaterial;
    Material material;
    RectTransform rectTransform;
    Image imageRenderer;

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

    void OnEnable()
    {
        imageRenderer = GetComponent<Image>();
        rectTransform = imageRenderer.rectTransform;

        var shader = Shader.Find("StrikersEdge/UIWave");

        if (shader)
        {
            originalMaterial = imageRenderer.material;
            material = new Material(shader);
            material.name = "UIWave Material " + name;
            // DontSave keeps this runtime material out of saved scenes, which matters because it
            // is also created in the editor.
            material.hideFlags = HideFlags.DontSave;
            imageRenderer.material = material;
        }
        else
        {
            Debug.LogError("Can't find shader SpriteColorRemap");
        }

        timeElapsed = 0;
        lastTime = Time.realtimeSinceStartup;
        UpdateMaterial();
    }

    void OnDisable()
    {
        imageRenderer.material = originalMaterial;
        // DestroyImmediate also works in edit mode, where Destroy is not allowed.
        DestroyImmediate(material);
        material = null;
    }

    void Update()
    {
        // At speed 2 the clock advances two units per second of game time.
        timeElapsed += Time.deltaTime * speed;
        UpdateMaterial();
    }

    void UpdateMaterial()
    {
        // With a null camera the world position is used as screen pixels; a centre at (500,300)
        // with sizeDelta (200,100) gives corners (400,250) and (600,350), then viewport fractions.
        Vector2 minCorner = Camera.main.ScreenToViewportPoint(RectTransformUtility.WorldToScreenPoint(null, rectTransform.position) - rectTransform.sizeDelta * 0.5f);
        Vector2 maxCorner = Camera.main.ScreenToViewportPoint(RectTransformUtility.WorldToScreenPoint(null, rectTransform.position) + rectTransform.sizeDelta * 0.5f);

        Vector4 rect = new Vector4(minCorner.x, minCorner.y, maxCorner.x, maxCorner.y);
        
        material.SetVector("_Rect", rect);
        material.SetVector("_WaveParams", new Vector4(xDistortion, frequency, speed, -xScale));
        material.SetFloat("_Tension", tension);
        material.SetFloat("_TimeElapsed", timeElapsed);
    }

}
