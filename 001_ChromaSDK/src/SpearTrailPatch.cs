/*
 * Handles a ground patch left along a trail that, once started, shrinks away after its lifetime
 * and is recycled to the pool or destroyed. StartPatch registers it with a parent WeaponValkyrie,
 * if there is one, and starts ShrinkAndDestroy. SpecialUsed then arms it for 0.2 s, schedules the
 * feather burst and cuts the remaining life to 0.1 s. While armed, OnTriggerStay2D reports each
 * non-owner character to the parent WeaponValkyrie once. Touching a RiftZone hides the patch and
 * stops it arming, and RecycleToPool clears the per-use state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpearTrailPatch : MonoBehaviour
{
    public float lifetime;
    private bool isInRiver;
    [HideInInspector]
    public bool hasBeenUsed;
    private bool isHarmful;

    private Character _char;
    private Collider2D _coll;
    private SpriteRenderer _renderer;

    public ParticleSystem dirtSidesEmitter;
    public ParticleSystem feathersEmitter;
    public Material tintMaterial;
    private Material _defaultMaterial;

    /// <summary>
    /// Characters already reported during this use. It is cleared only in RecycleToPool.
    /// </summary>
    private List<Character> _playersHit = new List<Character>();

    /// <summary>
    /// Kept so SpecialUsed can replace the running shrink with a shorter one. Set to null when it
    /// finishes.
    /// </summary>
    private IEnumerator _shrinkRoutine;

    [HideInInspector]
    public Weapon sourceWeapon;

    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _coll = GetComponent<Collider2D>();
        if (_defaultMaterial == null)
        {
            // Reading .material gives this renderer its own instance. It is kept to restore after
            // BlinkColor's tint.
            _defaultMaterial = _renderer.material;
        }
        _renderer.SetOpacity(0.75f);
    }

    public void StartPatch(Character character)
    {
        _char = character;
        WeaponValkyrie valky = GetComponentInParent<WeaponValkyrie>();
        if(valky != null)
        {
            valky.trailPatches.Add(this);
            Weapon.SetDangerArea(sourceWeapon, transform.position, 30, 20, lifetime);
        }
        // Guards against a second StartPatch running two shrink routines.
        if (_shrinkRoutine == null)
        {
            _shrinkRoutine = ShrinkAndDestroy(lifetime);
            StartCoroutine(_shrinkRoutine);
        }
    }

    public void SpecialUsed(float timeToTrigger)
    {
        if (!hasBeenUsed)
        {
            hasBeenUsed = true;
            // Inside a rift zone the use is consumed, but nothing explodes and the patch keeps its
            // full lifetime.
            if (isInRiver)
            {
                return;
            }
            isHarmful = true;
            // The patch is harmful only for 0.2 s from the use, while the feathers play after
            // timeToTrigger.
            Invoke("ToggleHarmfulOff", 0.2f);
            Invoke("PlayExplosion", timeToTrigger);
            if (!isInRiver)
            {
                StartCoroutine(BlinkColor());
            }
            if (_shrinkRoutine != null)
            {
                StopCoroutine(_shrinkRoutine);
                // Only replaced if a shrink is still pending. The patch then fades after 0.1 s
                // instead of its lifetime.
                _shrinkRoutine = ShrinkAndDestroy(0.1f);
                StartCoroutine(_shrinkRoutine);
            }
        }
    }

    void PlayExplosion()
    {
        feathersEmitter.randomSeed = (UInt32)System.Environment.TickCount;
        feathersEmitter.PlayFP();
    }

    void ToggleHarmfulOff()
    {
        isHarmful = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "RiftZone" && !isInRiver)
        {
            isInRiver = true;
            _renderer.SetOpacity(0);
            _coll.enabled = false;
        }
        // Uses Stay rather than Enter, so characters already standing on the patch when it becomes
        // harmful are caught.
        if(other.tag == "Player" && isHarmful)
        {
            Character ch = other.GetComponentInParent<Character>();
            if(ch == _char)
            {
                return;
            }
            foreach(Character p in _playersHit)
            {
                if(p == ch)
                {
                    return;
                }
            }
            _playersHit.Add(ch);
            WeaponValkyrie val = GetComponentInParent<WeaponValkyrie>();
            val.OnPlayerHit(ch);
        }
    }
    
    private IEnumerator ShrinkAndDestroy(float lifetime)
    {
        yield return null;
        if (!isInRiver)
        {
            dirtSidesEmitter.PlayFP();
        }
        yield return new WaitForSeconds(lifetime);
        // Each frame lowers the y scale by 0.035 and the alpha by 0.025 until the scale is 0.2 or
        // less. From scale 1 that takes 23 frames, and alpha falls from 0.75 to about 0.175.
        while (transform.localScale.y > 0.2f)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - 0.035f, transform.localScale.z);
            _renderer.SetOpacity(_renderer.color.a - 0.025f);
            yield return null;
        }
        _shrinkRoutine = null;
        Kill();
    }

    void Kill()
    {
        // Only unused patches are removed from trailPatches here.
        if (!hasBeenUsed)
        {
            WeaponValkyrie valky = GetComponentInParent<WeaponValkyrie>();
            if (valky != null)
            {
                valky.trailPatches.Remove(this);
            }
        }
        FPPoolObject poolObj = gameObject.GetComponent<FPPoolObject>();
        if (poolObj != null)
        {
            FPPoolManager.instance.RecycleObject(poolObj);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void InitFromPool()
    {

    }

    /// <summary>
    /// Restores everything a use changes, so a pooled patch behaves like a new one.
    /// </summary>
    public void RecycleToPool()
    {
        transform.position = FPPoolManager.instance.transform.position;
        transform.localScale = Vector3.one;
        _renderer.SetOpacity(0.75f);
        _char = null;
        hasBeenUsed = false;
        isInRiver = false;
        isHarmful = false;
        _coll.enabled = true;
        _playersHit.Clear();
    }

    public IEnumerator BlinkColor()
    {
        // Tints for 0.075 s, then restores the material saved in Awake.
        _renderer.material = tintMaterial;
        yield return new WaitForSeconds(0.075f);
        _renderer.material = _defaultMaterial;
    }
}
