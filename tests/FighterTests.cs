/*
 * Tests fighters built by hand outside any scene, except one test that starts a full local match.
 * World resets the engine loop and creates sound, effects and main-camera objects before any
 * fighter exists. Fighter then assembles a Character on a bare GameObject with empty sound clips,
 * stub effect objects and a CountingSocket that records each throw it allows. Tests drive the
 * fighter by simulated input, direct calls or engine frames, and read its state machine's current
 * state by class name.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using Xunit;

public class FighterTests
{
	/// <summary>Counts the throws the states ask for (the real CanShoot decides).</summary>
	class CountingSocket : WeaponSocket
	{
		public readonly List<bool> shots = new List<bool>();

		public override void Shoot(string in_name = "")
		{
			// Only throws that CanShoot allows are counted. Each entry records whether the shot
			// was charged, so [false, true] means a quick throw followed by a charged one.
			if (CanShoot())
				shots.Add(character.isChargedShot);
		}
	}

	static void World()
	{
		EngineLoop.Reset();
		new GameObject("sound").AddComponent<SoundManager>();
		new GameObject("vfx").AddComponent<VFXManager>();
		// The MainCamera tag is what lets Camera.main find this camera.
		new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
	}

	/// <summary>A fighter wired the way its prefab and PlayerInfo wire it, minus the player.</summary>
	static T Fighter<T>(float x, out CountingSocket socket) where T : Character
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = new Vector3(x, 0f, 0f);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Animator>();
		go.AddComponent<SpriteRenderer>();
		T c = go.AddComponent<T>();

		c.sounds = ScriptableObject.CreateInstance<CharacterSounds>();
		// Each public field of CharacterSounds gets an empty clip array, so no sound field is left
		// null.
		foreach (var field in typeof(CharacterSounds).GetFields())
			field.SetValue(c.sounds, new AudioClip[0]);
		c.charEffects = new GameObject("effects").AddComponent<CharacterEffects>();
		c.charEffects.chargeAbsorbEmitter = new GameObject("absorb");
		c.charEffects.chargeDust = new GameObject("dust").AddComponent<ParticleSystem>();
		c.charEffects.ghostTrailPrefab = new GameObject("ghost", typeof(CharacterGhostTrail));
		EngineLoop.MarkAsset(c.charEffects.ghostTrailPrefab);
		c.smokeEmitter = new GameObject("smoke").AddComponent<ParticleSystem>();
		// A fighter placed at negative x gets -1 and any other gets 1. For example, -100 gives -1,
		// while 0 and 100 give 1.
		c.facingTargetDirection = x < 0f ? -1 : 1;

		GameObject s = new GameObject("socket");
		// AddComponent on an inactive object delays the component's Awake until activation, so the
		// socket starts up with its character and wepSocket already set.
		s.SetActive(false);
		socket = s.AddComponent<CountingSocket>();
		socket.character = c;
		c.wepSocket = socket;
		s.SetActive(true);
		return c;
	}

	static string State(Character c)
	{
		// States are compared by class name, for example "CharMovingState".
		return c.FSM.CurrentState.GetType().Name;
	}

	[Fact]
	public void Controller_input_throws_charges_moves_rolls_and_blocks()
	{
		World();
		CountingSocket socket;
		Archer archer = Fighter<Archer>(-100f, out socket);
		PCController pc = new GameObject("Player1").AddComponent<PCController>();
		// Rewired player 0 drives the archer; two frames let it settle into the moving state.
		pc.SetRewiredPlayer(0);
		pc.character = archer;
		EngineLoop.Run(2);
		Assert.Equal("CharMovingState", State(archer));

		// A press held for only three frames gives a quick, uncharged throw.
		ReInput.Press(0, "Shoot");
		EngineLoop.Run(3);
		ReInput.Release(0, "Shoot");
		EngineLoop.Run(2);
		Assert.Equal(new[] { false }, socket.shots);
		Assert.Equal("CharShootingState", State(archer));
		// The pause lets the throw finish before the next input.
		EngineLoop.RunFor(1.5f);

		ReInput.Press(0, "Shoot");
		// Holding for 0.7 s enters charging; releasing after a further 1.2 s throws a charged
		// shot.
		EngineLoop.RunFor(0.7f);
		Assert.Equal("CharChargingState", State(archer));
		EngineLoop.RunFor(1.2f);
		ReInput.Release(0, "Shoot");
		EngineLoop.Run(2);
		Assert.Equal(new[] { false, true }, socket.shots);
		EngineLoop.RunFor(1.5f);

		ReInput.SetAxis(0, "MoveHorizontal", 1f);
		EngineLoop.RunFor(0.5f);
		Assert.True(archer.GetVelocity().x > archer.maxSpeed * 0.9f);
		ReInput.Press(0, "Dodge");
		EngineLoop.Run(2);
		Assert.Equal("CharRollingState", State(archer));
		// One roll from full stamina costs exactly staminaDodgeCost.
		Assert.Equal(archer.maxStamina - archer.staminaDodgeCost, archer.CurrentStamina, 0);
		ReInput.SetAxis(0, "MoveHorizontal", 0f);
		EngineLoop.RunFor(1.5f);

		ReInput.Press(0, "Block");
		EngineLoop.Run(2);
		Assert.Equal("CharBlockingState", State(archer));
		Assert.True(archer.IsBlocking());
		int blocked = 0;
		// Blocking a hit in the stance raises OnCharBlocked once and uses one point of block
		// endurance.
		Character.OnCharBlocked += (ch, pos, dmg, charged) => blocked++;
		archer.DoBlock(null, 5f, Vector2.zero);
		Assert.Equal(1, blocked);
		Assert.Equal(archer.blockEnduranceValue - 1, archer.blockEndurance);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void Hits_hurt_push_and_kill()
	{
		World();
		CountingSocket socket;
		Archer archer = Fighter<Archer>(0f, out socket);
		EngineLoop.Run(2);
		var taken = new List<float>();
		float revive = -1f;
		Character.OnDamageTaken += (pos, dmg, type, charged, speed, head, ch, def, wep, dtype) => taken.Add(dmg);
		Character.OnDeath += (ch, t) => revive = t;

		// A 10-point knockback hit with a leftward push takes 10 health, reports 10 through
		// OnDamageTaken and moves the archer left until it recovers.
		archer.GotHit(false, 10f, new Vector2(-100f, 0f), Character.HitType.KNOCKBACK, false, true);
		EngineLoop.Run(1);
		Assert.Equal(archer.maxHP - 10, archer.currentHP);
		Assert.Equal(new[] { 10f }, taken);
		Assert.Equal("CharGettingHitState", State(archer));
		Assert.True(archer.GetVelocity().x < 0f);
		EngineLoop.RunFor(1.5f);
		Assert.Equal("CharMovingState", State(archer));

		archer.SetHarmless(true);
		Assert.False(archer.CanTakeDamage(Character.HitType.NORMAL));
		archer.SetHarmless(false);

		// Burning for 1.2 s takes 2 more health, 12 below max in all.
		archer.Burn(1f, null);
		EngineLoop.RunFor(1.2f);
		Assert.Equal(archer.maxHP - 12, archer.currentHP);

		archer.GotHit(false, 500f, Vector2.zero, Character.HitType.NORMAL, false, true);
		EngineLoop.Run(1);
		Assert.Equal("CharDyingState", State(archer));
		// Outside a match, OnDeath passes 0 as its time argument.
		Assert.Equal(0f, revive);
		// Healing a dead fighter leaves its health at 0.
		archer.ReceiveHeal(20);
		Assert.Equal(0, archer.currentHP);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	// In a match: a fighter killed while it casts its ultimate stays dead, and the end of the
	// ultimate's animation throws nothing.
	[Fact]
	public void A_fighter_killed_while_casting_its_ultimate_stays_dead()
	{
		try
		{
			TestKit.StartLocalMatch(0, 3, 0);
			PlayerInfo p1 = GameManager.instance.player1;
			Character archer = p1.charController.character;
			// 100 hit points of ultimate charge let the Ultimate tap start the cast at once.
			p1.TeamInfo.AddUltimatePoints(p1, TeamInfo.UltimatePointsType.HIT, 100);
			TestKit.Tap(0, "Ultimate");
			Assert.True(archer.anim.GetCurrentAnimatorStateInfo(0).IsName("Base.Ultimate"));
			archer.GotHit(false, 500f, Vector2.zero, Character.HitType.NORMAL, false, true);
			EngineLoop.RunFor(1f);
			Assert.Equal("CharDyingState", State(archer));
			Assert.Equal(0, EngineLoop.ExceptionCount);
		}
		finally
		{
			TestKit.Teardown();
		}
	}

	[Fact]
	public void Knight_blocks_in_its_stance_and_statuses_wear_off()
	{
		World();
		CountingSocket socket;
		Knight knight = Fighter<Knight>(0f, out socket);
		EngineLoop.Run(2);
		Assert.Equal("KnightMovingState", State(knight));

		// For the Knight, Block toggles the stance: the first input enters blocking and sets
		// defending on the next frame, and the second input leaves it.
		knight.PlayerInput(Character.PlayerButton.BLOCK);
		Assert.Equal(Character.Stance.BLOCKING, knight.stance);
		Assert.True(knight.IsBlocking());
		EngineLoop.Run(1);
		Assert.True(knight.statusEffects.defending);
		knight.PlayerInput(Character.PlayerButton.BLOCK);
		Assert.False(knight.IsBlocking());

		// While stunned, Block input leaves the stance at normal.
		knight.Stun(0.5f);
		knight.PlayerInput(Character.PlayerButton.BLOCK);
		Assert.Equal(Character.Stance.NORMAL, knight.stance);
		knight.DeepFreeze(0.3f, 0.5f, new Vector2(0.5f, 0.5f));
		Assert.True(knight.statusEffects.deepFrozen);
		// After 0.55 s the freeze and the 0.5 s stun are over but the slow remains; by 0.95 s the
		// slow is gone too.
		EngineLoop.RunFor(0.55f);
		Assert.True(knight.statusEffects.slowed && !knight.statusEffects.deepFrozen && !knight.statusEffects.stunned);
		EngineLoop.RunFor(0.4f);
		Assert.False(knight.statusEffects.slowed);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AI_walks_where_it_is_sent_and_throws_when_told()
	{
		World();
		CountingSocket socket;
		Archer archer = Fighter<Archer>(100f, out socket);
		AIController ai = new GameObject("Player2").AddComponent<AIController>();
		ai.character = archer;
		EngineLoop.Run(2);

		// Given a target, the AI walks to it and clears targetPos on arrival, ending within 8
		// units of (130, 20).
		ai.targetPos = new Vector3(130f, 20f, 0f);
		EngineLoop.RunFor(2f);
		Assert.False(ai.targetPos.HasValue);
		Assert.True((archer.transform.position - new Vector3(130f, 20f, 0f)).magnitude < 8f);

		// Shoot(true) gives one charged throw within 2.5 s.
		ai.Shoot(true);
		EngineLoop.RunFor(2.5f);
		Assert.Equal(new[] { true }, socket.shots);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
