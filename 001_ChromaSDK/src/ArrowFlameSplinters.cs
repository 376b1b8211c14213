/*
 * Short-lived flame splinter, created by the bomb's split, that deals damage and burn. While
 * harmful, it fades out once its lifetime expires or it sticks, dimming its sprite, shadow and
 * smoke trail together before resetting. A block shatters it, a bounce makes it stick, and
 * sticking resets it when the Stuck animation reaches 99%.
 */
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class ArrowFlameSplinters : Weapon
{
    public float aliveTime = 0.45f;
    public SmokeTrail smokeTrail;
    /// <summary>
    /// Guards FadeOut so only one fade coroutine starts, because WeaponSpecificUpdates keeps
    /// calling it every frame after expiry.
    /// </summary>
    bool isFading;
    public override void Start()
    {
        base.Start();
        weaponDamageType = (WeaponDamageType.Damage | WeaponDamageType.Burn);
        isCritical = false;
    }

    public override void WeaponSpecificUpdates()
    {
        if (transform.localScale.x < 0 && tipParticleSystem)
        {
            tipParticleSystem.transform.rotation = Quaternion.Euler(-(transform.eulerAngles.z + 180), 90, 0);
        }

        if (isHarmful)
        {
            // The lifetime ticks down only while the splinter is harmful and in flight. Once time
            // runs out or it gets stuck, FadeOut is started once.
            if (aliveTime > 0 && !isStuck)
                aliveTime -= Time.deltaTime;
            else
                FadeOut();
        }
    }

    public override void OnBlock(Character character)
    {
        Show();
        Shatter();
    }

    public override IEnumerator BounceCR(bool fromWeapon)
    {
        // A bounce is handled as a stick with no character or obstacle, which leads to the reset
        // after the Stuck animation.
        SetStuck(null, null);
        yield return null;
    }

    public override void SetStuck(Character character, Obstacle obstacle)
    {
        base.SetStuck(character, obstacle);

        StartCoroutine(WaitForStuckAnimationEnd());
    }

    IEnumerator WaitForStuckAnimationEnd()
    {
        var stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        while (!stateInfo.IsName("Base.Stuck"))
        {
            yield return null;
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        }
        while (stateInfo.normalizedTime < 0.99f)
        {
            yield return null;
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        }
        ResetWeapon();
    }

    void FadeOut()
    {
        if (isFading)
            return;
        isFading = true;
        StartCoroutine(FadeOutCR());
    }

    IEnumerator FadeOutCR()
    {
        // Opacity drops by 0.6 per second, so from full opacity the fade lasts about 1.6 s (0.95 /
        // 0.6).
        var alphaSpeed = 0.6f;

        while (wepSprite.color.a > 0.05f)
        {
            var wepSpriteOpacity = wepSprite.color.a - alphaSpeed * Time.deltaTime;
            wepSprite.SetOpacity(wepSpriteOpacity);
            shadow.SetOpacity(shadow.color.a - alphaSpeed * Time.deltaTime);

            // Each frame, every alpha key of the trail's ColorOverLife is set to the sprite's new
            // opacity. The keys are rebuilt and the gradient is assigned back, because Unity's
            // gradient properties return copies.
            var trailGradient = smokeTrail.TrailData.ColorOverLife;
            var alphaKeys = new GradientAlphaKey[trailGradient.alphaKeys.Length];
            for (var i = 0; i < trailGradient.alphaKeys.Length; ++i)
            {
                var alphaKeyFrame = trailGradient.alphaKeys[i];
                alphaKeyFrame.alpha = wepSpriteOpacity;
                alphaKeys[i] = alphaKeyFrame;
            }
            trailGradient.alphaKeys = alphaKeys;
            smokeTrail.TrailData.ColorOverLife = trailGradient;
            yield return null;
        }

        ResetWeapon();
    }

    public override void ResetWeapon(float timeToDestroy = 0)
    {
        base.ResetWeapon(timeToDestroy);
        // Disables the smoke trail after the base reset.
        smokeTrail.enabled = false;
    }
}
