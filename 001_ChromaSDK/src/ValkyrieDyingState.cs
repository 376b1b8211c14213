/*
 * Dying state for the Valkyrie. On entry it spawns a copy of the weapon prefab and throws it
 * opposite the character's velocity. Each physics step it then calls Bounce while the weapon is
 * neither bouncing nor stuck.
 */
using FSM;
using UnityEngine;
using UnityEngine.Events;

public class ValkyrieDyingState : CharDyingState
{
    private Weapon _wep;

    public override void EnterState(FSMState<MonoBehaviour> previousState)
    {
        base.EnterState(previousState);

        var go = Object.Instantiate(_char.wepSocket.weaponPrefab, _char.transform.position, Quaternion.identity);
        _wep = go.GetComponent<Weapon>();
        _wep.player = _char;

        Vector2 vel = -(_char.GetVelocity());
        Vector2 dir = vel.normalized;
        // Check for zero
        if(dir == Vector2.zero)
        {
            // With zero velocity, the throw goes along the facing direction.
            dir = new Vector2(_char.facingTargetDirection, 0);
        }

        // The force is five times the speed, with a floor of 600. For example, speed 200 gives
        // 1000 and speed 50 gives 600.
        Vector2 throwForce = dir * Mathf.Max((vel.magnitude * 5), 600);
        _wep.body.AddForce(throwForce, ForceMode2D.Impulse);
    }

    public override void FixedUpdate()
    {
        if (_char != null)
        {
            base.FixedUpdate();

            if(_wep && !_wep.IsBouncing() && !_wep.isStuck)
            {
                _wep.Bounce(true);
            }
        }
    }
}
