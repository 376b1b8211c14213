/*
 * Checks the game's line, particle, colour-remap, camera, transition, mesh and 2D physics scripts
 * by driving them through EngineLoop frames and reading back components, materials, textures and
 * positions. Each test starts from a fresh scene because the constructor resets EngineLoop, and
 * the two looping tests reset it again for each case. Setup that must finish before a component's
 * first frame runs inside EngineLoop.Deferred. Two small helper behaviours record trigger events
 * and wind hits, and Near compares vectors with a tolerance.
 */
using System;
using UnityEngine;
using Xunit;

// Rules of the game's rendering, particle and physics-driven scripts, run through the engine stand-in.
public class RenderPhysicsTests
{
	public RenderPhysicsTests() { EngineLoop.Reset(); }

	/// <summary>
	/// Records each trigger enter and exit, in order, as text so a test can compare the whole
	/// sequence at once.
	/// </summary>
	class Hits : MonoBehaviour
	{
		public string log = "";
		void OnTriggerEnter2D(Collider2D c) { log += "enter " + c.name + ";"; }
		void OnTriggerExit2D(Collider2D c) { log += "exit " + c.name + ";"; }
	}

	/// <summary>
	/// Sits on the parent of the leaf collider and counts the CollidedWithWind messages that reach
	/// it.
	/// </summary>
	class LeafRoot : MonoBehaviour
	{
		public int hits;
		void CollidedWithWind() { hits++; }
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// A tolerance of 0.001 absorbs float error from the trigonometry and the per-frame
		// integration.
		Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + " got " + actual);
	}

	[Fact]
	public void ElipseHelper_DrawsAClosedEllipseFrom20DegreesAndDestroysItselfAfterTheDuration()
	{
		var mat = new Material(Shader.Find("Line"));
		ElipseHelper.CreateElipse(new Vector3(3, 4, 0), mat, 4, 2f, 1f, 0.5f);
		var go = GameObject.Find("elipseRenderer");
		var line = go.GetComponent<LineRenderer>();
		Near(new Vector3(3, 4, 0), go.transform.position);
		Assert.Same(mat, line.sharedMaterial);
		Assert.False(line.useWorldSpace);
		Assert.Equal(2.5f, line.startWidth);
		Assert.Equal(5, line.positionCount);
		for (int i = 0; i < 5; i++)
		{
			// Points start at 20 degrees and step by 90, so the five points fall at 20, 110, 200,
			// 290 and 380 degrees. The x radius is 2 and the y radius 1.
			float a = (20f + 90f * i) * Mathf.Deg2Rad;
			Near(new Vector3(Mathf.Sin(a) * 2f, Mathf.Cos(a), 0f), line.GetPosition(i));
		}
		// 380 degrees is the same angle as 20, so the last point closes the loop onto the first.
		Near(line.GetPosition(0), line.GetPosition(4));

		// The renderer is still present at 0.4 s and gone by 0.6 s, so it lives for about half a
		// second.
		EngineLoop.RunFor(0.4f);
		Assert.NotNull(GameObject.Find("elipseRenderer"));
		EngineLoop.RunFor(0.2f);
		Assert.Null(GameObject.Find("elipseRenderer"));
	}

	[Fact]
	public void ParticleSystemExtension_TogglesEmissionWithPlayAndStopAndSetsTheRate()
	{
		var ps = new GameObject("fx").AddComponent<ParticleSystem>();
		// Stopping must also turn emission off, and playing must turn it back on.
		ps.StopFP();
		Assert.False(ps.isPlaying);
		Assert.False(ps.emission.enabled);
		ps.PlayFP();
		Assert.True(ps.isPlaying);
		Assert.True(ps.emission.enabled);
		ps.SetEmissionRate(42f);
		Assert.Equal(42f, ps.GetEmissionRate());
		// Turning emission off on its own leaves the system playing.
		ps.EnableEmission(false);
		Assert.False(ps.emission.enabled);
		Assert.True(ps.isPlaying);
	}

	[Fact]
	public void ParticleSystemBurst_PlaysACopyUnderItselfAndDestroysItOnceDead()
	{
		var prefab = new GameObject("spark");
		var pps = prefab.AddComponent<ParticleSystem>();
		pps.loop = false;
		pps.playOnAwake = false;
		pps.duration = 0.5f;
		pps.startLifetime = 0.25f;
		// The prefab is marked as an asset, so it stays inert and only its copies play.
		EngineLoop.MarkAsset(prefab);

		var burst = new GameObject("burst").AddComponent<ParticleSystemBurst>();
		burst.transform.position = new Vector3(5, 1, 0);
		burst.particleSystem = prefab;
		// One frame runs first so the burst component is initialised before Play.
		EngineLoop.Step();
		burst.Play();
		Assert.Equal(1, burst.transform.childCount);
		var copy = burst.transform.GetChild(0).GetComponent<ParticleSystem>();
		Assert.True(copy.isPlaying);
		Near(new Vector3(5, 1, 0), copy.transform.position);

		// Duration 0.5 plus particle lifetime 0.25 makes the copy dead at 0.75 s. It therefore
		// survives to 0.6 s and is destroyed by 0.85 s.
		EngineLoop.RunFor(0.6f);
		Assert.True(copy != null);
		EngineLoop.RunFor(0.25f);
		Assert.True(copy == null);
		Assert.Equal(0, burst.transform.childCount);
	}

	static Texture2D Strip(int size, int salt)
	{
		// A strip for size n is n*n pixels wide and n tall, so it holds exactly n^3 pixels. For n
		// = 4 that is 16 by 4, or 64 texels.
		var tex = new Texture2D(size * size, size, TextureFormat.RGBA32, false);
		var px = new Color32[size * size * size];
		for (int i = 0; i < px.Length; i++)
			px[i] = new Color32((byte)i, (byte)(i * salt), (byte)(255 - i), 255);
		tex.SetPixels32(px);
		return tex;
	}

	[Fact]
	public void ColorRemap_BuildsA3DLutFromTheStripAndRebuildsItOnSetTexture()
	{
		var remap = new GameObject("cam").AddComponent<ColorRemap>();
		var strip = Strip(4, 3);
		remap.remapTexture2d = strip;
		// The LUT is built during the first frame from the strip already assigned.
		EngineLoop.Step();
		var lut = remap.remapTexture3d;
		Assert.Equal(new[] { 4, 4, 4 }, new[] { lut.width, lut.height, lut.depth });
		Assert.Equal(strip.GetPixels(), lut.GetPixels());
		Assert.Equal(TextureWrapMode.Clamp, lut.wrapMode);
		Assert.Equal(FilterMode.Bilinear, lut.filterMode);

		var other = Strip(2, 7);
		remap.SetTexture(other);
		Assert.NotSame(lut, remap.remapTexture3d);
		Assert.Equal(2, remap.remapTexture3d.depth);
		Assert.Equal(other.GetPixels(), remap.remapTexture3d.GetPixels());

		// A strip that is not size*size wide does not hold size^3 pixels and is refused.
		Assert.Throws<ArgumentException>(() => remap.SetTexture(new Texture2D(8, 4, TextureFormat.RGBA32, false)));
	}

	[Fact]
	public void DistortCamera_FollowsItsParentCameraOneDepthEarlierOnTheDistortLayer()
	{
		var main = new GameObject("main");
		var parent = main.AddComponent<Camera>();
		parent.orthographic = true;
		parent.orthographicSize = 7f;
		parent.depth = 3f;
		main.transform.position = new Vector3(1, 2, -10);

		var go = new GameObject("distort");
		var dc = go.AddComponent<DistortCamera>();
		dc.parentCamera = parent;
		dc.renderTexture = new RenderTexture();
		// After several frames the parent moves and resizes, and a single Step must carry both
		// changes over, so the camera follows it every frame.
		EngineLoop.Run(3);
		main.transform.position = new Vector3(4, 2, -10);
		parent.orthographicSize = 9f;
		EngineLoop.Step();

		var cam = go.GetComponent<Camera>();
		// The parent's depth of 3 gives 2, so the distort camera renders before it.
		Assert.Equal(2f, cam.depth);
		Assert.Equal(9f, cam.orthographicSize);
		Near(main.transform.position, go.transform.position);
		Assert.Same(dc.renderTexture, cam.targetTexture);
		Assert.Equal(CameraClearFlags.SolidColor, cam.clearFlags);
		// The culling mask holds only the Distort layer bit.
		Assert.Equal(1 << LayerMask.NameToLayer("Distort"), cam.cullingMask);
	}

	[Fact]
	public void Transition_FadesItsMaterialOutOverTheTimeThenCallsBackOnce_AndASecondOneRemovesItself()
	{
		var root = new GameObject("fade");
		var quad = new GameObject("quad");
		quad.transform.SetParent(root.transform);
		var sr = quad.AddComponent<SpriteRenderer>();
		quad.AddComponent<Transition>();
		EngineLoop.Step();
		// A fresh Transition starts fully covered, with TransitionValue 1.
		Assert.Equal(1f, sr.material.GetFloat("TransitionValue"));

		int calls = 0;
		// A 0.5 s fade with no delay: at 0.25 s the value is near 0.5, and by 0.6 s it is 0 and
		// the callback has fired exactly once.
		Transition.TransitionOut(0.5f, 0f, false, () => calls++);
		Assert.True(Transition.IsTransition());
		EngineLoop.RunFor(0.25f);
		Assert.InRange(sr.material.GetFloat("TransitionValue"), 0.4f, 0.6f);
		EngineLoop.RunFor(0.35f);
		Assert.Equal(0f, sr.material.GetFloat("TransitionValue"));
		Assert.Equal(1, calls);
		Assert.False(Transition.IsTransition());

		var root2 = new GameObject("fade2");
		var quad2 = new GameObject("quad2");
		quad2.transform.SetParent(root2.transform);
		quad2.AddComponent<SpriteRenderer>();
		quad2.AddComponent<Transition>();
		EngineLoop.Step();
		// The test expects a second Transition to destroy its root while the first root stays.
		Assert.True(root2 == null);
		Assert.True(root != null);
	}

	[Fact]
	public void FencerSummon_ShowsTheCastSpriteBrieflySpinsAndHidesAfterItsDuration()
	{
		FencerSummon fs = null;
		SpriteRenderer cast = null;
		Transform spin = null;
		EngineLoop.Deferred(() =>
		{
			fs = new GameObject("summon").AddComponent<FencerSummon>();
			spin = new GameObject("spin").transform;
			spin.SetParent(fs.transform);
			fs.rotationTransf = spin;
			cast = fs.gameObject.AddComponent<SpriteRenderer>();
			fs.castSprite = cast;
			fs.fireColor = Color.red;
			fs.iceColor = Color.blue;
		});
		// Once setup has run, the summon is hidden until Play is called.
		Assert.False(fs.gameObject.activeSelf);

		// Play(true) picks the fire colour and Play(false) picks the ice colour.
		fs.Play(true);
		Assert.True(fs.gameObject.activeSelf);
		Assert.Equal(Color.red, cast.color);
		EngineLoop.RunFor(0.1f);
		Assert.True(cast.enabled);
		EngineLoop.RunFor(0.1f);
		// The cast sprite shows for between 0.1 and 0.2 s, and by 0.2 s the spin has reached 15
		// degrees. The summon hides by 0.55 s.
		Assert.False(cast.enabled);
		Assert.InRange(spin.localEulerAngles.z, 14.9f, 15.1f);
		EngineLoop.RunFor(0.35f);
		Assert.False(fs.gameObject.activeSelf);

		fs.Play(false);
		Assert.Equal(Color.blue, cast.color);
		Assert.True(cast.enabled);
		// Playing again resets the cast sprite and the rotation, so each play starts from the same
		// state.
		Assert.InRange(spin.localEulerAngles.z, 0f, 0.01f);
	}

	[Fact]
	public void FastObject_ReportsTheThinWallAFastBodyWouldTunnelThrough()
	{
		// The same scene runs without and then with FastObject. Only the FastObject case must
		// report the wall.
		foreach (bool fast in new[] { false, true })
		{
			EngineLoop.Reset();
			var wall = new GameObject("wall");
			wall.transform.position = new Vector3(10, 0, 0);
			wall.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 10f);
			var wallHits = wall.AddComponent<Hits>();

			var bullet = new GameObject("bullet");
			bullet.AddComponent<CircleCollider2D>().isTrigger = true;
			var body = bullet.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			// At 900 units per second the kinematic bullet crosses the 0.5-wide wall between two
			// physics steps, so normal triggers never see an overlap.
			body.velocity = new Vector2(900, 0);
			var bulletHits = bullet.AddComponent<Hits>();
			if (fast)
				bullet.AddComponent<FastObject>().layers = LayerMask.GetMask("Default");

			EngineLoop.Run(10);
			Assert.True(bullet.transform.position.x > 100f);
			// Both sides must receive exactly one enter followed by one exit.
			Assert.Equal(fast ? "enter bullet;exit bullet;" : "", wallHits.log);
			Assert.Equal(fast ? "enter wall;exit wall;" : "", bulletHits.log);
		}
	}

	static Texture2D Palette(params Color32[] rows)
	{
		// The texture is half the colour count wide and two rows tall, so consecutive halves of
		// the arguments fill the two rows.
		var tex = new Texture2D(rows.Length / 2, 2, TextureFormat.RGBA32, false);
		tex.SetPixels32(rows);
		return tex;
	}

	[Fact]
	public void SpriteColorRemap_BuildsTheLutFromSourceAndReplacementRowsAndWiresItIntoItsMaterial()
	{
		// Row 0 holds the replacements (green, blue), row 1 the source colours (red, half blue).
		var palette = Palette(new Color32(0, 255, 0, 255), new Color32(0, 0, 255, 255), new Color32(255, 0, 0, 255), new Color32(0, 0, 128, 255));
		// A precision of 8/256 gives 8 cells per channel. Indexing goes red along x, green along y
		// and blue along z.
		var lut = SpriteColorRemap.BuildRemapTexture(palette, 8 / 256f, 1);
		Assert.Equal(8, lut.depth);
		Assert.Equal(FilterMode.Point, lut.filterMode);
		Assert.Equal(TextureWrapMode.Clamp, lut.wrapMode);
		var px = lut.GetPixels();
		Func<int, int, int, Color> at = (x, y, z) => px[x + y * 8 + z * 64];
		// Red (255,0,0) lands in red cell 7, and the nearby cell (6,1,1) maps to green as well.
		Assert.Equal(Color.green, at(7, 0, 0));
		Assert.Equal(Color.green, at(6, 1, 1));
		// Cells that match no source colour hold their own normalised coordinate with zero alpha,
		// so 5/7 here.
		Assert.Equal(new Color(5 / 7f, 0, 0, 0), at(5, 0, 0));
		// Half blue, at 128/255*7 or about 3.5, covers blue cells 2 to 4 with small red and green
		// offsets, and all of them map to blue.
		Assert.Equal(Color.blue, at(0, 0, 3));
		Assert.Equal(Color.blue, at(1, 1, 4));
		Assert.Equal(Color.blue, at(0, 1, 2));
		Assert.Equal(new Color(0, 0, 5 / 7f, 0), at(0, 0, 5));
		// With no texture and a precision of 0 the LUT still gets a depth of 16.
		Assert.Equal(16, SpriteColorRemap.BuildRemapTexture(null, 0f, 1).depth);

		var sr = new GameObject("fighter").AddComponent<SpriteRenderer>();
		var remap = sr.gameObject.AddComponent<SpriteColorRemap>();
		remap.remapPrecision = 8 / 256f;
		remap.remapTexture = palette;
		remap.remapModulate = Color.red;
		EngineLoop.Step();
		var mat = sr.sharedMaterial;
		Assert.EndsWith("/SpriteColorRemap", mat.shader.name);
		Assert.Same(remap.remapTexture3d, mat.GetTexture("_RemapTex"));
		// Pixel 7 is cell (7,0,0), so the material holds the same red-to-green mapping.
		Assert.Equal(Color.green, ((Texture3D)mat.GetTexture("_RemapTex")).GetPixels()[7]);
		Assert.Equal(Color.red, mat.GetColor("_RemapColor"));

		remap.secondaryRemapTexture = palette;
		EngineLoop.Step();
		// Adding a secondary texture switches the material to the dual shader.
		Assert.EndsWith("/SpriteColorRemapDual", mat.shader.name);
		Assert.Same(remap.secondaryRemapTexture3d, mat.GetTexture("_RemapTex2"));
		var first = remap.remapTexture3d;
		remap.remapTexture = Palette(new Color32(9, 9, 9, 255), new Color32(255, 255, 255, 255));
		EngineLoop.Step();
		// Replacing the primary palette builds a new LUT and puts it on the material.
		Assert.NotSame(first, mat.GetTexture("_RemapTex"));

		// The outline variant keeps its own shader when a secondary texture comes.
		var banner = new GameObject("banner").AddComponent<UnityEngine.UI.Image>();
		var outline = banner.gameObject.AddComponent<SpriteColorRemapOutline>();
		outline.secondaryRemapTexture = palette;
		EngineLoop.Step();
		Assert.EndsWith("/SpriteColorRemapOutlineUI", banner.material.shader.name);
	}

	[Fact]
	public void AuraFX_BuildsAGridMeshOverTheLinkedSpriteAndRebuildsItWhenTheFrameChanges()
	{
		var tex = new Texture2D(400, 200, TextureFormat.RGBA32, false);
		var linked = new GameObject("fighter").AddComponent<SpriteRenderer>();
		// With Unity's default 100 pixels per unit, a 200 by 100 region at the centre pivot spans
		// x from -1 to 1 and y from -0.5 to 0.5. Its UVs run from 100/400 = 0.25 to 300/400 = 0.75
		// and from 0 to 100/200 = 0.5.
		linked.sprite = Sprite.Create(tex, new Rect(100, 0, 200, 100), new Vector2(0.5f, 0.5f));
		AuraFX aura = null;
		EngineLoop.Deferred(() =>
		{
			aura = new GameObject("aura").AddComponent<AuraFX>();
			aura.linkedObject = linked.gameObject;
		});
		var mesh = aura.GetComponent<MeshFilter>().mesh;
		// 16 vertices form a 4 by 4 grid of 3 by 3 cells. Nine cells times two triangles times
		// three indices gives 54.
		Assert.Equal(16, mesh.vertices.Length);
		Near(new Vector3(-1f, -0.5f, 0), mesh.vertices[0]);
		Near(new Vector3(1f, 0.5f, 0), mesh.vertices[15]);
		Near(new Vector2(0.25f, 0f), mesh.uv[0]);
		Near(new Vector2(0.75f, 0.5f), mesh.uv[15]);
		Assert.Equal(54, mesh.triangles.Length);
		// The first cell uses vertices 0, 1, 5 and 4, because each grid row is 4 vertices wide.
		Assert.Equal(new[] { 0, 1, 5, 0, 5, 4 }, new[] { mesh.triangles[0], mesh.triangles[1], mesh.triangles[2], mesh.triangles[3], mesh.triangles[4], mesh.triangles[5] });

		aura.auraColor = Color.cyan;
		EngineLoop.Step();
		var mat = aura.GetComponent<MeshRenderer>().sharedMaterial;
		Assert.EndsWith("/Aura", mat.shader.name);
		Assert.Same(tex, mat.GetTexture("_MainTex"));
		Assert.Equal(Color.cyan, mat.GetColor("_AuraColor"));

		linked.sprite = Sprite.Create(tex, new Rect(0, 0, 400, 200), new Vector2(0f, 0f));
		EngineLoop.Step();
		mesh = aura.GetComponent<MeshFilter>().mesh;
		// The full 400 by 200 sprite with its pivot at the corner spans 4 by 2 units, so the last
		// vertex moves to (4, 2).
		Near(new Vector3(4f, 2f, 0), mesh.vertices[15]);
	}

	[Fact]
	public void ShadowObj_IsLaunchedByAnImpulseBouncesAboveItsShadowSlowsEachFrameAndDies()
	{
		ShadowObj so = null;
		Rigidbody2D body = null;
		int bounces = 0;
		EngineLoop.Deferred(() =>
		{
			var root = new GameObject("debris");
			body = root.AddComponent<Rigidbody2D>();
			so = root.AddComponent<ShadowObj>();
			so.coll = root.AddComponent<CircleCollider2D>();
			so.obj = new GameObject("obj").AddComponent<SpriteRenderer>();
			so.obj.transform.SetParent(root.transform);
			so.shadow = new GameObject("shadow").AddComponent<SpriteRenderer>();
			so.shadow.transform.SetParent(root.transform);
			so.sprites = new Sprite[1];
			// Every random range has equal ends, which fixes the values: 1 s of life, speed 200,
			// angle 90, height 10 and bounciness 10.
			so.aliveTimeRand = new Vector2(1f, 1f);
			so.startSpeedRand = new Vector2(200f, 200f);
			so.startAngle = new Vector2(90f, 90f);
			so.startHeightRand = new Vector2(10f, 10f);
			so.bouncinessRand = new Vector2(10f, 10f);
			so.onBounceAction = new UnityEngine.Events.UnityEvent();
			so.onBounceAction.AddListener(() => bounces++);
		});
		// 200 at 90 degrees points straight up, so x is 0 and y is 200.
		Near(new Vector3(0f, 200f, 0f), body.velocity);
		Assert.Equal(10f, so.obj.transform.position.y);

		EngineLoop.Run(30);
		// Velocity decays by a factor of 0.99 each frame. After 30 frames that is 200 * 0.99^30,
		// about 147.9.
		Assert.InRange(body.velocity.y, 200f * Mathf.Pow(0.99f, 30) - 0.01f, 200f * Mathf.Pow(0.99f, 30) + 0.01f);
		Assert.True(so.transform.position.y > 50f);
		// The sprite stays raised above its shadow while it is in flight.
		Assert.True(so.obj.transform.position.y > so.shadow.transform.position.y);
		EngineLoop.RunFor(1f);
		Assert.True(bounces > 0);
		// Within a further second the object has bounced at least once and been destroyed once its
		// lifetime ran out.
		Assert.True(so == null);
	}

	[Fact]
	public void WindGust_SweepsBushAndLeafItPassesThroughOnlyWhenTaggedWind()
	{
		foreach (var tag in new[] { "Obstacle", "Wind" })
		{
			EngineLoop.Reset();
			var bush = new GameObject("bush");
			bush.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
			var anim = bush.AddComponent<Animator>();
			// The Wind bool is tied to the WindSwept state, so setting the bool changes the
			// animator state.
			anim.MapParameter("Wind", "WindSwept");
			bush.AddComponent<WindSweepableObj>();

			var leafRoot = new GameObject("leaf").AddComponent<LeafRoot>();
			var leaf = new GameObject("leafCollider");
			leaf.transform.SetParent(leafRoot.transform);
			leaf.transform.position = new Vector3(6, 0, 0);
			leaf.AddComponent<CircleCollider2D>().isTrigger = true;
			leaf.AddComponent<LeafCollision>();

			var gust = new GameObject("gust");
			// The gust is tagged Obstacle first and Wind second. Only the Wind gust may sweep.
			gust.tag = tag;
			gust.transform.position = new Vector3(-5, 0, 0);
			gust.AddComponent<CircleCollider2D>().isTrigger = true;
			var body = gust.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.velocity = new Vector2(10, 0);

			// The gust starts at x = -5 and moves at 10 units per second. Its 0.5 radius meets the
			// 2-wide bush at about x = -1.5, which the next check brackets between -2 and -1.
			bool swept = EngineLoop.RunUntil(() => anim.GetBool("Wind"), 1f);
			Assert.Equal(tag == "Wind", swept);
			if (!swept)
			{
				// A gust that is not tagged Wind passes both bush and leaf without effect, so the
				// leaf records no hits.
				EngineLoop.RunFor(1f);
				Assert.Equal(0, leafRoot.hits);
				continue;
			}
			Assert.InRange(gust.transform.position.x, -2f, -1f);
			// Over 0.8 s more the gust moves about 8 units and reaches the leaf at x = 6. The leaf
			// must then report exactly one hit to its parent.
			EngineLoop.RunFor(0.8f);
			Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Base.WindSwept"));
			Assert.True(anim.GetBool("Wind"));
			Assert.Equal(1, leafRoot.hits);
			// The sweep ends within half a second, and one more frame returns the animator to
			// Idle.
			Assert.True(EngineLoop.RunUntil(() => !anim.GetBool("Wind"), 0.5f));
			EngineLoop.Step();
			Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Base.Idle"));
		}
	}
}
