/*
 * Dodge behaviour: it checks cooldown, slow, stamina and motion, then replaces the body's velocity
 * with an impulse along the move input and deducts the stamina cost.
 */
using UnityEngine;
using DG.Tweening;

public class DodgeRoll : IDodge
{
    public bool Dodge(Character player)
    {
        if (!CanDodge(player))
        {
            return false;
        }

        Vector2 impulseForce = player.moveInput.normalized * player.dodgeForce;

        // Velocity is zeroed first so the impulse sets the dodge speed instead of adding to
        // current motion.
        player.body.velocity = Vector2.zero;
        player.body.AddForce(impulseForce, ForceMode2D.Impulse);
        player.CurrentStamina -= player.staminaDodgeCost;

        return true;
    }

    public bool CanDodge(Character player)
    {
        Vector2 vel = player.GetVelocity();
        float speed = vel.magnitude;
        Vector2 dir = player.moveInput;

        if (player.dodgeCooldown > 0) return false;

        if (player.statusEffects.slowed == true) return false;

        // The cost is truncated to an int for this check, so a cost of 2.5 is checked as 2.
        if (!player.HasStaminaForSkill((int)player.staminaDodgeCost)) return false;

        // Both the actual speed and the input magnitude must reach 0.2, so a standing or merely
        // drifting character cannot dodge.
        if (speed < 0.2f) return false;

        if (dir.magnitude < 0.2f) return false;

        return true;
    }
}
