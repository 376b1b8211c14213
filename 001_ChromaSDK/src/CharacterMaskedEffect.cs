/*
 * Shows an aura sprite over a character, clipped to that character's sprite by the mask base
 * class. Start points the mask at the parent Character's renderer and hides the aura.
 * PlayMaskedAura makes it opaque, fires an Animator trigger and tints it; StopMaskedAuras sends
 * Idle, restores defaultColor and hides it.
 */
using UnityEngine;

public class CharacterMaskedEffect : FPSpriteMask
{
    private Animator _anim;
    private SpriteRenderer _spriteRenderer;

    public Color defaultColor;
    public Color vulnerableColor;
    public Color overpoweredColor;
    public Color healingColor = new Color(0.2f, 0.8f, 0.2f, 1f);

    public override void Start()
    {
        base.Start();
        // Runs after base.Start, so the parent Character's renderer replaces any mask the base
        // found or was given.
        mask = GetComponentInParent<Character>().spriteRenderer;
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _anim = GetComponent<Animator>();
        StopMaskedAuras();
    }

    public void PlayMaskedAura(MaskedAnim anim)
    {
        this._spriteRenderer.SetOpacity(1f);
        switch (anim)
        {
            case MaskedAnim.VULNERABLE:
                this._anim.SetTrigger("Vulnerable");
                this._spriteRenderer.color = vulnerableColor;
                return;
            case MaskedAnim.BLOCKING:
                // Blocking keeps the current tint: the previous aura's color, or defaultColor
                // after StopMaskedAuras.
                this._anim.SetTrigger("Blocking");
                return;
            case MaskedAnim.OVERPOWERED:
                this._anim.SetTrigger("Overpowered");
                this._spriteRenderer.color = overpoweredColor;
                break;
            case MaskedAnim.HEAL:
                // Heal reuses the Overpowered animation and differs only by healingColor.
                this._anim.SetTrigger("Overpowered");
                this._spriteRenderer.color = healingColor;
                return;
            default:
                return;
        }
    }

    public void StopMaskedAuras()
    {
        this._anim.SetTrigger("Idle");
        this._spriteRenderer.color = defaultColor;
        this._spriteRenderer.SetOpacity(0f);
    }

    public enum MaskedAnim
    {
        VULNERABLE,
        BLOCKING,
        OVERPOWERED,
        HEAL
    }
}
