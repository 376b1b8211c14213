using UnityEngine;

/// <summary>
/// The effect objects of a character: charge absorb and ready stroke, roll trail, throw flash and
/// the ghost trail prefab.
/// </summary>
public class CharacterEffects : MonoBehaviour
{
    public GameObject chargeAbsorbEmitter;
    public GameObject chargeStroke;
    public GameObject chargedThrowEffect;
    public ParticleSystem chargeDust;
    public ParticleSystem chargeExplosionParticles;
    public ParticleSystem rollParticlesTrail;
    public GameObject ghostTrailPrefab;

    public void StartChargeAbsorb()
    {
        Toggle(chargeAbsorbEmitter, true);
    }

    public void StopChargeAbsorb()
    {
        Toggle(chargeAbsorbEmitter, false);
    }

    public void StartChargeStroke()
    {
        Toggle(chargeStroke, true);
    }

    public void StopChargeStroke()
    {
        Toggle(chargeStroke, false);
    }

    public void StopAllEffects()
    {
        StopChargeAbsorb();
        StopChargeStroke();
        foreach (ParticleSystem ps in new[] { chargeDust, chargeExplosionParticles, rollParticlesTrail })
        {
            if (ps)
                ps.StopFP();
        }
    }

    /// <summary>Shows or hides an effect object and plays or stops the particles on it.</summary>
    static void Toggle(GameObject effect, bool on)
    {
        if (!effect)
            return;

        if (on)
            effect.SetActive(true);
        foreach (ParticleSystem ps in effect.GetComponentsInChildren<ParticleSystem>())
        {
            if (on)
                ps.PlayFP();
            else
                ps.StopFP();
        }
        if (!on)
            effect.SetActive(false);
    }
}
