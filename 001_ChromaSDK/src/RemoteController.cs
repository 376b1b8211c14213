using UnityEngine;

/// <summary>
/// The character of a player on another peer: no local input; its body moves with the velocity
/// the network reports (NetworkObject_Character), while the network places it.
/// </summary>
public class RemoteController : CharController
{
    protected override void Awake()
    {
        base.Awake();
        rumbleEnable = false;
    }

    public void SetVelocity(Vector2 velocity)
    {
        if (character && character.body)
            character.body.velocity = velocity;
    }
}
