using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decides for an AI fighter (the AIController carries the decisions out): where to walk (around
/// where it started, away from the danger areas weapons announce), where to aim (the nearest
/// opponent, with a random error), when to throw (at each decision, by aggression, once the aim
/// has been on the opponent for lockTime) and how to answer an incoming weapon (block or roll,
/// after reactionTime).
/// </summary>
public class AIBrain : MonoBehaviour
{
	public AIParameters config;
	[HideInInspector] public PlayerInfo playerInfo;

	[HideInInspector] public Vector2 moveDirection;
	[HideInInspector] public Vector2 aimDirection;
	[HideInInspector] public bool aimLocked;
	[HideInInspector] public bool wantsThrow;
	[HideInInspector] public bool wantsCharge;
	/// <summary>Block now (raised once per incoming weapon; the controller clears it).</summary>
	[HideInInspector] public bool wantsBlock;
	/// <summary>Roll toward dodgeDirection (kept while the weapon is still coming).</summary>
	[HideInInspector] public bool wantsDodge;
	[HideInInspector] public Vector2 dodgeDirection;
	/// <summary>The answers the controller may give now (its decision flags).</summary>
	[HideInInspector] public bool canBlock = true, canDodge = true;

	/// <summary>Seconds ahead within which an incoming weapon is answered.</summary>
	const float ThreatWindow = 0.6f;
	/// <summary>A block is raised this many seconds before the weapon arrives, so it is still up then.</summary>
	const float BlockLead = 0.3f;

	class Danger
	{
		public Weapon weapon;
		public bool fromWeapon;
		public Vector2 a, b;
		public float radius, level, until;
	}

	readonly List<Danger> dangers = new List<Danger>();
	float nextDecision, threatSeenAt = -1f, aimOnSince = -1f, aimError;
	Weapon threat, answeredThreat;
	bool blockThreat;
	Vector2? home;

	void Awake()
	{
		if (!config)
			config = ScriptableObject.CreateInstance<AIParameters>();
	}

	void OnEnable()
	{
		Weapon.setDangerArea += HandleDangerArea;
		Weapon.setDangerLine += HandleDangerLine;
	}

	void OnDisable()
	{
		Weapon.setDangerArea -= HandleDangerArea;
		Weapon.setDangerLine -= HandleDangerLine;
	}

	void HandleDangerArea(Weapon weapon, Vector3 pos, float radius, float dangerLevel, float time)
	{
		AddDanger(weapon, pos, pos, radius, dangerLevel, time);
	}

	void HandleDangerLine(Weapon weapon, Vector3 p1, Vector3 p2, float radius, float dangerLevel, float time)
	{
		AddDanger(weapon, p1, p2, radius, dangerLevel, time);
	}

	/// <summary>
	/// A weapon has one danger at a time: a new one replaces it, a level of 0 or less clears it.
	/// A time of 0 lasts until cleared (or the weapon is gone).
	/// </summary>
	void AddDanger(Weapon weapon, Vector2 a, Vector2 b, float radius, float level, float time)
	{
		if (weapon)
			dangers.RemoveAll(d => d.weapon == weapon);
		if (level > 0f)
			dangers.Add(new Danger { weapon = weapon, fromWeapon = weapon, a = a, b = b, radius = radius, level = level, until = time > 0f ? Time.time + time : float.MaxValue });
	}

	/// <summary>Sum of the danger levels whose area reaches the point.</summary>
	float DangerAt(Vector2 p)
	{
		float sum = 0f;
		foreach (Danger d in dangers)
		{
			Vector2 ab = d.b - d.a;
			float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - d.a, ab) / ab.sqrMagnitude) : 0f;
			if ((d.a + ab * t - p).magnitude < d.radius + config.agentHeight * 0.5f)
				sum += d.level;
		}
		return sum;
	}

	void Update()
	{
		Character me = playerInfo && playerInfo.charController ? playerInfo.charController.character : null;
		if (!me)
			return;

		dangers.RemoveAll(d => Time.time > d.until || (d.fromWeapon && !d.weapon));

		if (!home.HasValue)
			home = me.transform.position;

		Character enemy = NearestEnemy(me);
		if (Time.time >= nextDecision)
		{
			nextDecision = Time.time + config.decisionDelay * Random.Range(0.75f, 1.25f);
			Decide(me, enemy);
		}

		// Aim: toward the opponent, turned by this decision's error.
		if (enemy)
		{
			Vector2 toEnemy = enemy.charCenter.position - me.shootPoint.position;
			aimDirection = FPMath.RotateVector2(toEnemy.normalized, aimError);
			bool onTarget = Vector2.Angle(FPMath.Vector2FromAngle(me.shootPointAngle), aimDirection) < 10f;
			if (!onTarget)
				aimOnSince = -1f;
			else if (aimOnSince < 0f)
				aimOnSince = Time.time;
			aimLocked = onTarget && Time.time - aimOnSince >= config.lockTime;
		}
		else
		{
			aimLocked = false;
			wantsThrow = false;
		}

		UpdateThreat(me);
	}

	void Decide(Character me, Character enemy)
	{
		aimError = Random.Range(-config.targetError, config.targetError);

		// The least dangerous of a few points around home; nowhere to go when already close.
		Vector2 pos = me.transform.position;
		Vector2 goal = pos;
		float best = DangerAt(pos);
		for (int i = 0; i < 5; i++)
		{
			Vector2 p = home.Value + new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * config.wanderRadius;
			float danger = DangerAt(p);
			if (danger < best || (danger == best && i == 0))
			{
				best = danger;
				goal = p;
			}
		}
		Vector2 way = goal - pos;
		moveDirection = way.magnitude > 5f ? way.normalized : Vector2.zero;

		if (enemy && Random.Range(0f, 1f) < config.aggression)
		{
			wantsThrow = true;
			wantsCharge = Random.Range(0f, 1f) < config.chargeChance;
		}
	}

	Character NearestEnemy(Character me)
	{
		Character nearest = null;
		float bestDist = float.MaxValue;
		foreach (Character c in FindObjectsOfType<Character>())
		{
			if (c == me || c.currentHP <= 0 || (c.pInfo && me.pInfo && c.pInfo.team == me.pInfo.team))
				continue;
			float dist = (c.transform.position - me.transform.position).magnitude;
			if (dist < bestDist)
			{
				bestDist = dist;
				nearest = c;
			}
		}
		return nearest;
	}

	/// <summary>
	/// The harmful opponent weapon that will pass within agentHeight (plus half its AI size) of the
	/// fighter soonest, within ThreatWindow seconds, going by the velocity the weapon measures for
	/// the AI.
	/// </summary>
	void UpdateThreat(Character me)
	{
		Vector2 center = me.charCenter.position;
		Weapon found = null;
		float soonest = ThreatWindow;
		Vector2 side = Vector2.zero;
		foreach (Weapon w in FindObjectsOfType<Weapon>())
		{
			if (!w.isHarmful || !w.player || w.player == me || (w.player.pInfo && me.pInfo && w.player.pInfo.team == me.pInfo.team))
				continue;

			Vector2 v = w.estimatedVelocity;
			float speed = v.magnitude;
			if (speed < 1f)
				continue;

			Vector2 dir = v / speed;
			Vector2 rel = center - (Vector2)w.transform.position;
			float along = Vector2.Dot(rel, dir);
			float time = along / speed;
			if (along <= 0f || time >= soonest)
				continue;

			Vector2 miss = rel - dir * along;
			if (miss.magnitude < config.agentHeight + w.GetWeaponSizeForAI() * 0.5f)
			{
				found = w;
				soonest = time;
				// Roll across the weapon's path, to the side the fighter already is on.
				Vector2 across = new Vector2(-dir.y, dir.x);
				side = Vector2.Dot(miss, across) >= 0f ? across : -across;
			}
		}

		if (!found)
		{
			threat = null;
			threatSeenAt = -1f;
			wantsDodge = false;
			return;
		}

		if (found != threat)
		{
			threat = found;
			threatSeenAt = Time.time;
			blockThreat = canBlock && (!canDodge || Random.Range(0f, 1f) < config.blockChance);
		}
		dodgeDirection = side;

		if (Time.time - threatSeenAt < config.reactionTime)
			return;

		if (!blockThreat)
			wantsDodge = true;
		else if (answeredThreat != threat && soonest <= BlockLead)
		{
			wantsBlock = true;
			answeredThreat = threat;
		}
	}
}
