/*
 * Archer character. At start it gets a roll dodge and a shield block. Its after-special counts as
 * usable only while a charged weapon instance exists and that weapon is still harmful.
 */
using DG.Tweening;
using UnityEngine;

public class Archer : Character
{
    [Header("---Bomb---")]
    public BombSprite bombSprite;
    public Transform bombSpriteArmedPosition;

    public override void Start()
    {
        base.Start();

        DodgeBehaviour = new DodgeRoll();
        BlockBehaviour = new ShieldBlock();
    }

    public override void CastUltimate()
    {
        base.CastUltimate();
    }

    //---ABILITIES METHODS (charge)---
    public override bool IsAfterSpecialUsable()
    {
        if(wepSocket.chargedWeaponInstance != null)
            return wepSocket.chargedWeaponInstance.isHarmful;

        return false;
    }
}
