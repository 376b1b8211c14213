/*
 * Base class for menu screens: a short delay after a panel is enabled, it gives focus to a
 * starting button and then fires the Animator's "Highlighted" trigger on it. Panels send top-bar
 * button and title changes through two static events, so every listener hears the changes from
 * every panel. Subclasses override the empty present, dismiss, undo and party-refresh hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class MenuPanel : MonoBehaviour
{
    public Selectable firstButtonToFocus;
    protected GameObject _selectableToFocus;

    public float dismissAnimationTime = 0.5f;

    public delegate void TopButtonsChanged(int buttonIndex, bool active, string text);
    public delegate void TopTitlesChanged(int titleIndex, bool active, string text);

    /// <summary>
    /// These events are static and shared by all panels, so subscribers need no reference to a
    /// specific panel.
    /// </summary>
    public static event TopButtonsChanged OnTopButtonsChanged;
    public static event TopTitlesChanged OnTopTitlesChanged;

    public void FireOnTopButtonsChanged(int buttonIndex, bool active, string text = null)
    {
        // Raising an event with no subscribers would throw, hence the null check; the same holds
        // for titles below.
        if(OnTopButtonsChanged != null)
        {
            OnTopButtonsChanged(buttonIndex, active, text);
        }
    }

    public void FireOnTopTitlesChanged(int titleIndex, bool active, string text = null)
    {
        if(OnTopTitlesChanged != null)
        {
            OnTopTitlesChanged(titleIndex, active, text);
        }
    }

    public virtual void OnEnable()
    {
        // Invoke finds the method by its name string, so renaming WaitForStateUpdateAndFocusBtns
        // stops the focus step without any compile error.
        Invoke("WaitForStateUpdateAndFocusBtns", 0.1f);
    }

    public virtual void WaitForStateUpdateAndFocusBtns()
    {
        if(firstButtonToFocus != null)
        {
            Selectable sel = firstButtonToFocus;

            // If the first button can't be used, focus goes to the selectable below it, when there
            // is one; that neighbour's own interactable flag is not checked.
            if (!sel.interactable)
            {
                for (int i = 2; i > 0 && sel != null; i--)
                {
                    sel = sel.FindSelectableOnDown();

                    if (sel != null)
                    {
                        break;
                    }
                }
            }

            if (sel != null)
            {
                FocusButton(sel.gameObject);
            }
        }
    }


    public virtual void DismissScreen(Vector2 dir)
    {

    }

    public virtual void PresentScreen(Vector2 dir)
    {

    }

    /// <summary>
    /// The default returns true and has no side effects; subclasses override it to handle an undo
    /// themselves.
    /// </summary>
    public virtual bool UndoPressed()
    {
        return true;
    }

    public virtual void OnlinePartyRefreshed()
    {

    }

    /// <summary>
    /// A null object is ignored: both the selection and the stored target stay unchanged.
    /// </summary>
    protected void FocusButton(GameObject obj)
    {
        if(obj != null)
        {
            EventSystem.current.SetSelectedGameObject(obj);
            _selectableToFocus = obj;

            // The highlight is delayed 0.15 s after the selection; HighlightBtn then acts on
            // whatever _selectableToFocus holds at that moment.
            Invoke("HighlightBtn", 0.15f);
        }
    }

    protected void HighlightBtn()
    {
        if(_selectableToFocus == null)
        {
            return;
        }

        var anim = _selectableToFocus.GetComponent<Animator>();

        if(anim != null)
        {
            // Buttons without an Animator are selected but get no highlight trigger.
            anim.SetTrigger("Highlighted");
        }
    }

}
