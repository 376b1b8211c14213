/*
 * Keeps a short history of a character's collider positions, blocking window, recent weapon hits,
 * stoppable coroutines and confirmations, so that a hit reported for a past server time can be
 * checked against where the character was then. Update must be called regularly. It appends a
 * snapshot of the network colliders and drops entries that have aged past fixed windows. WasHit
 * reads those snapshots, and Rollback stops coroutines that PushRollbackItem registered under an
 * id. Notify records an id that WaitForSecondsOrNotify polls, so a wait can end early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Coroutine yield object that keeps waiting until totalTime seconds of Time.time have passed or
/// the history reports damageId as notified, whichever comes first.
/// </summary>
public class WaitForSecondsOrNotify : IEnumerator {
	float t0;
	float totalTime;
	float elapsed;
	int damageId;
	NetworkHistory_Character history;

	public WaitForSecondsOrNotify(float time, NetworkHistory_Character inHistory, int inDamageId) {
		t0 = Time.time;
		totalTime = time;
		elapsed = 0;
		history = inHistory;
		damageId = inDamageId;
	}

	public object Current { get { return elapsed; } }

	public bool MoveNext() {
		// A confirmation ends the wait before the timer is checked; with a null history only the
		// timer applies.
		if(history != null && history.isNotified(damageId)) {
			return false;
		}

		// Measured in local Time.time, not server time: started at 3.0 with time 0.5, MoveNext
		// first returns false on a frame at or after 3.5.
		elapsed = Time.time - t0;
		return elapsed < totalTime;
	}

	public void Reset() {
		t0 = Time.time;
		elapsed = 0;
	}
}

public class NetworkHistory {
}
	
public class NetworkHistory_Character : NetworkHistory {	

	class CRElem {
		public int id;
		public double time;
		public Coroutine cr;
		public MonoBehaviour obj;
	}

	class WeaponHit {
		public double serverTime;
		public string weaponName;
	}

	class Confirmation {
		public int id;
		public double time;
	}

	class ColliderInfo {
		public Vector2 position;
		public float radius;
	}

	class ColliderHistory {
		public double time;
		public ColliderInfo[] info;
	}

	public double blockStartTime;
	public double blockEndTime;

	List<WeaponHit> weaponHits;
	List<CRElem> rollbacks;
	List<Confirmation> confirmed;
	List<ColliderHistory> colliderHistory;

	public NetworkHistory_Character() {
		blockStartTime = blockEndTime = 0;

		rollbacks = new List<CRElem>();
		confirmed = new List<Confirmation>();
		colliderHistory = new List<ColliderHistory>();
		weaponHits = new List<WeaponHit>();
	}

	/// <summary>
	/// True when serverTime is in the closed interval from start to end, so start 10 and end 20
	/// give true for 10 through 20.
	/// </summary>
	public bool WasBlocking(double serverTime) {
		if (serverTime >= blockStartTime) {
			if (serverTime <= blockEndTime || blockEndTime < blockStartTime) {// if blockEndTime < blockStartTime (I.E it hasent updated yet) -> it is blocking
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns true at once if AddHit recorded the same weapon name. Otherwise it rebuilds collider
	/// positions at serverTime from the snapshots and tests each against the sphere. minDist gets
	/// the smallest centre distance among colliders tested before a hit, or among all of them on a
	/// miss.
	/// </summary>
	public bool WasHit(Character character, double serverTime, Vector3 position, float radius, string weaponName, out float minDist) {
		minDist = float.MaxValue;

		if(weaponName != string.Empty) {
			foreach(var w in weaponHits) {
				if(w.weaponName == weaponName) {
					return true;
				}
			}
		}

		ColliderHistory lastValid = null;
		ColliderHistory lastInvalid = null;
		ColliderHistory nextValid = null;

		// Update appends snapshots in call order, so the scan stops at the first one at or after
		// serverTime, and lastInvalid trails as the latest earlier one.
		foreach(var h in colliderHistory) {
			if(h.time == serverTime) {
				lastValid = h;
				nextValid = h;
				break;
			}
			else if(h.time > serverTime) {
				if(lastInvalid != null) {
					lastValid = lastInvalid;
					nextValid = h;
				}
				else {
					lastValid = h;
					nextValid = h;
				}

				break;
			}

			lastInvalid = h;
		}

		// Every snapshot is older than serverTime, so live positions are used without
		// interpolation.
		if(lastValid == null && lastInvalid != null) {
			lastValid = GetCurrentHistory(character);
		}

		if(lastValid != null) {
			double dT = 0;
			if(nextValid != null) {
				dT = nextValid.time - lastValid.time;
			}

			for(int i = 0; i < lastValid.info.Length; ++i) {
				Vector2 pos = lastValid.info[i].position;

				if(dT > 0) {
					// Snapshots at 100 and 150 with serverTime 120 give dT 50 and frac 0.4, moving
					// each collider 40% of the way. nextValid.info is indexed by the same i, so
					// both snapshots need equal collider counts.
					float frac = (float)((serverTime - lastValid.time) / dT);
					pos += (nextValid.info[i].position - lastValid.info[i].position) * frac;
				}

				float dist = (pos - position.xy()).magnitude;

				// Touching counts: the distance may equal the sum of both radii.
				if(dist <= radius + lastValid.info[i].radius) {
					return true;
				}

				minDist = Mathf.Min(minDist, dist);
			}
		}
		else { // nincs eleg adat, nem rollbackeljuk
			return true;
		}

		return false;
	}

	public void PushRollbackItem(int id, MonoBehaviour obj, Coroutine cr) {
		if(obj != null && cr != null) {
			CRElem e = new CRElem();
			e.id = id;
			e.cr = cr;
			e.obj = obj;
			e.time = RemoteCtrl.GetServerTime();

			rollbacks.Add(e);
		}
	}

	/// <summary>
	/// Stops every coroutine registered with this id, duplicates included, then forgets them.
	/// </summary>
	public void Rollback(int id) {
		foreach(var r in rollbacks) {
			if(r.id == id) {
				r.obj.StopCoroutine(r.cr);
			}
		}

		rollbacks.RemoveAll(x => x.id == id);
	}

	public bool isNotified(int id) {
		var n = confirmed.Find(x => x.id == id);

		if (n == null) {
			return false;
		}

		return true;
	}

	public void Notify(int id) {
		var n = new Confirmation();
		n.id = id;
		n.time = RemoteCtrl.GetServerTime();

		confirmed.Add(n);
	}

	public void Update(Character character) {
		double serverTime = RemoteCtrl.GetServerTime();

		if (character.networkColliders != null) {
			ColliderHistory current = GetCurrentHistory(character);

			colliderHistory.Add(current);
		}

		// Weapon hits expire after only 400 server-time units, so WasHit's weapon shortcut covers
		// only recent hits.
		confirmed.RemoveAll(x => x.time < serverTime - 2000);
		rollbacks.RemoveAll(x => x.time < serverTime - 2000);
		colliderHistory.RemoveAll(x => x.time < serverTime - 2000);
		weaponHits.RemoveAll(x => x.serverTime < serverTime - 400);
	}

	/// <summary>
	/// Precondition: networkColliders must be set, which Update checks but WasHit does not.
	/// </summary>
	ColliderHistory GetCurrentHistory(Character character) {
		double serverTime = RemoteCtrl.GetServerTime();
		ColliderHistory current = new ColliderHistory();
		current.time = serverTime;
		current.info = new ColliderInfo[character.networkColliders.Length];

		for(int i = 0; i < character.networkColliders.Length; ++i) {
			ColliderInfo info = new ColliderInfo();
			info.position = character.networkColliders[i].transform.position.xy();
			info.radius = character.networkColliders[i].radius;

			current.info[i] = info;
		}

		return current;
	}

	public void AddHit(double serverTime, string weapon) {
		WeaponHit hit = new WeaponHit();
		hit.serverTime = serverTime;
		hit.weaponName = weapon;

		weaponHits.Add(hit);
	}
};

public class NetworkHistory_Weapon : NetworkHistory {
	
}
