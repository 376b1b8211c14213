/*
 * Popup offering a new or continued campaign. It expands, rebuilds navigation and focuses after
 * 0.5 s. Every action is ignored until the popup has been open for one second, measured by
 * timeAlive, which resets on enable and disable. New opens the campaign screen, and Continue loads
 * any save and sets up the story; both then hide the popup without refocusing the lobby.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartCampaignPanel : MonoBehaviour
{
    public Animator panelAnim;
    public Button newButton;
    public Button continueButton;

    private FPNavigationGroup nav;
    /// <summary>
    /// Seconds since the popup was enabled, used to ignore presses in the first second.
    /// </summary>
    private float timeAlive;

    private void OnEnable()
    {
        timeAlive = 0;
        nav = GetComponent<FPNavigationGroup>();

        panelAnim.SetTrigger("Expand");

        Button focusButton = continueButton.interactable ? continueButton : newButton;

        nav.RebuildNavigation();
        Invoke("FocusButtons", 0.5f);
    }

    private void OnDisable()
    {
        timeAlive = 0;
    }

    private void Update()
    {
        if (this.gameObject.activeInHierarchy)
        {
            timeAlive += Time.deltaTime;
        }
    }

    private void FocusButtons()
    {
        nav.GetComponent<Selectable>().Select();
    }

    public void NewPressed()
    {
        // Inputs in the first second are dropped rather than queued.
        if (timeAlive < 1)
        {
            return;
        }

        StoryManager.Instance.isCampaign = true;
        LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.CAMPAIGN_SCREEN, new Vector2(1f, 0f));
        DismissPanel(true);

    }

    public void ContinuePressed()
    {
        if (timeAlive < 1)
        {
            return;
        }

        // Without a save, Continue just hides the popup.
        if (StoryManager.Instance.HasSave())
        {
            StoryManager.Instance.Load();
            StoryManager.Instance.Setup(true);
        }
        DismissPanel(true);
    }

    public void DismissPanel(bool changeScreen)
    {
        // The one-second guard also applies here, so a cancel in the first second leaves the popup
        // open.
        if (timeAlive < 1)
        {
            return;
        }

        gameObject.SetActive(false);

        // The lobby is refocused only when no new screen is being shown.
        if (!changeScreen)
        {
            LobbyManager.instance.uiManager.RefocusSelectables();
        }
    }
}
