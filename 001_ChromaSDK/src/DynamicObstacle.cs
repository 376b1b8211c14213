/*
 * Abstract base that exposes bounds and weight, and raises a static event when an instance is
 * created or removed; NotifyObstacleSpawn reports whether anyone was subscribed.
 */
using UnityEngine;
using DG.Tweening;

public abstract class DynamicObstacle : MonoBehaviour {

	public abstract Bounds? GetBounds();
    public abstract float GetWeight();

    public delegate void DynamicObstacleSpawn(DynamicObstacle spawn, bool create);
    public static event DynamicObstacleSpawn OnDynamicObstacleSpawn;

    protected bool NotifyObstacleSpawn(bool create) {
        if (OnDynamicObstacleSpawn != null) {
            OnDynamicObstacleSpawn(this, create);
            return true;
        } else {
            return false;
        }
    }

}
