/*
 * Barbarian character that uses a chain hook as its charged weapon and fires a fan of knives as
 * its ultimate. Start spawns the hook and parents it under the weapon socket. When networked,
 * Start also registers the hook tip as a network object, and on peers that do not own it the hook
 * is moved externally. The hook's shooting flag gates charging both here and in
 * BarbarianMovingState. The after-special becomes usable once the hook is stuck.
 */
using DG.Tweening;
using UnityEngine;
public class Barbarian : Character
{
    public GameObject chainHookPrefab;
    public Transform hookPosition;
    [HideInInspector]
    public Hook hookChain;

    public override void Start()
    {
        base.Start();

        DodgeBehaviour = new DodgeRoll();
        BlockBehaviour = new ShieldBlock();

        // Swaps in the moving state that builds charge time only while the hook is idle.
        charStates.moving = new BarbarianMovingState();

        var go = Instantiate(chainHookPrefab, hookPosition.position, Quaternion.Euler(0, 0, 0));
        var hook = go.GetComponent<Hook>();

        hookChain = hook;
        hook.player = this;

        // IsAfterSpecialUsable later reads the stuck flag through this charged weapon reference.
        wepSocket.chargedWeaponInstance = hook;
        hook.transform.parent = wepSocket.transform;
        
        if (RemoteCtrl.connected)
        {
            // HookArm remoe object
            var netObj = RemoteCtrl.AddNetworkObject(hook.chainHook.hookTip.gameObject, gameObject, pInfo.userID + "_ChainHook");
            netObj.interpolationSpeed = hook.networkInterpolationSpeed;
            netObj.positionEstimation = hook.networkPositionEstimation;

            // Hook movement on non-local copies comes from the network, so the local ChainHook
            // stops moving it itself.
            if(!netObj.isLocal)
            {
                var hookArm = go.GetComponent<ChainHook>();
                
                if(hookArm)
                {
                    hookArm.externalMovement = true;
                }
            }
        }
    }

    public override void CastUltimate()
    {
        base.CastUltimate();

        const float RANGE = 10f;
        // i runs -3 to 3, which gives seven knives spaced RANGE degrees apart: offsets -30, -20,
        // -10, 0, 10, 20 and 30 around the aim angle.
        for (float i = -3; i < 4; i++)
        {
            var angle = i * RANGE;
            var go = Instantiate(wepSocket.weaponPrefab, charCenter.position, Quaternion.identity);
            Knife knife = go.GetComponent<Knife>();
            knife.player = this;
            knife.transform.parent = wepSocket.transform;
            knife.wepSocket = this.wepSocket;
            knife.Shoot(shootPointAngle + angle, false, true, true, statusEffects.defending);
        }

        pInfo.TeamInfo.ResetUltimatePoints();
    }

    public override bool CanCharge()
    {
        // Charging is refused while the hook is in flight.
        if (hookChain.chainHook.isShooting)
            return false;

        return base.CanCharge();
    }

    //---ABILITIES METHODS (charge)---
    public override bool IsAfterSpecialUsable()
    {
        return wepSocket.chargedWeaponInstance.isStuck;
    }
}
