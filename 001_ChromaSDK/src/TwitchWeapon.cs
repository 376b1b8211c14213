using UnityEngine;

/// <summary>Marks a weapon thrown into the arena by the Twitch crowd rather than by a player.</summary>
public class TwitchWeapon : MonoBehaviour
{
}
