/*
 * Exit-campaign confirmation popup that expands, rebuilds navigation and focuses after 0.5 s. Exit
 * returns to the lobby main menu with no delay. Both buttons just hide the popup, without
 * refocusing the lobby.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitCampaignPanel : MonoBehaviour
{
    public Animator panelAnim;
    public Button cancelButton;
    public Button exitButton;

    private FPNavigationGroup nav;

    private void OnEnable()
    {
        nav = GetComponent<FPNavigationGroup>();

        panelAnim.SetTrigger("Expand");

        nav.RebuildNavigation();
        Invoke("FocusButtons", 0.5f);
    }

    private void FocusButtons()
    {
        nav.GetComponent<Selectable>().Select();
    }

    public void CancelPressed()
    {
        DismissPanel();
    }

    public void ExitPressed()
    {
        GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, 0f);
        DismissPanel();
    }

    public void DismissPanel()
    {
        gameObject.SetActive(false);
    }
}
