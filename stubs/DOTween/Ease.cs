// Stand-in for DG.Tweening.Ease, LoopType and TweenCallback (DOTween): the enums in the library's member order
// (inspector values keep their meaning); the curves are the standard Penner easing formulas. Unset means the
// default ease, OutQuad. The Flash family, which the game never names, runs as Linear.
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum LoopType { Restart, Yoyo, Incremental }

	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
		InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
		/// <summary>
		/// DOTween's own Ease enum continues with INTERNAL_Zero and INTERNAL_Custom, which this
		/// stub leaves out.
		/// </summary>
		Flash, InFlash, OutFlash, InOutFlash
	}

	internal static class EaseCurve
	{
		/// <summary>
		/// The Back overshoot and Elastic periods are fixed here. DOTween takes the overshoot, or
		/// the amplitude and period, from the extra arguments of SetEase, with a default overshoot
		/// of 1.70158.
		/// </summary>
		const float Back = 1.70158f, BackInOut = Back * 1.525f, ElasticPeriod = 2f * Mathf.PI / 3f, ElasticInOutPeriod = 2f * Mathf.PI / 4.5f;

		// t in 0..1 maps to the eased progress (0 at t = 0, 1 at t = 1; Back and Elastic overshoot in between).
		public static float Evaluate(Ease ease, float t)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease)
			{
				case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
				case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
				case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
				case Ease.InQuad: return In(t, 2);
				case Ease.Unset:
				case Ease.OutQuad: return Out(t, 2);
				case Ease.InOutQuad: return InOut(t, 2);
				case Ease.InCubic: return In(t, 3);
				case Ease.OutCubic: return Out(t, 3);
				case Ease.InOutCubic: return InOut(t, 3);
				case Ease.InQuart: return In(t, 4);
				case Ease.OutQuart: return Out(t, 4);
				case Ease.InOutQuart: return InOut(t, 4);
				case Ease.InQuint: return In(t, 5);
				case Ease.OutQuint: return Out(t, 5);
				case Ease.InOutQuint: return InOut(t, 5);
				case Ease.InExpo: return Mathf.Pow(2f, 10f * t - 10f);
				case Ease.OutExpo: return 1f - Mathf.Pow(2f, -10f * t);
				case Ease.InOutExpo: return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
				case Ease.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
				case Ease.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
				case Ease.InOutCirc:
					return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
				case Ease.InElastic: return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * ElasticPeriod);
				case Ease.OutElastic: return Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * ElasticPeriod) + 1f;
				case Ease.InOutElastic:
					return t < 0.5f
						? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * ElasticInOutPeriod)) / 2f
						: Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * ElasticInOutPeriod) / 2f + 1f;
				case Ease.InBack: return (Back + 1f) * t * t * t - Back * t * t;
				case Ease.OutBack: { float u = t - 1f; return 1f + (Back + 1f) * u * u * u + Back * u * u; }
				case Ease.InOutBack:
					return t < 0.5f
						? 4f * t * t * ((BackInOut + 1f) * 2f * t - BackInOut) / 2f
						: ((2f * t - 2f) * (2f * t - 2f) * ((BackInOut + 1f) * (2f * t - 2f) + BackInOut) + 2f) / 2f;
				case Ease.InBounce: return 1f - OutBounce(1f - t);
				case Ease.OutBounce: return OutBounce(t);
				case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
				default: return t;
			}
		}

		static float In(float t, int p) { return Mathf.Pow(t, p); }
		static float Out(float t, int p) { return 1f - Mathf.Pow(1f - t, p); }
		static float InOut(float t, int p) { return t < 0.5f ? Mathf.Pow(2f, p - 1) * Mathf.Pow(t, p) : 1f - Mathf.Pow(2f - 2f * t, p) / 2f; }

		static float OutBounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1f / d) return n * t * t;
			if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}
	}
}
