/*
 * Shows or hides the ranked panel and moves the icon to match: y -120 with the panel shown, -152
 * without.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeBanner : MonoBehaviour
{
    public Image icon;
    public RectTransform rankedPanel;

    public void ToggleRankedElements(bool active)
    {
        rankedPanel.gameObject.SetActive(active);

        float iconYPos = active ? -120 : -152;

        icon.rectTransform.anchoredPosition = new Vector2(0, iconYPos);
    }
}
