/*
 * Turns static Character damage, block and heal events into pooled CombatText popups parented
 * under this object. Start registers the popup prefab with FPPoolManager. Each Display method
 * takes an object from that pool, reparents it here and calls the matching CombatText setup unless
 * debugHide is on. The event handlers are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatTextDisplayer : MonoBehaviour
{
    public GameObject combatTextPrefab;

	// Use this for initialization
	void Start ()
    {
        // Registers the prefab with the pool manager with a count of 15; Display calls then draw
        // from that pool.
        FPPoolManager.instance.InitPoolType(combatTextPrefab, 15);
    }

    private void OnEnable()
    {
        Character.OnDamageTaken += HandleOnDamageTaken;
        Character.OnCharBlocked += HandleOnCharBlocked;
        Character.OnHealReceived += HandleOnHealReceived;
    }

    private void OnDisable()
    {
        Character.OnDamageTaken -= HandleOnDamageTaken;
        Character.OnCharBlocked -= HandleOnCharBlocked;
        Character.OnHealReceived -= HandleOnHealReceived;
    }

    /// <summary>
    /// While debugHide is true, all four Display methods return before taking anything from the
    /// pool.
    /// </summary>
    bool debugHide = false;
    public void DebugHide()
    {
        debugHide = !debugHide;
    }

    //Check if there is a combat text available to display, if not instantiate a new one
    public void DisplayCombatText(Vector2 pos, bool isCritical,  int damage, Vector2 speedAtImpact, Color color, bool wasDefending, DamageType.Type type = DamageType.Type.NORMAL)
    {
        if (debugHide)
            return;

        // The pooled object must carry a CombatText component for the setup call below.
        CombatText ct = FPPoolManager.instance.GetObject(combatTextPrefab).GetComponent<CombatText>();
        SetAsChild(ct.GetComponent<RectTransform>());
        ct.SetupCombatText(pos, damage, isCritical, speedAtImpact, 0, color, wasDefending, type);
    }

    public void DisplayCombatImage(Vector2 pos, CombatText.CombatTextImage imageType)
    {
        if (debugHide)
            return;

        CombatText ct = FPPoolManager.instance.GetObject(combatTextPrefab).GetComponent<CombatText>();
        SetAsChild(ct.GetComponent<RectTransform>());
        ct.SetupNotificationImage(pos, imageType);
    }

    public void DisplayCombatNotification(Vector2 pos, string text, Color color, DamageType.Type type = DamageType.Type.NORMAL)
    {
        if (debugHide)
            return;

        CombatText ct = FPPoolManager.instance.GetObject(combatTextPrefab).GetComponent<CombatText>();
        SetAsChild(ct.GetComponent<RectTransform>());
        ct.SetupNotificationText(pos, text, color, type);
    }

    public void DisplayCombatAnimation(Vector2 pos, CombatText.CombatTextAnimation animType)
    {
        if (debugHide)
            return;

        CombatText ct = FPPoolManager.instance.GetObject(combatTextPrefab).GetComponent<CombatText>();
        SetAsChild(ct.GetComponent<RectTransform>());
        ct.SetupAnimation(pos, animType);
    }

    private void HandleOnCharBlocked(Character character, Vector2 position, float damage, bool isCharged)
    {
        // Characters with a Knight component show the reflect animation; all others show block and
        // record Time.time in the static timeOfLastBlock, which every displayer shares.
        if (character.GetComponent<Knight>() != null)
        {
            DisplayCombatAnimation(position, CombatText.CombatTextAnimation.REFLECT);
        }
        else
        {
            DisplayCombatAnimation(position, CombatText.CombatTextAnimation.BLOCK);
            timeOfLastBlock = Time.time;
        }
    }

    static float timeOfLastBlock = 0;
    
    private void HandleOnDamageTaken(Vector2 position, float damage, Character.HitType dmgType, bool isCharged, Vector2 speedAtImpact, bool isHeadshot, Character character, bool wasDefending, Weapon weapon, DamageType.Type type = DamageType.Type.NORMAL)
    {
        // Blue for hits taken while defending that were not charged, white otherwise.
        Color c = (wasDefending && !isCharged) ? new Color(0.1f, 0.3f, 1) : new Color(1, 1, 1);
        // A hit counts as critical if its type is CRITICAL or it was charged.
        bool isCrit = (dmgType == Character.HitType.CRITICAL) ? true : isCharged;
        // Mathf.RoundToInt rounds halves to even, so 12.5 damage shows as 12 and 13.5 as 14.
        DisplayCombatText(position, isCrit, Mathf.RoundToInt(damage), speedAtImpact, c, wasDefending, type);
        
        // A headshot adds a second pooled popup with the headshot image at the same position.
        if (isHeadshot)
            DisplayCombatImage(position, CombatText.CombatTextImage.HEADSHOT);
    }

    private void HandleOnHealReceived(Vector2 position, int heal, bool isCharged, Character character)
    {
        // A heal of 25 shows as "25HP" in the HEAL font style.
        string healText = heal.ToString() + "HP";
        Color c = new Color(14f / 255, 242f / 255, 91f / 255);
        DisplayCombatNotification(position, healText, c, DamageType.Type.HEAL);
    }

    /// <summary>
    /// Parenting under this displayer makes the anchored positions passed to the setup calls
    /// relative to this object's RectTransform.
    /// </summary>
    void SetAsChild(RectTransform transf)
    {
        if (transf)
        {
            transf.SetParent(transform);
        }
        else
        {
            transf.transform.parent = transform;
        }
    }
}
