/*
 * Triggers the swoosh on the nearest EndGameAnimations up the hierarchy.
 */
using UnityEngine;

public class SwooshEventScript : MonoBehaviour
{
    public void StartSwoosh()
    {
        EndGameAnimations e = GetComponentInParent<EndGameAnimations>();
        e.DoThaSwoosh();
    }
}
