// The project's assets as blank placeholders (no art exists): the prefabs and assets the game's
// dictionaries and serialized fields hand out, carrying the components its code expects of them.
// Made once per world (Make) and kept as assets (EngineLoop.MarkAsset), so scene loads keep them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Assets
{
	public static Assets Current { get; private set; }

	public readonly Dictionary<string, Object> characters = new Dictionary<string, Object>();
	public readonly Dictionary<string, Object> stages = new Dictionary<string, Object>();
	public readonly Dictionary<string, Object> weather = new Dictionary<string, Object>();
	public readonly Dictionary<string, Object> ai = new Dictionary<string, Object>();
	/// <summary>Character name → portrait animator controller (ScoreUI's "Characters" dictionary).</summary>
	public readonly Dictionary<string, Object> portraits = new Dictionary<string, Object>();
	public readonly List<AudioClip> sfx = new List<AudioClip>();
	public readonly List<AudioClip> music = new List<AudioClip>();
	public GameObject weatherManager, storyManager, charInfoPanel, effect, crowdMember, notificationCell;
	public TextAsset version, english, portuguese, story, credits;

	/// <summary>Sound effects and music the game asks SoundManager for by name.</summary>
	static readonly string[] sfxNames = { "game", "pressToStart", "strikersAnounce", "slowMoIn", "slowMoOut", "uiBack", "uiDeny", "uiHover", "uiHoverChar", "uiJoinChar", "uiLockChar", "uiSelect", "uiSelectChar", "uiSwitch" };
	static readonly string[] musicNames = { "menuStrongIntro", "menuStrong", "arena1", "arena2", "arena3", "arena4" };

	public static Assets Make()
	{
		Current = new Assets();
		// Assets get no messages: made inside Deferred and marked before it returns.
		EngineLoop.Deferred(Current.Build);
		return Current;
	}

	/// <summary>Where the data files ship (001_ChromaSDK/src/Data), found from the working or program directory up.</summary>
	static string DataDir()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (string d = start; d != null; d = Path.GetDirectoryName(d))
				if (Directory.Exists(Path.Combine(d, "001_ChromaSDK", "src", "Data")))
					return Path.Combine(d, "001_ChromaSDK", "src", "Data");
		throw new DirectoryNotFoundException("001_ChromaSDK/src/Data");
	}

	static TextAsset Data(string dir, string file)
	{
		return Kit.Text(Path.GetFileNameWithoutExtension(file), File.ReadAllText(Path.Combine(dir, file)));
	}

	void Build()
	{
		string dir = DataDir();
		version = Data(dir, "version.txt");
		english = Data(dir, "eng.xml");
		portuguese = Data(dir, "por.xml");
		story = Data(dir, "story.xml");
		credits = Data(dir, "credits.xml");

		foreach (string n in sfxNames)
			sfx.Add(Kit.Clip(n, 0.5f));
		foreach (string n in musicNames)
			music.Add(Kit.Clip(n, 30f));

		// The replayed prefabs (fighters, weapons, effects) carry a Replayable, which records them and their children.
		effect = Kit.Prefab(Kit.Go("Effect", null, typeof(SpriteRenderer), typeof(Animator), typeof(ParticleSystem), typeof(FPPoolObject), typeof(Replayable)));
		notificationCell = Kit.Prefab(Kit.Go("NotificationCell", null, typeof(RectTransform), typeof(NotificationCell)));
		crowdMember = Kit.Prefab(Kit.Go("CrowdMember", null, typeof(SpriteRenderer), typeof(Animator), typeof(SpriteColorRemap), typeof(CrowdMember)));

		Character("Valkyrie", typeof(Valkyrie), typeof(WeaponValkyrie), typeof(Spear), typeof(Spear));
		Character("Spartan", typeof(Spartan), typeof(WeaponSpartan), typeof(SpartanShield), typeof(SpartanShield));
		Character("Barbarian", typeof(Barbarian), typeof(WeaponBarbarian), typeof(Knife), typeof(Knife));
		Character("Archer", typeof(Archer), typeof(WeaponArcher), typeof(Arrow), typeof(ArrowBomb));
		Character("Knight", typeof(Knight), typeof(WeaponKnight), typeof(SwordLance), typeof(SwordLance));
		Character("Viking", typeof(Viking), typeof(WeaponViking), typeof(Axe), typeof(Axe));
		Character("Fencer", typeof(Fencer), typeof(WeaponFencer), typeof(FrostfireSpear), typeof(FrostfireSpear));
		Character("Ninja", typeof(Ninja), typeof(WeaponNinja), typeof(Kunai), typeof(Kunai));
		// The campaign's bosses fight as the playable classes they are drawn after.
		Character("SpiritOfJustice", typeof(Valkyrie), typeof(WeaponValkyrie), typeof(Spear), typeof(Spear));
		Character("Gnaeus", typeof(Spartan), typeof(WeaponSpartan), typeof(SpartanShield), typeof(SpartanShield));
		Character("Netherfiend", typeof(Knight), typeof(WeaponKnight), typeof(SwordLance), typeof(SwordLance));

		string[] arenas = { "SacredTree", "Snow", "ForsakenShips", "DreadGrove" };
		Type[] kinds = { typeof(SacredTreeArena), typeof(SnowArena), typeof(ShipsArena), typeof(ForestArena) };
		for (int i = 0; i < arenas.Length; i++)
		{
			stages[arenas[i]] = Arena(arenas[i], kinds[i], false);
			stages[arenas[i] + "2v2"] = Arena(arenas[i] + "2v2", kinds[i], true);
		}
		stages["Tutorial"] = Arena("Tutorial", typeof(ArenaEvents), false);

		foreach (string w in new[] { "Leaf", "Snow", "Simple", "LeafDark" })
			weather[w] = Arenas.Leaf(w);
		GameObject wm = Kit.Go("WeatherManager", null, typeof(WindManager));
		wm.GetComponent<WeatherManager>().movableObjectsQuantityToSpawn = new Vector2(3f, 6f);
		wm.GetComponent<WeatherManager>().windFrequency = new Vector2(4f, 8f);
		Kit.Add<Rigidbody2D>(wm.transform, "windCollider").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		wm.GetComponent<WeatherManager>().windCollider = wm.transform.Find("windCollider").gameObject;
		wm.transform.Find("windCollider").tag = "Wind";
		weatherManager = Kit.Prefab(wm);

		GameObject brain = Kit.Go("AIBrainPrefab", null, typeof(AIBrain));
		brain.GetComponent<AIBrain>().config = ScriptableObject.CreateInstance<AIParameters>();
		ai["AIBrainPrefab"] = Kit.Prefab(brain);

		GameObject sm = Kit.Go("StoryManager", null, typeof(StoryManager));
		StoryManager storyManagerComponent = sm.GetComponent<StoryManager>();
		storyManagerComponent.storyData = story;
		storyManagerComponent.easyParameters = ScriptableObject.CreateInstance<AIParameters>();
		storyManagerComponent.normalParameters = ScriptableObject.CreateInstance<AIParameters>();
		storyManagerComponent.hardParameters = ScriptableObject.CreateInstance<AIParameters>();
		storyManager = Kit.Prefab(sm);

		GameObject panel = new GameObject("CharInfoPanel");
		panel.AddComponent<RectTransform>().sizeDelta = new Vector2(400f, 800f);
		panel.AddComponent<Image>();
		panel.AddComponent<CanvasGroup>();
		CharInfoPanel info = panel.AddComponent<CharInfoPanel>();
		info.teamBanner = Kit.Rect(panel.transform, "TeamBanner", 0f, 300f, 400f, 100f, typeof(Image), typeof(SpriteAnimation)).GetComponent<Image>();
		charInfoPanel = Kit.Prefab(panel);
	}

	/// <summary>
	/// A character prefab: a wrapper whose children (body with hit boxes and weapon socket, health
	/// bar, aim target, pointer) PlayerInfo.InstantiateCharacter moves under the player.
	/// </summary>
	void Character(string name, Type charType, Type socketType, Type weaponType, Type chargedType)
	{
		GameObject root = Kit.Go(name, null);
		GameObject body = Kit.Go("Body", root.transform, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(Replayable));
		body.tag = "Player";
		body.GetComponent<CircleCollider2D>().radius = 8f;
		Transform center = Kit.Go("CharCenter", body.transform).transform;
		center.localPosition = new Vector3(0f, 12f, 0f);
		Transform shoot = Kit.Go("ShootPoint", body.transform).transform;
		shoot.localPosition = new Vector3(0f, 14f, 0f);
		Hitbox(body.transform, "HitBody", "PlayerHitBody", new Vector2(0f, 10f), 10f);
		Hitbox(body.transform, "HitHead", "PlayerHitHead", new Vector2(0f, 24f), 5f);
		Hitbox(body.transform, "SlowMoZone", "SlowMoZone", new Vector2(0f, 12f), 40f);
		Character c = (Character)body.AddComponent(charType);
		c.charCenter = center;
		c.shootPoint = shoot;
		c.charEffects = Kit.Add<CharacterEffects>(body.transform, "CharEffects");
		c.charEffects.ghostTrailPrefab = Kit.Prefab(Kit.Go("GhostTrail", null, typeof(SpriteRenderer), typeof(CharacterGhostTrail), typeof(Replayable)));

		GameObject socket = Kit.Go("WeaponSocket", body.transform, socketType);
		socket.AddComponent<Replayable>().isActiveChildSearch = true;   // the weapons it spawns join the replay as they appear
		WeaponSocket ws = socket.GetComponent<WeaponSocket>();
		ws.weaponPrefab = Weapon(name + "Weapon", weaponType);
		ws.weaponChargedPrefab = chargedType == weaponType && !(ws is WeaponValkyrie) ? ws.weaponPrefab : Weapon(name + "WeaponCharged", chargedType);
		if (ws is WeaponValkyrie)
			GroundTrail(ws.weaponChargedPrefab);
		WeaponFencer fencer = ws as WeaponFencer;
		if (fencer != null)
		{
			fencer.iceSpearPrefab = ws.weaponPrefab;
			fencer.fireSpearPrefab = ws.weaponPrefab;
			// The three ammo slots summoned spears follow: marker spears and the points they keep to.
			Fencer f = (Fencer)c;
			fencer.wepSlots = new Weapon[3];
			f.ammoSlots = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject slot = Weapon("AmmoSpear" + i, weaponType);
				slot.transform.SetParent(socket.transform, false);
				slot.GetComponent<Rigidbody2D>().simulated = false;   // markers: the socket moves them, nothing hits them
				fencer.wepSlots[i] = slot.GetComponent<Weapon>();
				f.ammoSlots[i] = Kit.Go("AmmoSlot" + i, body.transform).transform;
				f.ammoSlots[i].localPosition = new Vector3(-10f - 8f * i, 22f, 0f);
			}
		}
		WeaponNinja ninja = ws as WeaponNinja;
		if (ninja != null)
			ninja.ninjaDashPrefab = Weapon("NinjaDash", typeof(NinjaDash));
		Barbarian barbarian = c as Barbarian;
		if (barbarian != null)
		{
			GameObject hook = Weapon("ChainHook", typeof(Hook));
			barbarian.chainHookPrefab = hook;
		}

		Kit.Go("HealthBar", body.transform, typeof(HealthBar));
		Kit.Go("Pointer", body.transform, typeof(Pointer), typeof(SpriteRenderer));
		GameObject target = Kit.Go("Target", root.transform, typeof(Target), typeof(SpriteRenderer), typeof(Animator));
		target.GetComponent<Target>().raycastMask = ~0;

		characters[name] = Kit.Prefab(root);
		portraits[name] = new RuntimeAnimatorController { name = name };
	}

	/// <summary>
	/// The charged spear's trail of ground patches (triggers at the fighters' feet) that the
	/// special explodes.
	/// </summary>
	static void GroundTrail(GameObject spear)
	{
		GameObject patch = Kit.Go("SpearTrailPatch", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SpriteAnimation), typeof(FPPoolObject), typeof(SpearTrailPatch));
		patch.GetComponent<BoxCollider2D>().isTrigger = true;
		patch.GetComponent<BoxCollider2D>().size = new Vector2(20f, 10f);
		patch.GetComponent<SpearTrailPatch>().lifetime = 4f;
		WeaponGroundTrail trail = spear.AddComponent<WeaponGroundTrail>();
		trail.weapon = spear.GetComponent<Weapon>();
		trail.chargePrefab = Kit.Prefab(patch);
		trail.spritesWidth = 20f;
		trail.spritesHeight = 10f;
		trail.offsetToGround = -12f;
		Kit.Fill(spear);
	}

	static void Hitbox(Transform parent, string name, string tag, Vector2 offset, float radius)
	{
		GameObject go = Kit.Go(name, parent, typeof(CircleCollider2D));
		go.tag = tag;
		CircleCollider2D col = go.GetComponent<CircleCollider2D>();
		col.isTrigger = true;
		go.transform.localPosition = offset;
		col.radius = radius;
	}

	/// <summary>A thrown weapon: body, trigger (projectile) and solid (physic) colliders, sprite.</summary>
	GameObject Weapon(string name, Type weaponType)
	{
		GameObject go = Kit.Go(name, null, typeof(Rigidbody2D), typeof(Replayable));
		go.tag = "Weapon";
		// Light, so that the throw force (baseSpeed) sends it across the arena in about a second.
		go.GetComponent<Rigidbody2D>().mass = 0.01f;
		GameObject sprite = Kit.Go("Sprite", go.transform, typeof(SpriteRenderer), typeof(Animator));
		GameObject projectile = Kit.Go("Projectile", go.transform, typeof(CircleCollider2D));
		projectile.tag = "Weapon";
		projectile.GetComponent<CircleCollider2D>().isTrigger = true;
		projectile.GetComponent<CircleCollider2D>().radius = 4f;
		GameObject physic = Kit.Go("Physic", go.transform, typeof(CircleCollider2D));
		physic.GetComponent<CircleCollider2D>().radius = 2f;
		Weapon w = (Weapon)go.AddComponent(weaponType);
		w.wepSprite = sprite.GetComponent<SpriteRenderer>();
		w.projectileCollider = projectile.GetComponent<CircleCollider2D>();
		w.physicCollider = physic.GetComponent<CircleCollider2D>();
		w.raycastMask = ~0;
		w.impactSparkEffect = effect;
		// The shield rebounds by impulses of its own speed (SpartanShield.OnCollisionEnter2D), is never
		// sped up by a charge and loses 2% of its speed each step: a body of mass 1, thrown hard enough
		// (800 a second) to cross the arena and rebound.
		if (w is SpartanShield)
		{
			go.GetComponent<Rigidbody2D>().mass = 1f;
			w.baseSpeed = 40000f;
		}
		FrostfireSpear spear = w as FrostfireSpear;
		if (spear != null)
		{
			// The aura drawn around the spear's own sprite.
			w.wepSprite.sprite = Kit.Sprite(name);
			spear.auraFx = Kit.Add<AuraFX>(go.transform, "Aura");
			spear.auraFx.linkedObject = sprite;
			// The shards a broken spear scatters.
			spear.shatterParticlesPrefab = Kit.Prefab(Kit.Go(name + "Shard", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(ShadowObj)));
		}
		Kunai kunai = w as Kunai;
		if (kunai != null)
			kunai.clothAnim = Kit.Go("Cloth", go.transform, typeof(SpriteRenderer), typeof(Animator)).GetComponent<Animator>();
		if (w is NinjaDash)
		{
			// The dash's trail, and its animator's graph: it opens on Start, and DashEnd leads to End.
			// Moved by its routine, its body is pushed only by the impulse of a stagger (mass 1).
			go.GetComponent<Rigidbody2D>().mass = 1f;
			Kit.Go("Trail", go.transform, typeof(TrailRenderer));
			sprite.GetComponent<Animator>().Play("Start");
			sprite.GetComponent<Animator>().MapParameter("DashEnd", "End");
		}
		Hook hook = w as Hook;
		if (hook != null)
		{
			// The chain: a tip (its sprite and the hook's one collider, the trigger), a start point, and
			// a link prefab. The hook stays in the hand, moved by its chain rather than by physics.
			ChainHook chain = go.AddComponent<ChainHook>();
			hook.chainHook = chain;
			chain.hookTip = projectile.transform;
			projectile.AddComponent<SpriteRenderer>();
			Object.DestroyImmediate(physic);
			w.physicCollider = null;
			go.GetComponent<Rigidbody2D>().isKinematic = true;
			chain.hookStart = Kit.Go("HookStart", go.transform).transform;
			chain.chainPointPrefab = Kit.Prefab(Kit.Go("ChainPoint", null, typeof(SpriteRenderer), typeof(ChainCP)));
			chain.chainSpritesWidth = 8;
		}
		// The charged throw's trail, which follows the weapon.
		GameObject superTrail = w is Axe || w is ArrowBomb ? Kit.Prefab(Kit.Go(name + "SuperTrail", null, typeof(TrailRenderer), typeof(FollowWeaponTrail))) : null;
		if (w is Axe)
			((Axe)w).superTrailPrefab = superTrail;
		ArrowBomb bomb = w as ArrowBomb;
		if (bomb != null)
		{
			// The special splits the bomb in two flame splinters, announced by a blast and telegraphs.
			bomb.superTrailPrefab = superTrail;
			bomb.splinterPrefab = Weapon(name + "Splinter", typeof(ArrowFlameSplinters));
			bomb.specialDivideExplosionPrefab = Kit.Prefab(Kit.Go(name + "DivideExplosion", null, typeof(SpriteRenderer), typeof(SpriteAnimation)));
			bomb.telegraphVerticalPrefab = Kit.Prefab(Kit.Go(name + "Telegraph", null, typeof(SpriteRenderer), typeof(SpriteAnimation)));
		}
		return Kit.Prefab(go);
	}

	/// <summary>
	/// An arena: its ArenaEvents kind (hazards) with the two spawn groups and their points "spT&lt;team&gt;.&lt;n&gt;",
	/// the power-up points and zones, crowd stands, and walls and kill zones around a 640x360 floor.
	/// </summary>
	GameObject Arena(string name, Type kind, bool twoVsTwo)
	{
		GameObject root = Kit.Go(name, null, kind);
		ArenaEvents ae = root.GetComponent<ArenaEvents>();
		ae.spawnGroupTeam1 = Kit.Go("SpawnGroupTeam1", root.transform);
		ae.spawnGroupTeam2 = Kit.Go("SpawnGroupTeam2", root.transform);
		for (int n = 1; n <= 2; n++)
		{
			float y = twoVsTwo ? (n == 1 ? 60f : -60f) : (n == 1 ? 0f : -80f);
			Kit.Go("spT1." + n, ae.spawnGroupTeam1.transform).transform.position = new Vector3(-200f, y, 0f);
			Kit.Go("spT2." + n, ae.spawnGroupTeam2.transform).transform.position = new Vector3(200f, y, 0f);
		}
		GameObject left = Kit.Go("leftSidePowerUpPoints", root.transform);
		GameObject right = Kit.Go("rightSidePowerUpPoints", root.transform);
		for (int i = 0; i < 3; i++)
		{
			Kit.Go("point" + i, left.transform).transform.position = new Vector3(-250f, -100f + 100f * i, 0f);
			Kit.Go("point" + i, right.transform).transform.position = new Vector3(250f, -100f + 100f * i, 0f);
		}
		ae.leftPowerUpSpawnZone = Zone(root.transform, "leftPowerUpSpawnZone", new Vector2(-250f, 0f), new Vector2(100f, 300f));
		ae.rightPowerUpSpawnZone = Zone(root.transform, "rightPowerUpSpawnZone", new Vector2(250f, 0f), new Vector2(100f, 300f));
		ae.team1CrowdParent = Kit.Go("Team1Crowd", root.transform).transform;
		ae.team2CrowdParent = Kit.Go("Team2Crowd", root.transform).transform;
		for (int i = 0; i < 3; i++)
		{
			Kit.Go("spot" + i, ae.team1CrowdParent, typeof(CrowdSpot)).transform.position = new Vector3(-300f + 60f * i, 220f, 0f);
			Kit.Go("spot" + i, ae.team2CrowdParent, typeof(CrowdSpot)).transform.position = new Vector3(180f + 60f * i, 220f, 0f);
		}
		Wall(root.transform, "WallTop", new Vector2(0f, 190f), new Vector2(700f, 20f));
		Wall(root.transform, "WallBottom", new Vector2(0f, -190f), new Vector2(700f, 20f));
		Wall(root.transform, "WallLeft", new Vector2(-340f, 0f), new Vector2(20f, 400f));
		Wall(root.transform, "WallRight", new Vector2(340f, 0f), new Vector2(20f, 400f));
		foreach (Vector2 p in new[] { new Vector2(0f, 260f), new Vector2(0f, -260f), new Vector2(-420f, 0f), new Vector2(420f, 0f) })
		{
			BoxCollider2D kill = Zone(root.transform, "WeaponKillZone", p, p.x == 0f ? new Vector2(1000f, 40f) : new Vector2(40f, 700f));
			kill.tag = "WeaponKillZone";
		}
		Arenas.Dress(ae);
		return Kit.Prefab(root);
	}

	static BoxCollider2D Zone(Transform parent, string name, Vector2 pos, Vector2 size)
	{
		GameObject go = Kit.Go(name, parent, typeof(BoxCollider2D));
		go.transform.position = pos;
		BoxCollider2D box = go.GetComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	static void Wall(Transform parent, string name, Vector2 pos, Vector2 size)
	{
		GameObject go = Kit.Go(name, parent, typeof(BoxCollider2D));
		go.tag = "Wall";
		go.transform.position = pos;
		go.GetComponent<BoxCollider2D>().size = size;
	}
}
