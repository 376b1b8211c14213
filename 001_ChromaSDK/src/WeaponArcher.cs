/*
 * Archer weapon socket that also triggers the archer's bomb sprite after every charged shot.
 */
using UnityEngine;

public class WeaponArcher : WeaponSocket
{
    private Archer _archer = null;
    /// <summary>
    /// Casts the socket's character to Archer on first use and caches the result.
    /// </summary>
    private Archer archer {
        get { 
            if (_archer == null) {
                _archer = (Archer) character;
            }
            return _archer;
        }
    }    

    public override void Shoot(string in_name = "")
    {
        base.Shoot(in_name);
        if (charged) archer.bombSprite.ArcherShotBomb();
    }
}
