/*
 * Keeps up to three summoned spears in a queue; they float behind the fencer and serve as its
 * ammunition. Fixed slot weapons hover at offsets captured from the fencer's ammo slot transforms
 * and point at the aim tip. Each queued spear chases the slot that matches its queue position. The
 * special button spends stamina to summon a random ice or fire spear, or rebuilds the one named in
 * network data. Shooting takes the front spear, glides it to the shoot point, then dequeues it and
 * fires it through SpawnShot and WeaponSpecificShoot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponFencer : WeaponSocket
{
    [HideInInspector]
    public Queue<FrostfireSpear> summonedWeapons = new Queue<FrostfireSpear>(3);

    public Weapon[] wepSlots;
    private List<Vector3> ammoSlotsOffset = new List<Vector3>();

    [Space]
    [Header("Wep Specific")]
    public GameObject iceSpearPrefab;
    public GameObject fireSpearPrefab;

    private float summonCooldownValue = 0f;
    private Fencer fencer;
    private Coroutine _popRoutine = null;

    void Awake()
    {
        // Slot weapons are display markers only: they never harm, cast no shadow and are flagged
        // as ammo slots.
        foreach (Weapon w in wepSlots)
        {
            w.isHarmful = false;
            w.shadow.enabled = false;
            w.GetComponent<FrostfireSpear>().isAmmoSlot = true;
        }
    }

    public override void Start()
    {
        base.Start();
        fencer = character.GetComponent<Fencer>();
        // Offsets are captured once, so the slots keep this layout relative to the fencer as it
        // moves; index i pairs with wepSlots[i], so there must be at least as many ammo slots as
        // weapon slots.
        foreach (Transform trans in fencer.ammoSlots)
        {
            Vector3 diff = trans.position - fencer.transform.position;
            ammoSlotsOffset.Add(diff);
        }
    }

    void Update()
    {
        for (int i = 0; i < wepSlots.Length; ++i)
        {
            Weapon wep = wepSlots[i];
            // Speed drops by 100 per slot (1000, 900 and 800 for slots 0 to 2), so rear slots lag
            // behind the fencer; rotation is the angle toward the aim tip plus 180.
            float targetSpeed = (1000f - (100f * i));
            wep.transform.position = Vector3.MoveTowards(wep.transform.position, fencer.transform.position + ammoSlotsOffset[i], targetSpeed * Time.deltaTime);
            Vector3 targetPointDiff = fencer.target.tipSprite.transform.position - wep.transform.position;
            float newAngle = FPMath.AngleFromVector2(targetPointDiff.xy());
            wep.transform.localRotation = Quaternion.Euler(0, 0, newAngle + 180);
        }

        for(int i = 0;i < summonedWeapons.Count;++i)
        {
            FrostfireSpear wep = summonedWeapons.ToArray()[i];
            // Spears released for a shot stop following here.
            if (wep != null && wep.followPlayer)
            {
                // Queue position i maps to slot i: the front spear moves at 600 with full opacity,
                // the next at 500 with 0.75, and the third at 400 with 0.5, while each shrinks
                // from its spawn scale of 1.5 toward 0.85.
                float targetSpeed = (600f - (100f * i));
                wep.transform.position = Vector3.MoveTowards(wep.transform.position, wepSlots[i].transform.position, targetSpeed * Time.deltaTime);
                wep.transform.localScale = Vector3.MoveTowards(wep.transform.localScale, new Vector3(0.85f, 0.85f, 1f), 15 * Time.deltaTime);
                wep.wepSprite.SetOpacity(1f - (i * 0.25f));
                wep.transform.localRotation = wepSlots[i].transform.localRotation;
            }
        }

        if (summonCooldownValue > 0)
            summonCooldownValue -= Time.deltaTime;
    }

    protected override bool _HandleOnPlayerSpecialButtonPressed(ref string networkData)
    {
        // Stamina is charged first, even in the connected case that returns early below.
        fencer.CurrentStamina -= fencer.summonWepStaminaCost;
        // A fourth summon destroys the oldest spear first, which keeps the queue at three.
        if (summonedWeapons.Count == 3)
        {
            Destroy(summonedWeapons.Dequeue().gameObject);
        }

        int weaponType;
        string localName;
        // Empty data means a local press. Random.Range with int bounds gives 0 or 1, which picks
        // ice or fire, and the generated name is written back to networkData; when connected, the
        // method returns there without spawning.
        if (networkData == string.Empty)
        {
            weaponType = Random.Range(0, 2);
            localName = RemoteCtrlSE.GetNetworkName(weaponType == 0 ? "IceSpear" : "FireSpear", character.pInfo.remotePlayerNumber);
            networkData = localName;

            if (RemoteCtrl.connected)
            {
                return true;
            }
        }
        else
        {
            // Network data is a spear name: an IceSpear prefix selects ice and any other name
            // selects fire, and the name is reused as the object name.
            if (networkData.StartsWith("IceSpear"))
            {
                weaponType = 0;
            }
            else
            {
                weaponType = 1;
            }
            localName = networkData;
        }

        if (fencer.triggerSpecialAnimation)
            fencer.anim.SetTrigger("MovingCast");

        GameObject prefab = weaponType == 0 ? iceSpearPrefab : fireSpearPrefab;
        // The spear appears at the offset of the next free slot, which is the queue count before
        // enqueuing (0 to 2).
        GameObject newWepObject = GameObject.Instantiate(prefab, fencer.transform.position + ammoSlotsOffset[summonedWeapons.Count], Quaternion.Euler(0, 0, 0));
        fencer.summonEffect.Play(weaponType == 1);

        newWepObject.name = localName;
        FrostfireSpear newWep = newWepObject.GetComponent<FrostfireSpear>();
        newWep.transform.SetParent(transform);
        newWep.transform.localScale = new Vector3(1.5f, 1.5f, 1f);

        // Held spears stay harmless, with colliders and effects off, until WaitAndSpawnShot
        // releases them.
        newWep.isHarmful = false;
        newWep.shadow.enabled = false;
        newWep.player = character;
        newWep.EnableColliders(false);
        newWep.ToggleFrostFireEffects(false);

        if (RemoteCtrl.connected)
        {
            var newObj = RemoteCtrl.AddNetworkObject(newWep.gameObject, character.gameObject, localName);
            newObj.interpolationSpeed = 1f;
            newObj.errorCorrectionOnly = false;
            newObj.sendVelocity = true;
            newObj.positionEstimation = newWep.networkPositionEstimation;
            newObj.interpolationSpeed = newWep.networkInterpolationSpeed;
        }

        summonedWeapons.Enqueue(newWep);
        // Update counts this down, and CanSpecial refuses until it reaches zero.
        summonCooldownValue = fencer.summonCooldown;
        return true;
    }

    public override bool CanSpecial()
    {
        if(summonCooldownValue > 0f)
        {
            return false;
        }
        // Summoning is allowed only while moving, or at least 70% through a shot (shootT >= 0.7),
        // with enough stamina and no cooldown running.
        if(character.FSM.CurrentState != character.charStates.moving && character.FSM.CurrentState != character.charStates.shooting)
        {
            return false;
        }
        if(character.FSM.CurrentState == character.charStates.shooting)
        {
            CharShootingState currentState = character.charStates.shooting as CharShootingState;
            if(currentState.shootT < 0.7f)
            {
                return false;
            }
        }
        if(fencer.CurrentStamina < fencer.summonWepStaminaCost)
        {
            return false;
        }

        return true;
    }

    public override void Shoot(string in_name = "")
    {
        // CanShoot plays the no-ammo feedback and fails when the queue is empty, so Peek never
        // runs on an empty queue.
        if (!CanShoot()) return;

        FrostfireSpear wep = summonedWeapons.Peek();
        if (wep == null) return;

        // Networked spears are addressed by network ID, and other spears by object name.
        string weaponName = wep.networkObject ? wep.networkObject.networkID : wep.name;

        // A non-empty in_name marks a shot relayed from the network, which fires with no delay. A
        // local shot while connected is handed to RemoteCtrlSE.LocalShoot instead of firing here.
        // Offline shots wait character.shootDelay.
        if (in_name != string.Empty)
        {
            character.StartCoroutine(WaitAndSpawnShot(weaponName, 0));
        }
        else if (RemoteCtrl.connected)
        {
            RemoteCtrlSE.LocalShoot(character, weaponName, 0);
        }
        else
        {
            character.StartCoroutine(WaitAndSpawnShot(weaponName, character.shootDelay));
        }
    }

    public override bool CanShoot()
    {
        if(summonedWeapons.Count == 0)
        {
            // With an empty queue, flash the aim tip, pulse the first slot and the health bar, and
            // refuse the shot.
            character.target.PopTip();
            character.target.TintTip(new Color(1, 0.5882353f, 0.60784316f), 0.3f);
            PopNoAmmo();
            fencer.healthBar.PopAfterSpecial();
            return false;
        }

        return base.CanShoot();
    }

    protected override IEnumerator WaitAndSpawnShot(string name, float shootDelay)
    {
        FrostfireSpear wep = summonedWeapons.Peek();
        // Releasing the front spear from Update's follow loop leaves this coroutine as the only
        // thing moving it.
        wep.followPlayer = false;
        wep.ToggleFrostFireEffects(true);

        charged = character.isChargedShot;
        character.anim.SetBool("ChargedShot", charged);
        character.anim.SetFloat("Charged", charged ? 1 : 0);
        // The glide moves the spear toward the shoot point at 650 units per second for
        // character.shootDelay. If the spear is destroyed meanwhile, for example by a fourth
        // summon or by ResetSummonedWeapons, the coroutine ends without dequeuing.
        float lowerTime = character.shootDelay;
        while (lowerTime > 0f)
        {
            if (wep == null)
            {
                yield break;
            }
            else
            {
                wep.transform.position = Vector3.MoveTowards(wep.transform.position, fencer.shootPoint.position, 650f * Time.deltaTime);
                lowerTime -= Time.deltaTime;
                yield return null;
            }
        }
        if(!wep)
        {
            yield break;
        }

        wep.transform.position = fencer.shootPoint.position;
        wep.EnableColliders(true);

        // The spear is dequeued only after the glide, so it still counts toward the three while
        // moving.
        wep = summonedWeapons.Dequeue();
        character.pInfo.AddStat(PlayerInfo.PlayerStats.SHOT_COUNT, 1);
        
        SpawnShot(name, wep);
    }

    protected override void WeaponSpecificShoot(Weapon weapon)
    {
        Vector3 targetPointDiff = fencer.target.tipSprite.transform.position - weapon.transform.position;
        float newAngle = FPMath.AngleFromVector2(targetPointDiff.xy());
        weapon.anim.SetTrigger("Moving");
        // Rotation adds 180 when the facing direction is 1, while the shot itself uses the raw
        // angle to the aim tip.
        float addAngle = fencer.facingTargetDirection == 1 ? 180 : 0;
        weapon.transform.localRotation = Quaternion.Euler(0, 0, newAngle + addAngle);
        weapon.isHarmful = true;
        weapon.shadow.enabled = true;
        weapon.Shoot(newAngle, charged, true, true, character.statusEffects.defending);
    }

    public void PopNoAmmo()
    {
        // The running check keeps repeated empty shots from stacking pulses.
        if(_popRoutine == null)
        {
            _popRoutine = StartCoroutine(ExecutePopNoAmmo());
        }
    }

    IEnumerator ExecutePopNoAmmo()
    {
        // Slot 0 grows at 20 units per second until its x scale reaches 1.8, then shrinks until it
        // falls to 0.5, and then its saved color and scale are restored. Starting from scale 1,
        // that takes about 0.04 s up and 0.065 s down.
        Transform t = wepSlots[0].transform;
        Color startColor = wepSlots[0].wepSprite.color;
        Vector3 startScale = t.localScale;

        float growthFactor = 20;
        wepSlots[0].wepSprite.color = new Color(1, 0.5882353f, 0.60784316f, 0.7f);
        while (t.localScale.x < 1.8f)
        {
            t.localScale = t.localScale.Offset(Time.deltaTime * growthFactor, Time.deltaTime * growthFactor, 0f);
            yield return null;
        }

        while (t.localScale.x > 0.5f)
        {
            t.localScale = t.localScale.Offset(-Time.deltaTime * growthFactor, -Time.deltaTime * growthFactor, 0);
            yield return null;
        }

        wepSlots[0].wepSprite.color = startColor;
        t.localScale = startScale;

        _popRoutine = null;
    }

    public void ResetSummonedWeapons()
    {
        // This stops coroutines on this component only, such as the ammo pulse; shot glides run on
        // the character and end on their own once their spear is destroyed here.
        StopAllCoroutines();

        foreach (FrostfireSpear spear in summonedWeapons)
        {
            if (spear != null)
                Destroy(spear.gameObject);
        }

        summonedWeapons.Clear();
    }
}
