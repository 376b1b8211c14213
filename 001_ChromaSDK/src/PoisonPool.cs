/*
 * A poison blob that flies along a gravity curve and then becomes a damaging puddle.
 * ShootProjectile stores the flight and puddle durations and starts the flight, whose end calls
 * SpawnPuddle. The puddle collider stays off until landing, then poisons players entering it until
 * the object is destroyed after aliveDuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PoisonPool : MonoBehaviour {
    public GameObject puddlePrefab;
    public GameObject initAnimationPrefab;
    public GameObject splashAnimationPrefab;
    public SpriteRenderer img;
    public Collider2D puddleCollider;
    private float aliveDuration;
    private float flightDuration;

    private void Start() {
        puddleCollider.enabled = false;
        if(initAnimationPrefab != null) {
            var initAnimationObj = FPPoolManager.instance.GetObject(initAnimationPrefab).gameObject;
            initAnimationObj.transform.position = this.transform.position;
        }
    }

    public void ShootProjectile(Vector3 startPos, Vector3 endPos, Vector3 gravity, float duration, float aliveTime) {
        this.aliveDuration = aliveTime;
        this.flightDuration = duration;
        this.StartCoroutine(this.ShootProjectileCR(startPos, endPos, gravity, duration));
    }

    /// <summary>
    /// Time advances after each yield, so the first frame is placed at time 0 and the loop ends
    /// once elapsed time reaches duration.
    /// </summary>
    private IEnumerator ShootProjectileCR(Vector3 startPos, Vector3 endPos, Vector3 gravity, float duration) {
        float elapsedTime = 0f;

        // While position is not final yet
        while(elapsedTime < duration) {
            // Calculate next position
            Vector3 p = FPMath.GetPointInGravityThrowCurve(startPos, endPos, gravity, elapsedTime, duration);
            this.transform.position = p;

            yield return null;

            elapsedTime += Time.deltaTime;
        }

       this.SpawnPuddle();
    }

    public void SpawnPuddle() {
        if(splashAnimationPrefab != null) {
            var splashAnimationObj = FPPoolManager.instance.GetObject(splashAnimationPrefab).gameObject;
            splashAnimationObj.transform.position = this.transform.position;
        }
        var puddle = Instantiate(puddlePrefab) as GameObject;
        puddle.transform.SetParent(this.transform);
        puddle.transform.localPosition = Vector3.zero;

        // The collider is enabled only now, so the blob cannot poison anyone during flight.
        puddleCollider.enabled = true;
        var ps = puddle.GetComponent<ParticleSystem>();
        ps.startLifetime = aliveDuration;

        img.DOFade(0f, 0.2f);
        
        // The radius is twice the larger collider extent, so extents of 3 by 2 give 6. The danger
        // area lasts the flight time plus the puddle time.
        var radius = Mathf.Max(puddleCollider.bounds.extents.x, puddleCollider.bounds.extents.y) * 2;        
        Weapon.SetDangerArea(null, this.transform.position, radius, 35.0f, this.aliveDuration + this.flightDuration);

        // Destroying this object also removes the puddle parented to it.
        this.Invoke("DestroyPuddle", aliveDuration);
    }

    public void DestroyPuddle() {
        Destroy(this.gameObject);
    }
    
    private void OnTriggerEnter2D(Collider2D collision) {
        // Only the PlayerHitBody tag counts, and only on entering, so a character takes 2 poison
        // debuff damage with no push once per entry.
        if (collision.tag == "PlayerHitBody") {
            var character = collision.GetComponentInParent<Character>();
            if (character.CanTakeDamage(Character.HitType.DEBUFF)) {                
                character.GotHit(false, 2, Vector2.zero, Character.HitType.DEBUFF, false, false, null, null, 0f, DamageType.Type.POISON, false);                
            }
        }
    }
}

/// <summary>
/// Settings for one launch: its own transform is the start point and finishPoint is the landing
/// spot.
/// </summary>
public class PoisonSingleSpawn : MonoBehaviour {
    public float delay;
    public Transform finishPoint;
    public float travelDuration = 1.0f;
    public float aliveTime = 3.0f;
    public float gravity = -10;
}
