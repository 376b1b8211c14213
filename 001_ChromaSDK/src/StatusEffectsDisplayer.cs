using UnityEngine;

/// <summary>
/// Status icons over a health bar: the stunned animation plays while its character is stunned.
/// </summary>
public class StatusEffectsDisplayer : MonoBehaviour
{
    public SpriteAnimation stunnedAnim;

    StatusEffects watched;

    void Update()
    {
        // The character is known once the health bar is wired to it; it changes on respawn.
        HealthBar bar = GetComponentInParent<HealthBar>();
        StatusEffects effects = bar && bar.player ? bar.player.statusEffects : null;
        if (effects == watched)
            return;

        if (watched != null)
            watched.OnStunnedStatusChanged -= HandleStunned;
        watched = effects;
        if (watched != null)
        {
            watched.OnStunnedStatusChanged += HandleStunned;
            HandleStunned(watched.stunned);
        }
    }

    void OnDestroy()
    {
        if (watched != null)
            watched.OnStunnedStatusChanged -= HandleStunned;
    }

    void HandleStunned(bool stunned)
    {
        if (!stunnedAnim)
            return;

        stunnedAnim.gameObject.SetActive(stunned);
        if (stunned)
            stunnedAnim.Play();
        else
            stunnedAnim.Stop();
    }
}
