/// <summary>
/// Enumerates eleven weapon kinds, from spear and knife to ninja dash.
/// </summary>
public enum WeaponClass
{
    SPEAR,
    KNIFE,
    HOOK,
    SHIELD,
    ARROW,
    SWORD_LANCE,
    AXE,
    ICE_SPEAR,
    FIRE_SPEAR,
    SHURIKEN,
    NINJA_DASH
}
