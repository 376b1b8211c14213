/*
 * Eases a container of selection arrows to a new anchored position and size over 0.2 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class SelectionArrows : MonoBehaviour
{
	public RectTransform arrowsCont;

	public void OnSelectionChanged(Vector2 pos, Vector2 dimensions)
	{
		float duration = 0.2f;
		Ease ease = Ease.OutCubic;
		Sequence showArrows = DOTween.Sequence();
		showArrows.Append(arrowsCont.DOAnchorPos(pos, duration).SetEase(ease));
		// Inserted at time zero so the resize runs alongside the move rather than after it.
		showArrows.Insert(0f, arrowsCont.DOSizeDelta(dimensions, duration).SetEase(ease)).OnComplete(() => {});
	}
}
