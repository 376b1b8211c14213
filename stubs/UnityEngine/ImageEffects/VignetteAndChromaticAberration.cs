// Stand-in for UnityStandardAssets.ImageEffects.PostEffectsBase and VignetteAndChromaticAberration (Unity's
// standard image effects): the effect keeps its settings (all 0 until set), which the stage and the replay drive; nothing
// is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : MonoBehaviour { }

	public class VignetteAndChromaticAberration : PostEffectsBase
	{
		public enum AberrationMode { Simple = 0, Advanced = 1 }

		public AberrationMode mode;
		public float intensity;
		public float chromaticAberration;
		public float axialAberration;
		public float blur;
		public float blurSpread;
		public float luminanceDependency;
		public float blurDistance;
	}
}
