/*
 * An editor-made asset holding the audio clips for a character's moves, voice lines and pickups.
 */
using UnityEngine;

/// <summary>
/// Adds the asset to the editor's Create menu at this path; order sets its place among the entries.
/// </summary>
[CreateAssetMenu(menuName = "Scriptable Object/Character Sounds",
                 order    = 1001)]
public class CharacterSounds : ScriptableObject
{
    /// <summary>
    /// Each field is an array, so one action can hold several clips.
    /// </summary>
    public AudioClip[] sndRoll;
    public AudioClip[] sndVoiceRoll;
    public AudioClip[] sndVoiceThrow;
    public AudioClip[] sndVoiceThrowCharged;
    public AudioClip[] sndCharge;
    public AudioClip[] sndChargeReady;
    public AudioClip[] sndBlockAttempt;
    public AudioClip[] sndStumble;
    public AudioClip[] sndDashIn;
    public AudioClip[] sndDashOut;
    public AudioClip[] sndShieldPickup;
    public AudioClip[] sndTrailExplosion;
    public AudioClip[] sndVoiceHookPull;
}
