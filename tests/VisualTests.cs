/*
 * Checks visual components by stepping EngineLoop frames and reading back sprites, colours,
 * materials, transforms and text. Components are often built inside EngineLoop.Deferred and used
 * right after it returns, so that callback has run by then. Frame counts in the comments assume
 * Run advances 1/60 s per frame, so Run(24) is 0.4 s.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VisualTests
{
	static T Ui<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Vector2 and Vector3 arguments convert implicitly to Vector4, filling the rest with zeros, so
	/// this one 1e-3 distance check serves every size.
	/// </summary>
	static void Near(Vector4 expected, Vector4 actual) { Assert.InRange((expected - actual).magnitude, 0f, 1e-3f); }

	[Fact]
	public void ImageAnimationStepsFramesAndEndsAfterOneRunUnlessLooping()
	{
		EngineLoop.Reset();
		var sprites = Enumerable.Range(0, 4).Select(i => Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
		ImageUIAnimation once = null, looping = null;
		EngineLoop.Deferred(() =>
		{
			once = Ui<Image>("once").gameObject.AddComponent<ImageUIAnimation>();
			looping = Ui<Image>("loop").gameObject.AddComponent<ImageUIAnimation>();
			foreach (var a in new[] { once, looping })
			{
				a.framesPerSecond = 12;
				a.sprites = sprites;
				a.playOnAwake = true;
			}
			once.destroyAfterPlay = true;
			looping.loop = true;
		});
		Image onceImage = once.imageRenderer, loopImage = looping.imageRenderer;
		// At 12 fps each sprite lasts 5 frames: 7 frames is 1.4 sprites, 17 frames is 3.4, and 22
		// frames is 4.4, which wraps to index 0.
		EngineLoop.Run(7); // 7/60 s at 12 fps: frame 1
		Assert.Same(sprites[1], onceImage.sprite);
		Assert.Equal(1f, onceImage.color.a);
		EngineLoop.Run(10); // frame 3, the last
		Assert.Same(sprites[3], onceImage.sprite);
		EngineLoop.Run(5); // wraps to frame 0: the single run ends, hidden and destroyed
		Assert.Same(sprites[0], onceImage.sprite);
		Assert.Equal(0f, onceImage.color.a);
		// once == null relies on Unity's equality for destroyed objects; the looping one goes on
		// to 27 frames, 5.4 sprites, which is index 1.
		Assert.True(once == null);
		Assert.True(looping.canRun);
		EngineLoop.Run(5);
		Assert.Same(sprites[1], loopImage.sprite);
		Assert.Equal(1f, loopImage.color.a);
	}

	[Fact]
	public void OpacityIsClampedAndReachesOnlyActiveChildren()
	{
		EngineLoop.Reset();
		var root = Ui<Image>("root");
		root.color = new Color(1f, 0f, 0f, 0.3f);
		var label = Ui<TextMeshProUGUI>("label", root.transform);
		var hidden = Ui<Image>("hidden", root.transform);
		hidden.gameObject.SetActive(false);
		var sprite = new GameObject("sprite").AddComponent<SpriteRenderer>();

		// SetOpacity clamps alpha to [0, 1] and keeps RGB, for UI graphics and sprite renderers
		// alike; SetAllChildsOpacity below skips the inactive child, which keeps alpha 1.
		root.SetOpacity(1.5f);
		Assert.Equal(new Color(1f, 0f, 0f, 1f), root.color);
		label.SetOpacity(-2f);
		Assert.Equal(0f, label.color.a);
		sprite.SetOpacity(7f);
		Assert.Equal(1f, sprite.color.a);

		root.SetAllChildsOpacity(0.4f);
		Assert.Equal(new Color(1f, 0f, 0f, 0.4f), root.color);
		Assert.Equal(0.4f, label.color.a);
		Assert.Equal(1f, hidden.color.a);
	}

	[Fact]
	public void UIWaveUsesItsOwnMaterialWhileEnabled()
	{
		EngineLoop.Reset();
		new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
		var image = Ui<Image>("wave");
		// The rect's edges are 864 and 1056 horizontally and 486 and 594 vertically; dividing by
		// 1920 and 1080 gives the 0.45 and 0.55 expected in _Rect.
		image.rectTransform.position = new Vector3(960f, 540f, 0f);
		image.rectTransform.sizeDelta = new Vector2(192f, 108f);
		var original = image.material;
		var wave = image.gameObject.AddComponent<UIWave>();
		wave.speed = 3f;
		var mat = image.material;
		Assert.NotSame(original, mat);
		Assert.Equal("StrikersEdge/UIWave", mat.shader.name);

		// Ten frames are 1/6 s, and multiplied by speed 3 that gives the 0.5 in _TimeElapsed; the
		// speed also appears as the z of _WaveParams.
		EngineLoop.Run(10);
		Assert.Equal(0.5f, mat.GetFloat("_TimeElapsed"), 4);
		Near(new Vector4(0.005f, 0.05f, 3f, -0.005f), mat.GetVector("_WaveParams"));
		Near(new Vector4(0.45f, 0.45f, 0.55f, 0.55f), mat.GetVector("_Rect"));

		// Disabling restores the original material and destroys the wave's own instance, which
		// then compares equal to null.
		wave.enabled = false;
		Assert.Same(original, image.material);
		Assert.True(mat == null);
	}

	[Fact]
	public void SelectionArrowsSlideAndResizeTogether()
	{
		EngineLoop.Reset();
		var arrows = new GameObject("arrows").AddComponent<SelectionArrows>();
		arrows.arrowsCont = Ui<Image>("cont").rectTransform;
		arrows.arrowsCont.sizeDelta = new Vector2(10f, 10f);
		arrows.OnSelectionChanged(new Vector2(100f, -50f), new Vector2(50f, 30f));
		Assert.Equal(Vector2.zero, arrows.arrowsCont.anchoredPosition);

		EngineLoop.Run(6); // half of 0.2 s; OutCubic(0.5) = 0.875
		// At 0.875 progress the position is 87.5% of (100, -50), and the size goes from 10 toward
		// (50, 30): 10 + 40 × 0.875 = 45 and 10 + 20 × 0.875 = 27.5.
		Near(new Vector2(87.5f, -43.75f), arrows.arrowsCont.anchoredPosition);
		Near(new Vector2(45f, 27.5f), arrows.arrowsCont.sizeDelta);

		EngineLoop.Run(7);
		Near(new Vector2(100f, -50f), arrows.arrowsCont.anchoredPosition);
		Near(new Vector2(50f, 30f), arrows.arrowsCont.sizeDelta);
	}

	[Fact]
	public void PlayerChipShakesBackToRestAndRestartsItsPop()
	{
		EngineLoop.Reset();
		PlayerChip chip = null;
		EngineLoop.Deferred(() =>
		{
			chip = new GameObject("player").AddComponent<PlayerChip>();
			chip.chip = Ui<Image>("chip", chip.transform);
			chip.reinforceImg = Ui<Image>("ring", chip.transform);
			chip.denyColor = Color.red;
			chip.confirmColor = Color.green;
		});
		var ring = chip.reinforceImg;
		EngineLoop.Step();
		Assert.Equal(0f, ring.color.a);

		chip.chip.rectTransform.anchoredPosition = new Vector2(5f, 5f);
		chip.ChipDeny(true);
		Assert.Equal(Color.red, ring.color);
		EngineLoop.Run(24); // 0.4 s: the ring grew for 0.3 of 0.75 s and faded for 0.3 of 0.5 s (OutQuad)
		// OutQuad(0.4) is 0.64, so the scale is 1 + 2 × 0.64 = 2.28; OutQuad(0.6) is 0.84, leaving
		// alpha 0.16; the shake has returned the chip to (5, 5).
		Near(new Vector3(2.28f, 2.28f, 1f), ring.rectTransform.localScale);
		Assert.Equal(0.16f, ring.color.a, 3);
		Near(new Vector2(5f, 5f), chip.chip.rectTransform.anchoredPosition);

		chip.ChipAccept(); // the running pop is killed and the new one starts from scale 1
		EngineLoop.Run(5);
		// Five frames in, the new pop still shows scale 1 and a fully opaque green ring; a second
		// later the ring is back at scale 1 and transparent.
		Near(Vector3.one, ring.rectTransform.localScale);
		Assert.Equal(new Color(0f, 1f, 0f, 1f), ring.color);
		EngineLoop.Run(60);
		Near(Vector3.one, ring.rectTransform.localScale);
		Assert.Equal(0f, ring.color.a);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void LocalizedLabelRebuildsItsMeshOnlyAfterARealChange()
	{
		EngineLoop.Reset();
		new GameObject("localization").AddComponent<LocalizationManager>();
		LocalizationElement element = null;
		EngineLoop.Deferred(() =>
		{
			element = Ui<TextMeshProUGUI>("label").gameObject.AddComponent<LocalizationElement>();
			element.textKey = "TITLE";
		});
		var label = element.GetComponent<TextMeshProUGUI>();
		// Before any translation the label shows the raw key; within 0.25 s it gains a trailing
		// space, it later returns to the key, and the element is registered with
		// LocalizationManager.
		Assert.Equal("TITLE", label.text);
		Assert.True(EngineLoop.RunUntil(() => label.text == "TITLE ", 0.25f));
		EngineLoop.RunFor(1f);
		Assert.Equal("TITLE", label.text);
		Assert.Contains(element, LocalizationManager.Instance.localizationObjects);

		// Refresh with unchanged text must leave the label untouched for half a second, and
		// destroying the element removes it from the manager's list after one step.
		element.Refresh();
		Assert.False(EngineLoop.RunUntil(() => label.text != "TITLE", 0.5f));
		Object.Destroy(element);
		EngineLoop.Step();
		Assert.DoesNotContain(element, LocalizationManager.Instance.localizationObjects);
	}

	[Fact]
	public void DamageFontFollowsTheModifierInTheSharedEntry()
	{
		EngineLoop.Reset();
		var types = new GameObject("damage").AddComponent<DamageType>();
		types.normalTextFont = ScriptableObject.CreateInstance<TMP_FontAsset>();
		types.criticalTextFont = ScriptableObject.CreateInstance<TMP_FontAsset>();
		// Both entries share type FIRE; the lookup returns the first and writes the font for the
		// modifier into it, so a later CRITICAL lookup changes the object already returned, and an
		// unlisted type gives null.
		types.fontStyles = new[] { new DamageFont { type = DamageType.Type.FIRE }, new DamageFont { type = DamageType.Type.FIRE } };
		var normal = types.GetFontStyleForDamageType(DamageType.Type.FIRE, DamageType.Modifier.NORMAL);
		Assert.Same(types.fontStyles[0], normal);
		Assert.Same(types.normalTextFont, normal.font);
		types.GetFontStyleForDamageType(DamageType.Type.FIRE, DamageType.Modifier.CRITICAL);
		Assert.Same(types.criticalTextFont, normal.font);
		Assert.Null(types.GetFontStyleForDamageType(DamageType.Type.ICE, DamageType.Modifier.NORMAL));
	}

	[Fact]
	public void DialogTypesItsTextAndScrollsPastTheBoxHeight()
	{
		EngineLoop.Reset();
		DialogBox box = null;
		EngineLoop.Deferred(() =>
		{
			box = Ui<CanvasGroup>("dialog").gameObject.AddComponent<DialogBox>();
			box.text = Ui<TextMeshProUGUI>("text", box.transform);
			box.scrollText = Ui<TextMeshProUGUI>("scroll", box.transform);
			box.title = Ui<TextMeshProUGUI>("title", box.transform);
			box.portraitImage = Ui<Image>("portrait", box.transform);
			box.portraits = new DialogBox.Portrait[0];
			box.textAppearTime = 0f;
		});
		Assert.False(box.text.gameObject.activeSelf);

		box.Say("nobody", "A\nB\nC");
		Assert.True(box.talking && box.text.gameObject.activeSelf);
		// Typing starts with only the first line visible: the rest follows a fully transparent
		// colour tag, so the layout is already final, while scrollText holds only the typed part.
		Assert.Equal("A<#00000000>\nB\nC", box.text.text);
		Assert.Equal("A", box.scrollText.text);
		EngineLoop.Step();
		Assert.Equal(0f, box.text.rectTransform.localPosition.y);

		EngineLoop.Run(8);
		Assert.False(box.talking);
		Assert.Equal("A\nB\nC", box.text.text);
		// With textAppearTime 0, typing finishes within 8 frames, and the text then scrolls up by
		// the amount its three lines exceed textHeight.
		Assert.Equal(3 * box.scrollText.fontSize - box.textHeight, box.text.rectTransform.localPosition.y);
	}
}
