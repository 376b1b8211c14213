/*
 * Knight weapon socket with no behavior beyond WeaponSocket's.
 */
using UnityEngine;

public class WeaponKnight : WeaponSocket
{
    
}
