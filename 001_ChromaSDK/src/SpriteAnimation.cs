using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a list of sprites at framesPerSecond on the SpriteRenderer (or UI Image) of its object,
/// like ImageUIAnimation. Play shows it, Stop hides it; a non-looping run hides after the last
/// frame.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    public float framesPerSecond = 12f;
    public bool loop = true;
    public bool playOnAwake = true;
    public List<Sprite> sprites = new List<Sprite>();

    float timePassed;
    bool running, playCalled, cached;
    SpriteRenderer spriteRenderer;
    Image image;

    /// <summary>Finds the renderer on first use, so Play works before Awake.</summary>
    void Cache()
    {
        if (cached)
            return;
        cached = true;
        spriteRenderer = GetComponent<SpriteRenderer>();
        image = GetComponent<Image>();
    }

    void Start()
    {
        if (playOnAwake)
            Play();
        else if (!playCalled)
            Stop();
    }

    void Update()
    {
        if (!running || sprites.Count == 0)
            return;

        timePassed += Time.deltaTime;
        int index = (int)(timePassed * framesPerSecond);
        if (index >= sprites.Count && !loop)
        {
            Show(sprites[sprites.Count - 1]);
            Stop();
            return;
        }
        Show(sprites[index % sprites.Count]);
    }

    public void Play()
    {
        playCalled = running = true;
        timePassed = 0f;
        SetOpacity(1f);
        if (sprites.Count > 0)
            Show(sprites[0]);
    }

    public void Stop()
    {
        running = false;
        SetOpacity(0f);
    }

    /// <summary>Shows the frame at the given fraction (0..1) of the sequence and holds it.</summary>
    public void PauseAtPercentage(float percentage)
    {
        running = false;
        if (sprites.Count == 0)
            return;

        int index = Mathf.Clamp((int)(percentage * sprites.Count), 0, sprites.Count - 1);
        timePassed = framesPerSecond > 0f ? index / framesPerSecond : 0f;
        Show(sprites[index]);
    }

    /// <summary>Continues from the held frame.</summary>
    public void Resume()
    {
        running = true;
        SetOpacity(1f);
    }

    void Show(Sprite sprite)
    {
        Cache();
        if (spriteRenderer)
            spriteRenderer.sprite = sprite;
        if (image)
            image.sprite = sprite;
    }

    void SetOpacity(float opacity)
    {
        Cache();
        if (spriteRenderer)
            spriteRenderer.SetOpacity(opacity);
        if (image)
            image.SetOpacity(opacity);
    }
}
