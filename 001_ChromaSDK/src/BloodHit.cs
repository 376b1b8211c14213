/*
 * Plays a blood hit animation: the critical effect, or one of the normal effects chosen at random.
 */
using UnityEngine;

public class BloodHit : MonoBehaviour 
{
	[SerializeField] public SpriteAnimation[] normalHitEffects;
	[SerializeField] public SpriteAnimation criticalHitEffect;

	public void StartEffect(bool critical)
	{
		if(critical)
		{
			criticalHitEffect.Play();
			criticalHitEffect.playOnAwake = true;
		}
		else
		{
			// Range(0, 101) yields 0..100, so 70 of the 101 values pick index 1; the array needs
			// at least two entries.
			int normalHitType = Random.Range(0, 101) > 30? 1 : 0;
			normalHitEffects[normalHitType].Play();
			normalHitEffects[normalHitType].playOnAwake = true;
		}
	}
}
