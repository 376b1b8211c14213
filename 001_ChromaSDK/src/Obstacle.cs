/*
 * A scene obstacle with health that can be damaged, pushed, killed and revived. DamageObstacle
 * either forwards the hit over the network and stops, or lowers currentHP, updates the
 * damage-stage sprite, spawns debris and, at zero HP offline, calls Die. Die disables colliders,
 * runs the DieEffects coroutine and, for revivable obstacles, a timer that calls Revive. isDead
 * keeps Die from running twice until Revive clears it. Subclasses hook into stumbleEffects,
 * weaponCollisionEffects, DieEffects and ToggleAlpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Obstacle : MonoBehaviour {

    // Obstacle properties
    public enum ObstacleType {FIXED, MOVABLE, DRAGGABLE};
    public ObstacleType obstacleType = ObstacleType.FIXED;
    public ObstacleClass obstacleClass;
    public bool isDestructible = false;
    public bool isRevivable = false;
    /// <summary>
    /// x and y are the lower and upper bounds of the random revive delay in seconds.
    /// </summary>
    public Vector2 reviveInterval;
    public bool makesPlayerStumble = false;

    [Header("---Health---")]
    public float HP = 50;
    [Range (0, 1)]
    public float startHP = 1;
    public float timeToDisapear = 2;

    // Obstacle vars
    public float weight = 3;
    private Vector3 mStartPosition;
    [HideInInspector]
    public float currentHP;
    private float hpPercent { get { return currentHP / HP; } }

    // Sprites
    public Sprite[] destructionStagesSprites;

    // Colliders
    public GameObject stumbleCollider;

    // Debris
    public GameObject debrisPrefab;
    public GameObject bigDebrisPrefab;

    // Smoke Puff Prefab
    private GameObject smokePrefab;

    // Renderer
    protected SpriteRenderer _renderer;

    // Hit material
    public Material tintMaterial;
    Material _defaultMaterial;

    // SFX
    public AudioClip destructionSfx;

    // zIndex
    protected float zIndexOffset = 0;

    // Check death flag
    private bool isDead;

    public virtual void Start() {
        // z is set to y here and again every frame in Update, so depth follows vertical position.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
        _renderer = GetComponent<SpriteRenderer>();
        mStartPosition = transform.position;
        currentHP = HP * startHP;
        SetupSprite();

        VFXManager.ArenaBasedEffects arenaEffects = VFXManager.instance.GetArenaBasedEffects(GameManager.instance.stageInfo.selectedArena);
        smokePrefab = arenaEffects.smokePuffGoUpAndDestroyPrefab;

        _defaultMaterial = _renderer.material;
    }

    private void Update() {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
    }

    public void DamageObstacle(float damage, Vector2 speedAtImpact, Weapon weapon = null) {
        // A weapon hit first runs collisionFromWeapon (drag push and subclass reaction) and then
        // still takes the local damage path below.
        if(weapon) {
            collisionFromWeapon(weapon);
        } else if (RemoteCtrlSE.networkEnable) {
            NetworkObject networkObject = base.GetComponentInChildren<NetworkObject>();
            if (networkObject != null) {
                using (GameSparks.RT.RTData eventData = GameSparks.RT.RTData.Get()) {
					eventData.SetString(1u, networkObject.networkID);
					eventData.SetString(2u, string.Empty);
					eventData.SetFloat(3u, damage);
					eventData.SetVector2(4u, Vector2.zero);
					eventData.SetFloat(5u, 1);
					eventData.SetFloat(6u, -1);
					GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_OBSTACLE_HIT, GameSparks.RT.GameSparksRT.DeliveryIntent.RELIABLE,
                        eventData, new int[] { 0 });
                }
            }
            return;
        }

		if (isDestructible) {

            // Damage larger than the remaining health clamps currentHP at 0 instead of letting it
            // go negative.
            if(currentHP >= damage) {
                currentHP -= damage;
            } else {
                currentHP -= currentHP;
            }

            SetupSprite();

            Vector3 weaponShootPoint = weapon != null ? weapon.spearTip.transform.position : transform.position;

            if(damage != 0) {
                StartCoroutine(BlinkColor(Color.white));
                SpawnDebris(false, speedAtImpact, weaponShootPoint, 2.5f);
            }

            // Only offline play kills the obstacle here at zero health.
            if(!RemoteCtrlSE.networkEnable && currentHP == 0) {
                SpawnDebris(true, speedAtImpact, weaponShootPoint, 2.1f);
				Die(speedAtImpact, weapon);
			}
		}
	}

    void SetupSprite() {
        if(destructionStagesSprites.Length > 0) {
            // The stage grows as health falls: with 4 sprites at half health, floor(3 * 0.5) = 1,
            // and at zero health the last sprite is used.
            int stage = Mathf.FloorToInt((destructionStagesSprites.Length - 1) * (1 - hpPercent));
            _renderer.sprite = destructionStagesSprites[Mathf.Clamp(stage, 0, destructionStagesSprites.Length - 1)];
        }
    }

	public void SpawnDebris(bool bigDebris, Vector2 speedAtImpact, Vector3 pos, float weight = 1) {
        // Big debris flies along the impact direction, small debris against it.
        float dir = bigDebris ? FPMath.AngleFromVector2(speedAtImpact) : FPMath.AngleFromVector2(-speedAtImpact);
        float moveSpeed = speedAtImpact.magnitude;
        GameObject prefab = bigDebris ? bigDebrisPrefab : debrisPrefab;
        // Integer Random.Range excludes its upper bound, giving 5 to 7 big pieces or 2 to 3 small
        // ones.
        int dustAmount = bigDebris ? Random.Range(5, 8) : Random.Range(2, 4);
        if(prefab != null) {
			for(int i = 0; i < dustAmount; i++) {
				var d = FPPoolManager.instance.GetObject(prefab);
				d.transform.position = new Vector3(pos.x, pos.y, pos.z);
				// Each piece is given the angle pair dir + 30 and dir - 30, and a speed pair of
				// 25% and 45% of the impact speed.
				d.GetComponent<ShadowObj>().ShootProjectile(new Vector2(dir + 30, dir - 30), new Vector2(speedAtImpact.magnitude * 0.25f, speedAtImpact.magnitude * 0.45f), weight);
			}
        }

        if(smokePrefab != null) {
            GameObject go = Instantiate(smokePrefab, new Vector3(pos.x, pos.y + 10, pos.z), Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// Expects a PolygonCollider2D and a BoxCollider2D on this object and an assigned
    /// stumbleCollider.
    /// </summary>
    private void ToggleColliders(bool on) {
        if(on) {
            stumbleCollider.SetActive(true);
            GetComponent<PolygonCollider2D>().enabled = true;
            GetComponent<BoxCollider2D>().enabled = true;
        } else {
            stumbleCollider.SetActive(false);
            GetComponent<PolygonCollider2D>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

	public virtual void Die(Vector2 speedAtImpact, Weapon weapon = null) {
        if (this.isDead) {
            return;
        }
        this.isDead = true;
		// When networked and the weapon belongs to a non-local player, the obstacle is marked dead
		// but none of the effects below run.
		if (RemoteCtrlSE.networkEnable && weapon != null && !weapon.networkObject.isLocal) {
			return;
		}
		_renderer.sprite = destructionStagesSprites[destructionStagesSprites.Length-1];
        ToggleColliders(false);
        StartCoroutine(DieEffects(speedAtImpact));

        // The revive timer runs only for revivable obstacles outside remote play.
        if(!RemoteCtrl.remotePlay && isRevivable) {
            StartCoroutine(StartReviveTimer());
        }

        // Weapons stuck on this obstacle are reset so they do not stay attached to it.
        Weapon[] allAliveWeapons = FindObjectsOfType<Weapon>();
        for(int i = 0; i < allAliveWeapons.Length; i++) {
            if(allAliveWeapons[i].stuckOnObstacle == this) {
                allAliveWeapons[i].ResetWeapon();
            }
        }
    }

    private IEnumerator StartReviveTimer() {
        float reviveTime = Random.Range(reviveInterval.x, reviveInterval.y);
        yield return new WaitForSeconds(reviveTime);
        Revive();
    }

    /// <summary>
    /// Restores drawing, colliders, starting health, the first sprite and full alpha, then clears
    /// isDead so Die can run again.
    /// </summary>
    public void Revive() {
        // Enable display
        _renderer.enabled = true;

        // Enable colliders
        ToggleColliders(true);

        // Reset hp
        currentHP = HP * startHP;
        _renderer.sprite = destructionStagesSprites[0];

        // Set alpha to 1 at start
        Color tmpAlpha = _renderer.color;
        tmpAlpha.a = 1f;
        _renderer.color = tmpAlpha;

        isDead = false;
    }

    public void collisionFromPlayer(Vector2 collisionVelocity) {
        if(obstacleType == ObstacleType.DRAGGABLE) {
            StartCoroutine(moveFromDrag(collisionVelocity));
        }

        stumbleEffects(collisionVelocity);
    }

    public virtual void stumbleEffects(Vector2 collisionVelocity) {
    }

    public void collisionFromWeapon(Weapon weapon) {
        if (weapon) {
            Vector2 collisionVelocity = weapon.body.velocity;

            if (obstacleType == ObstacleType.DRAGGABLE) {
                StartCoroutine(moveFromDrag(collisionVelocity));
            }

            weaponCollisionEffects(collisionVelocity, weapon);
        }
    }

    public virtual void weaponCollisionEffects(Vector2 collisionVelocity, Weapon weapon) {
    }

    IEnumerator moveFromDrag(Vector2 velocity) {
        Vector2 direction = velocity.normalized;
        // Heavier obstacles slide slower: velocity 30 with weight 3 starts at 10 units per second
        // and decays by 0.94 each frame until it is 0.25 or below.
        float speed = velocity.magnitude / weight;

        while(speed > 0.25f) {
            transform.position = new Vector3(transform.position.x + (direction.x * speed * Time.deltaTime), transform.position.y + (direction.y * speed * Time.deltaTime), transform.position.z);
            speed *= 0.94f;
            yield return null;
        }
    }

    protected virtual IEnumerator DieEffects(Vector2 speedAtImpact) {
        SoundManager.instance.PlaySingleSfx(1, false, destructionSfx, 0.9f, 1.1f);

        // Start blink color effect
        float blinkRate = timeToDisapear * 0.05f;
        float blinkStart = timeToDisapear * 0.2f;

        // blinkTime works out to blinkStart. With timeToDisapear 2, it waits 0.4 seconds, then
        // toggles alpha every 0.1 seconds for the remaining 1.6 seconds, about 16 times.
        float blinkTime = blinkStart * (1 / Time.deltaTime) * Time.deltaTime;

        float currentTimeToDisapear = timeToDisapear;
        currentTimeToDisapear -= blinkTime;
        yield return new WaitForSeconds(blinkTime);
        ToggleAlpha();

        while(currentTimeToDisapear > 0) {
            blinkTime = blinkRate;
            ToggleAlpha();
            currentTimeToDisapear -= blinkTime;
            yield return new WaitForSeconds(blinkTime);
        }

        // Revivable obstacles stay hidden in place; others unregister their network object, if
        // any, and are destroyed.
        if(isRevivable) {
                    // Disable draw
                    _renderer.enabled = false;
        } else {
            NetworkObject networkObject = GetComponent<NetworkObject>();
            if (networkObject != null) {
                RemoteCtrlSE.UnregisterObstacle(networkObject.networkID);
                Destroy(networkObject);
            }
            Destroy(transform.gameObject);
        }
    }

    public IEnumerator BlinkColor(Color c) {
        // The default material is captured here as well in case BlinkColor runs before Start.
        if(_defaultMaterial == null) {
            _defaultMaterial = _renderer.material;
        }
        _renderer.material = tintMaterial;
        yield return new WaitForSeconds(0.075f);
        _renderer.material = _defaultMaterial;
    }

    protected virtual void ToggleAlpha() {
        Color tmp = _renderer.color;
        // Only an alpha of exactly 1 goes to 0; any other value goes to 1.
        tmp.a = tmp.a == 1f ? 0 : 1;
        _renderer.color = tmp;
    }

}
