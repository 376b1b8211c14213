using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the shared visual effects. effectPrefabs is indexed by the effects enum, except
/// WEP_VS_WEP_CLASH, which is wepVsWepClashPrefab (the weapons look for its "(Clone)" to show one
/// clash at a time). aoeTelegraphPrefabs is indexed by aoeTelegraph; a telegraph prefab is drawn
/// for a radius of 1 and is scaled by the width and height asked for. Spawned effects and
/// telegraphs are removed after effectLifetime seconds.
/// </summary>
public class VFXManager : MonoBehaviour
{
	public enum effects
	{
		HIT_OBSTACLE_VFX,
		WEP_VS_WEP_CLASH,
		IMPACT_BIG,
		IMPACT_GROUND_SMOKE,
		SHOCKWAVE_CHARGE,
		SHOCKWAVE_SPARTAN_SHIELD,
		GROUND_RING,
		THROW_VFX
	}

	public enum aoeTelegraph
	{
		GENERIC,
		SHOCK
	}

	/// <summary>Effects that look different in each arena.</summary>
	[Serializable]
	public class ArenaBasedEffects
	{
		public StageInfo.Arenas arena;
		public GameObject smokePuffContinuousPrefab;
		public GameObject smokePuffGoUpAndDestroyPrefab;
		public List<Sprite> valkyrieSpearTrailSprites = new List<Sprite>();
		public Sprite snapTrailSprite;
	}

	public static VFXManager instance;

	public DamageType damageManager;
	public GameObject wepVsWepClashPrefab;
	public GameObject[] effectPrefabs = new GameObject[0];
	public GameObject[] aoeTelegraphPrefabs = new GameObject[0];
	public float effectLifetime = 2f;
	/// <summary>One entry per arena; an arena without one uses the first entry.</summary>
	public List<ArenaBasedEffects> arenaBasedEffects = new List<ArenaBasedEffects>();

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		if (transform.parent == null)
			DontDestroyOnLoad(gameObject);
		if (damageManager == null)
			damageManager = GetComponent<DamageType>();
	}

	GameObject Spawn(GameObject prefab, Vector3 position, float angle)
	{
		if (prefab == null)
			return null;
		GameObject eff = Instantiate(prefab, position, Quaternion.Euler(0f, 0f, angle));
		if (effectLifetime > 0f)
			Destroy(eff, effectLifetime);
		return eff;
	}

	public GameObject PlayEffect(effects effect, Vector3 position, float angle = 0)
	{
		GameObject prefab = effect == effects.WEP_VS_WEP_CLASH ? wepVsWepClashPrefab
			: (int)effect < effectPrefabs.Length ? effectPrefabs[(int)effect] : null;
		if (prefab == null)
			Debug.LogWarning("VFXManager: no prefab for " + effect);
		return Spawn(prefab, position, angle);
	}

	public void PlayAoeTelegraph(aoeTelegraph type, Vector3 position, float angle, float width, float height)
	{
		GameObject telegraph = Spawn((int)type < aoeTelegraphPrefabs.Length ? aoeTelegraphPrefabs[(int)type] : null, position, angle);
		if (telegraph != null)
			telegraph.transform.localScale = Vector3.Scale(telegraph.transform.localScale, new Vector3(width, height, 1f));
	}

	public ArenaBasedEffects GetArenaBasedEffects(StageInfo.Arenas arena)
	{
		ArenaBasedEffects found = arenaBasedEffects.Find(a => a.arena == arena);
		if (found == null && arenaBasedEffects.Count > 0)
			found = arenaBasedEffects[0];
		if (found == null)
		{
			Debug.LogWarning("VFXManager: no arena based effects");
			found = new ArenaBasedEffects { arena = arena };
		}
		return found;
	}
}
