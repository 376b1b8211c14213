/*
 * Plays the game's online features end to end through the Backend and SteamStandIn classes:
 * sign-in, parties, invites, matchmaking, matches, ratings and leaving. Shared helpers boot the
 * game, sign it in, create backend clients for other players and wait for the messages those
 * clients receive. Screen, click and press helpers drive the lobby as a player would, each
 * followed by loop time so the menus can react. Rival takes a backend client into a match: it
 * queues, connects to the real-time session named in its match message, readies, echoes latency
 * pings and sends fighter updates, throws and hits. The tests then check the lobby's state, the
 * status bar, the party slabs and the backend's ratings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameSparks;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.RT;
using Rewired;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// Online jobs (jobs.md 20-32) through the lobby as the host builds it: the game signs in through the
// Steam stand-in to the GameSparks backend stand-in; other players are backend clients the test acts
// for.
public class OnlineJobsTests : IDisposable
{
	/// <summary>
	/// The game is quit after each test, so every test boots its own.
	/// </summary>
	public void Dispose()
	{
		GameHost.Quit();
	}

	static NetworkLobby Lobby { get { return NetworkLobby.Instance; } }
	static LobbyUI UI { get { return LobbyManager.instance.uiManager; } }
	/// <summary>
	/// The bar is searched for on each read, so it is the one of the current scene.
	/// </summary>
	static OnlineStatusBar Bar { get { return UnityEngine.Object.FindObjectOfType<OnlineStatusBar>(); } }

	static void Boot()
	{
		GameHost.Boot();
		ChromaSDK.ChromaDevices.ServiceAvailable = false;
		// Two frames let the lobby objects start before any sign-in.
		EngineLoop.Run(2);
	}

	static void Login()
	{
		Lobby.Login();
		// Sign-in has finished once it is no longer logging and the state has left STATE_AUTH, on
		// success or failure alike; callers check which.
		Assert.True(EngineLoop.RunUntil(() => !NetworkLobby.isLogging && Lobby.state != NetworkLobby.NetworkState.STATE_AUTH, 1f));
	}

	static Backend.Client Player(string name)
	{
		// Each call makes a new backend client signed in under the given name with the password
		// "x".
		Backend.Client c = Backend.NewClient();
		c.Act(() => new AuthenticationRequest().SetUserName(name).SetPassword("x").Send(r => { }));
		Assert.True(EngineLoop.RunUntil(() => c.Player != null, 1f));
		return c;
	}

	static T Got<T>(Backend.Client c) where T : GSMessage
	{
		T m = null;
		// Takes the first received message of type T within 1 s and removes it, so the next call
		// for T gets the one after.
		Assert.True(EngineLoop.RunUntil(() => (m = c.Received.OfType<T>().FirstOrDefault()) != null, 1f));
		c.Received.Remove(m);
		return m;
	}

	static void Event(Backend.Client c, string key, string attr, string value)
	{
		c.Act(() => new LogEventRequest().SetEventKey(key).SetEventAttribute(attr, value).Send(r => { }));
	}

	static void Press(string action)
	{
		// The action is held for exactly one frame and then released; 0.4 s lets the menus react
		// and animate.
		ReInput.Press(0, action);
		EngineLoop.Step();
		ReInput.Release(0, action);
		EngineLoop.RunFor(0.4f);
	}

	static void Screen(LobbyUI.MenuScreens s)
	{
		UI.ShowScreen(s);
		// 0.6 s covers the screen transition.
		EngineLoop.RunFor(0.6f);
	}

	// A click, as the pointer makes it, on a button or cell.
	static void Click(Component c)
	{
		EventSystem.current.Click(c.gameObject);
		EngineLoop.RunFor(0.4f);
	}

	static GameObject Focused { get { return EventSystem.current.currentSelectedGameObject; } }

	static bool BarSays(string key)
	{
		// Compares with the localized text for the key, so the check holds whatever the language.
		return Bar.stateText.text == LocalizationManager.Get(key);
	}

	// The friends list opened from the main menu's Friends button.
	static void FriendsList(params Backend.Client[] friends)
	{
		Login();
		// The second sign-in comes after the friendships exist, so the friend list is read with
		// them.
		foreach (Backend.Client f in friends)
			Backend.MakeFriends(Backend.Game.Player, f.Player);
		Login();
		Screen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
		Click(UI.mainMenuPanel.transform.Find("FriendsBtn"));
	}

	// The game (leader) invites each friend with a click on the friend's cell; each accepts.
	static void Party(params Backend.Client[] friends)
	{
		FriendsList(friends);
		foreach (Backend.Client f in friends)
		{
			// The friend's cell is found by user ID.
			FriendCellBtn cell = UI.friendsListPanel.GetComponentsInChildren<FriendCellBtn>().First(c => c.userInfo.userId == f.Player.Id);
			Click(cell);
			// While the invitation is pending, the cell shows a spinner.
			Assert.True(cell.spinner.gameObject.activeSelf);
			// The friend accepts using the challenge ID from the invitation message it received.
			Event(f, "PartyAccept", "partyRequestId", Got<ChallengeIssuedMessage>(f).Challenge.ChallengeId);
			Assert.True(EngineLoop.RunUntil(() => !cell.spinner.gameObject.activeSelf, 2f));
		}
		EngineLoop.RunFor(1f);
	}

	static PartyMemberSlab SlabOf(Backend.Client c)
	{
		// null when the player has no active slab.
		return UI.onlinePanel.friendsListPanel.memberSlabs.FirstOrDefault(s => s.isActive && s.pInfo.userID == c.Player.Id);
	}

	// From the main menu to a queue of the given kind with the first striker locked.
	static void Queue(bool ranked, bool twoVsTwo = false)
	{
		Screen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
		((MainMenuPanel)UI.mainMenuPanel).PlayOnlinePressed();
		EngineLoop.RunFor(0.6f);
		if (ranked)
			UI.playOnlinePanel.CompetitiveGamePressed(true);
		else
			UI.playOnlinePanel.NormalGamePressed(true);
		EngineLoop.RunFor(0.55f);   // a fast click: the 1v1 and 2v2 banners are still sliding in
		// Banner 3 is 1v1 and banner 4 is 2v2.
		Click(UI.playOnlinePanel.buttonTransforms[twoVsTwo ? 4 : 3].GetComponentInChildren<UnityEngine.UI.Button>());
		EngineLoop.RunFor(0.4f);
		// Two Submits lock the first striker and start the search, which must reach WAIT within 1
		// s.
		Press("Submit");
		Press("Submit");
		Assert.True(EngineLoop.RunUntil(() => Lobby.queueState == NetworkLobby.QueueState.WAIT, 1f));
	}

	// Another player: a backend client that only plays. It queues as a Knight, joins the match's
	// real-time session and does there what the game's clients do (RemoteCtrl): readies with the
	// server, answers the game's latency pings, streams its fighter and throws. The match's server is
	// the backend's.
	public sealed class Rival
	{
		public readonly Backend.Client Client;
		/// <summary>
		/// Every packet received, in arrival order; Events and Event read from this list.
		/// </summary>
		public readonly List<RTPacket> Got = new List<RTPacket>();
		public GameSparksRTUnity Link;
		/// <summary>
		/// peer is the rival's peer ID in the session; messages numbers its outgoing messages.
		/// </summary>
		int peer, messages;

		public Rival(Backend.Client client, string type)
		{
			Client = client;
			// The rival queues as a Knight with the game's own fun-mode value, so the matcher can
			// pair the two.
			OnlineJobsTests.Event(client, "SetStriker", "Character", "Knight");
			client.Act(() => new LogEventRequest().SetEventKey("FindMatch").SetEventAttribute("MatchType", type).SetEventAttribute("FunMode", Lobby.funMode).Send(r => { }));
		}

		public void Join()
		{
			GSData found = null;
			// The match message is the first ScriptMessage carrying "token", expected within 5 s.
			Assert.True(EngineLoop.RunUntil(() => (found = Client.Received.OfType<ScriptMessage>().Select(m => m.Data).FirstOrDefault(d => d.ContainsKey("token"))) != null, 5f));
			// The rival's index in the players list picks its peer ID: players [game, bob] with
			// peerIDs [1, 2] give bob peer 2.
			peer = found.GetIntList("peerIDs")[found.GetStringList("players").IndexOf(Client.Player.Id)];
			Link = new GameObject("RivalRT").AddComponent<GameSparksRTUnity>();
			// The session object is kept across scene loads, so the link survives the stage load.
			UnityEngine.Object.DontDestroyOnLoad(Link.gameObject);
			// The session is reached through the message's host, port and token; once connected,
			// the rival tells the server CLIENT_READY with its peer ID.
			Link.Configure(new FindMatchResponse(new GSRequestData().AddNumber("port", found.GetDouble("port").Value).AddString("host", found.GetString("host"))
				.AddString("accessToken", found.GetString("token"))), p => { }, p => { }, r => ToServer(NetworkDefs.MESSAGE_SERVER_CLIENT_READY, peer), Receive);
			Link.Connect();
		}

		public void ToServer(uint opCode, int value)
		{
			using (RTData d = RTData.Get())
			{
				d.SetInt(1, value);
				// The value goes under key 1, sent reliably to peer 0, the sender that Receive
				// treats as the server.
				Link.SendData((int)opCode, GameSparksRT.DeliveryIntent.RELIABLE, d, 0);
			}
		}

		void Receive(RTPacket p)
		{
			Got.Add(p);
			// The server's CLIENT_READY is answered with START_COUNTDOWN_READY.
			if (p.Sender == 0 && p.OpCode == NetworkDefs.MESSAGE_SERVER_CLIENT_READY)
				ToServer(NetworkDefs.MESSAGE_SERVER_START_COUNTDOWN_READY, peer);
			else if (p.OpCode == NetworkDefs.MESSAGE_LATENCY_UDP || p.OpCode == NetworkDefs.MESSAGE_LATENCY_TCP)
				Link.SendBytes((int)(p.OpCode == NetworkDefs.MESSAGE_LATENCY_UDP ? NetworkDefs.MESSAGE_LATENCY_UDP_REPLY : NetworkDefs.MESSAGE_LATENCY_TCP_REPLY),
					GameSparksRT.DeliveryIntent.UNRELIABLE, new ArraySegment<byte>(((MemoryStream)p.Stream).ToArray()), p.Sender);
		}

		public void Send(uint opCode, StructuredData data)
		{
			// Each message gets the next ID, counting 0, 1, 2 and so on.
			data.SetInt(NetworkDefs.MESSAGE_ID, messages++);
			MemoryStream bytes = new MemoryStream();
			data.Serialize(bytes);
			Link.SendBytes((int)opCode, GameSparksRT.DeliveryIntent.RELIABLE, new ArraySegment<byte>(bytes.ToArray()));
		}

		public IEnumerable<StructuredData> Events()
		{
			// Decodes a copy of each event packet's stream into a StructuredData.
			return Got.Where(p => p.OpCode == NetworkDefs.MESSAGE_EVENT).Select(p => new StructuredData(new MemoryStream(((MemoryStream)p.Stream).ToArray())));
		}

		public StructuredData Event(string name)
		{
			// null when no event of that name has arrived.
			return Events().FirstOrDefault(d => d.GetString(NetworkDefs.EVENT_NAME) == name);
		}

		// The rival's fighter throws its weapon, which hits the game's fighter for the given damage.
		public void ThrowAndHit(string weapon, Character at, float damage)
		{
			// The throw is sent as a "shoot" event with no delay, charge or cooldown.
			StructuredData shoot = new StructuredData(NetworkDefs.MESSAGE_EVENT);
			shoot.SetString(NetworkDefs.EVENT_NAME, "shoot");
			shoot.SetFloat(NetworkDefs.EVENT_DELAY, 0f);
			shoot.SetString(NetworkDefs.WEAPON_NAME, weapon);
			foreach (uint f in new[] { NetworkDefs.CHARACTER_CHARGING1, NetworkDefs.CHARACTER_CHARGING2, NetworkDefs.WEAPON_COOLDOWN })
				shoot.SetFloat(f, 0f);
			Send(NetworkDefs.MESSAGE_EVENT, shoot);
			// The thrown weapon must appear on the game's side before the hit is sent.
			Assert.True(EngineLoop.RunUntil(() => NetworkObject.Find(weapon) != null, 1f));
			EngineLoop.RunFor(0.3f);
			StructuredData hit = new StructuredData(NetworkDefs.MESSAGE_EVENT);
			hit.SetString(NetworkDefs.EVENT_NAME, "hit_player");
			hit.SetFloat(NetworkDefs.EVENT_DELAY, 0f);
			hit.SetString(NetworkDefs.WEAPON_NAME, weapon);
			// The target is named by its fighter's network ID.
			hit.SetString(NetworkDefs.WEAPON_TARGET_NAME, at.networkObject.networkID);
			hit.SetVector2(NetworkDefs.WEAPON_IMPACT_SPEED, Vector2.zero);
			hit.SetBool(NetworkDefs.WEAPON_HEADSHOT, false);
			hit.SetFloat(NetworkDefs.WEAPON_DAMAGE, damage);
			hit.SetInt(NetworkDefs.WEAPON_DAMAGE_TYPE, (int)Character.HitType.NORMAL);
			hit.SetBool(NetworkDefs.HIT_FROM_COLLISION, true);
			// The hit is stamped with the server time as RemoteCtrl keeps it.
			hit.SetDouble(NetworkDefs.HIT_SERVER_TIME, RemoteCtrl.GetServerTime());
			hit.SetVector3(NetworkDefs.HIT_POSITION, at.transform.position);
			hit.SetFloat(NetworkDefs.HIT_RADIUS, 10f);
			// DAMAGE_ID equals the MESSAGE_ID that Send is about to give this hit, since Send
			// stamps the counter before increasing it.
			hit.SetInt(NetworkDefs.DAMAGE_ID, messages);
			Send(NetworkDefs.MESSAGE_EVENT, hit);
		}
	}

	public static bool Ongoing(float seconds)
	{
		// true once a stage exists and its match is ONGOING within the given seconds.
		return EngineLoop.RunUntil(() => StageManager.instance != null && StageManager.instance.matchState == StageManager.MatchState.ONGOING, seconds);
	}

	/// <summary>Boots, signs in and plays a quick 1v1 against bob until the fight is on.</summary>
	static Rival QuickMatchWithBob()
	{
		Boot();
		Login();
		Backend.Client client = Player("bob");
		Queue(false);
		Rival bob = new Rival(client, "Unranked1vs1");
		bob.Join();
		Assert.True(Ongoing(8f));
		return bob;
	}

	[Fact]
	public void LoginTakesTheStatusBarOnlineWithTheSteamNameAndAvatar()
	{
		Boot();
		// The name is set before sign-in so the panel can show it.
		SteamStandIn.PersonaName = "Ann";
		Lobby.Login();
		// The bar shows Login at once, then LoginOk within 1 s and Online within 2 s.
		Assert.True(BarSays("OnlineBar_Login"));
		Assert.True(EngineLoop.RunUntil(() => BarSays("OnlineBar_LoginOk"), 1f));
		Assert.True(EngineLoop.RunUntil(() => BarSays("OnlineBar_Online"), 2f));
		Assert.Equal(NetworkLobby.NetworkState.STATE_AUTH_OK, Lobby.state);
		Assert.Equal("Ann", UI.onlinePanel.playerNameText.text);
		Assert.NotNull(NetworkLobby.GetAvatarForUserID(Lobby.localID));
		Assert.Same(NetworkLobby.GetAvatarForUserID(Lobby.localID), UI.onlinePanel.playerAvatar.sprite);
		GameManager gm = GameManager.instance;
		// The backend received the client's major, minor and build.
		Assert.Equal(new[] { gm.clientMajor, gm.clientMinor, gm.clientBuild }, Backend.Game.Player.Version);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void LoginIsRefusedWithoutSteamForANewerServerOrWhenSwitchedOffAndReadsTheRatings()
	{
		Boot();
		GameManager gm = GameManager.instance;
		SteamStandIn.LoggedOn = false;
		Login();
		Assert.Equal(NetworkLobby.NetworkState.FAIL_NO_STEAM, Lobby.state);
		Assert.True(BarSays("OnlineBar_LoginFailNoSteam"));

		SteamStandIn.LoggedOn = true;
		Backend.VersionMajor = gm.clientMajor;
		Backend.VersionMinor = gm.clientMinor;
		// A server build one above the client's refuses the sign-in with FAIL_VERSION.
		Backend.VersionBuild = gm.clientBuild + 1;
		Login();
		Assert.Equal(NetworkLobby.NetworkState.FAIL_VERSION, Lobby.state);
		Assert.True(BarSays("OnlineBar_VersionFail"));
		Assert.False(NetworkLobby.isLogged);

		Backend.VersionBuild = gm.clientBuild;
		// With online switched off on the backend, sign-in ends in FAIL_DISABLED.
		Backend.OnlineEnabled = false;
		Login();
		Assert.Equal(NetworkLobby.NetworkState.FAIL_DISABLED, Lobby.state);
		Assert.True(BarSays("OnlineBar_Disabled"));
		Assert.False(NetworkLobby.isLogged);

		Backend.OnlineEnabled = true;
		Backend.Game.Player.Ratings["Unranked2vs2"] = 905.5f;
		Login();
		Assert.Equal(NetworkLobby.NetworkState.STATE_AUTH_OK, Lobby.state);
		// Only Unranked2vs2 holds a rating, so the array reads 800, 905.5, 800, 800: the other
		// three come back at 800, and index 1 is Unranked2vs2.
		Assert.Equal(new[] { 800f, 905.5f, 800f, 800f }, Lobby.eloRating.rating);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void FriendInvitedFromTheFriendsListFillsAPartySlab()
	{
		Boot();
		Backend.Client bob = Player("bob");
		Party(bob);
		// The party counts the game and bob.
		Assert.Equal(2, NetworkLobby.GetPartyCount());
		Assert.True(NetworkLobby.isPartyLeader());
		PartyMemberSlab slab = SlabOf(bob);
		Assert.Equal("bob", slab.playerDisplayName.text);
		// bob's slab has no leader icon; the game's own panel shows it.
		Assert.False(slab.leaderIcon.gameObject.activeSelf);
		Assert.True(UI.onlinePanel.playerLeaderIcon.gameObject.activeSelf);
		Assert.Contains(GameManager.instance.PlayersPlaying, p => p.userID == bob.Player.Id);
		Assert.True(UI.friendsListPanel.leavePartyBtn.gameObject.activeSelf);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	static void Invite(Backend.Client from)
	{
		Event(from, "InvitePlayerByUsername", "PlayerUsername", Backend.Game.Player.UserName);
	}

	// The invite dialog shows the inviting player and focuses Join.
	static bool InviteShows(string name)
	{
		InvitePanel invite = UI.onlinePanel.invitePanel;
		bool shown = EngineLoop.RunUntil(() => invite.gameObject.activeSelf && invite.invitingUser.text == name, 5f);
		EngineLoop.RunFor(0.3f);
		return shown && Focused == invite.firstButton.gameObject;
	}

	[Fact]
	public void InviteIsIgnoredOrJoinedAndAPartyRefusesFurtherInvites()
	{
		Boot();
		Login();
		Backend.Client bob = Player("bob"), carol = Player("carol"), dave = Player("dave");
		Invite(carol);
		Assert.True(InviteShows("carol"));
		Press("Right");
		Press("Submit");   // Ignore
		// Right and Submit pick Ignore, which declines carol's invite with no message.
		Assert.Null(Got<ChallengeDeclinedMessage>(carol).Message);
		Assert.False(UI.onlinePanel.invitePanel.gameObject.activeSelf);

		Invite(bob);
		Assert.True(InviteShows("bob"));
		// Join puts the game in bob's party with bob as leader.
		Press("Submit");   // Join
		Assert.True(EngineLoop.RunUntil(() => SlabOf(bob) != null, 2f));
		Assert.True(NetworkLobby.isPartyLeader(bob.Player.Id));
		Assert.True(SlabOf(bob).leaderIcon.gameObject.activeSelf);
		Assert.False(UI.onlinePanel.playerLeaderIcon.gameObject.activeSelf);

		Invite(dave);
		// While in a party, a further invite is declined with "AlreadyInParty".
		Assert.Equal("AlreadyInParty", Got<ChallengeDeclinedMessage>(dave).Message);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void DeclinedAndWithdrawnInvitesLeaveNoTrace()
	{
		Boot();
		Backend.Client bob = Player("bob"), carol = Player("carol");
		FriendsList(bob);
		// A pad player goes down from the party group to the friend's cell and submits it.
		FriendCellBtn cell = UI.friendsListPanel.GetComponentInChildren<FriendCellBtn>();
		// The friends list opens with the focus on the player's own slab.
		Assert.Same(UI.friendsListPanel.player1Slab.gameObject, Focused);
		Press("Down");
		Assert.Same(cell.gameObject, Focused);
		Press("Submit");
		string id = Got<ChallengeIssuedMessage>(bob).Challenge.ChallengeId;
		// bob declines; the spinner goes, the party stays at one and nothing is pending.
		bob.Act(() => new DeclineChallengeRequest().SetChallengeInstanceId(id).Send(r => { }));
		Assert.True(EngineLoop.RunUntil(() => !cell.spinner.gameObject.activeSelf, 1f));
		Assert.Equal(1, NetworkLobby.GetPartyCount());
		Assert.False(NetworkLobby.hasPendingInvitations);

		// Invites wait while the main menu or a play screen is shown.
		Screen(LobbyUI.MenuScreens.OPTIONS_SCREEN);
		// Records the ID of each challenge issued, so carol can withdraw hers.
		ChallengeIssuedMessage.Listener += m => id = m.Challenge.ChallengeId;
		Invite(carol);
		Assert.True(InviteShows("carol"));
		carol.Act(() => new WithdrawChallengeRequest().SetChallengeInstanceId(id).Send(r => { }));
		// The withdrawal closes the dialog, and a new invite from carol shows it again.
		Assert.True(EngineLoop.RunUntil(() => !UI.onlinePanel.invitePanel.gameObject.activeSelf, 1f));
		Invite(carol);
		Assert.True(InviteShows("carol"));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	// A click on the member's slab opens the leader's options with Kick focused.
	static void LeaderOptions(Backend.Client c)
	{
		Click(SlabOf(c));
		// A click on the slab focuses Kick.
		Assert.Same(UI.friendsListPanel.kickBtn, Focused);
	}

	static bool Chat(Backend.Client c, string text)
	{
		// true once c receives a team chat message with exactly this text within 1 s.
		return EngineLoop.RunUntil(() => c.Received.OfType<TeamChatMessage>().Any(m => m.Message == text), 1f);
	}

	[Fact]
	public void LeaderKicksAMemberThenPromotesAnotherAndLeaves()
	{
		Boot();
		Backend.Client bob = Player("bob"), carol = Player("carol");
		Party(bob, carol);
		Assert.Equal(3, NetworkLobby.GetPartyCount());
		LeaderOptions(carol);
		// Submit on Kick tells carol REMOVE_FROM_PARTY with her ID; her slab goes and the party
		// drops to 2.
		Press("Submit");
		Assert.True(Chat(carol, "REMOVE_FROM_PARTY:" + carol.Player.Id));
		Assert.True(EngineLoop.RunUntil(() => SlabOf(carol) == null && NetworkLobby.GetPartyCount() == 2, 2f));
		Assert.DoesNotContain(GameManager.instance.PlayersPlaying, p => p.userID == carol.Player.Id);

		// A leader change is refused within 10 s of the last one (and of the start).
		EngineLoop.RunUntil(() => Time.time > 10f, 10f);
		LeaderOptions(bob);
		// Right from Kick and Submit promote bob, who is told CHANGE_LEADER with his ID.
		Press("Right");
		Press("Submit");
		Assert.True(Chat(bob, "CHANGE_LEADER:" + bob.Player.Id));
		Assert.True(EngineLoop.RunUntil(() => NetworkLobby.isPartyLeader(bob.Player.Id) && SlabOf(bob).leaderIcon.gameObject.activeSelf, 2f));
		Assert.False(UI.onlinePanel.playerLeaderIcon.gameObject.activeSelf);
		// As a member, the game's first leader-only menu button is off.
		Assert.False(((MainMenuPanel)UI.mainMenuPanel).leaderOnlyButtons[0].interactable);

		Click(UI.friendsListPanel.leavePartyBtn);
		// Leaving sends REMOVE_FROM_PARTY with the game's own ID; alone again, the game commands
		// and the button is back on.
		Assert.True(Chat(bob, "REMOVE_FROM_PARTY:" + Backend.Game.Player.Id));
		Assert.True(EngineLoop.RunUntil(() => SlabOf(bob) == null && NetworkLobby.GetPartyCount() == 1, 2f));
		Assert.True(NetworkLobby.isCommandingPlayer);
		Assert.True(((MainMenuPanel)UI.mainMenuPanel).leaderOnlyButtons[0].interactable);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void QuickMatchIsPlayedRoundByRoundWithTheOpponentAndRated()
	{
		Boot();
		Login();
		Backend.Client client = Player("bob");
		Queue(false);
		// The bar shows the search text filled with the localized Quick and 1v1.
		Assert.Equal(string.Format(LocalizationManager.Get("OnlineBar_Searching"), LocalizationManager.Get("Quick"), "1v1"), Bar.stateText.text);
		Rival bob = new Rival(client, "Unranked1vs1");
		bob.Join();
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance != null && StageManager.instance.matchState == StageManager.MatchState.COUNTDOWN, 5f));
		Assert.True(Ongoing(4f));
		GameManager gm = GameManager.instance;
		Assert.Equal(GameManager.GameMode.PLAY_ONLINE_NORMAL, gm.gameMode);
		// The loading screen has finished by the time the fight is on.
		Assert.False(LoadingScreen.s_loadingScreen.isLoading());
		PlayerInfo remote = gm.PlayersPlaying.Single(p => p.userID == bob.Client.Player.Id);
		Assert.Equal(PlayerInfo.Strikers.KNIGHT, remote.selectedCharacter);
		// bob's fighter is run by a RemoteController, the game's own by a PCController.
		Assert.IsType<RemoteController>(remote.charController);
		Assert.IsType<PCController>(gm.PlayersPlaying.Single(p => p.userID == Lobby.localID).charController);
		// The game streams its fighter to bob; bob's fighter, streamed back in the same form, moves here.
		Character mine = gm.player1.charController.character, his = remote.charController.character;
		// The game's last object update sent to bob; its entry for the game's fighter carries the
		// local position.
		StructuredData update = new StructuredData(bob.Got.Last(p => p.OpCode == (int)NetworkDefs.MESSAGE_OBJECT_UPDATE).Stream);
		StructuredData fighter = update.GetArray(NetworkDefs.UPDATE_OBJECTS).Single(d => d.GetString(NetworkDefs.OBJECT_NETWORK_ID) == Lobby.localID);
		Assert.Equal((Vector2)mine.transform.localPosition, (Vector2)fighter.GetVector3(NetworkDefs.OBJECT_POS));
		Vector3 to = his.transform.localPosition + new Vector3(40f, 0f, 0f);
		// The entry is reused as bob's: his ID, a position 40 units right of his fighter and the
		// MOVE state, as the update's only object.
		fighter.SetString(NetworkDefs.OBJECT_NETWORK_ID, bob.Client.Player.Id);
		fighter.SetVector3(NetworkDefs.OBJECT_POS, to);
		fighter.SetInt(NetworkDefs.CHARACTER_STATE, (int)NetworkDefs.CHAR_STATE.MOVE);
		update.SetInt(NetworkDefs.UPDATE_OWNER_ID, 2);
		update.SetArray(NetworkDefs.UPDATE_OBJECTS, new List<StructuredData> { fighter });
		bob.Send(NetworkDefs.MESSAGE_OBJECT_UPDATE, update);
		// bob's fighter must reach exactly that position within 1 s.
		Assert.True(EngineLoop.RunUntil(() => his.transform.localPosition == to, 1f));

		// The game's throw reaches bob and so does its hit on his fighter, which loses HP here.
		Press("Shoot");
		// The game's throw reaches bob as a shoot event and a hit_player event within 3 s.
		Assert.True(EngineLoop.RunUntil(() => bob.Event("hit_player") != null, 3f));
		Assert.NotNull(bob.Event("shoot"));
		// bob's fighter loses HP on the game's side.
		Assert.True(EngineLoop.RunUntil(() => his.currentHP < 100, 2f));
		// Bob's throw and hit (at the server time, as the game keeps it) take the game's fighter down: the
		// round is his.
		bob.ThrowAndHit("Weapon_2_1", mine, 100f);
		// The 100 damage takes the game's fighter from 100 to 0, so bob wins the round; bob's
		// confirm_hit reports HP 0.
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance.stageUI.roundWonUI.gameObject.activeSelf, 6f));
		Assert.Equal(0, mine.currentHP);
		Assert.Equal(0, bob.Event("confirm_hit").GetInt(NetworkDefs.CURRENT_CHARACTER_HP));

		// The game is ready for round 2 and waits for bob; when he is, round 2 counts down.
		EngineLoop.RunFor(1.2f);
		// Submit readies the game for round 2.
		Press("Submit");
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance.stageUI.onlineCounterText.gameObject.activeSelf, 1f));
		// With only the game ready, the online counter shows 1.
		Assert.Equal("1", StageManager.instance.stageUI.onlineCounterText.text);
		bob.ToServer(NetworkDefs.MESSAGE_READY_FOR_NEXT_ROUND, 1);
		Assert.True(Ongoing(6f));
		// Round 2 begins with the game's fighter back at 100 HP.
		Assert.Equal(100, mine.currentHP);

		bob.ThrowAndHit("Weapon_2_2", mine, 100f);
		// A second round won by bob wins him the game.
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance.stageUI.gameWonUI.gameObject.activeSelf, 6f));
		Assert.True(EngineLoop.RunUntil(() => Lobby.state == NetworkLobby.NetworkState.STATE_MATCH_END_OK, 2f));
		// 16 points change hands: the game's index 0, Unranked1vs1, goes from 800 to 784 and bob's
		// from 800 to 816.
		Assert.True(EngineLoop.RunUntil(() => Lobby.eloRating.rating[0] == 784f, 1f));
		Assert.Equal(816f, bob.Client.Player.Rating("Unranked1vs1"));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	// The arena's power-up spawner runs on the match's server: its spawn shows here and at bob's alike;
	// the game's throw through it heals the thrower and bob hears of the catch; bob's catch of the next
	// one takes it away here.
	[Fact]
	public void ServerSpawnedPowerUpShowsAtBothClientsAndItsCatchReachesTheOther()
	{
		Rival bob = QuickMatchWithBob();
		PowerUp pup = null;
		// The server spawns a power-up within 25 s.
		Assert.True(EngineLoop.RunUntil(() => (pup = UnityEngine.Object.FindObjectOfType<PowerUp>()) != null, 25f));
		string name = pup.name;
		// bob heard of the same spawn, with its name in field 3.
		Assert.Equal(name, bob.Got.Last(p => p.OpCode == NetworkDefs.MESSAGE_PUPSPAWNER_SPAWN).Data.GetString(3));
		Character mine = GameManager.instance.player1.charController.character;
		// HP is lowered to 50 so the catch's heal shows.
		mine.currentHP = 50;
		ReInput.SetAxis(0, "AimVertical", 1f);   // up from straight ahead onto it
		// Aiming up until targetAngle exceeds 20 points the throw at the power-up.
		Assert.True(EngineLoop.RunUntil(() => mine.targetAngle > 20f, 1f));
		ReInput.SetAxis(0, "AimVertical", 0f);
		EngineLoop.RunFor(0.3f);
		Press("Shoot");
		Assert.True(EngineLoop.RunUntil(() => pup == null, 2f));
		// The catch heals the thrower by 15, from 50 to 65.
		Assert.Equal(65, mine.currentHP);
		// bob hears of the catch with the power-up's name in field 1.
		Assert.True(EngineLoop.RunUntil(() => bob.Got.Any(p => p.OpCode == NetworkDefs.MESSAGE_PUP_CATCH && p.Data.GetString(1) == name), 1f));

		Assert.True(EngineLoop.RunUntil(() => (pup = UnityEngine.Object.FindObjectOfType<PowerUp>()) != null, 25f));
		using (RTData d = RTData.Get())
		{
			// The catch message carries the name in field 1 and bob's ID in field 3, and goes to
			// peer 0.
			d.SetString(1, pup.name);
			d.SetFloat(2, 0f);   // caught by bob's fighter rolling through it
			d.SetString(3, bob.Client.Player.Id);
			bob.Link.SendData((int)NetworkDefs.MESSAGE_PUP_CATCH, GameSparksRT.DeliveryIntent.RELIABLE, d, 0);
		}
		// bob's catch removes the power-up on the game's side.
		Assert.True(EngineLoop.RunUntil(() => pup == null, 1f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void QuickTwoVersusTwoStartsWithThreeOpponents()
	{
		Boot();
		Login();
		Backend.Client[] clients = { Player("bob"), Player("carol"), Player("dave") };
		Queue(false, true);
		Assert.Equal(string.Format(LocalizationManager.Get("OnlineBar_Searching"), LocalizationManager.Get("Quick"), "2v2"), Bar.stateText.text);
		Rival[] rivals = clients.Select(c => new Rival(c, "Unranked2vs2")).ToArray();
		foreach (Rival r in rivals)
			r.Join();
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance != null && StageManager.instance.matchState == StageManager.MatchState.COUNTDOWN, 5f));
		Assert.True(Ongoing(4f));
		// A 2v2 match has four fighters on the stage.
		Assert.True(GameManager.instance.is2v2);
		Assert.Equal(4, GameManager.instance.PlayersPlaying.Count(p => p.charController != null && p.charController.character != null));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void RankedOpponentWhoDropsForfeitsAndTheWinIsRated()
	{
		Boot();
		Login();
		Backend.Client client = Player("bob");
		Queue(true);
		Assert.Equal(string.Format(LocalizationManager.Get("OnlineBar_Searching"), LocalizationManager.Get("Ranked"), "1v1"), Bar.stateText.text);
		Rival bob = new Rival(client, "Ranked1vs1");
		bob.Join();
		Assert.True(Ongoing(8f));
		Assert.Equal(GameManager.GameMode.PLAY_ONLINE_RANKED, GameManager.instance.gameMode);
		float start = Time.time;
		// bob drops from the session.
		bob.Link.Disconnect();
		Assert.True(EngineLoop.RunUntil(() => StageManager.instance.matchState == StageManager.MatchState.ENDED, 12f));
		// The forfeit is not immediate: more than 1 s passes before the match ends, within 12 s.
		Assert.True(Time.time - start > 1f);
		Assert.True(StageManager.instance.stageUI.gameWonUI.gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => Lobby.eloRating.rating[2] > 800f, 1f));
		Assert.Equal(NetworkLobby.NetworkState.STATE_MATCH_END_OK, Lobby.state);
		// Index 2, Ranked1vs1, goes to 816 while the others stay at 800; bob loses 16 to 784.
		Assert.Equal(new[] { 800f, 800f, 816f, 800f }, Lobby.eloRating.rating);
		Assert.Equal(784f, bob.Client.Player.Rating("Ranked1vs1"));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AnAimTargetResetMidSlideGoesOnSendingItsPosition()
	{
		QuickMatchWithBob();
		Target target = GameManager.instance.player1.GetComponentInChildren<Target>();
		// Two resets a frame apart put the second inside the first one's slide.
		target.ResetTarget();
		EngineLoop.Step();
		target.ResetTarget();
		EngineLoop.RunFor(2f);
		// Two seconds later the target still sends its position.
		Assert.True(target.GetComponent<NetworkObject>().networkUpdatePosEnable);
	}

	// A paused game (no forfeit while paused) cut off from the match's server and its opponent declares
	// itself gone after 20 s without a server message, and goes on running; the pause menu's Exit,
	// once confirmed, leaves for the main menu.
	[Fact]
	public void GameCutOffFromTheServerDropsItselfAndRunsOnThenLeavesThroughThePauseMenu()
	{
		QuickMatchWithBob();
		PausePanelOnline pause = StageManager.instance.stageUI.pausePanelOnline;
		Press("Pause");
		// Pausing focuses Resume.
		Assert.Equal("ResumeBtn", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
		// Down to Exit and Submit open the leave dialog; Right and Submit choose No and bring the
		// focus back to Resume.
		Press("Down");
		Press("Submit");
		Assert.True(pause.confirmOnlineLeavePanel.gameObject.activeSelf);
		Press("Right");
		Press("Submit");   // No
		Assert.False(pause.confirmOnlineLeavePanel.gameObject.activeSelf);
		Assert.Equal("ResumeBtn", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
		// Cuts the game's link to the match server.
		GameSparksRTUnity.Instance.Disconnect();
		// 25 s is more than the 20 s without a server message after which the game drops itself.
		EngineLoop.RunFor(25f);
		Assert.False(RemoteCtrl.connected);
		// The game still runs and stays paused.
		Assert.True(StageManager.instance.isPaused);
		// Down to Exit, Submit opens the dialog, and Submit on its focused Yes leaves.
		Press("Down");
		Press("Submit");
		Press("Submit");   // Yes
		Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "LobbyScene" && UI.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN, 6f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void OpponentWhoNeverReadiesSendsTheGameBackToTheMainMenu()
	{
		Boot();
		Login();
		Backend.Client client = Player("bob");
		Queue(false);
		// bob queues but never joins, so he never readies; within 40 s the loading screen shows
		// FAILED_CONNECT and the game returns to the main menu.
		new Rival(client, "Unranked1vs1");
		Assert.True(EngineLoop.RunUntil(() => LoadingScreen.s_loadingScreen.text.text == LocalizationManager.Get("FAILED_CONNECT"), 40f));
		Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "LobbyScene" && UI.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN, 6f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void CancellingTheQueueWithdrawsFromMatchmaking()
	{
		Boot();
		Login();
		Backend.Client bob = Player("bob");
		Queue(false);
		// The dialog's Cancel keeps the search; its Confirm, taken with the pad, ends it.
		Press("Detail");
		Press("Right");
		Press("Submit");
		Assert.False(UI.onlinePanel.cancelQueuePanel.gameObject.activeSelf);
		Assert.Equal(NetworkLobby.QueueState.WAIT, Lobby.queueState);
		Press("Detail");
		Assert.True(UI.onlinePanel.cancelQueuePanel.gameObject.activeSelf);
		// Submit on the focused Confirm ends the search.
		Press("Submit");
		Assert.True(EngineLoop.RunUntil(() => BarSays("OnlineBar_SearchingCancel"), 1f));
		Assert.Equal(NetworkLobby.QueueState.NONE, Lobby.queueState);
		Assert.True(EngineLoop.RunUntil(() => BarSays("OnlineBar_Online"), 2f));
		LogEventResponse reply = null;
		// bob's search is answered "Pending" because the game is no longer in the queue.
		bob.Act(() => new LogEventRequest().SetEventKey("FindMatch").SetEventAttribute("MatchType", "Unranked1vs1").SetEventAttribute("FunMode", Lobby.funMode).Send(r => reply = r));
		Assert.True(EngineLoop.RunUntil(() => reply != null, 1f));
		Assert.Equal("Pending", reply.ScriptData.GetString("Status"));

		// Cancel unlocks the striker, then leaves character select for Play Online with its banners
		// back in place.
		Press("Cancel");
		Press("Cancel");
		Assert.Equal(LobbyUI.SelectionPanels.NONE, UI.currentSelectionMenuOpen);
		Assert.Equal(LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN, UI.currentScreen);
		// Banners 0 and 2 are usable again.
		Assert.All(new[] { 0, 2 }, i => Assert.True(UI.playOnlinePanel.buttonTransforms[i].GetComponentInChildren<UnityEngine.UI.Button>().interactable));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void FunModeToggleIsKeptAndSentWithTheSearch()
	{
		Boot();
		Login();
		Backend.Client bob = Player("bob");
		Screen(LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN);
		// Fun mode is on by default, with the value 1.
		Assert.Equal(1, Lobby.funMode);
		UI.playOnlinePanel.NormalGamePressed(true);
		// After 0.8 s the fun-mode panel is shown with its box checked.
		EngineLoop.RunFor(0.8f);
		FunModeCheckbox box = UI.playOnlinePanel.funModePanel.GetComponentInChildren<FunModeCheckbox>();
		Assert.True(box.checkImage.gameObject.activeSelf);
		// Detail unchecks it, and 0 is stored under TWITCH_FUN_MODE_ALLOW.
		Press("Detail");
		Assert.False(box.checkImage.gameObject.activeSelf);
		Assert.Equal(0, Storage.GetInt("TWITCH_FUN_MODE_ALLOW", 1));
		Screen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
		Queue(false);
		// The search is sent with fun mode 0.
		Assert.Equal(0, Lobby.funMode);
		// Bob, searching with fun mode on, is not matched with the game.
		bob.Act(() => new LogEventRequest().SetEventKey("FindMatch").SetEventAttribute("MatchType", "Unranked1vs1").SetEventAttribute("FunMode", 1).Send(r => { }));
		EngineLoop.RunFor(0.5f);
		Assert.Equal(NetworkLobby.QueueState.WAIT, Lobby.queueState);
		// bob gets no match message and the game keeps waiting.
		Assert.Empty(bob.Received.OfType<ScriptMessage>());
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ExtrasOpensTheSteamAchievementsOverlay()
	{
		Boot();
		Screen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN);
		((MainMenuPanel)UI.mainMenuPanel).ExtrasPressed();
		EngineLoop.RunFor(0.6f);
		string log = null;
		// Keeps the last logged message that starts with "Steam".
		Application.LogCallback seen = (text, stack, type) => log = text.StartsWith("Steam") ? text : log;
		Application.logMessageReceived += seen;
		TestKit.Tap(0, "Submit");   // on the focused Achievements button
		// The handler is removed right after the tap, so the overlay message must be logged during
		// the tap itself.
		Application.logMessageReceived -= seen;
		Assert.Equal("Steam overlay: Achievements", log);
	}

	static void PartyChat(Backend.Client c, string text)
	{
		// The party's team chat ID is the leader's ID followed by ".party".
		c.Act(() => new SendTeamChatMessageRequest().SetTeamId(Lobby.partyLeader + ".party").SetMessage(text).Send(r => { }));
		EngineLoop.RunFor(0.3f);
	}

	[Fact]
	public void CustomGameTakesThePartyThroughSelectionIntoAMatch()
	{
		Boot();
		Backend.Client bob = Player("bob");
		Party(bob);
		Press("Cancel");   // closes the friends list
		Screen(LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN);
		// Two Rights move to the Custom banner.
		Press("Right");
		Press("Right");
		Press("Submit");   // Custom
		Assert.Equal(LobbyUI.SelectionPanels.CHAR_SELECT, UI.currentSelectionMenuOpen);
		Assert.Equal(GameManager.GameMode.PLAY_ONLINE_CUSTOM, GameManager.instance.gameMode);
		// Members are told SCREEN_JOIN with the leader's ID, the screen, the mode and the team
		// size.
		Assert.True(Chat(bob, "SCREEN_JOIN:" + Lobby.localID + ":CHAR_SELECT:CUSTOM:1v1"));

		// The leader locks Valkyrie and team 1; bob, on his side, Knight and team 2.
		Press("Submit");
		Press("Submit");
		// bob's choices come as party chat lines in the form the game's clients use.
		Event(bob, "SetStriker", "Character", "Knight");
		PartyChat(bob, "CHAR_SELECT:" + bob.Player.Id + ":Knight:1");
		PartyChat(bob, "TEAM_SELECT:" + bob.Player.Id + ":2:1");
		PlayerInfo remote = GameManager.instance.PlayersPlaying.Single(p => p.userID == bob.Player.Id);
		Assert.Equal(PlayerInfo.Strikers.KNIGHT, remote.selectedCharacter);
		Assert.Equal(2, remote.team);
		// Submit moves on to stage select.
		Press("Submit");
		Assert.Equal(LobbyUI.SelectionPanels.STAGE_SELECT, UI.currentSelectionMenuOpen);
		Assert.True(Chat(bob, "SCREEN_JOIN:" + Lobby.localID + ":STAGE_SELECT:CUSTOM:1v1"));

		// Picking a stage starts the custom match: bob's match message lists characters and teams
		// in the order leader, member.
		Press("Submit");
		GSData found = Got<ScriptMessage>(bob).Data;
		Assert.Equal("Custom", found.GetString("matchType"));
		Assert.Equal(new[] { "Valkyrie", "Knight" }, found.GetStringList("characters"));
		Assert.Equal(new[] { 1, 2 }, found.GetIntList("teams"));
		// The game reaches STATE_PLAY within 1 s.
		Assert.True(EngineLoop.RunUntil(() => Lobby.state == NetworkLobby.NetworkState.STATE_PLAY, 1f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void LeaderLeavesCharacterSelectAndThePartyIsToldToLeave()
	{
		Boot();
		Backend.Client bob = Player("bob");
		Party(bob);
		Press("Cancel");
		Screen(LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN);
		Press("Submit");   // Normal, then its 2v2 banner
		EngineLoop.RunFor(0.5f);
		Press("Right");
		Press("Submit");
		// Members are told the quick 2v2 character select opened.
		Assert.True(Chat(bob, "SCREEN_JOIN:" + Lobby.localID + ":CHAR_SELECT:QUICK:2v2"));

		// Cancel in a party asks first; Yes takes the leader to the main menu and the party along.
		Press("Cancel");
		Assert.True(UI.charSelectPanel.leaveWarningPanel.gameObject.activeSelf);
		// Submit on Yes.
		Press("Submit");
		Assert.Equal(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, UI.currentScreen);
		Assert.Equal(LobbyUI.SelectionPanels.NONE, UI.currentSelectionMenuOpen);
		// The party is told SCREEN_LEAVE with the leader's ID.
		Assert.True(Chat(bob, "SCREEN_LEAVE:" + Lobby.localID));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
