/*
 * Confirmation dialog for leaving the matchmaking queue. On enable it plays its expand animation
 * and keeps forcing focus onto its first button. Confirming withdraws from matchmaking, and both
 * choices hide the panel and return focus to the lobby UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class CancelQueuePanel : MonoBehaviour
{

    public Button firstButton;
    public Animator panelAnim;

	void OnEnable()
    {
        Invoke("HighlightFirstBtn", 0.1f);
		panelAnim.SetTrigger ("Expand");
    }

    private void HighlightFirstBtn()
    {
		EventSystem.current.SetSelectedGameObject (firstButton.gameObject);
		Animator buttonAnimator = firstButton.GetComponent<Animator> ();

		buttonAnimator.SetTrigger ("Highlighted");


		//required checks to kill unnecessary coroutines once disabled!
		if (!buttonAnimator.GetNextAnimatorStateInfo (0).IsName ("Highlighted"))
		{
			// Retries every 0.05 s until the animator's next state is the highlighted one.
			Invoke ("HighlightFirstBtn", 0.05f);
		}
    }


    public void ConfirmPressed()
    {
		NetworkLobby.Instance.WithdrawMatchmaking ();

		DismissPanel ();
    }

    public void CancelPressed()
    {
		DismissPanel ();
    }

	void DismissPanel()
	{
		gameObject.SetActive (false);
		LobbyManager.instance.uiManager.RefocusSelectables ();
	}
}
