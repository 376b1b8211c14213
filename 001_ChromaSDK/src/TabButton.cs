/*
 * Stores a tab's selected state and mirrors it to the Animator's "Selected" bool.
 */
using UnityEngine;

public class TabButton : MonoBehaviour
{
    public Animator anim;
    [HideInInspector]
    public bool isSelected = false;

    public void TabFocused(bool active)
    {
        isSelected = active;
        anim.SetBool("Selected", active);
    }
}
