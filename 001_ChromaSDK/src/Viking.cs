/*
 * Viking character that stretches its aim target's reach while a long charge is held. Start stores
 * the initial target distance. Update grows the reach once charge time passes timeForChargedShot
 * plus 1.75 seconds, holds it for 1.75 seconds after, then shrinks it back, copying the value into
 * axeTravelDist each time. The after-special is usable when exactly two charged axes are harmful.
 */
using DG.Tweening;
using UnityEngine;

public class Viking : Character
{
    WeaponViking wepVik;
    float initialTargetDist;
    [HideInInspector]
    public float axeTravelDist;

    float cooldownForAxeDist = 0f;

    public override void Start()
    {
        base.Start();

        DodgeBehaviour = new DodgeRoll();
        BlockBehaviour = new ShieldBlock();

        wepVik = wepSocket.GetComponent<WeaponViking>();
        initialTargetDist = target.maxDistanceFromChar;
        axeTravelDist = target.maxDistanceFromChar;
    }

    public override bool IsAfterSpecialUsable()
    {
        if(wepVik == null) return false;
        if (wepVik.chargedAxes.Count == 0) return false;

        int count = 0;
        foreach(var i in wepVik.chargedAxes)
        {
            if (i.isHarmful) count++;
        }

        // Exactly two, not at least two.
        if (count == 2) return true;

        return false;
    }

    public override void Update()
    {
        base.Update();

        if (chargeTime > (timeForChargedShot + 1.75f))
        {
            // Grows by 0.75 of the initial distance per second, capped at 1.25 times it. With an
            // initial distance of 4, the reach climbs 3 per second and stops at 5.
            if (target.maxDistanceFromChar < initialTargetDist * 1.25f)
                target.maxDistanceFromChar += initialTargetDist * 0.75f * Time.deltaTime;
            else
                target.maxDistanceFromChar = initialTargetDist * 1.25f;

            axeTravelDist = target.maxDistanceFromChar;

            // Refilled every frame while over the threshold, so the 1.75 second hold counts from
            // when the charge condition ends.
            cooldownForAxeDist = 1.75f;
        }
        else
        {
            if (cooldownForAxeDist > 0) cooldownForAxeDist -= Time.deltaTime;
            else
            {
                // Shrinks by 1.25 times the initial distance per second, back down to the initial
                // value. From 5 with an initial distance of 4, that takes about 0.2 seconds.
                if (target.maxDistanceFromChar > initialTargetDist)
                    target.maxDistanceFromChar -= initialTargetDist * 1.25f * Time.deltaTime;
                else
                    target.maxDistanceFromChar = initialTargetDist;

                axeTravelDist = target.maxDistanceFromChar;
            }
        }
    }

    public override void CastUltimate()
    {
        base.CastUltimate();
    }
}
