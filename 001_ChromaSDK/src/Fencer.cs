/*
 * Fencer character whose special depends on the queue of summoned weapons kept by its WeaponFencer
 * socket. Charging needs at least one summoned weapon. The after-special becomes usable once the
 * queue is empty and the Throw animation is not playing. A character reset also clears the queue.
 */
using UnityEngine;
using UnityEngine.Events;

public class Fencer : Character
{
    [Header("--- Character Specific ---")]
    public Transform[] ammoSlots;

    [Space]
    public FencerSummon summonEffect;

    // Privates
    private WeaponFencer wepFencerSocket;
    public float summonWepStaminaCost = 2f;
    public float summonCooldown = 0.7f;

    public override void Start()
    {
        base.Start();

        DodgeBehaviour = new DodgeRoll();
        BlockBehaviour = new ShieldBlock();

        // Looked up once in Start; every summon query below goes through this reference.
        wepFencerSocket = wepSocket.GetComponent<WeaponFencer>();
    }

    public override bool CanCharge()
    {
        if(wepFencerSocket.summonedWeapons.Count == 0)
            return false;

        return base.CanCharge();
    }

    public override void CastUltimate()
    {
        base.CastUltimate();
    }

    public override bool IsAfterSpecialUsable()
    {
        var animStateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // Prevent of not used after special
        if(animStateInfo.IsName("Base.Throw"))
            return false;

        return wepFencerSocket.summonedWeapons.Count == 0;
    }

    public override void ResetCharacter()
    {
        base.ResetCharacter();
        wepFencerSocket.ResetSummonedWeapons();
    }

    // Weapon summon codes
    public int GetSummonedWeaponCount()
    {
        return wepFencerSocket.summonedWeapons.Count;
    }

    public FrostfireSpear GetNextSummonedWeapon()
    {
        // Peek leaves the weapon in the queue; null is returned when nothing is summoned.
        if (wepFencerSocket.summonedWeapons.Count > 0)
            return wepFencerSocket.summonedWeapons.Peek();

        return null;
    }
}
