/*
 * Base for title-sequence screens: auto-advance and skip delays, plus start and end hooks.
 */
using UnityEngine;

public class TitlePanel : MonoBehaviour
{
    public CanvasGroup canvas;
    public float timeToChangeScreen = 2.5f;
    public float timeToAllowScreenChange = 1.5f;

    public virtual void RunOnStart()
    {

    }

    public virtual void RunOnEnd()
    {
        
    }
}
