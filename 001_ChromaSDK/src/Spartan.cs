/*
 * Spartan character whose shield is also its thrown weapon. FlagThrowShield marks the shield lost
 * and stamps the time. CatchShield restores it with a sound and an animation, and charging
 * requires holding it. If the shield stays lost for more than 20 seconds, Update destroys this
 * Spartan's shield objects and gives the shield back. The ultimate calls ReceiveSpartanUndyingRage
 * on every team member and resets team ultimate points.
 */
using DG.Tweening;
using UnityEngine;

public class Spartan : Character
{
    [HideInInspector]
    public bool hasShield;
    public SpriteAnimation catchShieldAnim;

    float lostShieldTime = 0f;

    public override void Awake()
    {
        base.Awake();

        // Set in Awake so the Spartan holds its shield before Start and the first Update.
        hasShield = true;
    }

    public override void Start()
    {
        base.Start();

        DodgeBehaviour = new DodgeRoll();
        BlockBehaviour = new ShieldBlock();
    }

    public override void Update()
    {
        base.Update();
        UpdateShieldStatus();
    }

    void UpdateShieldStatus()
    {
        // When shield is flagged, check whether 20 secs have passed, if it has, it automatically returns
        if(!hasShield && (Time.time - lostShieldTime) > 20f)
        {
            // Scans the scene for all shields and destroys only those whose player is this
            // Spartan.
            var shields = FindObjectsOfType<SpartanShield>();
            foreach (var shield in shields)
            {
                if (shield.player == this)
                {
                    DestroyObject(shield.gameObject);
                    hasShield = true;
                }
            }
            // The timestamp resets even when no shield was found, so the next scan waits another
            // 20 seconds.
            lostShieldTime = Time.time;
        }
    }

    public void CatchShield(bool byFade, SpartanShield shield)
    {
        // A catch while already holding the shield does nothing, so the sound and animation are
        // not replayed.
        if (hasShield) return;

        hasShield = true;

        SoundManager.instance.PlaySingleSfx(1f, false, sounds.sndShieldPickup[0], 0.9f, 1.1f);
        catchShieldAnim.Play();
    }

    public void FlagThrowShield()
    {
        hasShield = false;
        lostShieldTime = Time.time;
    }

    public override void CastUltimate()
    {
        base.CastUltimate();
        
        foreach(var player in pInfo.TeamInfo.members)
        {
            player.charController.character.ReceiveSpartanUndyingRage();
        }

        pInfo.TeamInfo.ResetUltimatePoints();
    }

    public override bool CanCharge()
    {
        if (!hasShield) return false;

        return base.CanCharge();
    }

    public override bool IsAfterSpecialUsable()
    {
        if (wepSocket.chargedWeaponInstance != null) return wepSocket.chargedWeaponInstance.isHarmful;

        return false;
    }
}
