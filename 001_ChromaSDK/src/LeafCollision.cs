/*
 * Tells the parent CollidedWithWind when this leaf enters a Wind-tagged trigger.
 */
using UnityEngine;

public class LeafCollision : MonoBehaviour
{
    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.tag == "Wind")
        {
            transform.parent.SendMessage("CollidedWithWind");
        }
    }
}
