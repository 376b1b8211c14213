/*
 * Plays a sprite sequence on a UI Image, picking the frame from elapsed time and framesPerSecond.
 * Play and Stop show or hide the Image through its opacity and gate Update with canRun. A
 * non-looping run ends in Kill, which recycles or destroys the object. InitFromPool and
 * RecycleToPool restart or hide it for the pool manager.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ImageUIAnimation : MonoBehaviour
{
    public float framesPerSecond;

    [HideInInspector] public float timePassed;
    public bool loop;
    bool hasRun = false;
    public bool destroyAfterPlay;
    public bool playOnAwake;
    [HideInInspector]  public bool canRun = true;

    public Sprite[] sprites;

    Image _imageRenderer;
    [HideInInspector]
    public Image imageRenderer
    {
        get
        {
            if (_imageRenderer == null)
            {
                // Fetched on first use and cached; RequireComponent guarantees that an Image
                // exists.
                _imageRenderer = GetComponent<Image>();
            }

            return _imageRenderer;
        }

        set
        {
            _imageRenderer = value;
        }
    }

	// Use this for initialization
	void Start () {

        timePassed = 0;
		
        if(!playOnAwake)
        {
            Stop();
        }
        else
        {
            Play();
        }
	}
	
	// Update is called once per frame
	void Update () {

        if(!canRun)
        {
            return;
        }

        timePassed += Time.deltaTime;
        // Example: at 12 fps, 0.5 seconds gives frame 6, which wraps to 2 with 4 sprites. sprites
        // must not be empty, or the modulo throws.
        int index = (int)(timePassed * framesPerSecond);
        index = index % sprites.Length;

        if (!loop)
        {
            // Reaching the last frame marks the run as complete; the next wrap to frame 0 ends
            // playback.
            if(index == (sprites.Length - 1))
            {
                hasRun = true;
            }
            if (hasRun)
            {
                if(index == 0)
                {
                    imageRenderer.sprite = sprites[0];
                    Kill();
                }
            }
        }

        // This line still runs after Kill, so the first sprite stays assigned while the Image is
        // hidden.
        imageRenderer.sprite = sprites[index];
    }

    private void Kill()
    {
        if (destroyAfterPlay)
        {
            var fpPoolObject = gameObject.GetComponent<FPPoolObject>();

            if (fpPoolObject != null)
            {
                FPPoolManager.instance.RecycleObject(fpPoolObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        Stop();
    }

    public void Play()
    {
        imageRenderer.SetOpacity(1);
        canRun = true;
        timePassed = 0;
        hasRun = false;
    }

    public void Stop()
    {
        imageRenderer.SetOpacity(0);
        canRun = false;
    }
    

    public void InitFromPool()
    {
        Play();
    }

    public void RecycleToPool()
    {
        transform.position = FPPoolManager.instance.transform.position;
        transform.localScale = Vector3.one;

        Stop();
    }
}
