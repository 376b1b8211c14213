/*
 * Drives the game's Twitch panel and chat votes, developer components, localization import and
 * small helpers through a stepped engine loop, then asserts what each one shows or changes. Each
 * xUnit class boots the game with GameHost and advances time with EngineLoop.Run, RunFor or Step.
 * Input comes through TestKit or ReInput, and chat lines through TwitchService. Taps and chat
 * lines only take effect once frames run, so nearly every action is followed by a loop call before
 * its assertions. Dispose tears the game down after each test so the next one starts fresh, and
 * most tests end by checking that no exception was logged.
 */
using System.IO;
using System.Linq;
using GameSparks;
using GameSparks.Api.Requests;
using GameSparks.Core;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using WelneBex;
using Xunit;

// Twitch panel, options and chat votes, the developer/test components, localization tools and the
// small helpers (version check, pools, slow motion, child lookup, menu sounds).
public class MiscJobsTests : System.IDisposable
{
	/// <summary>
	/// xUnit disposes the class after each test, so every test here ends with TestKit.Teardown
	/// whether it passed or failed.
	/// </summary>
	public void Dispose()
	{
		TestKit.Teardown();
	}

	/// <summary>Extras, then NavRight from the stats wraps round to the streaming tab: its first button has the focus.</summary>
	static TwitchPanel OpenTwitchTab(string acceptedToken = null)
	{
		GameHost.Boot();
		// The token is registered before any frame runs, so a login made with it can succeed; with
		// null no token is registered here.
		if (acceptedToken != null)
			TwitchService.AcceptToken(acceptedToken, "streamer");
		// Half a second lets the lobby finish starting before the Extras screen is requested.
		EngineLoop.RunFor(0.5f);
		LobbyUI ui = LobbyManager.instance.uiManager;
		ui.ShowScreen(LobbyUI.MenuScreens.EXTRAS_SCREEN);
		EngineLoop.RunFor(1f);
		TestKit.Tap(0, "NavRight");
		EngineLoop.RunFor(0.6f);   // the tab's navigation is rebuilt
		return Object.FindObjectOfType<TwitchPanel>();
	}

	/// <summary>
	/// Reads the selected object's name; when nothing is selected this throws a
	/// NullReferenceException, which fails the calling test.
	/// </summary>
	static string Focus { get { return EventSystem.current.currentSelectedGameObject.name; } }

	/// <summary>Down to the next element, then Submit on it.</summary>
	static void DownAndSubmit()
	{
		TestKit.Tap(0, "Down");
		TestKit.Tap(0, "Submit");
		// Three frames let the submitted button's handler run and the panel update its notice
		// text.
		EngineLoop.Run(3);
	}

	/// <summary>Login asks for a token (the field takes the focus), types it, Down to Login and Submit.</summary>
	static void TypeToken(string token)
	{
		// Fails at once unless the field has the focus, so a caller that has moved the focus to
		// Login must first bring it back with Up.
		Assert.Equal("Field", Focus);
		EventSystem.current.currentSelectedGameObject.GetComponent<TMPro.TMP_InputField>().Type(token);
		DownAndSubmit();
	}

	[Fact]
	public void TwitchPanelAsksForATokenLogsInAndOut()
	{
		TwitchPanel p = OpenTwitchTab();
		string notLogged = LocalizationManager.Get("TWITCH_INFO_NOT_LOGGED"), badToken = LocalizationManager.Get("TWITCH_INFO_ERROR_TOKEN");
		// Before any login the notice shows the not-logged-in text, and the focus starts on the
		// Login button.
		Assert.Equal(notLogged, p.notifText.text);

		Assert.Equal("LoginBtn", Focus);
		TestKit.Tap(0, "Submit");   // no saved token: the token form opens
		EngineLoop.RunFor(0.6f);
		// The token form replaces the pre-login panel.
		Assert.True(p.tokenSubPanel.gameObject.activeInHierarchy && !p.preLoginSubPanel.gameObject.activeInHierarchy);
		// The prompt shown with the form is kept so that the end of the error notice can be
		// checked against it.
		string insert = p.notifText.text;

		TypeToken("abc");   // too short: refused before any login
		// The refusal shows the token error in the error colour.
		Assert.Equal(badToken, p.notifText.text);
		Assert.Equal(p.errorColor, p.notifText.color);
		// After just over 4 s the error notice has expired: the prompt text and the normal colour
		// are back.
		EngineLoop.RunFor(4.1f);
		Assert.Equal(insert, p.notifText.text);
		Assert.Equal(p.normalColor, p.notifText.color);

		// Up moves the focus from Login back to the field, which TypeToken requires.
		TestKit.Tap(0, "Up");
		TypeToken("unknown-token");
		// A refused token stays in the field, and the service does not know it, so the state stays
		// OFFLINE.
		Assert.Equal("unknown-token", p.inputField.text);
		Assert.Equal(badToken, p.notifText.text);
		Assert.Equal(Twitch.TwitchState.OFFLINE, Twitch.instance.state);

		// Only from here does the service accept the token, so the same steps now log in.
		TwitchService.AcceptToken("good-token", "streamer");
		TestKit.Tap(0, "Up");
		TypeToken("good-token");
		Assert.Equal(LocalizationManager.Get("TWITCH_LOGGED_AS"), p.notifText.text);
		Assert.Equal("streamer", p.userNameText.text);
		Assert.True(p.logoutPanel.gameObject.activeInHierarchy && !p.loginPanel.gameObject.activeInHierarchy);
		Assert.Equal(Twitch.TwitchState.ONLINE, Twitch.instance.state);
		// The accepted token is saved under the prefs key "token", the key the later tests set so
		// that the game logs in at start.
		Assert.Equal("good-token", PlayerPrefs.GetString("token"));

		EngineLoop.RunFor(0.6f);
		Twitch.instance.accountDetails.oAuth = "stale-token";   // one the service does not hold
		// A logout with the stale token fails and shows the logout error; once the good token is
		// restored, a second logout succeeds and returns to the not-logged-in notice.
		EventSystem.current.Click(GameObject.Find("LogoutBtn"));
		EngineLoop.Run(3);
		Assert.Equal(LocalizationManager.Get("TWITCH_INFO_ERROR_LOGOUT"), p.notifText.text);
		Twitch.instance.accountDetails.oAuth = "good-token";
		EventSystem.current.Click(GameObject.Find("LogoutBtn"));
		EngineLoop.Run(3);
		Assert.Equal(notLogged, p.notifText.text);
		Assert.Equal(Twitch.TwitchState.OFFLINE, Twitch.instance.state);

		EventSystem.current.Click(GameObject.Find("KnowMoreBtn"));
		// Know More opens a web page; only the last opened URL is checked, for its path.
		Assert.Contains("twitch-integration", Application.OpenedURLs.Last());
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void TwitchOptionRowsToggleTheirOptionAndCycleTheVoteTime()
	{
		TestKit.PrefsFile();
		// The tab opens with the token already accepted, so Submit and typing the token log in and
		// show the option rows.
		TwitchPanel p = OpenTwitchTab("good-token");
		TestKit.Tap(0, "Submit");
		EngineLoop.RunFor(0.6f);
		TypeToken("good-token");
		EngineLoop.RunFor(0.6f);
		// true includes inactive rows; each row is then picked by its option value, not by its
		// position.
		TwitchOptionCell[] cells = p.logoutPanel.GetComponentsInChildren<TwitchOptionCell>(true);
		TwitchOptionCell subs = cells.First(c => c.option == TwitchAccountDetails.TwitchUserOptionsList.CROWD_SUBS_ONLY);
		TwitchOptionCell weps = cells.First(c => c.option == TwitchAccountDetails.TwitchUserOptionsList.CROWD_WEAPONS);
		TwitchOptionCell time = cells.First(c => c.option == TwitchAccountDetails.TwitchUserOptionsList.MODIFIERS_VOTE_TIME);
		TwitchAccountDetails.TwitchUserOptions o = Twitch.instance.accountDetails.userOptions;
		// Sprite 0 marks an option that is on and sprite 1 one that is off, as the toggles below
		// bear out: subs-only starts off, crowd weapons starts on.
		Assert.Same(subs.toggleImages[1], subs.toggleImg.sprite);
		Assert.Same(weps.toggleImages[0], weps.toggleImg.sprite);
		// The vote time starts at 60.
		Assert.Equal("60", time.timeLabel.text);

		// After login the focus lands on the subs-only row.
		Assert.Same(subs.gameObject, EventSystem.current.currentSelectedGameObject);
		// Submit turns subs-only on, then Down and Submit turn crowd weapons off; each row's
		// sprite swaps with its option.
		TestKit.Tap(0, "Submit");
		DownAndSubmit();
		Assert.True(o.crowdSubsOnly);
		Assert.False(o.crowdWeapons);
		Assert.Same(subs.toggleImages[0], subs.toggleImg.sprite);
		Assert.Same(weps.toggleImages[1], weps.toggleImg.sprite);
		// Two Downs move the focus from the weapons row to the vote-time row.
		TestKit.Tap(0, "Down");
		TestKit.Tap(0, "Down");
		// Each Submit moves the vote time one step round 60, 90, 120, 30 and back to 60, and the
		// label and the option change together.
		foreach (string next in new[] { "90", "120", "30", "60" })
		{
			TestKit.Tap(0, "Submit");
			Assert.Equal(next, time.timeLabel.text);
			Assert.Equal(next, o.modifierVoteTime.ToString());
		}
		Assert.Equal(0, EngineLoop.ExceptionCount);

		GameHost.Quit();   // the program ends and starts again: the tab opens logged in as the user, options kept
		p = OpenTwitchTab("good-token");
		// After the restart the panel is logged in without the token being typed, and subs-only is
		// still on.
		Assert.True(p.logoutPanel.gameObject.activeInHierarchy);
		Assert.Equal("streamer", p.userNameText.text);
		Assert.True(Twitch.instance.accountDetails.userOptions.crowdSubsOnly);
	}
}

public class MiscJobsTwitchVoteTests : System.IDisposable
{
	public void Dispose()
	{
		GameHost.Quit();
	}

	[Fact]
	public void ChatVotesPickTheTwoTopModifiersBeforeAnOnlineGame()
	{
		GameHost.Boot();
		// The token is saved and accepted before the first frames, so the start-up login succeeds
		// and the state is ONLINE half a second later.
		PlayerPrefs.SetString("token", "good-token");   // a saved token logs in at start
		TwitchService.AcceptToken("good-token", "streamer");
		EngineLoop.RunFor(0.5f);
		Assert.Equal(Twitch.TwitchState.ONLINE, Twitch.instance.state);
		// A 2 s vote keeps the run short; the timer and the close below follow from it.
		Twitch.instance.accountDetails.userOptions.modifierVoteTime = 2;
		LobbyUI ui = LobbyManager.instance.uiManager;
		// The chat vote runs before a custom online game, which is why this mode is set before the
		// stage select opens.
		GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_CUSTOM;
		ui.ShowSelectionPanel(LobbyUI.SelectionPanels.STAGE_SELECT);
		EngineLoop.RunFor(1f);

		// Pressing a stage opens the modifiers vote, and one frame is enough for it to show.
		ui.stageSelectPanel.StageButtonPressed();
		EngineLoop.Step();
		TwitchModsPanel mods = ui.stageSelectPanel.modifiersPanel.GetComponent<TwitchModsPanel>();
		FPInputModule input = (FPInputModule)EventSystem.current.currentInputModule;
		Assert.True(mods.gameObject.activeInHierarchy);
		// Eight modifier cells; a chat vote "!voteN" counts for cell N-1.
		Assert.Equal(8, mods.modCells.Count);
		// During the vote both the players' input and the UI input module are locked.
		Assert.True(GameInputManager.instance.lockPlayersInput && !input.inputEnabled);
		// Votes are read case-insensitively: cell 2 gets three, cell 4 gets two and cell 0 gets
		// one, while "hello" is ignored, giving 1,0,3,0,2,0,0,0.
		foreach (string m in new[] { "!vote3", "!vote3", "!VOTE3", "!vote5", "!vote5", "!vote1", "hello" })
			TwitchService.Chat("viewer", m);
		EngineLoop.Run(2);
		Assert.Equal("3", mods.modCells[2].votesLabel.text);
		Assert.Equal(new[] { 1, 0, 3, 0, 2, 0, 0, 0 }, mods.modCells.Select(c => c.votes));

		// Once the 2 s timer has run out, the vote closes and the two top cells are chosen.
		EngineLoop.RunFor(2f);
		TwitchInteraction ti = Twitch.instance.twitchInteraction;
		Assert.True(ti.modifiersChosen);
		Assert.Equal("00", mods.timerLabel.text);
		TwitchService.Chat("late", "!vote1");   // votes close with the timer
		EngineLoop.RunFor(0.5f);
		// The late vote leaves cell 0 at 1.
		Assert.Equal(1, ti.twitchMods.modifiersData[0].votes);
		TwitchInteraction.TwitchModifiers t = ti.twitchMods;
		// The two winners turn on autoAim and spamMode, and every other modifier stays off.
		Assert.True(t.autoAim && t.spamMode);
		Assert.False(t.slipperyFloors || t.oneShot || t.oversizeWeps || t.quickCharge || t.miniChars || t.lightsOut);
		// Losing cells fade to alpha 0 while the winners stay fully shown.
		Assert.Equal(0f, mods.modCells[0].GetComponent<CanvasGroup>().alpha);
		Assert.Equal(1f, mods.modCells[2].GetComponent<CanvasGroup>().alpha);

		EngineLoop.RunFor(6f);   // the picks are shown for 5 s, then the game is started again
		Assert.False(mods.gameObject.activeInHierarchy);
		// Once the panel closes, both input locks are released.
		Assert.True(!GameInputManager.instance.lockPlayersInput && input.inputEnabled);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}

public class MiscJobsDevToolsTests : System.IDisposable
{
	public void Dispose()
	{
		GameHost.Quit();
	}

	public MiscJobsDevToolsTests() { EngineLoop.Reset(); }

	[Fact]
	public void NetworkTestPushesItsBodyUpOnSubmitAndStopsItsSync()
	{
		GameHost.Boot();
		EngineLoop.Step();
		// The ball carries a NetworkObject, whose sync is expected to be switched off when the
		// ball is pushed.
		NetworkTest t = new GameObject("NetworkTest").AddComponent<NetworkTest>();
		t.rigidBodyObject = new GameObject("Ball", typeof(Rigidbody2D), typeof(NetworkObject)).GetComponent<Rigidbody2D>();
		EngineLoop.Run(2);
		// Without input the ball has no vertical speed.
		Assert.Equal(0f, t.rigidBodyObject.velocity.y);
		ReInput.Press(0, "Submit");
		EngineLoop.Step();
		// An upward impulse of 800 gives a body at rest a vertical speed of 800 / mass, checked to
		// three decimals; a mass of 2 would give 400.
		Assert.Equal(800f / t.rigidBodyObject.mass, t.rigidBodyObject.velocity.y, 3);
		Assert.False(t.rigidBodyObject.GetComponent<NetworkObject>().enabled);
	}

	[Fact]
	public void TestDepsFiresItsEventOnStartAndTestSchedulleLogsWhileAWeaponFlies()
	{
		GameHost.Boot();
		EngineLoop.Step();
		TestDeps deps = new GameObject("TestDeps").AddComponent<TestDeps>();
		int fired = 0;
		// The event and its listener are set before any frame, so the invoke at start reaches the
		// counter exactly once.
		deps.m_MyEvent = new UnityEvent();
		deps.m_MyEvent.AddListener(() => fired++);
		new GameObject("TestSchedulle").AddComponent<TestSchedulle>();
		int updates = 0, fixedUpdates = 0;
		// Counts TestSchedulle's log lines by their ":Update" and ":FixedUpdate" endings.
		Application.LogCallback count = (msg, st, type) =>
		{
			if (msg.EndsWith(":Update")) updates++;
			if (msg.EndsWith(":FixedUpdate")) fixedUpdates++;
		};
		Application.logMessageReceived += count;
		// The handler is removed in finally, even when an assertion inside fails, so it cannot
		// count the logs of later tests.
		try
		{
			// For three frames no weapon flies, so nothing is logged.
			EngineLoop.Run(3);
			Assert.Equal(1, fired);
			Assert.Equal(0, updates + fixedUpdates);
			SceneManager.LoadScene("LobbyScene");   // the logger outlives the scene
			EngineLoop.Step();
			// Instantiating the Valkyrie weapon prefab directly puts a weapon in flight in the
			// freshly loaded lobby scene.
			Object.Instantiate(((GameObject)Assets.Current.characters["Valkyrie"]).GetComponentInChildren<WeaponSocket>().weaponPrefab);
			EngineLoop.RunFor(0.5f);
		}
		finally { Application.logMessageReceived -= count; }
		// The ranges fit 0.5 s of flight at 60 frames and 50 fixed steps a second, that is 30 and
		// 25 lines, with one either way for frame timing.
		Assert.InRange(updates, 29, 31);
		Assert.InRange(fixedUpdates, 24, 26);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AutoStartCountdownStartsTheMatchOfAStageOpenedDirectly()
	{
		GameHost.Boot();
		EngineLoop.Step();   // the lobby is built; GameManager starts next frame, in the stage
		// The flag is set before the stage loads, so the GameManager that starts in the stage
		// reads it.
		GameManager.instance.autoStartCountdown = true;
		SceneManager.LoadScene("StageScene");
		// The debug text is stored before the stage UI exists; the stage's debug label shows it
		// once built.
		StageUI.SetDebugData("MatchID: m1 / 2");
		// The countdown starts between 2.4 s and 2.6 s after the stage load.
		EngineLoop.RunFor(2.4f);
		Assert.NotEqual(StageManager.MatchState.COUNTDOWN, StageManager.instance.matchState);
		EngineLoop.RunFor(0.2f);
		Assert.Equal(StageManager.MatchState.COUNTDOWN, StageManager.instance.matchState);
		Assert.Equal("MatchID: m1 / 2", StageUI.instance.debugText.text);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void AutoLogonSignsInAndAutoJoinQueuesForAMatch()
	{
		GameHost.Boot();
		EngineLoop.Step();   // the lobby is built; NetworkLobby starts next frame
		// Both flags are set before NetworkLobby starts on the next frame, so its start-up sees
		// them.
		NetworkLobby.Instance.autoLogon = true;
		NetworkLobby.Instance.autoJoin = true;
		// RunUntil returns false when the queue has not reached WAIT within 5 s; reaching it also
		// requires a completed sign-in.
		Assert.True(EngineLoop.RunUntil(() => NetworkLobby.Instance.queueState == NetworkLobby.QueueState.WAIT, 5f));
		Assert.True(NetworkLobby.Instance.loggedOn);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void DebugPlaceholdersLeaveAndPowerUpManagerDropsItsFirstPowerUp()
	{
		PlayerInfo placeholder = null;
		// The placeholder, a debug PlayerInfo named Player2, is created when the loop next runs.
		EngineLoop.Deferred(() =>
		{
			placeholder = new GameObject("Player2").AddComponent<PlayerInfo>();
			placeholder.isDebug = true;
		});
		GameObject pup = new GameObject("Pup");
		EngineLoop.MarkAsset(pup);
		// The only power-up to spawn is this bare object.
		new GameObject("PowerUps").AddComponent<PowerUpManager>().powerUpsToSpawn = new[] { pup };
		EngineLoop.Step();
		// One frame is enough for the debug placeholder to be destroyed; Unity's == reports a
		// destroyed object as null.
		Assert.True(placeholder == null);
		// The first power-up appears between 3.9 s and 4.1 s, named with Unity's "(Clone)" suffix
		// and placed at (400, 400, 0).
		EngineLoop.RunFor(3.9f);
		Assert.Null(GameObject.Find("Pup(Clone)"));
		EngineLoop.RunFor(0.2f);
		Assert.Equal(new Vector3(400f, 400f, 0f), GameObject.Find("Pup(Clone)").transform.position);
	}

	/// <summary>
	/// Builds a LocalizationManager with a single English language whose XML is the given text.
	/// </summary>
	static LocalizationManager Loc(string template)
	{
		LocalizationManager loc = new GameObject("Loc").AddComponent<LocalizationManager>();
		TextAsset xml = new TextAsset(template);
		loc.languages.Add(new LocalizationManager.Language { name = "English", language = "eng", xml = xml });
		return loc;
	}

	/// <summary>
	/// OK and BACK are marked custom="true"; PLAY has no mark, and NO is marked "yes", which the
	/// import does not take as custom; &amp;amp; is the XML escape for &amp;.
	/// </summary>
	const string Template = "<?xml version=\"1.0\"?><translation language=\"eng\">"
		+ "<text custom=\"true\"><name>OK</name><value>Okay</value></text>"
		+ "<text><name>PLAY</name><value>Play</value></text>"
		+ "<text custom=\"true\"><name>BACK</name><value>Back &amp; out</value></text>"
		+ "<text custom=\"yes\"><name>NO</name><value>No</value></text></translation>";

	[Fact]
	public void TemplateImportKeepsTheCustomEntriesOnce()
	{
		LocalizationManager loc = Loc(Template);
		// A stale OK entry exists first, to show that the import updates an entry of the same name
		// instead of adding a second one.
		loc.extraEntries.Add(new LocalizationManager.ExtraEntry { name = "OK", defaultText = "old" });
		loc.ImportFromTemplateXML();
		// A second import shows that repeating it adds no duplicates.
		loc.ImportFromTemplateXML();
		// Only the true-marked entries remain, in template order, with OK's text taken from the
		// template and &amp; decoded to &.
		Assert.Equal(new[] { "OK=Okay", "BACK=Back & out" }, loc.extraEntries.Select(e => e.name + "=" + e.defaultText));
	}

	[Fact]
	public void DiffFileListsTheEntriesThatChangedOrAreNew()
	{
		// With NO's mark removed, the template holds OK, PLAY, BACK and NO.
		LocalizationManager loc = Loc(Template.Replace(" custom=\"yes\"", ""));
		// The diff source is a private field, so it is set through reflection: OK has the same
		// value, PLAY a different one, and BACK and NO are absent.
		typeof(LocalizationManager).GetField("diffFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(loc, new TextAsset("<translation><text><name>OK</name><value>Okay</value></text><text><name>PLAY</name><value>Go</value></text></translation>"));
		// A new folder under a GUID name becomes the working directory, because the diff is
		// written to the relative path Assets/Localization/DiffLocalization.eng.xml, whose folders
		// must exist first.
		string dir = Path.Combine(Path.GetTempPath(), "diff" + System.Guid.NewGuid().ToString("N")), cwd = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(dir, "Assets", "Localization"));
		try
		{
			Directory.SetCurrentDirectory(dir);
			loc.CreateDiffFile();
			// The written file is imported through a second manager to see which custom entries it
			// carries.
			Loc(File.ReadAllText("Assets/Localization/DiffLocalization.eng.xml")).ImportFromTemplateXML();
		}
		finally
		{
			// The previous working directory is restored even when writing or reading fails.
			Directory.SetCurrentDirectory(cwd);
		}
		LocalizationManager diff = Object.FindObjectsOfType<LocalizationManager>().Last();
		string text = File.ReadAllText(Path.Combine(dir, "Assets", "Localization", "DiffLocalization.eng.xml"));
		Directory.Delete(dir, true);
		// The diff holds PLAY, whose value changed, and NO, which the diff source lacks, but not
		// the unchanged OK; BACK, the only custom entry in it, is the only one imported.
		Assert.Contains("<name>PLAY</name>", text);
		Assert.Contains("<name>NO</name>", text);
		Assert.DoesNotContain("<name>OK</name>", text);
		Assert.Equal(new[] { "BACK=Back & out" }, diff.extraEntries.Select(e => e.name + "=" + e.defaultText));
	}
}

public class MiscJobsHelpersTests : System.IDisposable
{
	public void Dispose()
	{
		GameHost.Quit();
	}

	public MiscJobsHelpersTests() { EngineLoop.Reset(); }

	[Fact]
	public void VersionCheckAcceptsClientsAsNewAsTheServer()
	{
		GameHost.Boot();
		EngineLoop.Run(2);
		GameManager gm = GameManager.instance;
		// The text asset holds "V1.4.12", which ParseVersion reads as major 1, minor 4 and build
		// 12.
		gm.version = new TextAsset("V1.4.12");
		gm.ParseVersion();
		// A version is accepted unless it is newer than 1.4.12, comparing major, then minor, then
		// build: 1.3.99 and 0.9.99 pass because the lower minor or major decides before the build,
		// while 1.4.13, 1.5.0 and 2.0.0 are refused.
		Assert.True(gm.AcceptVersion(1, 4, 12) && gm.AcceptVersion(1, 4, 10) && gm.AcceptVersion(1, 3, 99) && gm.AcceptVersion(0, 9, 99));
		Assert.False(gm.AcceptVersion(1, 4, 13) || gm.AcceptVersion(1, 5, 0) || gm.AcceptVersion(2, 0, 0));
	}

	/// <summary>
	/// Counts the InitFromPool and RecycleToPool messages its own object receives.
	/// </summary>
	class PoolProbe : MonoBehaviour
	{
		public int inits, recycles;
		void InitFromPool() { inits++; }
		void RecycleToPool() { recycles++; }
	}

	[Fact]
	public void PooledObjectsAndTheirListedChildrenHearInitAndRecycle()
	{
		GameObject prefab = new GameObject("Group");
		FPPoolObjectsParent group = prefab.AddComponent<FPPoolObjectsParent>();
		prefab.AddComponent<PoolProbe>();
		GameObject child = new GameObject("Child");
		child.transform.SetParent(prefab.transform);
		// Only the child is listed in the group's children; the group object also gets a probe,
		// which shows that the group's own object hears neither message.
		group.children = new FPPoolObject[] { child.AddComponent<FPPoolObject>() };
		child.AddComponent<PoolProbe>();
		EngineLoop.MarkAsset(prefab);
		GameObject holder = new GameObject("Holder");
		// A pool of the group prefab that keeps idle objects under holder; the pool built below
		// with 0 instead of 1 still returns an object.
		FPPoolType type = new FPPoolType(prefab, holder, 1);

		// The group's own probe is read from a and the child's probe from a's first child.
		FPPoolObject a = type.RetrieveObject();   // first use: no InitFromPool
		PoolProbe self = a.GetComponent<PoolProbe>(), kid = a.transform.GetChild(0).GetComponent<PoolProbe>();
		// The pooled object's typeID is the prefab's instance ID.
		Assert.Equal(prefab.GetInstanceID(), a.typeID);
		Assert.Equal(0, kid.inits);
		// Depositing deactivates the object and puts it back under the holder, and the next
		// retrieval returns the same instance.
		type.DepositObject(a);
		Assert.False(a.gameObject.activeSelf);
		Assert.Same(holder.transform, a.transform.parent);
		Assert.Same(a, type.RetrieveObject());
		// Only the listed child hears the recycle and the second retrieval's init, while the
		// group's own probe stays at 0 and 0.
		Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { self.inits, self.recycles, kid.inits, kid.recycles });

		// Called directly on the child, Init, Recycle and Init take its counts from 1 and 1 to 2
		// and 2, so one of the two Init calls adds nothing.
		FPPoolObject plain = a.transform.GetChild(0).GetComponent<FPPoolObject>();
		plain.Init();
		plain.Recycle();
		plain.Init();
		Assert.Equal(new[] { 2, 2 }, new[] { kid.inits, kid.recycles });
		FPPoolType grows = new FPPoolType(prefab, holder, 0);
		Assert.NotNull(grows.RetrieveObject());
	}

	[Fact]
	public void SlowMotionScalesGameTimeAndChildrenAreFoundByNameOrTag()
	{
		// At a scale of 0.25, one second of loop time moves Time.time on by 0.25, checked to two
		// decimals.
		SlowMotion.Set(0.25f);
		float t = Time.time;
		EngineLoop.RunFor(1f);
		Assert.Equal(0.25f, Time.time - t, 2);

		// Root holds A and then a Target; A holds a second Target, which is tagged Player.
		GameObject root = new GameObject("Root");
		GameObject a = new GameObject("A"), deep = new GameObject("Target"), shallow = new GameObject("Target");
		a.transform.SetParent(root.transform);
		deep.transform.SetParent(a.transform);
		shallow.transform.SetParent(root.transform);
		deep.tag = "Player";
		Assert.Null(root.GetChildByName("Missing", true));
		// With recursion the direct child named Target is returned rather than the grandchild, so
		// direct children are searched before deeper ones.
		Assert.Same(shallow, root.GetChildByName("Target", true));
		// Without the flag only direct children are searched; from A the tagged Target is one.
		Assert.Same(deep, a.GetChildByName("Target"));
		// The tagged object is root's grandchild, so it is only found with recursion.
		Assert.Null(root.GetChildByTag("Player"));
		Assert.Same(deep, root.GetChildByTag("Player", true));
		RectTransform ui = new GameObject("UI").AddComponent<RectTransform>();
		RectTransform label = new GameObject("Label").AddComponent<RectTransform>();
		label.SetParent(ui);
		// The lookup also works through RectTransform parents.
		Assert.Same(label.gameObject, ui.gameObject.GetChildByName("Label"));
	}

	[Fact]
	public void MenuSoundsPlayOneClipPerCall()
	{
		SoundManager sound = new GameObject("Sound").AddComponent<SoundManager>();
		LobbyInput input = new GameObject("LobbyInput").AddComponent<LobbyInput>();
		// Each entry maps a clip name to the LobbyInput call expected to play that clip.
		var calls = new System.Collections.Generic.Dictionary<string, System.Action>
		{
			{ "uiSelect", input.ButtonPressedConfirm },
			{ "uiLockChar", () => input.ButtonPressedConfirmCharacterSelect(true) },
			{ "uiSelectChar", () => input.ButtonPressedConfirmCharacterSelect(false) },
			{ "uiDeny", input.ButtonPressedDeny },
			{ "uiJoinChar", input.ButtonPressedCharacterJoinedIn },
			{ "uiBack", input.ButtonPressedBack },
			{ "uiHover", () => input.ButtonPressedNavigation(true) },
			{ "uiSwitch", () => input.ButtonPressedNavigation(false) },
			{ "uiHoverChar", () => input.ButtonPressedNavigationCharSelect(true) },
		};
		// One 0.1 s clip per call, named after its key, so a playing clip names the call that
		// played it.
		foreach (string n in calls.Keys)
			sound.sfxClips.Add(new AudioClip(n, 0.1f));
		sound.UpdateValuesFromPlayerPrefs();
		foreach (var c in calls)
		{
			c.Value();
			// After each call exactly one clip plays, and it is that call's own.
			Assert.Equal(new[] { c.Key }, sound.sfxClips.Where(sound.isSingleSfxPlaying).Select(x => x.name));
			// 0.2 s outlasts the 0.1 s clip, so the next check sees only the next call's clip.
			EngineLoop.RunFor(0.2f);
		}
		// Char-select navigation with false plays the same switch clip as plain navigation with
		// false.
		input.ButtonPressedNavigationCharSelect(false);
		Assert.True(sound.isSingleSfxPlaying(sound.sfxClips.First(x => x.name == "uiSwitch")));
	}
}

public class MiscJobsTwitchArenaTests : System.IDisposable
{
	public void Dispose()
	{
		GameHost.Quit();
	}

	// Local play: the streamer's keys show and are synced as in an online match (the chat votes only
	// online), with no peer of its own to invoke the sync on.
	[Fact]
	public void ALocalMatchWithTwitchOnlineShowsTheStreamerKeysAndRunsClean()
	{
		GameHost.Boot();
		PlayerPrefs.SetString("token", "good-token");
		TwitchService.AcceptToken("good-token", "streamer");
		EngineLoop.Step();
		LobbyUI ui = LobbyManager.instance.uiManager;
		// Submit is tapped until the main menu shows, for up to 10 s.
		TestKit.Until(() => { TestKit.Tap(0, "Submit"); return ui.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN; }, 10f);
		// A 2 s vote keeps the wait before stage select short.
		Twitch.instance.accountDetails.userOptions.modifierVoteTime = 2;
		EngineLoop.RunFor(0.5f);
		TestKit.Tap(0, "Submit");
		TestKit.Until(() => ui.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT);
		EngineLoop.RunFor(0.2f);
		TestKit.Pick(0, 0);
		TestKit.Pick(1, 3);
		TestKit.Tap(0, "Submit");   // the chat's modifier vote, then stage select
		TestKit.Until(() => ui.currentSelectionMenuOpen == LobbyUI.SelectionPanels.STAGE_SELECT, 6f);
		// Submit is tapped each second until the stage scene's StageManager exists, for up to 10
		// s.
		TestKit.Until(() => { TestKit.Tap(0, "Submit"); EngineLoop.RunFor(1f); return StageManager.instance != null; }, 10f);
		TestKit.Until(() => StageManager.instance.matchState == StageManager.MatchState.ONGOING, 10f);
		EngineLoop.RunFor(3f);
		// Three seconds into the match the streamer's first key is shown.
		Assert.True(Twitch.instance.twitchInteraction.twitchArenaObjects.twitchActionKeys[0].gameObject.activeSelf);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ChatViewersJoinTheCrowdReactAndVoteKeysThatThrowPowers()
	{
		GameHost.Boot();
		ChromaSDK.ChromaDevices.ServiceAvailable = false;
		PlayerPrefs.SetString("token", "good-token");
		TwitchService.AcceptToken("good-token", "streamer");
		EngineLoop.Run(2);
		NetworkLobby lobby = NetworkLobby.Instance;
		// The game signs in, then bob signs in as another backend player for the match.
		lobby.Login();
		Assert.True(EngineLoop.RunUntil(() => NetworkLobby.isLogged, 2f));
		Backend.Client bob = Backend.NewClient();
		bob.Act(() => new AuthenticationRequest().SetUserName("bob").SetPassword("x").Send(r => { }));
		Assert.True(EngineLoop.RunUntil(() => bob.Player != null, 1f));

		GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_NORMAL;
		GameManager.instance.player1.selectedCharacter = PlayerInfo.Strikers.VALKYRIE;
		// Valkyrie is chosen locally and sent to the lobby before the search starts.
		lobby.SetStriker(PlayerInfo.Strikers.VALKYRIE, true);
		EngineLoop.Run(3);
		lobby.RandomMatchmaking(0);
		OnlineJobsTests.Rival rival = new OnlineJobsTests.Rival(bob, "Unranked1vs1");
		rival.Join();
		// The match must be ongoing within 12 s of bob joining.
		Assert.True(OnlineJobsTests.Ongoing(12f));

		TwitchInteraction ti = Twitch.instance.twitchInteraction;
		// ann's second !join keeps her single spot, and zed's !cheer, sent without joining, spawns
		// nothing.
		foreach (string[] m in new[] { new[] { "ann", "!join" }, new[] { "ann", "!join" }, new[] { "zed", "!cheer" } })
			TwitchService.Chat(m[0], m[1]);
		EngineLoop.Run(2);
		// ann's spot shows her name on its label.
		Assert.Equal("ann", Object.FindObjectsOfType<CrowdSpot>().Single(c => c.twitchUserName == "ann").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
		Assert.Null(GameObject.Find("Cheer(Clone)"));
		// ann's !boo spawns a Boo; with crowdSubsOnly on, kim's plain !join is refused while
		// sue's, sent with the true flag, is seated.
		TwitchService.Chat("ann", "!boo");
		Twitch.instance.accountDetails.userOptions.crowdSubsOnly = true;
		TwitchService.Chat("kim", "!join");
		TwitchService.Chat("sue", "!join", true);
		EngineLoop.Run(2);
		Assert.NotNull(GameObject.Find("Boo(Clone)"));
		Assert.Null(StageManager.instance.crowdManager.GetCrowdSpotForUser("kim"));
		Assert.NotNull(StageManager.instance.crowdManager.GetCrowdSpotForUser("sue"));

		TwitchIngameKey key = ti.twitchArenaObjects.twitchActionKeys[0];
		// The key and its mirror both show.
		Assert.True(key.gameObject.activeSelf && key.mirrorKey.gameObject.activeSelf);
		string thrown = key.action.prefab.name + "(Clone)";
		// "q" and "Q" count for the same key and "w" does not, giving three votes; a fourth "q"
		// throws the key's power under the TwitchInteraction object and resets the count to 0.
		foreach (string v in new[] { "q", "Q", "w", "q" })
			TwitchService.Chat("viewer", v);
		EngineLoop.Run(2);
		Assert.Equal(3, key.voteCount);
		Assert.DoesNotContain(ti.GetComponentsInChildren<Transform>(), t => t.name == thrown);
		TwitchService.Chat("viewer", "q");
		EngineLoop.Run(3);
		Assert.Contains(ti.GetComponentsInChildren<Transform>(), t => t.name == thrown);
		Assert.Equal(0, key.voteCount);
		Assert.Equal(0, EngineLoop.ExceptionCount);
		// The streamer's key votes reach the other player each second, as the keys' sync did.
		Assert.Contains(rival.Events(), d => d.GetString(NetworkDefs.STREAMER_MESSAGE_TYPE) == "STREAMER_KEY_VOTE");

		// The fuller side's stands filled as the game fills them, seats left on the other only: each viewer who joins is seated.
		CrowdManager crowd = StageManager.instance.crowdManager;
		// full is the side with fewer free spots: with 4 free on side 1 and 6 on side 2 it is 1;
		// every free spot there is filled, and 3 - full names the other side.
		int full = crowd.GetAllAvailableCrowdSpots(1).Count < crowd.GetAllAvailableCrowdSpots(2).Count ? 1 : 2;
		foreach (CrowdSpot s in crowd.GetAllAvailableCrowdSpots(full))
			s.SpawnCrowdMember(crowd.crowdCharacters.commonCharacters[0].prefab);
		// One fan name per free spot on the other side: fan0, fan1 and so on.
		string[] fans = crowd.GetAllAvailableCrowdSpots(3 - full).Select((s, i) => "fan" + i).ToArray();
		Assert.NotEmpty(fans);
		foreach (string v in fans)
			TwitchService.Chat(v, "!join", true);
		EngineLoop.Run(2);
		// Every fan is seated with his name on the label; a fan without a spot gives null and
		// fails the comparison.
		Assert.Equal(fans, fans.Select(v => crowd.GetCrowdSpotForUser(v)?.GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
