/*
 * Asset that holds arrays of audio clips for a weapon's throws, sticks and hits, with separate
 * charged, slow-motion and blocking-stance variants.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Object/Weapon Sounds",
                 order    = 1000)]
public class WeaponSounds : ScriptableObject
{
    public AudioClip[] sndThrow;
    public AudioClip[] sndThrowCharged;
    public AudioClip[] sndWeaponStuckSlowMo;
    public AudioClip[] sndWeaponStuck;
    public AudioClip[] sndHit;
    public AudioClip[] sndHitCharged;
    public AudioClip[] sndHitBlockingStance;
}
