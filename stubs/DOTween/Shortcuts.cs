// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and the UI/sprite modules): each
// returns a playing Tweener on the target's property, from the value it has when the tween starts to the given
// end. DOFade moves only the alpha; DOScale(float) scales all three axes. Shake and punch end where they began:
// DOShakeAnchorPos moves through round(vibrato * duration) points (at least 1), each `strength` away (shrinking
// to 0 by the end when fadeOut) in a direction turned 180 degrees, give or take up to `randomness` degrees, from
// the previous one (UnityEngine.Random), snapped to whole units when snapping; DOPunchScale adds
// punch * sin(p * vibrato * pi) * (1 - p), its backward swings scaled by elasticity (p = eased progress).
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener To(Object target, float duration, Func<Action<float>> startup)
		{
			return DOTween.Add(new Tweener(target, duration, startup));
		}

		public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration)
		{
			return To(t, duration, () => { Vector2 a = t.anchoredPosition; return f => t.anchoredPosition = Vector2.LerpUnclamped(a, end, f); });
		}

		public static Tweener DOAnchorPosX(this RectTransform t, float end, float duration)
		{
			return To(t, duration, () => { float a = t.anchoredPosition.x; return f => t.anchoredPosition = new Vector2(Mathf.LerpUnclamped(a, end, f), t.anchoredPosition.y); });
		}

		public static Tweener DOAnchorPosY(this RectTransform t, float end, float duration)
		{
			return To(t, duration, () => { float a = t.anchoredPosition.y; return f => t.anchoredPosition = new Vector2(t.anchoredPosition.x, Mathf.LerpUnclamped(a, end, f)); });
		}

		public static Tweener DOSizeDelta(this RectTransform t, Vector2 end, float duration)
		{
			return To(t, duration, () => { Vector2 a = t.sizeDelta; return f => t.sizeDelta = Vector2.LerpUnclamped(a, end, f); });
		}

		public static Tweener DOShakeAnchorPos(this RectTransform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
		{
			return To(t, duration, () =>
			{
				Vector2 start = t.anchoredPosition;
				int n = Mathf.Max(1, Mathf.RoundToInt(vibrato * duration));
				Vector2[] points = new Vector2[n + 1];
				float angle = UnityEngine.Random.Range(0f, 360f);
				for (int i = 0; i < n; i++)
				{
					float s = fadeOut ? strength * (n - i) / n : strength;
					points[i] = i == 0 ? Vector2.zero : new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * s;
					angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
				}
				return f =>
				{
					float x = Mathf.Clamp01(f) * n;
					int i = Mathf.Min((int)x, n - 1);
					Vector2 p = start + Vector2.LerpUnclamped(points[i], points[i + 1], x - i);
					if (snapping) p = new Vector2(Mathf.Round(p.x), Mathf.Round(p.y));
					t.anchoredPosition = p;
				};
			});
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			return To(t, duration, () => { Vector3 a = t.localScale; return f => t.localScale = Vector3.LerpUnclamped(a, end, f); });
		}

		public static Tweener DOScale(this Transform t, float end, float duration) { return t.DOScale(new Vector3(end, end, end), duration); }

		public static Tweener DOScaleX(this Transform t, float end, float duration)
		{
			return To(t, duration, () => { float a = t.localScale.x; return f => { Vector3 s = t.localScale; s.x = Mathf.LerpUnclamped(a, end, f); t.localScale = s; }; });
		}

		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			return To(t, duration, () =>
			{
				Vector3 a = t.localScale;
				return f =>
				{
					float p = Mathf.Clamp01(f), w = Mathf.Sin(p * vibrato * Mathf.PI) * (1f - p);
					t.localScale = a + punch * (w < 0f ? w * elasticity : w);
				};
			});
		}

		public static Tweener DOFade(this Graphic g, float end, float duration)
		{
			return To(g, duration, () => { float a = g.color.a; return f => { Color c = g.color; c.a = Mathf.LerpUnclamped(a, end, f); g.color = c; }; });
		}

		public static Tweener DOColor(this Graphic g, Color end, float duration)
		{
			return To(g, duration, () => { Color a = g.color; return f => g.color = Color.LerpUnclamped(a, end, f); });
		}

		public static Tweener DOFade(this CanvasGroup g, float end, float duration)
		{
			return To(g, duration, () => { float a = g.alpha; return f => g.alpha = Mathf.LerpUnclamped(a, end, f); });
		}

		public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
		{
			return To(r, duration, () => { float a = r.color.a; return f => { Color c = r.color; c.a = Mathf.LerpUnclamped(a, end, f); r.color = c; }; });
		}
	}
}
