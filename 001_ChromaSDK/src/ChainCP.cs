/*
 * One control point of a simulated chain. Each UpdateCP call pulls the point toward both
 * neighbours with a spring, adds gravity, damps the velocity by friction and then moves the point;
 * SetShadowDist places its shadow straight below.
 */
using UnityEngine;

public class ChainCP : MonoBehaviour
{

    float vx;
    float vy;
    [HideInInspector]
    public SpriteRenderer linkSprite;
    public SpriteRenderer shadow;

    // Use this for initialization
    void Start()
    {
        linkSprite = GetComponent<SpriteRenderer>();
    }

    public void SetShadowDist(float dist)
    {
        // A negative distance is replaced by 1.
        if (dist < 0) dist = 1;
        shadow.transform.position = transform.position.Offset(0, -dist, 0);
    }

    public void UpdateCP(Vector3 previousPoint, Vector3 nextPoint, float springForce, float friction, float gravity)
    {
        vx += (previousPoint.x - transform.position.x) * springForce;
        vy += (previousPoint.y - transform.position.y) * springForce;

        vx += (nextPoint.x - transform.position.x) * springForce;
        vy += (nextPoint.y - transform.position.y) * springForce;
        // Gravity is added straight to vy, so a negative value pulls the point down.
        vy += gravity;

        vx *= friction;
        vy *= friction;

        transform.position = new Vector3(transform.position.x + vx, transform.position.y + vy, transform.position.z);
    }
}
