using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using WelneBex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TwitchModifierCell : MonoBehaviour
{
	public TextMeshProUGUI titleLabel;
	public TextMeshProUGUI voteCommandLabel;
	public Image icon;
	public TextMeshProUGUI votesLabel;
	public RectTransform voteContainer;

	//We save the number of votes so that when the modifier is activated, the amount of votes doesnt
	//have to be looked up via GameData first.
	[HideInInspector]
	public int votes;

	//We track the modifier type of this cell so it can call the right modifier activation method.
	[HideInInspector]
	public TwitchInteraction.Modifiers modifier;

	private Tweener votePop;

	private void Start()
    {
		// A first punch tween is made here so ChangeVoteCount always has a tweener to check.
		votePop = voteContainer.DOPunchScale(new Vector3(2, 2, 2), 0.5f, 10, 1).SetEase(Ease.OutBack).OnComplete(() =>
		{
			voteContainer.localScale = Vector3.one;
		});
	}

	/// <summary>
	/// Set this modifier cell to the given modifier data. Called by parent panel.
	/// </summary>
	/// <param name="data"></param>
	public void SetModifier(TwitchInteraction.ModifierData data)
    {
		modifier = data.modifierType;
		titleLabel.text = data.modName;
		voteCommandLabel.text = data.voteCommand;
		if (data.modImage != null)
		{
			icon.sprite = data.modImage;
		}
		// Votes start at zero on every assignment, since cells are rebuilt each time the panel
		// opens.
		votesLabel.text = "0";
	}

	/// <summary>
	/// Updates the mod's number of votes.
	/// </summary>
	/// <param name="_votes"></param>
	public void ChangeVoteCount(int _votes)
    {
		votesLabel.text = _votes.ToString();
		votes = _votes;

		//Play a little pop effect when votes change.
        if (votePop.IsPlaying())
        {
			// Restarting an active pop avoids stacking punch tweens that would leave the container
			// scaled wrong.
			votePop.Restart();
        }
        else
        {
			// A finished tween is replaced with a smaller, faster punch; OnComplete forces scale
			// back to one.
			votePop = voteContainer.DOPunchScale(new Vector3(1.6f, 1.6f, 1.6f), 0.2f, 10, 0.2f).SetEase(Ease.OutBack).OnComplete(() =>
			{
				voteContainer.localScale = Vector3.one;
			});
		}

	}

	/// <summary>
	/// Coroutine triggers from the panel, starts to fade out the cell.
	/// </summary>
	public void FadeCell()
    {
		StartCoroutine(FadeCellCR());
    }

	private IEnumerator FadeCellCR()
    {
		CanvasGroup canvas = GetComponent<CanvasGroup>();
		while (canvas.alpha > 0)
        {
			// At 5 per second a fully opaque cell fades out in about 0.2 seconds; the last frame
			// can overshoot below zero, hence the clamp after the loop.
			canvas.alpha -= Time.deltaTime * 5;
			yield return null;
        }
		canvas.alpha = 0;
	}

	/// <summary>
	/// Activates the Modifier of this cell. Called from ModsPanel coroutine for final effects.
	/// </summary>
	public void ActivateModifier()
    {
        // Only sets flags; modifiers not listed here change nothing.
        switch (modifier)
        {
			case TwitchInteraction.Modifiers.AUTO_AIM:
				Twitch.instance.twitchInteraction.twitchMods.autoAim = true;
				break;
			case TwitchInteraction.Modifiers.LIGHTS_OUT:
				Twitch.instance.twitchInteraction.twitchMods.lightsOut = true;
				break;
			case TwitchInteraction.Modifiers.MINI_CHARS:
				Twitch.instance.twitchInteraction.twitchMods.miniChars = true;
				break;
			case TwitchInteraction.Modifiers.ONE_SHOT:
				Twitch.instance.twitchInteraction.twitchMods.oneShot = true;
				break;
			case TwitchInteraction.Modifiers.OVERSIZED_WEPS:
				Twitch.instance.twitchInteraction.twitchMods.oversizeWeps = true;
				break;
			case TwitchInteraction.Modifiers.QUICK_CHARGE:
				Twitch.instance.twitchInteraction.twitchMods.quickCharge = true;
				break;
			case TwitchInteraction.Modifiers.SLIPPERY_FLOORS:
				Twitch.instance.twitchInteraction.twitchMods.slipperyFloors = true;
				break;
			case TwitchInteraction.Modifiers.SPAM_MODE:
				Twitch.instance.twitchInteraction.twitchMods.spamMode = true;
				break;
		}
    }

	//Resets the vote container to its normal scale.
	private void ResetVoteContainerScale()
	{
		voteContainer.localScale = Vector3.one;
	}
}
