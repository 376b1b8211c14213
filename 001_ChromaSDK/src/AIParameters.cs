/*
 * Holds the tuning numbers that AIBrain reads; a brain with no asset creates an instance, so these
 * defaults apply.
 */
using UnityEngine;

/// <summary>
/// How an AI fighter plays (an asset per difficulty). Clone before changing it, so the shared asset
/// stays as it is.
/// </summary>
[CreateAssetMenu(menuName = "Scriptable Object/AI Parameters",
                 order    = 1002)]
public class AIParameters : ScriptableObject
{
    /// <summary>
    /// Also widens danger areas by half this when AIBrain scores spots to walk to.
    /// </summary>
    [Tooltip("Half-height of the band around the fighter in which a weapon counts as incoming")]
    public float agentHeight = 30f;
    /// <summary>
    /// Each wait is scaled by a random 0.75 to 1.25, so 0.4 gives 0.3 to 0.5 seconds.
    /// </summary>
    [Tooltip("Seconds between decisions about where to go and whether to throw")]
    public float decisionDelay = 0.4f;
    [Tooltip("Seconds between seeing an incoming weapon and answering it")]
    public float reactionTime = 0.15f;
    [Tooltip("Chance (0-1) to throw at a decision when a throw is possible")]
    public float aggression = 0.6f;
    [Tooltip("Chance (0-1) that a throw is charged")]
    public float chargeChance = 0.3f;
    [Tooltip("Chance (0-1) to block an incoming weapon rather than roll away")]
    public float blockChance = 0.5f;
    /// <summary>
    /// Drawn once per decision, from -8 to 8, and kept until the next.
    /// </summary>
    [Tooltip("Largest random aim error, in degrees")]
    public float targetError = 8f;
    /// <summary>
    /// The aim counts as on the opponent within 10 degrees.
    /// </summary>
    [Tooltip("Seconds the aim must stay on the opponent before a throw")]
    public float lockTime = 0.4f;
    [Tooltip("How far from where it started the fighter roams")]
    public float wanderRadius = 60f;

    public AIParameters Clone()
    {
        return Instantiate(this);
    }
}
