/*
 * Difficulty popup that expands, rebuilds controller navigation and focuses its selectable after
 * 0.5 s. Each difficulty button starts a new story for player 1's selected character at that skill
 * level, loads StoryScene, then hides the popup and refocuses the lobby.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultyPickerPanel : MonoBehaviour
{
    public Animator panelAnim;

    private FPNavigationGroup nav;

    private void OnEnable()
    {
        nav = GetComponent<FPNavigationGroup>();

        panelAnim.SetTrigger("Expand");

        nav.RebuildNavigation();
        // Called by string name; the delay lets the Expand animation play before focus moves.
        Invoke("FocusButtons", 0.5f);
    }

    private void FocusButtons()
    {
        nav.GetComponent<Selectable>().Select();
    }

    public void EasyPressed()
    {
        // The story is created before the scene load is requested, and dismissal comes last.
        StoryManager.Instance.New(GameManager.instance.player1.selectedCharacter, StoryManager.SkillLevel.EASY);
        GameManager.instance.LoadScene("StoryScene");
        DismissPanel();
    }

    public void NormalPressed()
    {
        StoryManager.Instance.New(GameManager.instance.player1.selectedCharacter, StoryManager.SkillLevel.NORMAL);
        GameManager.instance.LoadScene("StoryScene");
        DismissPanel();
    }

    public void HardPressed()
    {
        StoryManager.Instance.New(GameManager.instance.player1.selectedCharacter, StoryManager.SkillLevel.HARD);
        GameManager.instance.LoadScene("StoryScene");
        DismissPanel();
    }

    public void DismissPanel()
    {
        gameObject.SetActive(false);
        LobbyManager.instance.uiManager.RefocusSelectables();
    }
}
