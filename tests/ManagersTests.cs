/*
 * Tests the game-wide managers one by one on bare GameObjects, checking what each stores, plays,
 * spawns or reports. xUnit builds a new instance for each test, so the constructor resets the
 * engine loop before every test, and Make creates a fresh object holding a single component. Time
 * passes only through EngineLoop calls, so fades, clip ends and effect lifetimes are checked by
 * running the loop for set spans. Settings are shown to persist by destroying a manager and
 * letting a new one read the stored values back.
 */
using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;

// Game-wide managers: save store, sound, input settings, pools, effects and achievements.
public class ManagersTests
{
	public ManagersTests() { EngineLoop.Reset(); }

	static T Make<T>() where T : Component { return new GameObject(typeof(T).Name).AddComponent<T>(); }

	[Fact]
	public void CareerStatsKeepOneValuePerSlotAndPersist()
	{
		// Storage writes to a temporary file, which the finally block deletes after clearing the
		// path.
		string file = Path.GetTempFileName();
		try
		{
			PlayerPrefs.FilePath = file;
			// With four ints, AddInt adds each to its own slot: (1,0,1,0) plus (1,1,0,0) gives
			// (2,1,1,0). With two ints, it adds the amount to one slot, so slots 0 and 2 get 1
			// each.
			Storage.AddInt("games_won", 1, 0, 1, 0);
			Storage.AddInt("games_won", 1, 1, 0, 0);
			Storage.AddInt("time_played", 0, 1);   // one minute on slot 0
			Storage.AddInt("time_played", 2, 1);   // and on slot 2
			Storage.SetInt("StoryStage", 3);
			Storage.SetString("Language", "eng");
			Storage.SetBool("KNIGHT_Finish_HARD", true);
			Storage.CommitLocalChanges();

			PlayerPrefs.FilePath = file;   // reload from disk
			int[] won = new int[4], time = new int[4];
			// Reads all four slots into the array passed in.
			Storage.GetInt("games_won", won);
			Storage.GetInt("time_played", time);
			Assert.Equal(new[] { 2, 1, 1, 0 }, won);
			Assert.Equal(new[] { 1, 0, 1, 0 }, time);
			// For this slotted key the second argument picks slot 2, which holds 1, while for
			// StoryStage the same argument acts as the default.
			Assert.Equal(1, Storage.GetInt("games_won", 2));
			Assert.Equal(3, Storage.GetInt("StoryStage", -1));
			Assert.Equal("eng", Storage.GetString("Language", "DEFAULT"));
			Assert.True(Storage.GetBool("KNIGHT_Finish_HARD"));
		}
		finally { PlayerPrefs.FilePath = null; File.Delete(file); }

		// Keys never written read as the caller's default.
		Assert.Equal(-1, Storage.GetInt("StoryStage", -1));
		Assert.Equal(1, Storage.GetInt("TWITCH_FUN_MODE_ALLOW", 1));
		// A written 0 is returned rather than being treated as missing.
		Storage.SetInt("TWITCH_FUN_MODE_ALLOW", 0);
		Assert.Equal(0, Storage.GetInt("TWITCH_FUN_MODE_ALLOW", 1));
		Assert.Equal("Valkyrie", Storage.GetString("StoryCharacter", "Valkyrie"));
	}

	[Fact]
	public void VolumesAndRumbleAreSavedAndRestored()
	{
		SoundManager sound = Make<SoundManager>();
		GameInputManager input = Make<GameInputManager>();
		// Stored settings are loaded first so the changes below start from them.
		sound.UpdateValuesFromPlayerPrefs();
		input.UpdateInputSettingsFromPlayerPrefs();
		sound.masterVolume += 0.05f;   // clamped at 1
		// The expected 0.75 and 0.5 imply that music and effects both start at 1 here.
		sound.musicVolume -= 0.25f;
		sound.sfxVolume -= 0.5f;
		// The expected false means rumble starts on and this toggle turns it off.
		input.ToggleRumble();

		Object.DestroyImmediate(sound.gameObject);   // the next run of the game
		Object.DestroyImmediate(input.gameObject);
		sound = Make<SoundManager>();
		input = Make<GameInputManager>();
		// Fresh managers load the stored values, so the checks below pass only if the changes
		// above were stored.
		sound.UpdateValuesFromPlayerPrefs();
		input.UpdateInputSettingsFromPlayerPrefs();
		Assert.Equal(1f, sound.masterVolume);
		Assert.Equal(0.75f, sound.musicVolume, 3);
		Assert.Equal(0.5f, sound.sfxVolume, 3);
		Assert.False(input.rumble);
	}

	[Fact]
	public void EffectsPlayByClipOrNameLoopStopAndFollowSlowMotion()
	{
		SoundManager sound = Make<SoundManager>();
		var ui = new AudioClip("uiSelect", 0.5f);
		var crowd = new AudioClip("crowdLow", 1f);
		sound.sfxClips.Add(ui);
		sound.UpdateValuesFromPlayerPrefs();
		// Set after loading stored values so that they cannot override 0.5.
		sound.sfxVolume = 0.5f;

		// Played by name from sfxClips at volume 1 with effects at 0.5, so its source plays at
		// 0.5.
		sound.PlaySingleSfx(1f, false, "uiSelect", 1f, 1f);
		// The crowd clip is not in sfxClips and is passed in directly; as IsLoopingSfxPlaying
		// shows, it loops.
		sound.PlaySfxStereo(0.8f, crowd, -0.5f, true);
		AudioSource uiSource = sound.GetComponents<AudioSource>().First(s => s.clip == ui);
		Assert.Equal(0.5f, uiSource.volume, 3);
		Assert.True(sound.isSingleSfxPlaying(ui));
		Assert.False(sound.IsLoopingSfxPlaying(ui));
		Assert.True(sound.IsLoopingSfxPlaying(crowd));

		// The pitch change reaches the UI effect's source, which slows its clip.
		sound.ChangeAllSfxPitch(0.3f);
		Assert.Equal(0.3f, uiSource.pitch, 3);
		EngineLoop.RunFor(2f);   // the 0.5 s clip ends at pitch 0.3 only after 1.67 s
		Assert.False(sound.isSingleSfxPlaying(ui));
		Assert.True(sound.IsLoopingSfxPlaying(crowd));

		// A 0.5 s fade stops the looping crowd within 0.6 s.
		sound.FadeSfx(crowd, 0.5f);
		EngineLoop.RunFor(0.6f);
		Assert.False(sound.IsLoopingSfxPlaying(crowd));

		// Even a just-started randomized play is ended by StopSfx; isSingleSfxPlaying also accepts
		// an array of clips.
		sound.RandomizeSfx(1f, true, 1f, 1f, 0f, crowd);
		sound.StopSfx(crowd);
		Assert.False(sound.isSingleSfxPlaying(new[] { crowd }));
	}

	[Fact]
	public void MenuMusicCrossFadesFromIntroToMainTrack()
	{
		SoundManager sound = Make<SoundManager>();
		var intro = new AudioClip("menuStrongIntro", 2f);
		var main = new AudioClip("menuStrong", 60f);
		sound.musicClips.AddRange(new[] { intro, main });
		sound.UpdateValuesFromPlayerPrefs();
		sound.musicVolume = 0.6f;

		// The intro fades in over 1.25 s, and its callback starts the main track with a 2.5 s fade
		// once the intro has played.
		sound.PlayMusic(sound.musicVolume, "menuStrongIntro", true, 1.25f, () => sound.PlayMusic(sound.musicVolume, "menuStrong", false, 2.5f, null));
		EngineLoop.RunFor(0.5f);
		AudioSource introSource = sound.GetComponents<AudioSource>().First(s => s.clip == intro);
		Assert.InRange(introSource.volume, 0.1f, 0.35f);   // fading in

		EngineLoop.RunFor(2f);   // the intro has played through: the main track takes over
		AudioSource mainSource = sound.GetComponents<AudioSource>().First(s => s.clip == main);
		Assert.True(mainSource.isPlaying);
		// By this point the cross-fade is done: the intro has stopped and the main track is at the
		// full 0.6 music volume.
		EngineLoop.RunFor(3f);
		Assert.False(introSource.isPlaying);
		Assert.Equal(0.6f, mainSource.volume, 3);

		sound.StopMusic();
		Assert.False(mainSource.isPlaying);
	}

	[Fact]
	public void LastInputMethodFollowsTheLastDeviceUsed()
	{
		GameInputManager input = Make<GameInputManager>();
		// The method follows the latest device: a joystick press gives the Xbox controller method,
		// a keyboard press gives mouse and keyboard, and a mouse move gives mouse alone. One Step
		// after each input is enough for the change.
		ReInput.Press(0, "Submit", ControllerType.Joystick);
		EngineLoop.Step();
		Assert.Equal(GameInputManager.UIInputMethod.CONTROLLER_XBOX, input.lastInputMethod);
		ReInput.Press(0, "Left", ControllerType.Keyboard);
		EngineLoop.Step();
		Assert.Equal(GameInputManager.UIInputMethod.MOUSE_KEYBOARD, input.lastInputMethod);
		Input.mousePosition = new Vector3(10f, 20f, 0f);
		EngineLoop.Step();
		Assert.Equal(GameInputManager.UIInputMethod.MOUSE, input.lastInputMethod);
	}

	[Fact]
	public void PoolHandsOutGrowsAndTakesBackObjects()
	{
		FPPoolManager pools = Make<FPPoolManager>();
		GameObject prefab = new GameObject("Drop");
		prefab.AddComponent<FPPoolObject>();
		EngineLoop.MarkAsset(prefab);

		Assert.False(pools.ExistsPoolType(prefab));
		// A pool started with 2 objects still hands out a third distinct one, growing as needed.
		pools.InitPoolType(prefab, 2);
		Assert.True(pools.ExistsPoolType(prefab));
		FPPoolObject a = pools.GetObject(prefab), b = pools.GetObject(prefab), c = pools.GetObject(prefab);
		Assert.True(a.inUse && b.inUse && c.inUse && a.gameObject.activeInHierarchy);
		Assert.Equal(3, new[] { a, b, c }.Distinct().Count());

		// A recycled object is deactivated and is the next one handed out.
		pools.RecycleObject(b);
		Assert.False(b.gameObject.activeInHierarchy);
		Assert.Same(b, pools.GetObject(prefab));
	}

	[Fact]
	public void EffectsSpawnTheirPrefabsAndArenaSets()
	{
		VFXManager vfx = Make<VFXManager>();
		GameObject clash = new GameObject("Clash"), ring = new GameObject("Ring");
		EngineLoop.MarkAsset(clash);
		EngineLoop.MarkAsset(ring);
		vfx.wepVsWepClashPrefab = clash;
		// effectPrefabs is indexed by enum value, so the array is sized to reach GROUND_RING's
		// index.
		vfx.effectPrefabs = new GameObject[(int)VFXManager.effects.GROUND_RING + 1];
		vfx.effectPrefabs[(int)VFXManager.effects.GROUND_RING] = ring;
		var snow = new VFXManager.ArenaBasedEffects { arena = StageInfo.Arenas.SNOW };
		vfx.arenaBasedEffects.Add(new VFXManager.ArenaBasedEffects { arena = StageInfo.Arenas.SACRED_TREE });
		vfx.arenaBasedEffects.Add(snow);

		// The clone spawns at the given position with a z rotation of 90.
		GameObject eff = vfx.PlayEffect(VFXManager.effects.WEP_VS_WEP_CLASH, new Vector3(5f, 6f, 0f), 90f);
		Assert.Same(eff, GameObject.Find("Clash(Clone)"));
		Assert.Equal(new Vector3(5f, 6f, 0f), eff.transform.position);
		Assert.Equal(90f, eff.transform.eulerAngles.z, 3);
		Assert.Equal("Ring(Clone)", vfx.PlayEffect(VFXManager.effects.GROUND_RING, Vector3.zero).name);
		// Lookup by arena returns the entry whose arena matches, passing over the earlier
		// SACRED_TREE entry.
		Assert.Same(snow, vfx.GetArenaBasedEffects(StageInfo.Arenas.SNOW));
		// Once effectLifetime has passed, the clash clone is destroyed.
		EngineLoop.RunFor(vfx.effectLifetime + 0.1f);
		Assert.Null(GameObject.Find("Clash(Clone)"));
	}

	[Fact]
	public void AchievementUnlocksAreKeptAndLoggedOnce()
	{
		int logged = 0;
		// Counts log messages that name ROADTRIP while the handler is attached.
		Application.LogCallback count = (msg, st, type) => { if (msg.Contains("ROADTRIP")) logged++; };
		Application.logMessageReceived += count;
		try
		{
			// Unlocking twice logs once and stores 1 under ACH_ROADTRIP.
			AchievementsManager.Unlock(AchievementConfig.Achievements.ROADTRIP);
			AchievementsManager.Unlock(AchievementConfig.Achievements.ROADTRIP);
		}
		finally { Application.logMessageReceived -= count; }
		Assert.Equal(1, logged);
		Assert.Equal(1, PlayerPrefs.GetInt("ACH_ROADTRIP"));
	}
}
