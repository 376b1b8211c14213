using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FightButton : MonoBehaviour
{
	//A simple image that should be activated after all teams are locked in and ready.
	public Image allReadyImage;
	//Array with all the team avatar icon slots. The order must be: team 1 player 1, team 1 player 2, team 2 player 1, team 2 player 2.
	public RectTransform[] slotImages;

	//This is here only for setting the image opacity back to 0 each time this panel enables. Sure sign that it shouldnt be a separate panel... whatever.
	//UPDTATE: But it helps with 1v1 mode, as there it will move between center position and off to the side.
	private void OnEnable()
	{
		// A zero-length fade clears any leftover visible state each time the panel is enabled.
		allReadyImage.DOFade(0, 0);
	}

	/// <summary>
	/// This has to update things when the mode with multiple players per team is active, so that single players 
	/// of each team won't reveal the others already joined in.
	/// </summary>
	public void UpdateFightBtnSlots()
	{
		//First, make all avatars invisible, then turn the relevant avatars on later. This way this method can
		//also be used to update the array when a player is leaving a team in TDM etc.
		for (int i = 0; i < slotImages.Length; i++)
        {
			// Hiding every avatar first lets this run again after a player leaves, with no stale
			// avatars left on.
			slotImages[i].gameObject.SetActive(false);
        }
		
		//Then turn on the avatars for players of team 1.
		for (int i = 0; i < GameManager.instance.team1.members.Count; i++)
        {
			PlayerInfo player = GameManager.instance.team1.members[i];
			// Team 1 uses slots 0 and 1, so this assumes at most two members per team.
			slotImages[i].gameObject.SetActive(true);
			if (player.menuPlayer.isCharSelected)
			{
				player.menuPlayer.UpdatePlayerChip(false);
            }
        }

		//Then turn on the avatars for players of team 2.
		for (int i = 0; i < GameManager.instance.team2.members.Count; i++)
        {
			PlayerInfo player = GameManager.instance.team2.members[i];
			// Team 2 starts at offset 2, matching the slotImages order; a team of three would run
			// past the array.
			slotImages[i + 2].gameObject.SetActive(true);
		}
		// The chips are refreshed again after 0.1 seconds because the immediate refresh during
		// initialization does not take.
		Invoke("UpdateSlotsFallback", 0.1f);
	}

	private void UpdateSlotsFallback()
    {
		//This method will be called as it doesnt seem to work properly when immediately called during initialization (no clue why this is!).
		foreach (PlayerInfo player in GameManager.instance.PlayersPlaying)
        {
			if (player.menuPlayer.isCharSelected)
			{
				player.menuPlayer.UpdatePlayerChip(false);
			}
        }

	}

	public void SetAllReady(bool allReady)
	{
		if (allReady)
		{
			// Starts at scale 15 instantly, then after 0.2 seconds fades in and bounces down to 1
			// over 0.2 seconds, a slam-in effect.
			allReadyImage.rectTransform.DOScale(15, 0);
			allReadyImage.DOFade(1, 0).SetDelay(0.2f);
			allReadyImage.rectTransform.DOScale(1, 0.2f).SetEase(Ease.OutBounce).SetDelay(0.2f);
		}
		else
		{
			allReadyImage.DOFade(0, 0);
		}

	}
}
