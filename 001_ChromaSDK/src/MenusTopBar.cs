/*
 * Applies the title and button changes that menu panels raise through MenuPanel's static events to
 * this top bar. It only listens while it is enabled. Indices from the events select entries in the
 * titles and buttons arrays, so they must be in range.
 */
using UnityEngine;
using TMPro;

public class MenusTopBar : MonoBehaviour
{
    public TextMeshProUGUI[] titles;
    public PlatformContextButton[] buttons;

    private void OnEnable()
    {
        // Listening only while enabled keeps the static events from calling a disabled bar and
        // from holding a reference to it.
        MenuPanel.OnTopButtonsChanged += HandleOnTopButtonsChanged;
        MenuPanel.OnTopTitlesChanged += HandleOnTopTitlesChanged;
    }

    private void OnDisable()
    {
        MenuPanel.OnTopButtonsChanged -= HandleOnTopButtonsChanged;
        MenuPanel.OnTopTitlesChanged -= HandleOnTopTitlesChanged;
    }

    private void HandleOnTopTitlesChanged(int titleIndex, bool active, string text = null)
    {
        titles[titleIndex].enabled = active;
        
        // A null text only shows or hides the title and keeps its current text.
        if(text != null)
        {
            titles[titleIndex].SetLocalizedText(text);
        }

        var noise = titles[titleIndex].GetComponent<TMPTextNoise>();

        if(noise != null)
        {
            noise.JitterText();
        }
    }

    private void HandleOnTopButtonsChanged(int buttonIndex, bool active, string text = null)
    {
        // A null text is passed on as an empty string.
        buttons[buttonIndex].SetButtonProperties(active, (text != null) ?  text : string.Empty);
    }
}
