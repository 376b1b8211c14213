/*
 * Party-invite prompt that expands on enable and keeps forcing focus onto its first button, from a
 * delayed call and from every frame where no child of its navigation group is selected. Join
 * accepts using the online panel's stored ids, hides the campaign start panel if open and resets
 * modifier votes, while Ignore declines. Both cancel pending highlight calls before hiding so none
 * fire afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class InvitePanel : MonoBehaviour
{
    public TextMeshProUGUI invitingUser;
    public Button firstButton;
    public Animator panelAnim;
	FPNavigationGroup fpNav;

    void OnEnable()
    {
        Invoke("HighlightFirstBtn", 0.1f);
		panelAnim.SetTrigger ("Expand");
		fpNav = GetComponent<FPNavigationGroup> ();
    }

    private void HighlightFirstBtn()
    {
        var buttonAnimator = firstButton.GetComponent<Animator> ();

        //required checks to kill unnecessary coroutines once disabled!
        if (!buttonAnimator.GetNextAnimatorStateInfo(0).IsName("Highlighted") && gameObject.activeInHierarchy && !fpNav.isChildSelected)
        {
			Invoke ("HighlightFirstBtn", 0.05f);
        }
		EventSystem.current.SetSelectedGameObject (firstButton.gameObject);
        buttonAnimator.SetTrigger("Highlighted");
    }


	void Update()
	{
		//force selection in update loop to cover RedrawFriends, as that runs in UpdateFriends.
		if (!fpNav.isChildSelected)
		{
			Invoke ("HighlightFirstBtn", 0.05f);
		}
	}

    public void JoinPressed()
    {
		NetworkLobby.Instance.AcceptPartyRequest (LobbyManager.instance.uiManager.onlinePanel.challengedId, "", LobbyManager.instance.uiManager.onlinePanel.challengerUserId);

		//matchmaking? remove!
		if (LobbyManager.instance.uiManager.campaignStartPanel.gameObject.activeInHierarchy)
		{
			LobbyManager.instance.uiManager.campaignStartPanel.gameObject.SetActive (false);
		}

		WelneBex.Twitch.instance.twitchInteraction.ResetModifierVotes ();

		DismissPanel ();
	}

    public void IgnorePressed()
    {
		NetworkLobby.Instance.DeclinePartyRequest (LobbyManager.instance.uiManager.onlinePanel.challengedId, "", LobbyManager.instance.uiManager.onlinePanel.challengerUserId);
		DismissPanel ();
    }

	void DismissPanel()
	{
		CancelInvoke ("HighlightFirstBtn");
		gameObject.SetActive (false);
		LobbyManager.instance.uiManager.RefocusSelectables ();
	}
}
