using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
[RequireComponent(typeof(Selectable))]
public class FocusChildsPanel : MonoBehaviour,ISelectHandler {

    public bool activateOnSelection = false;
    public bool focusFirstEnabledChild = false;
    public Selectable firstSelectable;
    private Selectable sel;
    public bool changeState = false;
    public bool changeAnimatorState = false;
    
    private Selectable[] childSelectables;

    bool hasRunOnChildSelected;
    bool hasRunOnChildDeselected;
    public OnChildSelected onChildSelected;
    public OnChildDeselected onChildDeselected;

    private void Awake()
    {
        // Used for the panel's own animator triggers.
        sel = GetComponent<Selectable>();
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (activateOnSelection)
            gameObject.SetActive(true);
        // The panel's own Selectable is included; the enabled-child search skips it.
        childSelectables = GetComponentsInChildren<Selectable>();
        if (focusFirstEnabledChild)
        {
            foreach(var i in childSelectables)
            {
                if (i.gameObject.activeInHierarchy && i.gameObject != this.gameObject)
                {
                    // Focus is deferred so it doesn't replace the selection while this select
                    // event is still being dispatched.
                    StartCoroutine(FocusObj(i.gameObject));
                    break;
                }
            }
        }
        else
        {
           // firstSelectable must be assigned when focusFirstEnabledChild is off.
           StartCoroutine(FocusObj(firstSelectable.gameObject));
        }

    }
    private void Update()
    {
        if (changeState && childSelectables != null)
        {
            // childSelectables is only filled in OnSelect; until the panel is selected once,
            // the child check is skipped.
            foreach (var i in childSelectables)
            {
                if(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == i.gameObject)
                {
                    if(changeAnimatorState)
                        sel.animator.SetTrigger(sel.animationTriggers.highlightedTrigger);

                    //Since I go down all childs, when I don't find a current selected child object, I end up resetting the 
                    //hasRunOnChildSelected flag, so the user doesn't need to deselect anything to allow the event to run
                    //again, and, obviously, we can't spam the callback.
                    if (!hasRunOnChildSelected)
                    {
                        hasRunOnChildDeselected = false;
                        hasRunOnChildSelected = true;
                        onChildSelected.Invoke();
                    }
                                           
                    return;

                }
            }
            if(changeAnimatorState)
                sel.animator.SetTrigger(sel.animationTriggers.normalTrigger);


            // Deselection fires once per exit, and re-arms the selected event for the next time a
            // child gets focus.
            if (!hasRunOnChildDeselected)
            {
                hasRunOnChildDeselected = true;
                hasRunOnChildSelected = false;
                onChildDeselected.Invoke();
            }
                               
            return;
        }
    }
    private IEnumerator FocusObj(GameObject obj)
    {
        // Scaled time: while timeScale is zero the focus is never applied.
        yield return new WaitForSeconds(0.05f);
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(obj);
    }

    public void DeactiveObject()
    {
        gameObject.SetActive(false);
    }
}
