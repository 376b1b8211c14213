/*
 * Plays or stops a ParticleSystem while toggling its emission module, and reads or sets the
 * constant maximum of its emission rate.
 */
using UnityEngine;

public static class ParticleSystemExtension
{
    public static void PlayFP(this ParticleSystem ps)
    {
        ps.Play();

        // The emission module is a struct handle, so setting enabled on this local copy changes
        // the system itself.
        var emission = ps.emission;
        emission.enabled = true;
    }

    public static void StopFP(this ParticleSystem ps)
    {
        ps.Stop();

        var emission = ps.emission;
        emission.enabled = false;
    }

    public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
    {
        var emission = particleSystem.emission;
        emission.enabled = enabled;
    }

    public static float GetEmissionRate(this ParticleSystem particleSystem)
    {
        return particleSystem.emission.rate.constantMax;
    }

    public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
    {
        var emission = particleSystem.emission;
        // rate is a MinMaxCurve struct, so the changed copy must be assigned back to take effect.
        var rate = emission.rate;
        rate.constantMax = emissionRate;
        emission.rate = rate;
    }
}
