// The settings and parts of the arenas' hazards as their prefabs carry them (blank art): icicle
// storms on Snow, poison throws on DreadGrove, soldiers on the ForsakenShips decks, the block
// power-up, the timed heal power-up, the stands' teams; and the weather's pooled falling leaves.
// Only objects and settings: the behaviour is the game's (SnowArena, ForestArena, ShipsArena...).
using UnityEngine;

public static class Arenas
{
	/// <summary>Adds the arena's hazards under its root (before the prefab is filled).</summary>
	public static void Dress(ArenaEvents arena)
	{
		Transform root = arena.transform;
		arena.recoverBlockPUP = PowerUp(global::PowerUp.PowerUpType.RECOVER_BLOCK);
		if (arena.GetType() != typeof(ArenaEvents))
		{
			// The fight arenas (not the tutorial's) drop a heal power-up over the middle every 12-20 s.
			PupSpawner pups = Kit.Go("PupSpawner", root, typeof(Animator)).AddComponent<PupSpawner>();
			pups.pupsToSpawn = new[] { PowerUp(global::PowerUp.PowerUpType.HP_RECOVER).gameObject };
			pups.pupSpawnInterval = new Vector2(12f, 20f);
			pups.spawnPoint = Kit.Go("PupSpawnPoint", pups.transform).transform;
			pups.spawnPoint.position = new Vector3(0f, 80f, 0f);
			pups.gameObject.AddComponent<NetworkObjectPrefs>().networkID = "PupSpawner";   // its id with the match's server
		}
		foreach (CrowdSpot spot in arena.team2CrowdParent.GetComponentsInChildren<CrowdSpot>())
			spot.team = 2;
		foreach (CrowdSpot spot in arena.team1CrowdParent.GetComponentsInChildren<CrowdSpot>())
			spot.team = 1;
		SnowArena snow = arena as SnowArena;
		if (snow != null)
		{
			snow.snowStormData.snowStormInterval = new Vector2(8f, 12f);
			snow.snowStormData.iciclePrefab = IciclePrefab();
			snow.snowStormData.leftTopPoints = Points(root, "IcicleLeft", -250f);
			snow.snowStormData.rightTopPoints = Points(root, "IcicleRight", 130f);
			snow.snowStormData.icicleConfigs = new SnowArena.IcicleConfig[0];
		}
		ForestArena forest = arena as ForestArena;
		if (forest != null)
		{
			forest.initialTime = 5f;
			forest.poisonTimer = new RangedFloat { minValue = 6f, maxValue = 10f };
			GameObject pool = Kit.Go("PoisonPool", null, typeof(CircleCollider2D));
			pool.GetComponent<CircleCollider2D>().isTrigger = true;
			pool.GetComponent<CircleCollider2D>().radius = 20f;
			PoisonPool pp = pool.AddComponent<PoisonPool>();
			pp.img = Kit.Add<SpriteRenderer>(pool.transform, "Img");
			pp.puddleCollider = pool.GetComponent<CircleCollider2D>();
			GameObject projectile = Kit.Prefab(pool);
			forest.poisonSpawners = new PoisonSpawner[2];
			for (int s = 0; s < 2; s++)
			{
				float side = s == 0 ? -1f : 1f;
				PoisonSpawner spawner = Kit.Add<PoisonSpawner>(root, "PoisonSpawner" + s);
				spawner.transform.position = new Vector3(300f * side, 160f, 0f);
				spawner.poisonProjectilePrefab = projectile;
				spawner.spawns = new PoisonSingleSpawn[2];
				for (int i = 0; i < 2; i++)
				{
					PoisonSingleSpawn one = Kit.Add<PoisonSingleSpawn>(spawner.transform, "Spawn" + i);
					one.delay = 0.3f * i;
					one.finishPoint = Kit.Go("Finish" + i, one.transform).transform;
					one.finishPoint.position = new Vector3(120f * side, i == 0 ? 0f : -80f, 0f);
					spawner.spawns[i] = one;
				}
				forest.poisonSpawners[s] = spawner;
			}
		}
		if (arena is ShipsArena)
			for (int i = 0; i < 4; i++)
			{
				// Two soldiers on each deck edge; the right-hand ones (alternate colour) push the other way.
				GameObject soldier = Kit.Go("Soldier" + i, root, typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D));
				soldier.transform.position = new Vector3(-150f + 100f * i, -170f, 0f);
				soldier.GetComponent<BoxCollider2D>().isTrigger = true;
				soldier.GetComponent<BoxCollider2D>().size = new Vector2(40f, 30f);
				soldier.AddComponent<ShipsSoldier>().isAlternateColor = i >= 2;
			}
	}

	static Transform[] Points(Transform root, string name, float x)
	{
		Transform[] points = new Transform[6];
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = Kit.Go(name + i, root).transform;
			points[i].position = new Vector3(x + 40f * (i % 3), 120f - 100f * (i / 3), 0f);
		}
		return points;
	}

	/// <summary>
	/// An icicle drop: the spawner (shadow, warning) and the icicle obstacle, which breaks after
	/// 20 damage (the next storm shatters the icicles still standing).
	/// </summary>
	static GameObject IciclePrefab()
	{
		GameObject root = Kit.Go("IcicleDrop", null);
		Kit.Go("AI", root.transform, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().isTrigger = true;
		GameObject ice = Kit.Go("Icicle", root.transform, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PolygonCollider2D));
		Icicle icicle = ice.AddComponent<Icicle>();
		icicle.isDestructible = true;
		icicle.HP = 20f;
		icicle.stumbleCollider = Kit.Go("Stumble", ice.transform, typeof(BoxCollider2D));
		icicle.debrisPrefab = icicle.bigDebrisPrefab = Debris();
		IcicleSpawn spawn = root.AddComponent<IcicleSpawn>();
		spawn.icicle = icicle;
		spawn.shadow = Kit.Add<SpriteRenderer>(root.transform, "Shadow");
		spawn.warningAnim = Kit.Add<SpriteAnimation>(root.transform, "Warning");
		return Kit.Prefab(root);
	}

	static GameObject debris;

	/// <summary>A pooled piece of debris with its fake height.</summary>
	static GameObject Debris()
	{
		if (debris != null)
			return debris;
		GameObject d = Kit.Go("Debris", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(FPPoolObject));
		ShadowObj so = d.AddComponent<ShadowObj>();
		so.obj = Kit.Add<SpriteRenderer>(d.transform, "Obj");
		so.shadow = Kit.Add<SpriteRenderer>(d.transform, "Shadow");
		so.coll = d.GetComponent<CircleCollider2D>();
		return debris = Kit.Prefab(d);
	}

	/// <summary>A power-up prefab: an orb (tagged for hits, 10 HP) floating over its shadow.</summary>
	public static PowerUp PowerUp(PowerUp.PowerUpType type)
	{
		GameObject go = Kit.Go(type.ToString(), null);
		PowerUp pup = go.AddComponent<PowerUp>();
		pup.powerUpType = type;
		pup.moveType = global::PowerUp.PuPMovementType.NO_MOVEMENT;
		pup.HP = 10;
		pup.powerUpObj = Kit.Go("Orb", go.transform, typeof(SpriteRenderer), typeof(CircleCollider2D)).transform;
		pup.powerUpObj.tag = "PowerUp";
		pup.powerUpObj.GetComponent<CircleCollider2D>().isTrigger = true;
		pup.powerUpObj.GetComponent<CircleCollider2D>().radius = 20f;
		pup.shadowObj = Kit.Go("Shadow", go.transform, typeof(SpriteRenderer)).transform;
		Kit.Prefab(go);
		return pup;
	}

	/// <summary>A pooled falling leaf (or flake): the leaf sprite drops to its shadow.</summary>
	public static GameObject Leaf(string name)
	{
		GameObject go = Kit.Go(name, null, typeof(FPPoolObject));
		WindLeaf leaf = go.AddComponent<WindLeaf>();
		leaf.leaf = Kit.Go("Leaf", go.transform, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>();
		leaf.shadow = Kit.Go("Shadow", go.transform, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>();
		return Kit.Prefab(go);
	}
}
