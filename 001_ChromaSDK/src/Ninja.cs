/*
 * Ninja character whose after-special is a dash to its kunai. Update watches for state changes:
 * any state other than moving clears canDash, and moving sets it. DashAvailable can also set
 * canDash directly. DashEffects switches freezes, colliders, visibility and harmlessness on or off
 * for the dash.
 */
using DG.Tweening;
using UnityEngine;

public class Ninja : Character
{
    public Kunai dashKunai;

    // Ability Privates
    FSM.MonoBehaviourFSMState lastState;
    bool canDash = true;

    public override void Start()
    {
        base.Start();

        DodgeBehaviour = new DodgeRoll();
        BlockBehaviour = new ShieldBlock();
    }

    public override void Update()
    {
        base.Update();

        // Acts only on the frame the state changes, so a DashAvailable call is not overwritten on
        // the following frames.
        if(FSM.CurrentState != lastState)
        {
            if(FSM.CurrentState != charStates.moving)
            {
                canDash = false;
            }
            else
                canDash = true;
        }

        lastState = FSM.CurrentState;
    }

    public void DashAvailable()
    {
        canDash = true;
    }

    public override void CastUltimate()
    {
        base.CastUltimate();
    }

    /* ---METHOD: DASH --------------------------------------------------
          Stops movement of any kind and creates a trail that follows
          while being invulnerable to all projectiles
          -------------------------------------------------------------*/
    public void DashEffects(bool active)
    {
        // Only the end of a dash touches the movement freeze; the active branch leaves it as it
        // is.
        if(!active)
        {
            pInfo.FreezeMovement(false);
        }

        pInfo.FreezeAim(active);
        pInfo.FreezeDodge(active);
        pInfo.FreezeShoot(active);
        pInfo.FreezeBlock(active);
        pInfo.FreezeCharge(active);

        ToggleColliders(!active);

        ToggleVisibility(!active);

        // Ending the dash restores harm only when not dying, so a ninja that dies mid-dash stays
        // harmless.
        if(!active)
        {
            if(FSM.CurrentState != charStates.dying)
                SetHarmless(false);
        }
        else
            SetHarmless(true);

    }

    //---ABILITIES METHODS (charge)---
    public override bool IsAfterSpecialUsable()
    {
        // Needs a kunai and canDash; the kunai itself decides whether it can be dashed to.
        if(dashKunai != null && canDash)
            return dashKunai.IsKunaiDashable();

        return false;
    }
}
