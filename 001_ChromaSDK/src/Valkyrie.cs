/*
 * Valkyrie character with a healing ultimate. Start installs a dying state that throws a weapon
 * and caches the WeaponValkyrie socket. The after-special is usable once that socket has more than
 * three trail patches. The ultimate heals the most injured team member, or the Valkyrie itself
 * when nobody is hurt.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Valkyrie : Character
{
    WeaponValkyrie wepValk;

    [Header("---Special---")]
    public int specialDamage = 7;
    [Header("---Ultimate---")]
    public int ultimateHealHP = 18;

    public override void Start()
    {
        base.Start();

        DodgeBehaviour = new DodgeRoll();
        BlockBehaviour = new ShieldBlock();

        // specific state (because of belt ultimate hotfix)
        charStates.dying = new ValkyrieDyingState();

        wepValk = wepSocket.GetComponent<WeaponValkyrie>();
    }

    public override void CastUltimate()
    {
        base.CastUltimate();

        // find player who needs to heal the most
        Character targetHeal = null;
        // Starting at 1 means only members below full health qualify, and strict less-than keeps
        // the first on ties. For example, members at 0.8, 0.5 and 0.5 pick the first 0.5.
        float minimumHealthPercent = 1f;
        
        foreach(var player in pInfo.TeamInfo.members)
        {
            if(player.charController.character.currentHpPercent < minimumHealthPercent)
            {
                targetHeal = player.charController.character;
                minimumHealthPercent = targetHeal.currentHpPercent;
            }
        }

        // If no targets were found, self-heal
        if(targetHeal == null) targetHeal = this;

        // Heal
        targetHeal.ReceiveValkyrieHeal(ultimateHealHP);

        // Reset points
        pInfo.TeamInfo.ResetUltimatePoints();
    }

    public override bool IsAfterSpecialUsable()
    {
        if(wepValk == null) return false;
        if (wepValk.trailPatches == null) return false;

        // More than three means four or more patches.
        if (wepValk.trailPatches.Count > 3) return true;
        
        return false;
    }
}
