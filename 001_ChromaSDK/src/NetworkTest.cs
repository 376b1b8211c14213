/*
 * When the first player presses Submit, kicks the assigned Rigidbody2D upward with an impulse of
 * 800 and disables its NetworkObject, so network updates stop moving it.
 */
using UnityEngine;
using Rewired;

public class NetworkTest : MonoBehaviour
{
    public Rigidbody2D rigidBodyObject;

    void Update()
    {
        if (ReInput.players.GetPlayer(0).GetButtonDown("Submit"))
        {
            if (rigidBodyObject)
            {
                NetworkObject obj = rigidBodyObject.GetComponent<NetworkObject>();
                rigidBodyObject.AddForce(new Vector2(0, 800.0f), ForceMode2D.Impulse);
                obj.enabled = false;
            }
        }
    }
}
