/*
 * A pooled floating popup that shows a damage number, notification text, an icon sprite or an
 * animated marker at a UI position. Each public Setup method first calls ActivateCT to reset the
 * image and label transforms and opacity and mark the instance unavailable. It then fills in the
 * content, may swap in a font and a per-instance material from the damage manager, and starts one
 * motion coroutine after stopping any earlier one. UpdateCombatText and UpdateNotificationText
 * move, scale and fade the popup every frame until its opacity falls to 0.1 or below. ResetCT then
 * hides everything, restores the starting size and returns the object to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CombatText : MonoBehaviour
{
    public enum CombatTextImage { HEADSHOT, STUNNED, IMPALED };
    public enum CombatTextAnimation { BLOCK, REFLECT, IMPALE, STUN, IGNITE, FROZEN };

    [Header("Images")]
    public Sprite headshotSprite;
    public Sprite stunnedSprite;
    public Sprite impaledSprite;

    [Header("Fonts")]
    public Font normalTextFont;
    public Font criticalTextFont;
    public Font criticalBlockTextFont;

    //Components
    Animator anim;
    Image image;
    TextMeshProUGUI label;

    //Starting values for pool
    Vector3 startingScale;
    Vector2 startingSizeDelta;

    /// <summary>
    /// False from ActivateCT until ResetCT, while a popup is on screen.
    /// </summary>
    [HideInInspector]
    public bool isAvailable = true;

    /// <summary>
    /// Handle of the one running motion coroutine; each Setup stops it before starting another, so
    /// two loops never drive the same popup.
    /// </summary>
    Coroutine _animationCR;

    void Awake()
    {
        image = GetComponent<Image>();
        anim = GetComponent<Animator>();
        label = GetComponentInChildren<TextMeshProUGUI>();

        startingSizeDelta = GetComponent<RectTransform>().sizeDelta;
        startingScale = label.transform.localScale;
    }

    public void SetupCombatText(Vector2 position, int damage, bool isCharged, Vector2 speedAtImpact, float recoilResistance, Color color, bool wasDefending, DamageType.Type type = DamageType.Type.NORMAL)
    {
        ActivateCT();

        Font textFont = wasDefending ? criticalBlockTextFont : criticalTextFont;

        //Disable image
        image.enabled = false;

        //Setup label
        label.text = damage.ToString();

        // Moves the image rect, not the label: a position of (200, 50) becomes (200, 150) when
        // charged and (200, 90) otherwise.
        image.rectTransform.anchoredPosition = new Vector2(position.x, position.y + (isCharged ? 100 : 40));

        // Charged hits ask for the CRIT style; a null result leaves the label's current font and
        // material unchanged.
        DamageFont fontForDamageType = VFXManager.instance.damageManager.GetFontStyleForDamageType(type, isCharged ? DamageType.Modifier.CRIT : DamageType.Modifier.NORMAL);
        if (fontForDamageType != null)
        {
            label.font = fontForDamageType.font;
            // Copying the shared material keeps these face and underlay colors on this label only;
            // every call creates a new copy.
            Material mat = new Material(label.fontSharedMaterial);
            mat.name = mat.name + "Custom";
            mat.SetColor(ShaderUtilities.ID_FaceColor, fontForDamageType.fontColor);
            mat.SetColor(ShaderUtilities.ID_UnderlayColor, fontForDamageType.shadowColor);
            label.fontMaterial = mat;

            // The gradient is set only for charged hits and cleared otherwise, so a recycled popup
            // does not keep an earlier crit gradient.
            label.enableVertexGradient = isCharged ? true : false;
            label.colorGradientPreset = isCharged ? fontForDamageType.critGradient : null;
            label.SetMaterialDirty();
        }

        if (_animationCR != null)
        {
            StopCoroutine(_animationCR);
            _animationCR = null;
        }

        _animationCR = StartCoroutine(UpdateCombatText(isCharged, speedAtImpact, recoilResistance));
    }

    public void SetupNotificationText(Vector2 position, string notificationText, Color? c = null, DamageType.Type type = DamageType.Type.NORMAL)
    {
        ActivateCT();

        //Disable image
        image.enabled = false;

        //Setup label
        label.text = notificationText;
        // Unlike damage text, notification text places the label itself, with no vertical offset.
        label.rectTransform.anchoredPosition = new Vector2(position.x, position.y);

        DamageFont fontForDamageType = VFXManager.instance.damageManager.GetFontStyleForDamageType(type, DamageType.Modifier.NORMAL);
        if (fontForDamageType != null)
        {
            label.font = fontForDamageType.font;
            Material mat = new Material(label.fontSharedMaterial);
            mat.name = mat.name + "Custom";
            mat.SetColor(ShaderUtilities.ID_FaceColor, fontForDamageType.fontColor);
            mat.SetColor(ShaderUtilities.ID_UnderlayColor, fontForDamageType.shadowColor);
            label.fontMaterial = mat;

            label.enableVertexGradient = false;
            label.colorGradientPreset = null;
            label.SetMaterialDirty();
        }

        if (_animationCR != null)
        {
            StopCoroutine(_animationCR);
            _animationCR = null;
        }

        _animationCR = StartCoroutine(UpdateNotificationText());
    }

    public void SetupNotificationImage(Vector2 position, CombatTextImage theImage)
    {
        ActivateCT();

        //Enable image
        image.enabled = true;

        Sprite sprite = GetSpriteForType(theImage);
        image.sprite = sprite;
        // Sizes the image to the sprite's texture rect in pixels; ResetCT later restores the
        // root's starting size delta.
        image.rectTransform.sizeDelta = new Vector2(sprite.textureRect.width, sprite.textureRect.height);

        //Setup label
        label.text = string.Empty;

        image.rectTransform.anchoredPosition = new Vector2(position.x, position.y + 60f);

        if(_animationCR != null)
        {
            StopCoroutine(_animationCR);
            _animationCR = null;
        }

        _animationCR = StartCoroutine(UpdateNotificationText());
    }

    public void SetupAnimation(Vector2 position, CombatTextAnimation animation)
    {
        ActivateCT();

        //Enabled image and animator
        anim.enabled = true;
        image.enabled = true;
        image.preserveAspect = true;

        // The string from GetAnimNameForType must match a trigger parameter in this object's
        // Animator.
        anim.SetTrigger(GetAnimNameForType(animation));

        //Setup label
        label.text = string.Empty;
        image.rectTransform.anchoredPosition = new Vector2(position.x, position.y + 60f);

        if (_animationCR != null)
        {
            StopCoroutine(_animationCR);
            _animationCR = null;
        }

        // Uses the notification motion, whose loop ends on label alpha; ActivateCT set that to 1
        // even though the text is empty, so markers rise and fade on the same schedule as text.
        _animationCR = StartCoroutine(UpdateNotificationText());
    }

    IEnumerator UpdateCombatText(bool isCrit, Vector2 speedAtImpact, float recoilResistance)
    {
        //Speed values
        int direction = (speedAtImpact.x > 0) ? -1 : 1; //Which direction to travel (same as character being hit)
        float Xspeed = isCrit ? 120 * direction : 90 * direction;

        float Yspeed = 190f;

        float textMaxIncrement = isCrit? 4f : 3.5f; 
        float textIncreaseRate = isCrit? 40f : 30f;

        float rotationValue = (image.transform.rotation.z);
        float increaseValue = 0;

        bool isGoingUp = true;
        bool scaleUp = true;

        // Three phases: the scale grows from 1 toward textMaxIncrement (4 for crits, 3.5
        // otherwise) at textIncreaseRate per second, then shrinks, and at 1.3 or below the popup
        // enters a falling phase that rotates and fades it until the image alpha reaches 0.1.
        while (image.color.a > 0.1f) //Cleanup when combat text is no longer visible
        {
            //SPEED update
            image.transform.position = new Vector2(label.transform.position.x + Xspeed *Time.deltaTime, label.transform.position.y +  Yspeed *Time.deltaTime);

            //POP UP animation && FLIP
            if (image.transform.localScale.x < textMaxIncrement && isGoingUp && scaleUp)
            {
                increaseValue = textIncreaseRate * Time.deltaTime;
            }
            else if (image.transform.localScale.x >= textMaxIncrement && isGoingUp)
            {
                increaseValue = -textIncreaseRate * Time.deltaTime;
                scaleUp = false;
            }
            else if(image.transform.localScale.x < textMaxIncrement && isGoingUp)
            {
                // While shrinking between 1.3 and the maximum, no branch sets increaseValue, so
                // the negative step from the frame before is reused and the shrinking continues.
                if(image.transform.localScale.x <= 1.3f)
                {
                    isGoingUp = false;
                    // The upward speed is cut to 30% when the fall begins.
                    Yspeed *= 0.3f;
                    increaseValue = 0;
                }
            }

            //FLIP 
            if (isGoingUp == false)
            {
                // Spins at 75 degrees per second, with the sign opposite to direction.
                rotationValue += 75f * Time.deltaTime * -direction;
                image.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotationValue));  

                //DISAPPEAR direction
                image.SetOpacity(image.color.a - Time.deltaTime * 0.35f);
                // Alpha drops 0.35 per second, so fading from 1 to 0.1 takes about 2.6 s; the
                // label copies the image's new alpha. Yspeed loses 15 on every frame, so it soon
                // turns negative and the popup drops.
                label.SetOpacity(image.color.a - Time.deltaTime * 0.35f);
                Yspeed -= 15f;

                //Fix image size
                image.transform.localScale = new Vector3(1, 1, 1);
            }
            else //SCALING
            {
                image.transform.localScale += new Vector3(increaseValue, increaseValue, 0);
            }

            // Horizontal speed loses 4% each frame, so the sideways drift dies out quickly.
            Xspeed *= 0.96f;
            yield return null;
        }

        ResetCT();
    }

    IEnumerator UpdateNotificationText()
    {
        float Yspeed = 180f;
        
        // The label grows at 9 per second toward 1.25; it starts from startingScale, so if that is
        // already 1.25 or more, growth is skipped and fading starts at once.
        float textMaxIncrement = 1.25f;
        float textIncreaseRate = 9f;
        float increaseValue = 0;

        while (label.color.a > 0.1f) //Cleanup when combat text is no longer visible
        {
            //SPEED update
            label.transform.position = new Vector2(label.transform.position.x, label.transform.position.y + Yspeed * Time.deltaTime);
            // The image rises at only 35% of the label's speed.
            image.transform.position = new Vector2(image.transform.position.x, image.transform.position.y + Yspeed * 0.35f * Time.deltaTime);

            //POP UP animation
            if (label.transform.localScale.x < textMaxIncrement)
            {
                increaseValue = textIncreaseRate * Time.deltaTime;
                label.transform.localScale += new Vector3(increaseValue, increaseValue, label.transform.localScale.z);
            }

            if (label.transform.localScale.x >= textMaxIncrement)
            {
                // Fading starts once full size is reached, at 0.5 per second, so going from 1 to
                // 0.1 takes about 1.8 s; the image copies the label's new alpha.
                label.SetOpacity(label.color.a - Time.deltaTime * 0.5f);
                image.SetOpacity(label.color.a - Time.deltaTime * 0.5f);
            }

            // Rising speed loses 8% each frame.
            Yspeed *= 0.92f;
            yield return null;
        }

        ResetCT();
    }

    /// <summary>
    /// Brings the image and label back to full opacity, zero anchored position, no rotation and
    /// their base scales, and turns the animator off; only SetupAnimation turns it back on.
    /// </summary>
    void ActivateCT()
    {
        //Reset image opacity
        image.rectTransform.anchoredPosition = Vector2.zero;
        image.transform.rotation = Quaternion.identity;
        image.transform.localScale = Vector3.one;
        image.SetOpacity(1f);

        //Reset label
        label.enabled = true;
        label.rectTransform.anchoredPosition = Vector2.zero;
        label.transform.rotation = Quaternion.identity;
        label.transform.localScale = startingScale;
        label.SetOpacity(1f);

        anim.enabled = false;

        isAvailable = false;
    }

    /// <summary>
    /// Runs at the end of both motion loops: hides and zeroes both parts, restores the root size
    /// and preserveAspect, marks the popup available and hands it back to FPPoolManager.
    /// </summary>
    void ResetCT()
    {
        //Disable image
        image.enabled = false;

        //Reset image opacity
        image.rectTransform.anchoredPosition = Vector2.zero;
        image.transform.rotation = Quaternion.identity;
        image.transform.localScale = Vector3.one;
        image.SetOpacity(0f);

        //Disable label
        label.enabled = false;
        label.rectTransform.anchoredPosition = Vector2.zero;
        label.transform.rotation = Quaternion.identity;
        label.transform.localScale = startingScale;
        label.SetOpacity(0f);

        //Return size delta to the starting value
        GetComponent<RectTransform>().sizeDelta = startingSizeDelta;
        image.preserveAspect = false;

        isAvailable = true;

        //Recycle the object to the pool
        FPPoolManager.instance.RecycleObject(GetComponent<FPPoolObject>());
        if(_animationCR != null)
        {
            StopCoroutine(_animationCR);
        }
    }

    public void RecycleToPool()
    {
    }

    public void InitFromPool()
    {
    }

    /// <summary>
    /// Maps each image kind to its inspector sprite and returns null for any other value.
    /// </summary>
    public Sprite GetSpriteForType(CombatTextImage img)
    {
        Sprite retVal = null;

        switch (img)
        {
            case CombatTextImage.HEADSHOT:
                retVal = headshotSprite; break;
            case CombatTextImage.STUNNED:
                retVal = stunnedSprite; break;
            case CombatTextImage.IMPALED:
                retVal = impaledSprite; break;
        }

        return retVal;
    }

    /// <summary>
    /// REFLECT maps to the trigger "Deflect", not "Reflect"; any value not listed gives an empty
    /// string.
    /// </summary>
    public string GetAnimNameForType(CombatTextAnimation anim)
    {
        string retVal = string.Empty;

        switch (anim)
        {
            case CombatTextAnimation.BLOCK:
                retVal = "Block"; break;
            case CombatTextAnimation.STUN:
                retVal = "Stun"; break;
            case CombatTextAnimation.IMPALE:
                retVal = "Impale"; break;
            case CombatTextAnimation.REFLECT:
                retVal = "Deflect"; break;
            case CombatTextAnimation.IGNITE:
                retVal = "Ignite"; break;
            case CombatTextAnimation.FROZEN:
                retVal = "Frozen"; break;
        }

        return retVal;
    }
}
