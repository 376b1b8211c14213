/*
 * Checks the Chroma lighting driver RazerStrikers against the colours and animations ChromaDevices
 * records for each device, along with the streaming account options kept in PlayerPrefs and the
 * menu input module. Strikers fills every animation field of a new driver with a generated asset
 * named after that field, so Playing can tell which effect runs. Each test resets EngineLoop and
 * then steps time to sample effects at set moments.
 */
using System.Collections.Generic;
using ChromaSDK;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelneBex;
using Xunit;

public class ServicesTests
{
	// Builds a RazerStrikers whose animation assets are named after its fields; keyboard ones last 0.5 s.
	static RazerStrikers Strikers()
	{
		var r = new GameObject("Razer").AddComponent<RazerStrikers>();
		foreach (var f in typeof(RazerStrikers).GetFields())
		{
			Object a = null;
			if (f.FieldType == typeof(ChromaSDKAnimation2D))
			{
				var a2 = ScriptableObject.CreateInstance<ChromaSDKAnimation2D>();
				// The device follows the field name's ending: names ending in Mouse get the mouse
				// and the other 2D assets the keyboard; 1D assets split between the headset and
				// the mousepad the same way.
				a2.Device = f.Name.EndsWith("Mouse") ? ChromaDevice2DEnum.Mouse : ChromaDevice2DEnum.Keyboard;
				a2.Duration = 0.5f;
				a = a2;
			}
			else if (f.FieldType == typeof(ChromaSDKAnimation1D))
			{
				var a1 = ScriptableObject.CreateInstance<ChromaSDKAnimation1D>();
				a1.Device = f.Name.EndsWith("Headset") ? ChromaDevice1DEnum.Headset : ChromaDevice1DEnum.Mousepad;
				a = a1;
			}
			else continue;
			// Once played, an asset appears under its field name plus (Clone), which the asserts
			// compare against.
			a.name = f.Name;
			f.SetValue(r, a);
		}
		return r;
	}

	/// <summary>
	/// Colours are packed with red in the low byte, then green, then blue, and each channel is
	/// compared within 0.05; pure red, 255, reads as r 1, g 0 and b 0.
	/// </summary>
	static void AssertColor(Color expected, string device)
	{
		int bgr = ChromaDevices.Colors[device];
		Assert.InRange((bgr & 255) / 255f, expected.r - 0.05f, expected.r + 0.05f);
		Assert.InRange((bgr >> 8 & 255) / 255f, expected.g - 0.05f, expected.g + 0.05f);
		Assert.InRange((bgr >> 16 & 255) / 255f, expected.b - 0.05f, expected.b + 0.05f);
	}

	/// <summary>
	/// Null when the device has no animation playing.
	/// </summary>
	static string Playing(string device)
	{
		Object a;
		return ChromaDevices.Animations.TryGetValue(device, out a) ? a.name : null;
	}

	[Fact]
	public void ChromaIdleLoopsTheKeyboardAndPulsesTheRestUntilASceneChangeResetsTheColour()
	{
		EngineLoop.Reset();
		SceneManager.RegisterScene("LobbyScene", () => { });
		var r = Strikers();
		EngineLoop.Run(2);
		Assert.Equal("idleKeyboard(Clone)", Playing("Keyboard"));
		var purple = r.mouseIdleColor;

		// At 2.45 s the keyboard still loops its idle animation with no static colour, while every
		// other device shows the mouse idle colour.
		EngineLoop.RunFor(2.45f);
		Assert.Equal("idleKeyboard(Clone)", Playing("Keyboard"));
		Assert.False(ChromaDevices.Colors.ContainsKey("Keyboard"));
		foreach (var d in new[] { "Mouse", "Mousepad", "Headset", "Keypad", "ChromaLink" })
			AssertColor(purple, d);

		// A new idle colour takes effect once Idle restarts.
		RazerStrikers.SetIdleMouseColor(Color.red);
		RazerStrikers.Idle();
		EngineLoop.RunFor(2.45f);
		AssertColor(Color.red, "Mouse");

		// A scene load puts back the starting idle colour without breaking the driver.
		SceneManager.LoadScene("LobbyScene");
		EngineLoop.RunFor(2.5f);
		Assert.True(r != null);
		AssertColor(purple, "Mouse");
		Assert.Equal("idleKeyboard(Clone)", Playing("Keyboard"));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ChromaVictoryMatchFoundAndHitReplaceTheIdleEffect()
	{
		EngineLoop.Reset();
		Strikers();
		EngineLoop.Run(2);

		RazerStrikers.VictoryRed();
		Assert.Equal("victoryRedKeyboard(Clone)", Playing("Keyboard"));
		EngineLoop.RunFor(0.98f);
		// The headset shows red near 1 s and is dark a second later, while the keyboard animation
		// carries on.
		AssertColor(Color.red, "Headset");
		EngineLoop.RunFor(1f);
		AssertColor(Color.black, "Headset");
		Assert.Equal("victoryRedKeyboard(Clone)", Playing("Keyboard"));

		RazerStrikers.MatchFound();
		// Match found stops the keyboard animation and turns the keyboard green.
		Assert.Null(Playing("Keyboard"));
		EngineLoop.RunFor(0.48f);
		AssertColor(Color.green, "Keyboard");

		RazerStrikers.Hit();
		EngineLoop.Step();
		AssertColor(Color.white, "Keyboard");
		EngineLoop.RunFor(0.2f);
		int fading = ChromaDevices.Colors["Keyboard"];
		// The hit flash fades through red only: after 0.2 s the green and blue bytes are 0 and red
		// lies between 50 and 230, and by 0.5 s the idle loop is back.
		Assert.Equal(0, fading & 0xFFFF00);
		Assert.InRange(fading, 50, 230);
		EngineLoop.RunFor(0.3f);
		Assert.Equal("idleKeyboard(Clone)", Playing("Keyboard"));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ChromaStaysDarkWithoutTheDeviceService()
	{
		EngineLoop.Reset();
		// With the device service unavailable, neither colours nor animations are recorded.
		ChromaDevices.ServiceAvailable = false;
		Strikers();
		EngineLoop.Run(3);
		RazerStrikers.VictoryBlue();
		EngineLoop.RunFor(1f);
		Assert.Empty(ChromaDevices.Colors);
		Assert.Empty(ChromaDevices.Animations);
	}

	[Fact]
	public void TwitchTokenAndAudienceOptionsLiveInPlayerPrefs()
	{
		EngineLoop.Reset();
		var details = ScriptableObject.CreateInstance<TwitchAccountDetails>();
		var o = details.userOptions;
		Assert.False(o.crowdSubsOnly);
		Assert.True(o.crowdWeapons && o.crowdHelpers && o.modifierEnabled);
		Assert.Equal(60, o.modifierVoteTime);

		details.oAuth = "abcdef123";
		o.crowdSubsOnly = true;
		o.crowdWeapons = false;
		o.modifierVoteTime = 90;
		// The token is written to PlayerPrefs under the key token as soon as it is set.
		Assert.Equal("abcdef123", PlayerPrefs.GetString("token"));

		// A fresh instance reads back the token and options, so they outlast the first object.
		var next = ScriptableObject.CreateInstance<TwitchAccountDetails>();
		Assert.Equal("abcdef123", next.oAuth);
		Assert.True(next.userOptions.crowdSubsOnly);
		Assert.False(next.userOptions.crowdWeapons);
		Assert.True(next.userOptions.crowdHelpers);
		Assert.Equal(90, next.userOptions.modifierVoteTime);
	}

	[Fact]
	public void MenuInputModuleSubmitsFromPlayerOneUnlessInputIsDisabled()
	{
		EngineLoop.Reset();
		var esGo = new GameObject("EventSystem");
		var es = esGo.AddComponent<EventSystem>();
		var module = esGo.AddComponent<FPInputModule>();
		var button = new GameObject("b", typeof(RectTransform)).AddComponent<Button>();
		int clicks = 0;
		button.onClick.AddListener(() => clicks++);
		es.SetSelectedGameObject(button.gameObject);

		// One press and release of player 0's Submit clicks the selected button once.
		ReInput.Press(0, "Submit");
		ReInput.Release(0, "Submit");
		EngineLoop.Run(3);
		Assert.Equal(1, clicks);

		// With input disabled, a new press changes nothing.
		module.inputEnabled = false;
		ReInput.Press(0, "Submit");
		EngineLoop.Run(2);
		Assert.Equal(1, clicks);
	}
}
