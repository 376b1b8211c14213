using TMPro;
using UnityEngine;

/// <summary>
/// A key shown in the arena that Twitch chat votes for by typing its letter. It shows the letter
/// and the image of the power it throws; its mirror key on the other side of the arena shows the
/// same. Thrown powers fly between fireStartPos of the key and of its mirror.
/// </summary>
public class TwitchIngameKey : MonoBehaviour
{
	[HideInInspector]
	public TwitchInteraction.TwitchVoteAction action;
	[HideInInspector]
	public int voteCount;
	public Transform fireStartPos;
	public TwitchIngameKey mirrorKey;
	public SpriteRenderer powerImage;
	public TextMeshProUGUI keyText;

	public void SetPowerAndKey(TwitchInteraction.TwitchVoteAction voteAction, string key)
	{
		Show(voteAction, key);
		if (mirrorKey != null && mirrorKey != this)
			mirrorKey.Show(voteAction, key);
	}

	void Show(TwitchInteraction.TwitchVoteAction voteAction, string key)
	{
		action = voteAction;
		if (powerImage != null)
			powerImage.sprite = voteAction.image;
		if (keyText != null)
			keyText.text = key;
	}
}
