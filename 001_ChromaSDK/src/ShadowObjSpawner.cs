/*
 * Launches about 31% of its ShadowObj entries, those rolling 0 to 30 out of 0 to 99, through
 * SetObjectProperties with frictionVariation 0.7 and weight 1. It kills the rest, then destroys
 * itself; launched ones unparent inside SetObjectProperties.
 */
using UnityEngine;

public class ShadowObjSpawner : MonoBehaviour
{
    public ShadowObj[] objs;

    public void SetupObjects(float _startHeight, float _bounceForce, float bounceVariation, float _aliveTime, float angle, float angleVariation, float force, float forceVariation, float _bounceFriction = 0.8f, float friction = 0.97f, float frictionVariation = 0.5f, float weight = 1f)
    {

        foreach(ShadowObj obj in objs)
        {
            int rng = Random.Range(0, 100);

            if (rng <= 30)
            {
                obj.SetObjectProperties(_startHeight, _bounceForce, bounceVariation, _aliveTime, angle, angleVariation, force, forceVariation, _bounceFriction, friction, 0.7f, 1f);
            }
            else
            {
                obj.Kill();
            }
        }

        Destroy(this.gameObject);
    }
}
