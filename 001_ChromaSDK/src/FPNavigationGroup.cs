/*
 * Makes a selectable UI object act as a navigation group. When selected, it can wire explicit up,
 * down, left and right links between its child Selectables and move focus into one of them.
 * RebuildNavigation asks FindSelectable for each child and direction, retries with a wrap search
 * when allowed, drops targets outside the group and then applies the forced targets. Focus moves
 * one frame after selection. Update watches the EventSystem selection to fire the child events and
 * drive the animator, and the static navigationEnabled flag gates this for every group at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;
using ExtensionMethods;

/// <summary>
/// Serializable parameterless UnityEvent type, editable in the inspector.
/// </summary>
[System.Serializable]
public class OnChildSelected : UnityEvent
{
}

[System.Serializable]
public class OnChildDeselected : UnityEvent
{
}

[RequireComponent(typeof(Selectable))]
public class FPNavigationGroup : FPBaseUI, ISelectHandler
{
    public bool buildNav = false;
    public bool debugNav = false;
    public bool shouldWrap = false;
    public int childToDebug = 0;
    public bool forceNavigation = false;
    public bool forceOnlyIfEmpty = false;
    public Selectable forceUp;
    public Selectable forceDown;
    public Selectable forceLeft;
    public Selectable forceRight;
    public bool activateOnSelection = false;
    public bool focusFirstEnabledChild = false;
    public Selectable firstSelectable;
    Selectable sel;
    public bool changeState = false;
    public bool changeAnimatorState = false;
    /// <summary>
    /// Edge flags: each event fires once when focus enters or leaves the children, then stays quiet
    /// until the opposite change.
    /// </summary>
    bool hasRunOnChildSelected = false;
    bool hasRunOnChildDeselected = false;
    public UnityEvent onChildSelected;
    public UnityEvent onChildDeselected;
    public static bool navigationEnabled = true; // for preventing navigation the player should be currently in use
    Coroutine rebuildNavigationDelayedCR;
    GameObject selectingObject;



    void Awake()
    {
        sel = GetComponent<Selectable>();
    }

    private void Start()
    {
        childSelectables = GetChilds();
        if (buildNav)
            RebuildNavigationDelayed(0.1f);
    }


    public void OnSelect(BaseEventData eventData)
    {
        if (!navigationEnabled) return;
        OnSelectEffects();
    }
    void OnSelectEffects()
    {
        if (activateOnSelection)
        {
            gameObject.SetActive(true);
        }
        childSelectables = GetChilds();
        if (buildNav)
            RebuildNavigationDelayed(0.1f);

        // Takes the first active, interactable child in hierarchy order. With no children,
        // firstSelectable is used instead. If children exist but none qualifies, focus stays where
        // it is.
        if (focusFirstEnabledChild && childSelectables.Count > 0)
        {
            foreach (Selectable child in childSelectables)
            {
                if (child.gameObject.activeInHierarchy
                    && child.gameObject != this.gameObject
                    && child.IsInteractable())
                {
                    FocusObj(child.gameObject);
                    break;
                }
            }
        }
        else if (firstSelectable != null)
        {
            FocusObj(firstSelectable.gameObject);
        }

    }


    public void RebuildNavigationDelayed(float delay)
    {
        // Restarting the coroutine folds repeated requests within the delay into a single rebuild,
        // timed from the last request.
        if (rebuildNavigationDelayedCR != null)
            StopCoroutine(rebuildNavigationDelayedCR);
        rebuildNavigationDelayedCR = StartCoroutine(RebuildNavigationCR(delay));
    }

    IEnumerator RebuildNavigationCR(float delay)
    {
        yield return new WaitForSeconds(delay);
        RebuildNavigation();
        rebuildNavigationDelayedCR = null;
    }

    public void RebuildNavigation()
    {
        childSelectables = GetChilds();
        if (childSelectables.Count > 0)
        {
            Navigation nav;
            nav = new Navigation();
            // One Navigation value serves every child; it is a struct, so each assignment to
            // child.navigation stores its own copy.
            nav.mode = Navigation.Mode.Explicit;
            Vector3 vecUp = Vector3.up;
            Vector3 vecDown = Vector3.down;
            Vector3 vecLeft = Vector3.left;
            Vector3 vecRight = Vector3.right;
            int childCount = 0;
            foreach (Selectable child in childSelectables)
            {
                if (child.gameObject == transform.gameObject)
                    continue;

                // Non-interactable children get explicit navigation with no targets, so nothing
                // moves out of them.
                if (!child.interactable)
                {
                    nav.selectOnDown = null;
                    nav.selectOnUp = null;
                    nav.selectOnLeft = null;
                    nav.selectOnRight = null;
                    child.navigation = nav;
                    continue;
                }

                Selectable dwn, up, left, right;
                // Each direction follows the same steps. First it takes the nearest target that
                // way, or with shouldWrap the farthest on the opposite side, and drops it if it
                // lies outside this group. An interactable forced target then replaces the result,
                // or with forceOnlyIfEmpty fills it only when nothing was found.
                dwn = FindSelectable(child, vecDown, false, childCount);
                if (dwn == null && shouldWrap) { dwn = FindSelectable(child, vecDown, true, childCount); }
                if (dwn != null && !dwn.transform.IsChildOf(transform)) { dwn = null; }
                if (forceNavigation && forceDown != null && forceDown.interactable)
                {
                    if (forceOnlyIfEmpty)
                        dwn = dwn == null ? forceDown : dwn;
                    else
                        dwn = forceDown;
                }
                nav.selectOnDown = dwn;
                up = FindSelectable(child, vecUp, false, childCount);
                if (up == null && shouldWrap) { up = FindSelectable(child, vecUp, true, childCount); }
                if (up != null && !up.transform.IsChildOf(transform)) { up = null; }
                if (forceNavigation && forceUp != null && forceUp.interactable)
                {
                    if (forceOnlyIfEmpty)
                        up = up == null ? forceUp : up;
                    else
                        up = forceUp;
                }
                nav.selectOnUp = up;
                left = FindSelectable(child, vecLeft, false, childCount);
                if (left == null && shouldWrap) { left = FindSelectable(child, vecLeft, true, childCount); }
                if (left != null && !left.transform.IsChildOf(transform)) { left = null; }
                if (forceNavigation && forceLeft != null && forceLeft.interactable)
                {
                    if (forceOnlyIfEmpty)
                        left = left == null ? forceLeft : left;
                    else
                        left = forceLeft;
                }
                nav.selectOnLeft = left;
                right = FindSelectable(child, vecRight, false, childCount);
                if (right == null && shouldWrap) { right = FindSelectable(child, vecRight, true, childCount); }
                if (right != null && !right.transform.IsChildOf(transform)) { right = null; }
                if (forceNavigation && forceRight != null && forceRight.interactable)
                {
                    if (forceOnlyIfEmpty)
                        right = right == null ? forceRight : right;
                    else
                        right = forceRight;
                }
                nav.selectOnRight = right;
                child.navigation = nav;
                childCount++;
            }
        }
    }

    void Update()
    {
        if (!navigationEnabled) return;
        if (changeState == false) return;
        // Uses the list cached by Start or the last selection rather than re-reading the hierarchy
        // each frame.
        if (childSelectables.Count == 0) return;
        foreach (Selectable selectable in childSelectables)
        {
            if (selectable == null) continue;
            if(EventSystem.current.currentSelectedGameObject == selectable.gameObject
                && selectable.gameObject != this.gameObject)
            {
                // The trigger is set on every frame a child holds focus, not only when focus
                // arrives.
                if (changeAnimatorState)
                    sel.animator.SetTrigger(sel.animationTriggers.highlightedTrigger);
                if(hasRunOnChildSelected == false)
                {
                    hasRunOnChildDeselected = false;
                    hasRunOnChildSelected = true;
                    onChildSelected.Invoke();
                }
                _isChildSelected = true;
                return;
            }
        }
        // Reached when no child holds the selection. Both flags start false, so the first such
        // frame fires onChildDeselected once even if no child was ever selected.
        _isChildSelected = false;
        if (changeAnimatorState)
            sel.animator.SetTrigger(sel.animationTriggers.normalTrigger);
        if (hasRunOnChildDeselected == false)
        {
            hasRunOnChildDeselected = true;
            hasRunOnChildSelected = false;
            onChildDeselected.Invoke();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clears a pending focus so the group stops reporting a selected child if the focus
        // coroutine never gets to finish.
        selectingObject = null;
    }

    /// <summary>
    /// Code-side entry with the same effects as an EventSystem selection, including the
    /// navigationEnabled check.
    /// </summary>
    public void Select()
    {
        if (!navigationEnabled) return;
        OnSelectEffects();
    }

    void FocusObj(GameObject obj)
    {
        // sets selector to pretend full child is selected, so hopefully there wont be any issues in the 1 frame this takes
        selectingObject = obj;
        StartCoroutine(FocusObjCR(obj));
    }
    IEnumerator FocusObjCR(GameObject obj)
    {
        // OnSelect runs inside the EventSystem's own selection change, which rejects a nested
        // SetSelectedGameObject, so the new selection waits a frame.
        yield return null;
        selectingObject = null;
        EventSystem.current.SetSelectedGameObject(obj);
    }


    protected override void RefreshChildSelected()
    {
        _isChildSelected = false;
        // A focus queued by FocusObj counts as a selected child before the EventSystem has moved
        // to it.
        if(selectingObject != null)
        {
            _isChildSelected = true;
            return;
        }
        childSelectables = GetChilds();
        foreach (Selectable selectable in childSelectables)
        {
            if (selectable == null) continue;
            if (EventSystem.current.currentSelectedGameObject == selectable.gameObject
                && selectable.gameObject != this.gameObject)
            {
                _isChildSelected = true;
                return;
            }
        }
    }




}
