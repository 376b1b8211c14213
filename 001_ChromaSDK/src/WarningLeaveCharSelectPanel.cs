/*
 * Selects the warning panel's first button 0.1 seconds after the panel enables and retries until
 * its Animator shows Highlighted; disabling the panel cancels any pending retry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class WarningLeaveCharSelectPanel : MonoBehaviour
{
    public Button firstButton;

    private void OnEnable()
    {
        Invoke("HighlightFirstBtn", 0.1f);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    private void HighlightFirstBtn()
    {
        EventSystem.current.SetSelectedGameObject(firstButton.gameObject);
        Animator anim = firstButton.GetComponent<Animator>();
        anim.SetTrigger("Highlighted");
        // Retries every 0.05 seconds while layer 0 is neither in nor transitioning into
        // Highlighted.
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Highlighted") && !anim.GetNextAnimatorStateInfo(0).IsName("Highlighted"))
        {
            Invoke("HighlightFirstBtn", 0.05f);
        }
    }

    public void CheckSelectionConsistency()
    {
        // Restores focus only when no child of the navigation group is selected.
        if (!GetComponent<FPNavigationGroup>().isChildSelected)
        {
            Invoke("HighlightFirstBtn", 0.1f);
        }
    }

    private void DismissPanel()
    {
        gameObject.SetActive(false);
    }
}
