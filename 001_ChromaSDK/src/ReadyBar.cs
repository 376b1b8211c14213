using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class ReadyBar : MonoBehaviour, IPointerClickHandler
{
	//References to components that are children of this gameobject.
	public SpriteAnimation readyBarAnimation;
	public TextMeshProUGUI readyText;
	public RectTransform nextInfoLabel;

	//This overrules activating the bar while it is still animating.
	private bool _active = false;

	private Sequence alhpaDownSequence;
	private Sequence alhpaUpSequence;

	//Instance to our CharSelectPanel parent.
	private CharSelectPanel charPanel;

	//Topmost opacity value of the bar.
	//Introduced for TwitchMode2v2decay to have the bar in semi-transparent view. I probably shouldve made differently formed bar prefab versions.
	public float topOpacityForBar = 0.85f;

	//This exists to handle 'Hit X to begin running' message in stage select for serverbased modes. It doesnt need a next letter then.
	private bool displayNextPanel = true;

	// Start is called before the first frame update
	void Start()
	{
		charPanel = GetComponentInParent<CharSelectPanel>();
	}

	/// <summary>
	/// Each pass fades to topValue, then flips direction while _active holds, so it yo-yos between
	/// 0.6 and 1; clearing _active ends the loop after the current pass.
	/// </summary>
	private void RunAlphaYoYo(bool down)
	{
		float duration = 0.75f;
		Ease ease = Ease.OutQuad;
		Image readyBarSprite = readyBarAnimation.GetComponent<Image>();
		// bottomValue is never used; only topValue is faded to.
		float bottomValue = down ? 0.3f : 1;
		float topValue = down ? 0.6f : 1;
		Sequence sequ = DOTween.Sequence();
		sequ.Append(readyBarSprite.DOFade(topValue, duration).SetEase(ease)).OnComplete(() =>
		{
			if (_active)
			{
				RunAlphaYoYo(!down);
			}
		});
	}

	public void ToggleBar(bool active, string message, bool displayNext)
	{
		// Set before anything else so a running yo-yo sees the new state when its current pass
		// completes.
		_active = active;
		if (active)
		{
			readyBarAnimation.Play();
			readyText.SetLocalizedText(message);
			readyText.SetOpacity(1);
			readyBarAnimation.GetComponent<Image>().SetOpacity(topOpacityForBar);
			displayNextPanel = displayNext;
			// The text and pulse wait 0.43 seconds, presumably for the bar animation to play in.
			Invoke("ActivateInfoLabel", 0.43f);
        }
        else
        {
			CancelInvoke("ActivateInfoLabel");
			readyBarAnimation.Stop();
			readyText.gameObject.SetActive(false);
			nextInfoLabel.gameObject.SetActive(false);
		}
	}

	private void ActivateInfoLabel()
    {
		RunAlphaYoYo(true);
        readyText.gameObject.SetActive(true);
		//The "Hit X to begin" info message for server-based modes doesnt need a next-letter info on stageselect screen.
		nextInfoLabel.gameObject.SetActive(displayNextPanel);
	}

    public void OnPointerClick(PointerEventData eventData)
    {
		//We have to check if the panel is locked in before sending a player's/stage info message.
		if (charPanel.allCharsLocked)
        {
			// Clicks always go through player1's menu player, whoever clicked.
			GameManager.instance.player1.menuPlayer.SubmitBtnPressed();
        }
    }
}
