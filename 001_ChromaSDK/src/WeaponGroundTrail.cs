/*
 * Lays a line of pooled trail patches behind the spear tip while the weapon is harmful, shifted
 * down by offsetToGround and placed one every half sprite width. It also keeps an arena-specific
 * smoke emitter at that ground point. ProcessGroundChargeTrail walks from the last spawn point
 * toward the tip in fixed steps. SpawnPatch places, parents and configures each patch, and
 * broadcasts it when the weapon is networked and local. A box check at each patch spawns rift
 * particles over RiftZone colliders.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponGroundTrail : MonoBehaviour
{
    public Weapon weapon;

    [Header("---GroundTrail---")]
    public float offsetToGround;
    public LayerMask mask;
    public GameObject chargePrefab;
    public Sprite[] chargeSpritesToUse;
    public float spritesWidth;
    public float spritesHeight;
    private List<Vector3> chargeSpawnPoints = new List<Vector3>();
    private List<GameObject> chargeSprites = new List<GameObject>();
    private float distTraveledSinceLastTrailSpawn;
    /// <summary>
    /// Ground-shifted position of the last patch; the next patch is measured from here.
    /// </summary>
    private Vector3 pointSinceLastSpawn;
    private List<Sprite> spearTrailSprites = new List<Sprite>();

    private ParticleSystem smokeEmitter;

    [Header("---RiftParicles---")]
    public GameObject riftEmitterPrefab;

    void Start()
    {
        // Starting at the tip's ground point means the first patch appears once the tip has moved
        // half a sprite width.
        pointSinceLastSpawn = new Vector3(weapon.spearTip.transform.position.x, weapon.spearTip.transform.position.y + offsetToGround, weapon.spearTip.transform.position.z);

        // The smoke prefab and the patch sprites both depend on the arena selected for the stage.
        VFXManager.ArenaBasedEffects arenaEffects = VFXManager.instance.GetArenaBasedEffects(GameManager.instance.stageInfo.selectedArena);
        GameObject emitterSmokePrefab = arenaEffects.smokePuffContinuousPrefab;
        spearTrailSprites = arenaEffects.valkyrieSpearTrailSprites;

        GameObject smkObj = Instantiate(emitterSmokePrefab, weapon.spearTip.transform.position, Quaternion.identity);
        smokeEmitter = smkObj.GetComponent<ParticleSystem>();
    }

    private void FixedUpdate()
    {
        if (weapon.isHarmful)
        {
            ProcessGroundChargeTrail();

            if(smokeEmitter != null)
            {
                smokeEmitter.transform.position = new Vector3(weapon.spearTip.transform.position.x, weapon.spearTip.transform.position.y + offsetToGround, weapon.spearTip.transform.position.z);
            }
        } else if (smokeEmitter != null)
        {
            smokeEmitter.StopFP();
        }
    }

    public virtual void ProcessGroundChargeTrail()
    {
        Vector2 dist = new Vector2(weapon.spearTip.transform.position.x - pointSinceLastSpawn.x, (weapon.spearTip.transform.position.y+offsetToGround) - pointSinceLastSpawn.y);
        distTraveledSinceLastTrailSpawn = dist.magnitude;

        // Each patch lands exactly half a width further along the line toward the tip, and
        // leftover distance carries over because pointSinceLastSpawn only advances by whole steps.
        // Example: width 40 and a 50-unit move give patches at 20 and 40, with the remaining 10
        // counted next time.
        while (distTraveledSinceLastTrailSpawn >= spritesWidth*0.5f)
        {
            float weaponRotation = FPMath.ClampAngle(weapon.transform.eulerAngles.z);
            weaponRotation = (weapon.player.facingTargetDirection == 1) ? weaponRotation + 180 : weaponRotation;

            Vector2 newDistVector = (VectorExtensions.Offset(weapon.spearTip.transform.position, 0, offsetToGround, 0) - pointSinceLastSpawn).xy();
            newDistVector = newDistVector.normalized;
            newDistVector *= spritesWidth*0.5f;

            Vector3 newSpawnPoint = new Vector3(pointSinceLastSpawn.x + newDistVector.x, pointSinceLastSpawn.y + newDistVector.y, weapon.spearTip.transform.position.z);
            // The raw z rotation is passed on, and SpawnPatch clamps it.
            SpawnPatch(newSpawnPoint, weapon.transform.eulerAngles.z);
            pointSinceLastSpawn = newSpawnPoint;

            distTraveledSinceLastTrailSpawn -= spritesWidth*0.5f;
        }
    }

    public void SpawnPatch(Vector3 newSpawnPoint, float angle)
    {
        // On a networked weapon, only the local copy spawns patches and raises
        // spawn_valkyrie_patch with the position and angle; remote copies return here before
        // adding anything.
        if (RemoteCtrlSE.networkEnable)
        {
            var netObj = weapon.networkObject;
            if ((bool)netObj && !netObj.isLocal)
            {
                return;
            }

            if ((bool)netObj)
            {
                var structData = new StructuredData();
                structData.SetString(NetworkDefs.WEAPON_NAME, netObj.networkID);
                structData.SetVector3(RemoteCtrlSE.SPAWN_VALKYRIE_PATCH_POSITION, newSpawnPoint);
                structData.SetFloat(RemoteCtrlSE.SPAWN_VALKYRIE_PATCH_ANGLE, angle);
                RemoteCtrl.ThrowEvent("spawn_valkyrie_patch", structData);
            }
        }

        chargeSpawnPoints.Add(newSpawnPoint);
        WeaponSocket weaponSocket = GetComponentInParent<WeaponSocket>();

        // Patches come from the pool and are parented to the nearest WeaponSocket above this
        // object, so that socket must exist.
        GameObject patch = FPPoolManager.instance.GetObject(chargePrefab).gameObject;
        patch.transform.position = newSpawnPoint;

        patch.transform.localRotation = Quaternion.Euler(0, 0, FPMath.ClampAngle(angle));
        patch.transform.SetParent(weaponSocket.transform);
        chargeSprites.Add(patch);
        SpearTrailPatch patchTrail = patch.GetComponent<SpearTrailPatch>();
        patchTrail.sourceWeapon = weapon;
        patchTrail.StartPatch(weapon.player);

        SpriteAnimation patchSprite = patch.GetComponent<SpriteAnimation>();
        patchSprite.sprites = spearTrailSprites;

        Vector2 v = new Vector2(patch.GetComponent<Collider2D>().bounds.center.x, patch.GetComponent<Collider2D>().bounds.center.y);

        // With zero direction and zero distance, the cast only tests whether a half-size box at
        // the patch collider's center overlaps anything in mask.
        RaycastHit2D hit = Physics2D.BoxCast(v, new Vector2(spritesWidth*0.5f,spritesHeight*0.5f), weapon.transform.localRotation.z, Vector2.zero, 0f, mask.value);
        if (hit.collider != null)
        {
            // A patch over a RiftZone collider also gets a rift emitter at the patch position.
            if (hit.collider.tag == "RiftZone")
            {
                Instantiate(riftEmitterPrefab, newSpawnPoint, Quaternion.Euler(0, 0, FPMath.ClampAngle(weapon.transform.eulerAngles.z)));
            }
        }
    }

    void OnDestroy()
    {
        // Stops the separately spawned smoke emitter when this trail is destroyed.
        if (smokeEmitter != null)
        {
            smokeEmitter.StopFP();
        }
    }
}
