/*
 * Runs a full-screen transition from one shared instance. While playing, the first instance keeps
 * its parent object across scene loads and any later instance destroys its own parent. The static
 * TransitionIn, TransitionOut, Cancel and IsTransition calls forward to that instance. Each frame
 * Update pushes the texture and transitionValue to the material, waits out any initial pause,
 * moves transitionValue linearly toward 1 or 0, then snaps it and calls the one-shot callback. The
 * sign of transitionValueInc gives the direction, and any non-zero value means a transition is
 * running.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[ExecuteInEditMode]
public class Transition : MonoBehaviour
{
    /// <summary>
    /// Set only in play mode; while it is null the static calls do nothing and IsTransition returns
    /// false.
    /// </summary>
    static Transition transitionMain = null;

    public Texture2D transitionTexture;
    [Range(0, 1)]
    public float transitionValue;

    public List<Texture2D> randomInTransitions;
    public List<Texture2D> randomOutTransitions;

    /// <summary>
    /// totalTime is the duration, currentTime the time left, and transitionValueInc the change per
    /// second.
    /// </summary>
    float totalTime = 0;
    float currentTime = 0;
    float transitionValueInc;

    private float initialPause = 0;

    System.Action callback;
    
    void Awake()
    {
        if (Application.isPlaying)
        {
            if (transitionMain == null)
            {
                transitionMain = this;
                DontDestroyOnLoad(transform.parent.gameObject);
            }
            else
            {
                // Destroying the parent removes the whole duplicate hierarchy, so the object needs
                // a parent in play mode.
                Destroy(transform.parent.gameObject);
                return;
            }

        }
        // Reached by the registered instance and in the editor; duplicates return before it.
        transitionValue = 1;
    }


    // Update is called once per frame
	void Update ()
    {
        Material material;
        if (Application.isPlaying)
        {
            // In play mode .material gives this renderer its own instance; in the editor
            // sharedMaterial edits the asset without creating instances.
            material = GetComponent<SpriteRenderer>().material;
        }
        else
        {
            material = GetComponent<SpriteRenderer>().sharedMaterial;
        }


        // Values are sent before this frame's step, so the shader shows the previous frame's
        // value.
        material.SetTexture("Transition", transitionTexture);
        material.SetFloat("TransitionValue", transitionValue);


        // When the pause runs out, the countdown starts from totalTime in the same frame.
        if (initialPause > 0)
        {
            initialPause -= Time.deltaTime;
            if(initialPause <= 0)
            {
                initialPause = 0;
                currentTime = totalTime;
            }
        }
        else if(currentTime == 0 )
        {
            // When idle this restarts the countdown from totalTime; with transitionValueInc at
            // zero the rerun leaves transitionValue unchanged.
            currentTime = totalTime;
        }

        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;
            // For time 0.5 from 0 the rate is 2 per second, about 0.033 per frame at 60 frames per
            // second; Clamp01 keeps frame overshoot inside 0 to 1.
            transitionValue = Mathf.Clamp01(transitionValue + transitionValueInc * Time.deltaTime);
        }
        else if (initialPause <= 0)
        {
            currentTime = 0;
            if (transitionValueInc < 0)
            {
                transitionValue = 0;
                transitionValueInc = 0;
                if (callback != null)
                {
                    var cb = callback;
                    callback = null;
                    cb();
                }
            }
            else if(transitionValueInc > 0)
            {
                transitionValue = 1;
                transitionValueInc = 0;
                if (callback != null)
                {
                    var cb = callback;
                    callback = null;
                    cb();
                }
            }
        }

    }



    void RandomizeTransition(bool fadeIn)
    {
        var transitions = fadeIn ? randomInTransitions : randomOutTransitions;
        if(transitions == null)
        {
            return;
        }
        if(transitions.Count == 0)
        {
            return;
        }

        // Picks uniformly, since the integer Random.Range excludes its maximum; a null or empty
        // list keeps the current texture.
        transitionTexture = transitions[Random.Range(0, transitions.Count)];
    }

    void SetShader(string shader)
    {
        Material material;
        if (Application.isPlaying)
        {
            material = GetComponent<SpriteRenderer>().material;
        }
        else
        {
            material = GetComponent<SpriteRenderer>().sharedMaterial;
        }

        material.shader = Shader.Find("StrikersEdge/" + shader);
    }

    /// <summary>
    /// A value at exactly 0 or 1 restarts from 0; an in-between value continues, so value 0.4 over
    /// 2 seconds gives 0.3 per second. A time of 0 makes the rate infinite and the transition
    /// finishes at the next Update. Any pending callback is replaced without being called.
    /// </summary>
    void _TransitionIn(float time, float ipause, bool random, System.Action cb)
    {
        if (random)
        {
            RandomizeTransition(true);
        }

        initialPause = ipause;
        totalTime = time;
        // With no pause, the countdown starts now; with a pause, it stays 0 until the pause ends.
        currentTime = initialPause == 0 ? time : 0;
        if(transitionValue == 0 || transitionValue == 1)
        {
            transitionValue = 0;
        }

        transitionValueInc = (1 - transitionValue) / totalTime;

        callback = cb;
    }

    /// <summary>
    /// Mirrors _TransitionIn toward 0: a value at 0 or 1 restarts from 1, so value 0.4 over 2
    /// seconds gives -0.2 per second.
    /// </summary>
    void _TransitionOut(float time, float ipause, bool random, System.Action cb)
    {
        if (random)
        {
            RandomizeTransition(false);
        }

        initialPause = ipause;
        totalTime = time;
        currentTime = initialPause == 0 ? time : 0;
        if (transitionValue == 0 || transitionValue == 1)
        {
            transitionValue = 1;
        }

        transitionValueInc = -transitionValue / totalTime;

        callback = cb;
    }


    /// <summary>
    /// Jumps to the end the current direction was heading, clears all timing, and calls any pending
    /// callback at once.
    /// </summary>
    void _Cancel()
    {
        if(transitionValueInc < 0)
        {
            transitionValue = 0;
        }
        else if(transitionValueInc > 0)
        {
            transitionValue = 1;
        }
        

        initialPause = 0;
        totalTime = 0;
        currentTime = 0;
        transitionValueInc = 0;

        if (callback != null)
        {
            System.Action cb = callback;
            callback = null;
            cb();
        }
    }

    /// <summary>
    /// True from a TransitionIn or TransitionOut call, including its initial pause, until
    /// completion or Cancel.
    /// </summary>
    bool _IsTransition()
    {
        return transitionValueInc != 0;
    }

    public static void TransitionIn(float time, float initialPause = 0f, bool random = false, System.Action callback = null)
    {
        if(transitionMain == null)
        {
            return;
        }
        transitionMain._TransitionIn(time, initialPause, random, callback);
    }

    public static void TransitionOut(float time, float initialPause = 0f, bool random = false, System.Action callback = null)
    {
        if (transitionMain == null)
        {
            return;
        }
        transitionMain._TransitionOut(time, initialPause, random, callback);
    }

    public static void Cancel()
    {
        if (transitionMain == null)
        {
            return;
        }
        transitionMain._Cancel();
    }

    public static bool IsTransition()
    {
        if (transitionMain == null)
        {
            return false;
        }
        return transitionMain._IsTransition();
    }
}
