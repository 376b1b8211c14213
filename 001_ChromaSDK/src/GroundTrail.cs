/*
 * Spawns ground trail sprites behind a character. StartTrail binds the character and picks the
 * trail sprite for the selected arena. After that, Update checks the character's base-layer
 * animator state every frame. It spawns one sprite per frame at the character's trail point during
 * SnapSide, and at the character's own position during Hit or a successful Block. Until StartTrail
 * runs, _char is null and nothing spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundTrail : MonoBehaviour 
{
	Character _char;

	[SerializeField] public GameObject trailPrefab;
	Sprite _trailSprite;

	void Update()
	{
		if(_char != null)
		{
			Vector3? trailPosition = null;
			AnimatorStateInfo currentAnimState = _char.anim.GetCurrentAnimatorStateInfo(0);
			if(currentAnimState.IsName("Base.SnapSide"))
			{
				trailPosition = _char.trailPosition.transform.position;
				InstatiateTrail(trailPosition.Value);
			}
			else if(currentAnimState.IsName("Base.Hit") || (currentAnimState.IsName("Base.Block") && _char.anim.GetFloat("SuccessBlock") > 0.5f))
			{
				trailPosition = new Vector3(_char.transform.position.x, _char.transform.position.y, _char.transform.position.z);
				InstatiateTrail(trailPosition.Value);
			}
		}
	}

	void InstatiateTrail(Vector3 pos)
	{
		// Each trail object comes from FPPoolManager and is given the arena sprite and the spawn
		// position.
		GameObject tempTrail = FPPoolManager.instance.GetObject(trailPrefab).gameObject;

		tempTrail.GetComponent<SpriteRenderer>().sprite = _trailSprite;
		tempTrail.transform.position = pos;
	}

	public void StartTrail(Character c)
	{
		_char = c;
		var arenaEffects = VFXManager.instance.GetArenaBasedEffects(GameManager.instance.stageInfo.selectedArena);
		// _trailSprite is set together with _char, so no spawn can happen before a sprite is
		// chosen.
		_trailSprite = arenaEffects.snapTrailSprite;

		StartCoroutine(WaitToGetName());
	}

	IEnumerator WaitToGetName()
	{
		yield return new WaitForSeconds(1);

		string clone = "(Clone)";
		string newName = this.gameObject.name;
		// Cuts the last seven characters, the length of "(Clone)": "GroundTrail(Clone)" becomes
		// "GroundTrail-" plus the name of the character's parent. A name shorter than seven
		// characters makes Remove throw.
		newName =  newName.Remove(newName.Length - clone.Length);

		newName += "-" + _char.transform.parent.gameObject.name;
		this.gameObject.name = newName;
	}

	/// <summary>
	/// Spawns a trail only for the SnapSide state, the same as the first branch of Update.
	/// </summary>
	void UpdateTrailFromSnapMovement()
	{
		if(_char != null)
		{
			AnimatorStateInfo currentAnimState = _char.anim.GetCurrentAnimatorStateInfo(0);
			if(currentAnimState.IsName("Base.SnapSide"))
				InstatiateTrail(_char.trailPosition.transform.position);
		}
	}

	void UpdateTrailFromRecoil()
	{
		if(_char != null)
		{
			AnimatorStateInfo currentAnimState = _char.anim.GetCurrentAnimatorStateInfo(0);
			if(currentAnimState.IsName("Base.Hit") || (currentAnimState.IsName("Base.Block") && _char.anim.GetFloat("SuccessBlock") > 0.5f))
			{
				Vector3 spawnPos = new Vector3(_char.transform.position.x, _char.transform.position.y, _char.transform.position.z);
			}
		}
	}

	IEnumerator CheckForTrailEnd()
	{
		yield return null;
	}
}
