/*
 * Block rule: blocking is allowed only with at least 1 endurance and no block cooldown left.
 */
using UnityEngine;

public class ShieldBlock : IBlock
{
    public bool CanBlock(Character character)
    {
        if (character.blockEndurance < 1)
        {
            return false;
        }

        if (character.blockCooldown > 0)
        {
            return false;
        }

        return true;
    }
}
