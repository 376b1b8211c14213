using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using WelneBex;
using Xunit;

// Twitch panel, options and chat votes, the developer/test components, localization tools and the
// small helpers (version check, pools, slow motion, child lookup, menu sounds).
public class MiscJobsTests
{
	static TwitchPanel OpenTwitchTab()
	{
		GameHost.Boot();
		EngineLoop.RunFor(0.5f);
		LobbyUI ui = LobbyManager.instance.uiManager;
		ui.ShowScreen(LobbyUI.MenuScreens.EXTRAS_SCREEN);
		EngineLoop.RunFor(1f);
		ui.extrasPanel.SideButtonPressed(2);
		EngineLoop.RunFor(0.5f);
		return Object.FindObjectOfType<TwitchPanel>();
	}

	[Fact]
	public void TwitchPanelAsksForATokenLogsInAndOut()
	{
		TwitchPanel p = OpenTwitchTab();
		string notLogged = LocalizationManager.Get("TWITCH_INFO_NOT_LOGGED"), badToken = LocalizationManager.Get("TWITCH_INFO_ERROR_TOKEN");
		Assert.Equal(notLogged, p.notifText.text);

		p.LoginBtnPressed();   // no saved token: the token form opens
		EngineLoop.Run(3);
		Assert.True(p.tokenSubPanel.gameObject.activeInHierarchy && !p.preLoginSubPanel.gameObject.activeInHierarchy);
		string insert = p.notifText.text;

		p.inputField.text = "abc";   // too short: refused before any login
		p.LoginBtnPressed();
		Assert.Equal(badToken, p.notifText.text);
		Assert.Equal(p.errorColor, p.notifText.color);
		EngineLoop.RunFor(4.1f);
		Assert.Equal(insert, p.notifText.text);
		Assert.Equal(p.normalColor, p.notifText.color);

		p.inputField.text = "unknown-token";
		p.LoginBtnPressed();
		EngineLoop.Run(3);
		Assert.Equal(badToken, p.notifText.text);
		Assert.Equal(Twitch.TwitchState.OFFLINE, Twitch.instance.state);

		TwitchService.AcceptToken("good-token", "streamer");
		p.inputField.text = "good-token";
		p.LoginBtnPressed();
		EngineLoop.Run(3);
		Assert.Equal(LocalizationManager.Get("TWITCH_LOGGED_AS"), p.notifText.text);
		Assert.Equal("streamer", p.userNameText.text);
		Assert.True(p.logoutPanel.gameObject.activeInHierarchy && !p.loginPanel.gameObject.activeInHierarchy);
		Assert.Equal(Twitch.TwitchState.ONLINE, Twitch.instance.state);
		Assert.Equal("good-token", PlayerPrefs.GetString("token"));

		p.LogoutBtnPressed();
		EngineLoop.Run(3);
		Assert.Equal(notLogged, p.notifText.text);
		Assert.Equal(Twitch.TwitchState.OFFLINE, Twitch.instance.state);
		p.LogoutBtnPressed();   // the service holds no token any more
		EngineLoop.Run(3);
		Assert.Equal(LocalizationManager.Get("TWITCH_INFO_ERROR_LOGOUT"), p.notifText.text);

		p.KnowMoreAboutTwitchPressed();
		Assert.Contains("twitch-integration", Application.OpenedURLs.Last());
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void TwitchOptionRowsToggleTheirOptionAndCycleTheVoteTime()
	{
		TwitchPanel p = OpenTwitchTab();
		TwitchOptionCell[] cells = p.logoutPanel.GetComponentsInChildren<TwitchOptionCell>(true);
		p.logoutPanel.gameObject.SetActive(true);
		EngineLoop.Run(2);
		TwitchOptionCell subs = cells.First(c => c.option == TwitchAccountDetails.TwitchUserOptionsList.CROWD_SUBS_ONLY);
		TwitchOptionCell weps = cells.First(c => c.option == TwitchAccountDetails.TwitchUserOptionsList.CROWD_WEAPONS);
		TwitchOptionCell time = cells.First(c => c.option == TwitchAccountDetails.TwitchUserOptionsList.MODIFIERS_VOTE_TIME);
		TwitchAccountDetails.TwitchUserOptions o = Twitch.instance.accountDetails.userOptions;
		Assert.Same(subs.toggleImages[1], subs.toggleImg.sprite);
		Assert.Same(weps.toggleImages[0], weps.toggleImg.sprite);
		Assert.Equal("60", time.timeLabel.text);

		subs.ButtonPressed();
		weps.ButtonPressed();
		Assert.True(o.crowdSubsOnly);
		Assert.False(o.crowdWeapons);
		Assert.Same(subs.toggleImages[0], subs.toggleImg.sprite);
		Assert.Same(weps.toggleImages[1], weps.toggleImg.sprite);
		foreach (string next in new[] { "90", "120", "30", "60" })
		{
			time.ButtonPressed();
			Assert.Equal(next, time.timeLabel.text);
			Assert.Equal(next, o.modifierVoteTime.ToString());
		}
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
