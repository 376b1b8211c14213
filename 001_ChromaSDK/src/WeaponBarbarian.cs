using System.Collections;
using UnityEngine;

public class WeaponBarbarian : WeaponSocket
{
    protected Barbarian barbarian;

    public override void Start()
    {
        base.Start();
        barbarian = character as Barbarian;
    }

    public override bool CanShoot()
    {
        if (!base.CanShoot())
            return false;

        // cant shoot hook chain if its shooting or returning back to player
        if (charged)
        {
            // While the hook is out or its shot is animating, a charged shot is refused.
            if (barbarian.hookChain.chainHook.isShooting || barbarian.hookChain.chainHook.isAnimatingShot)
                return false;
        }

        return true;
    }

    protected override IEnumerator WaitAndSpawnShot(string name, float duration)
    {
        ChainHook chainHook = barbarian.hookChain.chainHook;
        float t = duration;
        while (t > 0f)
        {
            // barbarian when shooting from a stuck stance should be a little farther away so that it looks natural.
            if (!charged && barbarian.hookChain.isStuck)
            {
                // 75 px to the facing direction
                chainHook.hookStart.Translate((barbarian.facingTargetDirection * 75), 0, 0);
            }
            t -= Time.deltaTime;
            yield return null;
        }

        if (!charged)
            SpawnShot(name);
        else
            FireHookChain();

        character.pInfo.AddStat(PlayerInfo.PlayerStats.SHOT_COUNT, 1);
    }


    private void FireHookChain()
    {
        barbarian.hookChain.Shoot(character.shootPointAngle, true, true, true, character.statusEffects.defending);
    }
}
