using System;
using System.Linq;
using GameSparks;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using Steamworks;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class OnlineJobsTests
{
	readonly ITestOutputHelper o;
	public OnlineJobsTests(ITestOutputHelper o) { this.o = o; }

	static NetworkLobby Lobby { get { return NetworkLobby.Instance; } }
	static LobbyUI UI { get { return LobbyManager.instance.uiManager; } }

	static void Boot()
	{
		GameHost.Boot();
		ChromaSDK.ChromaDevices.ServiceAvailable = false;
		EngineLoop.Run(2);
	}

	static void Login()
	{
		Lobby.Login();
		Assert.True(EngineLoop.RunUntil(() => NetworkLobby.isLogged, 1f));
	}

	static Backend.Client Player(string name)
	{
		Backend.Client c = Backend.NewClient();
		c.Act(() => new AuthenticationRequest().SetUserName(name).SetPassword("x").Send(r => { }));
		Assert.True(EngineLoop.RunUntil(() => c.Player != null, 1f));
		return c;
	}

	static T Got<T>(Backend.Client c) where T : GSMessage
	{
		T m = null;
		Assert.True(EngineLoop.RunUntil(() => (m = c.Received.OfType<T>().LastOrDefault()) != null, 1f));
		c.Received.Remove(m);
		return m;
	}

	[Fact]
	public void Probe()
	{
		Boot();
		Login();
		Backend.Client bob = Player("bob");
		UI.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
		EngineLoop.RunFor(0.6f);
		((MainMenuPanel)UI.mainMenuPanel).PlayOnlinePressed();
		EngineLoop.RunFor(0.6f);
		o.WriteLine("screen " + UI.currentScreen + " ex " + EngineLoop.ExceptionCount);
		UI.playOnlinePanel.NormalGamePressed(true);
		EngineLoop.RunFor(0.8f);
		o.WriteLine("mode " + GameManager.instance.gameMode + " ex " + EngineLoop.ExceptionCount);
		UI.playOnlinePanel.Play1v1Pressed();
		EngineLoop.RunFor(0.8f);
		o.WriteLine("sel " + UI.currentSelectionMenuOpen + " ex " + EngineLoop.ExceptionCount);
		Rewired.ReInput.Press(0, "Submit"); EngineLoop.Step(); Rewired.ReInput.Release(0, "Submit");
		EngineLoop.RunFor(0.5f);
		Rewired.ReInput.Press(0, "Submit"); EngineLoop.Step(); Rewired.ReInput.Release(0, "Submit");
		EngineLoop.RunFor(0.5f);
		o.WriteLine("p1 " + GameManager.instance.player1.selectedCharacter + " q " + Lobby.queueState + " st " + Lobby.state + " ex " + EngineLoop.ExceptionCount);
		Rewired.ReInput.Press(0, "Submit"); EngineLoop.Step(); Rewired.ReInput.Release(0, "Submit");
		EngineLoop.RunFor(0.5f);
		o.WriteLine("p1 " + GameManager.instance.player1.selectedCharacter + " q " + Lobby.queueState + " st " + Lobby.state + " ex " + EngineLoop.ExceptionCount);
	}
}
