using Rewired;
using TMPro;
using UnityEngine;

/// <summary>
/// The campaign's map scene. A new campaign opens with the world's lore and the character's intro;
/// the marker then travels from the last arena to the next one. Submit plays the stage's map
/// dialogue, which leads into the match (StoryManager.ShowMapText); Back asks to leave the campaign.
/// </summary>
public class StoryMapPanel : MonoBehaviour
{
    public StagesMap map;
    public TextMeshProUGUI loreText;
    public ExitCampaignPanel exitPanel;

    private bool started;
    private int exitPanelFrame = -10;

    private void Start()
    {
        StoryManager story = StoryManager.Instance;
        loreText.text = story.storyStage < 0 ? story.GetLore() + "\n" + story.GetIntro() : string.Empty;

        StageInfo.Arenas from, to;
        story.GetPath(out from, out to);
        map.LerpMapFromTo(from, to, true, null);
    }

    private void Update()
    {
        // The press that closes the exit panel must not also start the stage.
        if (exitPanel.gameObject.activeSelf)
            exitPanelFrame = Time.frameCount;
        if (started || Time.frameCount - exitPanelFrame <= 1 || GameInputManager.instance.lockPlayersInput)
            return;

        Player player = ReInput.players.GetPlayer(0);
        if (player.GetButtonDown("Submit") || player.GetButtonDown("SubmitMouse"))
        {
            started = true;
            loreText.text = string.Empty;
            StoryManager.Instance.ShowMapText();
        }
        else if (player.GetButtonDown("Cancel"))
        {
            exitPanel.gameObject.SetActive(true);
        }
    }
}
