/*
 * Drives a booted game through arena hazards, weather, power-ups, crowd, tutorial, Chroma lighting
 * and replays, and checks what each does to fighters, objects, sound and devices. Fight and Load
 * set up a local 1v1, F picks a fighter and Put moves it. Player 0's input is pressed and released
 * through ReInput between steps of EngineLoop. RunUntil waits for a condition within a limit, and
 * every test asserts its result, so a timeout fails the test. Each test also ends by requiring
 * that EngineLoop logged no exceptions.
 */
using System.Linq;
using ChromaSDK;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 11-14 (arena hazards and weather, power-ups, crowd, tutorial) and 42-43 (Chroma lighting,
// replays) of shared/gaps/jobs.md, on a booted game.
public class ArenaJobsTests : System.IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and disposes it afterward, so the host is quit
	/// after every test, including ones that fail, and the next Boot starts over.
	/// </summary>
	public void Dispose() { GameHost.Quit(); }
	/// <summary>
	/// Object here is UnityEngine.Object, and FindObjectsOfType returns only active objects, so
	/// deactivated ones drop out of these counts.
	/// </summary>
	static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

	static GameManager Gm { get { return GameManager.instance; } }
	/// <summary>
	/// The index follows the order of GameManager.PlayersPlaying; tests drive F(0) with player 0's
	/// input.
	/// </summary>
	static Character F(int i) { return Gm.PlayersPlaying[i].charController.character; }
	/// <summary>
	/// Velocity is zeroed first so the fighter does not carry its old motion away from the new
	/// spot.
	/// </summary>
	static void Put(Character c, float x, float y) { c.body.velocity = Vector2.zero; c.transform.position = new Vector3(x, y, 0f); }

	/// <summary>Boots and loads a local 1v1 (Valkyrie against Archer) on the arena; fight: up to the fight's start.</summary>
	static void Fight(StageInfo.Arenas arena, bool fight = true)
	{
		GameHost.Boot();
		// Chroma output is marked unavailable here; the Chroma test boots on its own and leaves it
		// on.
		ChromaDevices.ServiceAvailable = false;
		Load(arena, fight);
	}

	static void Load(StageInfo.Arenas arena, bool fight = true)
	{
		// Called right after Boot, and also from tests that have already run the lobby, before the
		// players are set up.
		EngineLoop.RunFor(0.2f);
		Gm.player1.selectedCharacter = PlayerInfo.Strikers.VALKYRIE;
		Gm.player1.team = 1;
		PlayerInfo p2 = Gm.CreateLocalPlayer(2, 1);
		p2.selectedCharacter = PlayerInfo.Strikers.ARCHER;
		p2.team = 2;
		Gm.stageInfo.selectedArena = arena;
		Gm.LoadScene("StageScene");
		// With fight true the wait lasts until the match is ONGOING; with false it ends once the
		// stage is loaded, for tests that trigger events or change settings before the fight
		// starts.
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance != null && (fight ? StageManager.instance.matchState == StageManager.MatchState.ONGOING : Gm.stageInfo.currentLoadedStage != null), 10f));
	}

	[Fact]
	public void SnowStormsDropIciclesThatKnockFightersBackAndTheNextStormShattersThem()
	{
		Fight(StageInfo.Arenas.SNOW);
		// The test waits for a falling icicle's spawn marker. It keeps the icicle and the landing
		// spot, because the marker is destroyed once the icicle lands.
		Assert.True(EngineLoop.RunUntil(() => All<IcicleSpawn>().Any(), 5f));
		IcicleSpawn drop = All<IcicleSpawn>()[0];
		Icicle icicle = drop.icicle;
		Vector3 ground = drop.transform.position;
		// Puts the fighter 5 units below the landing point, inside the icicle's reach.
		Put(F(0), ground.x, ground.y - 5f);
		// Unity's == null is also true for a destroyed object, which is how the landing is
		// detected.
		Assert.True(EngineLoop.RunUntil(() => drop == null, 4f));
		Assert.Equal(96f, F(0).currentHP);
		// Precision 1 compares to one decimal place, so the icicle must rest at the marker's
		// height.
		Assert.Equal(ground.y, icicle.transform.position.y, 1);
		Icicle[] standing = All<Icicle>();
		Assert.InRange(standing.Length, 6, 12);

		((SnowArena)Gm.stageInfo.currentLoadedStage).TriggerArenaEventTimer("snow_storm", RemoteCtrl.GetServerTime(), 7, 0.5);
		// After the second storm each icicle from the first has been destroyed, and a fresh batch
		// of 6 to 12 stands in its place.
		EngineLoop.RunFor(3f);
		Assert.All(standing, i => Assert.True(i == null));
		Assert.InRange(All<Icicle>().Length, 6, 12);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void GrovePoisonLandsAsAPuddleThatHurtsWhoStepsInAndDriesUp()
	{
		Fight(StageInfo.Arenas.FOREST);
		foreach (int i in new[] { 0, 1 })
			Put(F(i), i == 0 ? -120f : 120f, -10f);
		Assert.True(EngineLoop.RunUntil(() => All<PoisonPool>().Any(), 5f));
		Assert.True(EngineLoop.RunUntil(() => F(0).currentHP + F(1).currentHP < 200f, 2f));
		// The pair must have lost exactly 2 HP in total from their starting 200 once the first hit
		// lands.
		Assert.Equal(198f, F(0).currentHP + F(1).currentHP);
		Assert.True(EngineLoop.RunUntil(() => !All<PoisonPool>().Any(), 4f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ShipSoldiersPushAFighterOnceASecondAndTheShipsSway()
	{
		Fight(StageInfo.Arenas.SHIPS);
		ShipsArena ships = (ShipsArena)Gm.stageInfo.currentLoadedStage;
		// The deck position is copied before the fight runs so the sway can be seen later.
		Vector3 deck = ships.leftShip.position;
		Put(F(0), -150f, -180f);
		EngineLoop.Run(3);
		Assert.True(F(0).pushedBySoldier);
		Assert.True(F(0).body.velocity.x > 0f);
		// Second push check: 0.5 seconds plus 3 frames after the first push, a fighter on the
		// other side is not pushed yet. After 0.6 more, past one second, it is pushed the other
		// way.
		EngineLoop.RunFor(0.5f);
		Put(F(0), 150f, -180f);
		EngineLoop.Run(3);
		Assert.True(F(0).body.velocity.x == 0f);
		EngineLoop.RunFor(0.6f);
		Assert.True(F(0).body.velocity.x < 0f);
		Assert.NotEqual(deck, ships.leftShip.position);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ThunderFlashesTheCameraRemapAndRestoresIt()
	{
		Fight(StageInfo.Arenas.SACRED_TREE, false);
		ColorRemap remap = Camera.main.GetComponent<ColorRemap>();
		// Two tiny 3D textures tell the night and flash looks apart by reference only.
		Texture3D night = new Texture3D(2, 2, 2, TextureFormat.RGBA32, false), flash = new Texture3D(2, 2, 2, TextureFormat.RGBA32, false);
		remap.remapTexture3d = night;
		remap.remapStrength = 1f;
		remap.enabled = true;
		Gm.stageInfo.thunderRemap = flash;
		Gm.stageInfo.currentLoadedStage.TriggerArenaEventTimer("thunder", RemoteCtrl.GetServerTime() + 300.0, 1, 0.5);
		// The flash is not yet showing at 0.25 seconds. It appears within the next 0.1 at strength
		// 0.5, then the night texture and strength 1 come back within 0.2.
		EngineLoop.RunFor(0.25f);
		Assert.Same(night, remap.remapTexture3d);
		Assert.True(EngineLoop.RunUntil(() => remap.remapTexture3d == flash, 0.1f));
		Assert.Equal(0.5f, remap.remapStrength);
		Assert.True(EngineLoop.RunUntil(() => remap.remapTexture3d == night, 0.2f));
		Assert.Equal(1f, remap.remapStrength);
		Assert.True(StageManager.instance.stageUI.whiteBlink.enabled);

		remap.enabled = false;   // noon: no remap to go back to
		Gm.stageInfo.currentLoadedStage.TriggerArenaEventTimer("thunder", RemoteCtrl.GetServerTime() - 100.0, 2, 0.5);
		// With the remap off, one step turns it on showing the flash, and it must be switched off
		// again afterward instead of staying on.
		EngineLoop.Step();
		Assert.True(remap.enabled && remap.remapTexture3d == flash);
		Assert.True(EngineLoop.RunUntil(() => !remap.enabled, 0.2f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void WeatherLeavesFallAndAForcedSkyIsKeptUnlessTheArenaRulesItOut()
	{
		Fight(StageInfo.Arenas.SACRED_TREE, false);
		// Forces clouds, then restarts so the forced sky applies to the newly loaded weather.
		Gm.stageInfo.forceWeather = true;
		Gm.stageInfo.skyState = StageInfo.SkyState.CLOUDS;
		Gm.RestartScene();
		EngineLoop.RunFor(0.3f);
		WeatherManager weather = Gm.stageInfo.currentLoadedWeather;
		Assert.True(weather.clouds.gameObject.activeSelf);
		Assert.False(weather.rain.gameObject.activeSelf);
		// Takes the lowest running leaf so the test follows a single leaf as it falls and is
		// deactivated within 12 seconds.
		WindLeaf leaf = All<WindLeaf>().Where(l => l.isRunning).OrderBy(l => l.leaf.transform.localPosition.y).First();
		float height = leaf.leaf.transform.localPosition.y;
		EngineLoop.RunFor(0.5f);
		Assert.True(leaf.leaf.transform.localPosition.y < height);
		Assert.True(EngineLoop.RunUntil(() => !leaf.gameObject.activeSelf, 12f));

		// Switching to the snow arena and restarting with clouds forced must leave the clouds off
		// there.
		Gm.stageInfo.selectedArena = StageInfo.Arenas.SNOW;
		Gm.stageInfo.skyState = StageInfo.SkyState.CLOUDS;
		Gm.RestartScene();
		EngineLoop.RunFor(0.3f);
		Assert.False(Gm.stageInfo.currentLoadedWeather.clouds.gameObject.activeSelf);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void PowerUpsSpawnOnTheArenasTimerOneAtATimeAndHealOrRestoreBlockForWhoBreaksThem()
	{
		Fight(StageInfo.Arenas.SACRED_TREE);
		PupSpawner spawner = Gm.stageInfo.currentLoadedStage.GetComponentInChildren<PupSpawner>();
		spawner.spawnPoint.position = new Vector3(-100f, -20f, 0f);   // in the way of the roll below
		// The first power-up may take up to the spawner's longest interval, which is the y of
		// pupSpawnInterval.
		Assert.True(EngineLoop.RunUntil(() => All<PowerUp>().Any(), spawner.pupSpawnInterval.y));
		// With a fixed 1-second interval, 2.5 seconds would allow two spawns, so exactly one left
		// means a new one waits while one is on the field.
		spawner.pupSpawnInterval = new Vector2(1f, 1f);
		spawner.StartNewTimer(1f);
		EngineLoop.RunFor(2.5f);
		Assert.Single(All<PowerUp>());

		// Starting from 50 HP, rolling from -150 through the orb at -100 must heal 15 to 65. The
		// next orb must then appear within 1.1 seconds.
		F(0).currentHP = 50;
		Roll(-150f);
		Assert.True(EngineLoop.RunUntil(() => !All<PowerUp>().Any(), 1f));
		Assert.Equal(65f, F(0).currentHP);
		Assert.True(EngineLoop.RunUntil(() => All<PowerUp>().Any(), 1.1f));

		// Only recover-block orbs can spawn from here on, and one is spawned at once after the old
		// orb is removed.
		spawner.pupsToSpawn = new[] { Arenas.PowerUp(PowerUp.PowerUpType.RECOVER_BLOCK).gameObject };
		Object.Destroy(All<PowerUp>()[0].gameObject);
		spawner.Spawn(PowerUp.PowerUpType.RECOVER_BLOCK, "", 0);
		// Destroy takes effect at the end of the frame, so the old orb can still be listed; Last
		// picks the new one.
		PowerUp block = All<PowerUp>().Last();
		Put(F(0), -200f, 0f);
		// Block endurance starts at 1 and must be 2 after a throw through the orb.
		F(0).blockEndurance = 1;
		EngineLoop.RunFor(1f);
		ReInput.Press(0, "Shoot");   // a throw through the orb: the thrower gets the block back
		EngineLoop.RunFor(0.2f);
		ReInput.Release(0, "Shoot");
		Assert.True(EngineLoop.RunUntil(() => block == null, 1.5f));
		Assert.Equal(2, F(0).blockEndurance);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}


	/// <summary>Breaks into a roll toward +x from x (the roll covers about 40 units after a short walk).</summary>
	static void Roll(float x)
	{
		Put(F(0), x, 0f);
		// A short walk right first, then Dodge for exactly one step. The stick is then centred so
		// later frames do not keep moving the fighter.
		ReInput.SetAxis(0, "MoveHorizontal", 1f);
		EngineLoop.RunFor(0.2f);
		ReInput.Press(0, "Dodge");
		EngineLoop.Step();
		ReInput.Release(0, "Dodge");
		ReInput.SetAxis(0, "MoveHorizontal", 0f);
	}

	[Fact]
	public void TeamOrbRoamsItsPointsIsFlungByARollAndRoamsAgain()
	{
		Fight(StageInfo.Arenas.SACRED_TREE);
		// Builds a team orb from scratch: a 15-radius trigger circle tagged PowerUp, and two roam
		// points 30 units apart at x -100 with the orb between them.
		TeamOrb orb = new GameObject("TeamOrb").AddComponent<TeamOrb>();
		orb.speed = 1f;
		orb.orbObj = new GameObject("Orb", typeof(CircleCollider2D)) { tag = "PowerUp" }.transform;
		orb.orbObj.GetComponent<CircleCollider2D>().isTrigger = true;
		orb.orbObj.GetComponent<CircleCollider2D>().radius = 15f;
		orb.shadowObj = new GameObject("Shadow").transform;
		orb.orbObj.SetParent(orb.transform);
		orb.pointsToRoam = new[] { new GameObject("a").transform, new GameObject("b").transform };
		orb.pointsToRoam[0].position = new Vector3(-100f, 15f, 0f);
		orb.pointsToRoam[1].position = new Vector3(-100f, -15f, 0f);
		orb.orbObj.position = new Vector3(-100f, 0f, 0f);
		EngineLoop.RunFor(1f);
		// While roaming between the points the orb stays within 12 units of x -100.
		Assert.InRange(orb.orbObj.position.x, -112f, -88f);
		Roll(-150f);
		// The roll from -150 must fling it past x -80, and it must roam back below -88 within 3
		// seconds.
		Assert.True(EngineLoop.RunUntil(() => orb.orbObj.position.x > -80f, 1f));
		Assert.True(EngineLoop.RunUntil(() => orb.orbObj.position.x < -88f, 3f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void CrowdFillsTheStandsAndRoarsForTheSideThatLandsHitsThenCalmsDown()
	{
		Fight(StageInfo.Arenas.SACRED_TREE);
		CrowdManager crowd = StageManager.instance.crowdManager;
		CrowdMember[] members = All<CrowdMember>();
		Assert.Equal(6, members.Length);
		// Three of the six are team 2 and mirrored, which shows as a negative lossy x scale.
		Assert.Equal(3, members.Count(m => m.team == 2 && m.transform.lossyScale.x < 0f));
		SoundManager sound = SoundManager.instance;
		Assert.True(sound.IsLoopingSfxPlaying(crowd.leftCrowd.idle) && sound.IsLoopingSfxPlaying(crowd.rightCrowd.idle));
		// Two hits on F(1) must start the left stand's low loop only, and the loop must stop again
		// within 2.5 seconds.
		F(1).GotHit(false, 10f, Vector2.zero, Character.HitType.NORMAL, false, true);
		F(1).GotHit(false, 10f, Vector2.zero, Character.HitType.NORMAL, false, true);
		EngineLoop.Step();
		Assert.True(sound.IsLoopingSfxPlaying(crowd.leftCrowd.low));
		Assert.False(sound.IsLoopingSfxPlaying(crowd.rightCrowd.low));
		Assert.True(EngineLoop.RunUntil(() => !sound.IsLoopingSfxPlaying(crowd.leftCrowd.low), 2.5f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ReplayRecordsTheFightersAndPlaysThemBackAsCopiesThatRetraceTheirMoves()
	{
		Fight(StageInfo.Arenas.SACRED_TREE);
		Character archer = F(1);
		// The archer is set at two spots half a second apart, so the recording holds both
		// positions in order.
		Put(archer, 100f, 50f);
		EngineLoop.RunFor(0.5f);
		Put(archer, 150f, -50f);
		EngineLoop.RunFor(0.5f);
		ReplaySystem replay = All<ReplaySystem>()[0];
		replay.speed = 8f;
		replay.mode = ReplaySystem.Mode.Playback;
		// The copies are blank objects under the recorded names.
		System.Func<Vector2, bool> copyAt = p => All<Replayable>().Any(r => r.name == archer.name && r.GetComponent<Character>() == null && r.gameObject.activeSelf && Vector2.Distance(r.transform.position, p) < 1f);
		Assert.True(EngineLoop.RunUntil(() => copyAt(new Vector2(100f, 50f)), 2f));
		Assert.True(EngineLoop.RunUntil(() => copyAt(new Vector2(150f, -50f)), 0.3f));
		// Playback moves only the copies; the real archer stays where it was last put.
		Assert.Equal(new Vector3(150f, -50f, 0f), archer.transform.position);
		replay.mode = ReplaySystem.Mode.Record;
		// Two frames after switching back to Record the copies are gone.
		EngineLoop.Run(2);
		Assert.DoesNotContain(All<Replayable>(), r => r.name == archer.name && r.GetComponent<Character>() == null);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	/// <summary>Whether the device's last colour is near r, g, b (0..255).</summary>
	static bool Lit(string device, int r, int g, int b)
	{
		int bgr;
		// The stored colour packs red in the low byte, green in the next and blue in the third.
		// Pure blue is therefore 255 << 16, and each channel may be off by less than 15.
		return ChromaDevices.Colors.TryGetValue(device, out bgr) && System.Math.Abs((bgr & 255) - r) < 15 && System.Math.Abs((bgr >> 8 & 255) - g) < 15 && System.Math.Abs((bgr >> 16 & 255) - b) < 15;
	}

	static string Playing(string device)
	{
		Object a;
		// Gives the name of the animation last set on the device, or null when there is none.
		return ChromaDevices.Animations.TryGetValue(device, out a) && a != null ? a.name : null;
	}

	[Fact]
	public void ChromaPulsesBlueWhileQueuedBackToIdleOnWithdrawAndCyanWhenTheBlueTeamWins()
	{
		// Chroma is left available here, so device colours and animations are recorded.
		GameHost.Boot();
		EngineLoop.RunFor(0.5f);
		NetworkLobby.Instance.Login();
		Assert.True(EngineLoop.RunUntil(() => NetworkLobby.isLogged, 3f));
		NetworkLobby.Instance.RandomMatchmaking(0);
		// Mouse and keyboard must turn solid blue while queued, with no keyboard animation.
		// Withdrawing must start the idle animation, whose name carries Unity's (Clone) suffix
		// from instantiation.
		Assert.True(EngineLoop.RunUntil(() => Lit("Mouse", 0, 0, 255) && Lit("Keyboard", 0, 0, 255), 1.5f));
		Assert.Null(Playing("Keyboard"));
		NetworkLobby.Instance.WithdrawMatchmaking();
		Assert.True(EngineLoop.RunUntil(() => Playing("Keyboard") == "idleKeyboard(Clone)", 2f));

		Load(StageInfo.Arenas.SACRED_TREE);
		// Team 1 gets a point and F(1) takes a 500-damage hit to end the match. The blue victory
		// animation must follow, with the headset lit cyan.
		Gm.team1.AddScorePoints(1);
		F(1).GotHit(false, 500f, Vector2.zero, Character.HitType.NORMAL, false, true);
		Assert.True(EngineLoop.RunUntil(() => Playing("Keyboard") == "victoryBlueKeyboard(Clone)", 5f));
		Assert.True(EngineLoop.RunUntil(() => Lit("Headset", 0, 255, 255), 1.2f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void TutorialFromItsMenuButtonTeachesEveryLessonAndReturnsToTheMenuWhenDone()
	{
		GameHost.Boot();
		ChromaDevices.ServiceAvailable = false;
		EngineLoop.RunFor(0.5f);
		LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
		EngineLoop.RunFor(0.5f);
		EventSystem.current.Click(GameObject.Find("TutorialBtn"));
		// Clicking the menu button must open the tutorial scene with the match running.
		Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "TutorialScene" && StageManager.instance.matchState == StageManager.MatchState.ONGOING, 10f));
		PlayerInfo teacher = Gm.player2;
		Assert.Equal(PlayerInfo.Strikers.SPIRIT_OF_JUSTICE, teacher.selectedCharacter);
		Assert.NotNull(teacher.aiBrain);
		// Pause is held for two frames. The pause panel's exit button must read the localized
		// exit-tutorial text, and resume closes it.
		ReInput.Press(0, "Pause");
		EngineLoop.Run(2);
		ReInput.Release(0, "Pause");
		PausePanelLocal pause = StageManager.instance.stageUI.pausePanelLocal;
		Assert.Equal(LocalizationManager.Get("EXIT_TUTORIAL"), pause.exitButtonRef.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
		EventSystem.current.Click(pause.resumeButtonRef.gameObject);

		// The pupil: Submit through each speech, keep left of the teacher and aim at it, block or
		// roll from its throws, throw (held long once charging is free) and use the special.
		PCController pc = (PCController)Gm.player1.charController;
		Character me = pc.character, target = teacher.charController.character;
		var said = new System.Collections.Generic.HashSet<string>();
		// The loop runs up to 60 * 120 = 7200 steps and ends early once the teacher is destroyed,
		// since a destroyed object converts to false.
		for (int f = 0; f < 60 * 120 && target; f++)
		{
			if (DialogBox.masterDialog)
				said.Add(DialogBox.masterDialog.text.text.Replace("<#00000000>", ""));
			// Submit alternates every frame so that each press counts as a new one.
			if (f % 2 == 0) ReInput.Press(0, "Submit"); else ReInput.Release(0, "Submit");
			// The target spot is 150 units left of the teacher; the fighter walks toward it until
			// within 10 units.
			Vector2 way = target.transform.position + new Vector3(-150f, 0f, 0f) - me.transform.position;
			Vector2 aim = (target.transform.position - me.transform.position).normalized;
			// A throw counts as incoming when it is one of the teacher's harmful weapons within
			// 150 units.
			bool incoming = All<Weapon>().Any(w => w.player == target && w.isHarmful && (w.transform.position - me.transform.position).magnitude < 150f);
			// While a throw is incoming and blocking is frozen, the stick points straight up for
			// the roll instead of walking.
			ReInput.SetAxis(0, "MoveHorizontal", incoming && pc.freezeBlock ? 0f : way.magnitude > 10f ? way.normalized.x : 0f);
			ReInput.SetAxis(0, "MoveVertical", incoming && pc.freezeBlock ? 1f : way.magnitude > 10f ? way.normalized.y : 0f);
			ReInput.SetAxis(0, "AimHorizontal", aim.x);
			ReInput.SetAxis(0, "AimVertical", aim.y);
			// On every sixth frame with a throw incoming, Dodge is pressed when blocking is frozen
			// and Block when it is not. Both are released on all other frames.
			if (f % 6 == 0 && incoming) ReInput.Press(0, pc.freezeBlock ? "Dodge" : "Block"); else { ReInput.Release(0, "Dodge"); ReInput.Release(0, "Block"); }
			// When charging is frozen, a 5-frame tap repeats every 40 frames; otherwise the throw
			// is held 130 of every 170 frames. Special follows 20 frames after each release, at
			// frame 25 or 150 of the cycle.
			int hold = pc.freezeCharge ? 5 : 130, cycle = pc.freezeCharge ? 40 : 170;
			if (!pc.freezeShoot && f % cycle == 0) ReInput.Press(0, "Shoot");
			if (f % cycle == hold) ReInput.Release(0, "Shoot");
			if (f % cycle == hold + 20) ReInput.Press(0, "Special"); else ReInput.Release(0, "Special");
			EngineLoop.Step();
		}
		// Every lesson's speech (21 answers only an uncharged hit; 10 gives way to 11 in its frame).
		for (int line = 0; line <= 27; line++)
			if (line != 10 && line != 21)
				Assert.Contains(LocalizationManager.Get(string.Format("Tutorial{0:00}", line)), said);
		// When done, the game must be back on the lobby's main menu with timeScale 1.
		Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "LobbyScene", 5f));
		EngineLoop.RunFor(1f);
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, LobbyManager.instance.uiManager.currentScreen);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void StormsWaitForTheFightAndARoundRestartClearsIciclesAndPowerUps()
	{
		Fight(StageInfo.Arenas.SNOW);
		// A storm during the fight drops icicles, and a recover-block power-up is added. Two
		// frames after the round restarts, both must be gone.
		Gm.stageInfo.currentLoadedStage.TriggerArenaEventTimer("snow_storm", RemoteCtrl.GetServerTime(), 1, 0.25);
		EngineLoop.RunFor(0.5f);
		Assert.NotEmpty(All<Icicle>());
		Object.Instantiate(Gm.stageInfo.currentLoadedStage.recoverBlockPUP);
		Gm.RestartScene();
		EngineLoop.Run(2);
		Assert.Empty(All<Icicle>());
		Assert.Empty(All<PowerUp>());

		// Set back to COUNTDOWN, a new storm must drop no icicles.
		StageManager.instance.matchState = StageManager.MatchState.COUNTDOWN;
		Gm.stageInfo.currentLoadedStage.TriggerArenaEventTimer("snow_storm", RemoteCtrl.GetServerTime(), 2, 0.25);
		EngineLoop.RunFor(0.5f);
		Assert.Empty(All<Icicle>());
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AStageWithoutCrowdHasEmptyStandsAndNoCrowdNoise()
	{
		GameHost.Boot();
		ChromaDevices.ServiceAvailable = false;
		EngineLoop.RunFor(0.2f);
		// Crowd generation is turned off before the stage loads.
		Gm.stageInfo.generateCrowd = false;
		Load(StageInfo.Arenas.SACRED_TREE);
		CrowdManager crowd = StageManager.instance.crowdManager;
		Assert.Empty(All<CrowdMember>());
		F(1).GotHit(false, 10f, Vector2.zero, Character.HitType.NORMAL, false, true);
		F(1).GotHit(false, 10f, Vector2.zero, Character.HitType.NORMAL, false, true);
		EngineLoop.Step();
		Assert.False(SoundManager.instance.IsLoopingSfxPlaying(crowd.leftCrowd.idle) || SoundManager.instance.IsLoopingSfxPlaying(crowd.leftCrowd.low));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ReplayCopiesOnlyLiveWhileTheirOriginalWasAlive()
	{
		Fight(StageInfo.Arenas.SACRED_TREE, false);
		EngineLoop.RunFor(0.3f);
		// A bare object with Replayable is recorded from 0.3 seconds in, and is destroyed 0.5
		// seconds later.
		GameObject spark = new GameObject("Spark", typeof(SpriteRenderer), typeof(Replayable));
		EngineLoop.RunFor(0.5f);
		Object.Destroy(spark);
		EngineLoop.RunFor(0.3f);
		ReplaySystem replay = All<ReplaySystem>()[0];
		replay.speed = 4f;
		replay.mode = ReplaySystem.Mode.Playback;
		System.Func<GameObject> copy = () => All<Replayable>().Select(r => r.gameObject).FirstOrDefault(g => g.name == "Spark");
		// The copy must be absent at the start of playback, since nothing was recorded for the
		// first 0.3 seconds. It must appear, then vanish again for the part after its original was
		// destroyed.
		EngineLoop.Run(2);
		Assert.Null(copy());
		Assert.True(EngineLoop.RunUntil(() => copy() != null, 2f));
		Assert.True(EngineLoop.RunUntil(() => copy() == null, 0.5f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
