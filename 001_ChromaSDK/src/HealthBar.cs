using UnityEngine;

/// <summary>
/// The bar over a fighter: HP and stamina fills (scaled on x), one pip per block endurance and the
/// after-special icon, shown while the fighter's follow-up special can be used. It keeps the
/// offset it had from its fighter when it was wired.
/// </summary>
public class HealthBar : MonoBehaviour
{
    public Character player;
    public Transform hpFill;
    public Transform staminaFill;
    public GameObject[] blockPips;
    public SpriteRenderer afterSpecialIcon;
    public Animator anim;

    const float PopTime = 0.2f;
    Character followed;
    Vector3 offset;
    float popLeft;

    void LateUpdate()
    {
        if (!player)
            return;

        if (player != followed)
        {
            followed = player;
            offset = transform.position - player.transform.position;
        }
        transform.position = player.transform.position + offset;

        Fill(hpFill, player.currentHpPercent);
        Fill(staminaFill, player.CurrentStamina / player.maxStamina);
        if (blockPips != null)
        {
            for (int i = 0; i < blockPips.Length; i++)
                blockPips[i].SetActive(i < player.blockEndurance);
        }

        if (afterSpecialIcon)
        {
            afterSpecialIcon.enabled = player.wepSocket && player.IsAfterSpecialUsable();
            popLeft = Mathf.Max(0f, popLeft - Time.deltaTime);
            float scale = 1f + 0.3f * popLeft / PopTime;
            afterSpecialIcon.transform.localScale = new Vector3(scale, scale, 1f);
        }
    }

    static void Fill(Transform fill, float fraction)
    {
        if (fill)
            fill.localScale = new Vector3(Mathf.Clamp01(fraction), fill.localScale.y, fill.localScale.z);
    }

    /// <summary>The follow-up special was spent: the icon goes out until it is usable again.</summary>
    public void AfterSpecialUsed()
    {
        if (afterSpecialIcon)
            afterSpecialIcon.enabled = false;
        if (anim)
            anim.SetTrigger("Used");
    }

    /// <summary>Pops the after-special icon (a special press that had nothing to follow up).</summary>
    public void PopAfterSpecial()
    {
        popLeft = PopTime;
        if (anim)
            anim.SetTrigger("Pop");
    }
}
