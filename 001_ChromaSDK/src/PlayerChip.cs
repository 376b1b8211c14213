/*
 * Gives a selection chip its feedback: a deny shake that returns the chip to a remembered
 * position, and a colored pop on a second image that flashes, grows and fades. PopTween is shared
 * by accept and strong deny, so a new pop replaces any running one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerChip : MonoBehaviour {

	public Image chip;
	public Image reinforceImg;
	public Color confirmColor;
	public Color denyColor;

	Sequence popTweener = null;

	/// <summary>
	/// Captured at the first deny after each enable and restored after every shake, so repeated
	/// shakes never drift.
	/// </summary>
	Vector2? originalPos;

	void OnEnable() {
		originalPos = null;		
	}

	void Awake() {
		// The pop image starts fully transparent.
		reinforceImg.DOFade(0, 0);
	}

	public void ChipDeny(bool strong) {
		float strength = strong ? 7 : 3;
		if (originalPos == null) {
			originalPos = chip.rectTransform.anchoredPosition;
		}
		chip.rectTransform.DOShakeAnchorPos(0.2f, strength, 100, 90, false, true).OnComplete(
			delegate {
				chip.rectTransform.anchoredPosition = (Vector2)originalPos;
			});
		if (strong) {
			PopTween(denyColor);
		}
	}

	void PopTween(Color color) {
		reinforceImg.color = color;
		// Stops a running pop so two sequences never drive the same image.
		if (popTweener != null) {
			popTweener.Kill();
		}
		TweenCallback action = delegate {
			reinforceImg.DOFade(0, 0);
			reinforceImg.rectTransform.DOScale(Vector3.one, 0);
			popTweener = null;
		};
		// Run once up front to hide the image at scale 1 before the new pop; fade-in takes 0.05 s,
		// then from 0.1 s it scales to 3x over 0.75 s while fading out over 0.5 s.
		action();
		popTweener = DOTween.Sequence();
		popTweener.Insert(0, reinforceImg.rectTransform.DOScale(Vector3.one, 0));
		popTweener.Insert(0, reinforceImg.DOFade(1, 0.05f));
		popTweener.Insert(0.1f, reinforceImg.rectTransform.DOScale(new Vector3(3, 3, 1), 0.75f).SetEase(Ease.OutQuad));
		popTweener.Insert(0.1f, reinforceImg.DOFade(0, 0.5f).SetEase(Ease.OutQuad));
		popTweener.OnComplete(action);
	}

	public void ChipAccept() {
		PopTween(confirmColor);
	}
}
