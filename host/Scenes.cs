// The scenes the game loads, built in code as their scene files would hold them (there are none):
// the objects of ../shared/gaps/jobs.md §2 with their serialized references and the persistent
// managers of the first scene. Button onClick listeners stand for the scenes' persistent listeners.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using WelneBex;

public static class Scenes
{
	public static void Register()
	{
		UnityEngine.SceneManagement.SceneManager.RegisterScene("LobbyScene", Lobby);
		UnityEngine.SceneManagement.SceneManager.RegisterScene("StageScene", () => Stage(false));
		UnityEngine.SceneManagement.SceneManager.RegisterScene("TutorialScene", () => Stage(true));
		UnityEngine.SceneManagement.SceneManager.RegisterScene("StoryScene", Story);
	}

	static readonly List<GameObject> roots = new List<GameObject>();

	static GameObject Root(string name, params Type[] components)
	{
		GameObject go = Kit.Go(name, null, components);
		roots.Add(go);
		return go;
	}

	static RectTransform UiRoot(string name)
	{
		RectTransform rt = Kit.Canvas(name);
		roots.Add(rt.gameObject);
		return rt;
	}

	/// <summary>Fills the references of everything built (see Kit.Fill) once all objects exist.</summary>
	static void FillRoots()
	{
		foreach (GameObject go in roots)
			Kit.Fill(go);
		roots.Clear();
	}

	static Camera MainCamera(params Type[] effects)
	{
		GameObject go = Root("Main Camera", typeof(Camera));
		go.tag = "MainCamera";
		Camera cam = go.GetComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 180f;
		go.transform.position = new Vector3(0f, 0f, -10f);
		foreach (Type t in effects)
			go.AddComponent(t);
		return cam;
	}

	static void EventSystemObject()
	{
		Root("EventSystem", typeof(EventSystem), typeof(FPInputModule));
	}

	#region Lobby
	/// <summary>
	/// The first scene: the persistent managers (each keeps the first instance and drops the
	/// copies a later lobby load makes) and the menus.
	/// </summary>
	static void Lobby()
	{
		Assets a = Assets.Current;
		// FPCamera: the Twitch modifier vote places chat floaters inside the view.
		MainCamera(typeof(HSLProcess), typeof(FPCamera));
		EventSystemObject();
		Managers(a);

		RectTransform canvas = UiRoot("LobbyCanvas");
		LobbyUI ui = canvas.gameObject.AddComponent<LobbyUI>();
		GameObject lm = Root("LobbyManager", typeof(LobbyManager), typeof(LobbyInput));
		LobbyManager lobby = lm.GetComponent<LobbyManager>();
		lobby.uiManager = ui;
		lobby.lobbyInput = lm.GetComponent<LobbyInput>();
		TopBar(canvas);
		Kit.Rect(canvas, "OnlineStatusBar", 700f, 500f, 400f, 60f, typeof(OnlineStatusBar));
		Notifications(canvas, a);
		ui.logoAnim = Kit.Rect(canvas, "Logo", 0f, 200f, 600f, 300f, typeof(Image), typeof(Animator)).GetComponent<Animator>();
		ui.logoAnim.gameObject.SetActive(false);   // shown once the intro screens are over

		ui.titlePanel = Title(canvas);
		ui.mainMenuPanel = MainMenu(canvas);
		ui.playLocalPanel = Panel<PlayLocalPanel>(canvas, "PlayLocalPanel");
		ui.playOnlinePanel = PlayOnline(canvas);
		ui.campaignPanel = Panel<CampaignPanel>(canvas, "CampaignPanel");
		ui.optionsPanel = Options(canvas, a);
		ui.extrasPanel = Extras(canvas, a);
		ui.charSelectPanel = CharSelect(canvas, a);
		ui.stageSelectPanel = StageSelect(canvas);
		Online(canvas, ui);
		ui.campaignStartPanel = Kit.Rect(canvas, "CampaignStartPanel", 0f, 0f, 800f, 400f, typeof(StartCampaignPanel)).GetComponent<StartCampaignPanel>();
		ui.campaignStartPanel.newButton = Kit.Button(ui.campaignStartPanel.transform, "NewBtn", 0f, 50f, ui.campaignStartPanel.NewPressed);
		ui.campaignStartPanel.continueButton = Kit.Button(ui.campaignStartPanel.transform, "ContinueBtn", 0f, -50f, ui.campaignStartPanel.ContinuePressed);
		ui.campaignStartPanel.gameObject.SetActive(false);

		// The screens start hidden; LobbyUI shows one at a time.
		foreach (MenuPanel panel in new MenuPanel[] { ui.titlePanel, ui.mainMenuPanel, ui.playLocalPanel, ui.playOnlinePanel, ui.campaignPanel, ui.optionsPanel, ui.extrasPanel, ui.charSelectPanel })
			panel.gameObject.SetActive(false);

		// PlayerInfo.menuPlayer finds these by name (active objects only), so they sit outside the
		// panels that LobbyUI hides.
		for (int i = 1; i <= 4; i++)
			Kit.Rect(canvas, "MenuPlayer" + i, 0f, 0f, 10f, 10f, typeof(MenuPlayer)).GetComponent<MenuPlayer>().playerNumber = i;

		FillRoots();
	}

	/// <summary>
	/// The screens' top bar: two titles and the confirm and cancel prompts, localized so that a change
	/// of language reaches them.
	/// </summary>
	static void TopBar(Transform canvas)
	{
		MenusTopBar bar = Kit.Rect(canvas, "MenusTopBar", 0f, 500f, 1920f, 80f, typeof(MenusTopBar)).GetComponent<MenusTopBar>();
		bar.titles = new TextMeshProUGUI[2];
		for (int i = 0; i < bar.titles.Length; i++)
			bar.titles[i] = Kit.Rect(bar.transform, "Title" + i, -700f + 500f * i, 0f, 480f, 80f, typeof(TextMeshProUGUI), typeof(LocalizationElement)).GetComponent<TextMeshProUGUI>();
		bar.buttons = new[] { Prompt(bar.transform, "ConfirmPrompt", 500f, 0f, PlatformContextButton.ButtonType.CONFIRM), Prompt(bar.transform, "CancelPrompt", 750f, 0f, PlatformContextButton.ButtonType.CANCEL) };
	}

	/// <summary>A button prompt (its sprite follows the input method) with a localized label.</summary>
	static PlatformContextButton Prompt(Transform parent, string name, float x, float y, PlatformContextButton.ButtonType type)
	{
		PlatformContextButton p = Kit.Rect(parent, name, x, y, 60f, 60f, typeof(Image), typeof(PlatformContextButton)).GetComponent<PlatformContextButton>();
		p.btnType = type;
		p.buttonImage = p.GetComponent<Image>();
		p.buttonText = Kit.Rect(p.transform, "Label", 100f, 0f, 140f, 60f, typeof(TextMeshProUGUI), typeof(LocalizationElement)).GetComponent<TextMeshProUGUI>();
		return p;
	}

	/// <summary>Gives the text under c (a button's label) the key's text in the current language.</summary>
	static void Label(Component c, string key)
	{
		c.GetComponentInChildren<TextMeshProUGUI>(true).gameObject.AddComponent<LocalizationElement>().textKey = key;
	}

	/// <summary>
	/// The party and friends widgets: the player card sits in the main menu screen; the friends list
	/// opens over it, with the party group (the local player's slab, the members' slabs, which open
	/// the leader's kick and promote options, and the leave button) above the friends group (a
	/// scroll view of friend cells, each inviting its friend); Down and Up move between the groups.
	/// Then the invite dialog (Join, Ignore) and the dialog confirming leaving the queue.
	/// </summary>
	static void Online(RectTransform canvas, LobbyUI ui)
	{
		ui.onlinePanel = Kit.Rect(canvas, "OnlinePanel", 0f, 0f, 1920f, 1080f, typeof(OnlinePanel)).GetComponent<OnlinePanel>();
		FriendsListPanel list = ui.friendsListPanel = Kit.Rect(ui.onlinePanel.transform, "FriendsListPanel", 600f, 0f, 500f, 900f, typeof(FriendsListPanel)).GetComponent<FriendsListPanel>();
		ui.onlinePanel.friendsListPanel = list;
		// The local player's card (name, avatar, leader crown) is part of the main menu screen.
		RectTransform card = Kit.Rect(ui.mainMenuPanel.transform, "PlayerCard", -700f, 400f, 400f, 100f);
		ui.onlinePanel.playerNameText = Kit.Rect(card, "Name", 0f, 0f, 300f, 60f, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		ui.onlinePanel.playerAvatar = Kit.Rect(card, "Avatar", -180f, 0f, 80f, 80f, typeof(Image)).GetComponent<Image>();
		ui.onlinePanel.playerLeaderIcon = Kit.Rect(card, "LeaderIcon", -180f, 50f, 40f, 40f, typeof(Image)).GetComponent<Image>();
		ui.onlinePanel.playerLeaderIcon.gameObject.SetActive(false);

		list.partyCanvasGroup = Kit.Rect(list.transform, "PartyGroup", 0f, 250f, 500f, 400f, typeof(Selectable), typeof(FPNavigationGroup)).GetComponent<Selectable>();
		list.player1Slab = Slab(list.partyCanvasGroup.transform, "Player1Slab", 150f);
		list.memberSlabs = new PartyMemberSlab[3];
		for (int i = 0; i < list.memberSlabs.Length; i++)
		{
			int index = i;
			list.memberSlabs[i] = Slab(list.partyCanvasGroup.transform, "Player" + (i + 2) + "Slab", 80f - 70f * i);
			list.memberSlabs[i].GetComponent<Button>().onClick.AddListener(() => list.SelectLeaderOptions(index));
		}
		list.leavePartyBtn = (RectTransform)Kit.Button(list.partyCanvasGroup.transform, "LeavePartyBtn", 0f, -150f, list.LeaveParty).transform;
		// The leader's options slide beside the slab chosen (same frame as the slabs) and close when
		// the focus leaves them.
		RectTransform beside = Kit.Rect(list.transform, "PartyOptions", 0f, 250f, 500f, 400f);
		list.leaderOptionsCanvasGroup = Kit.Rect(beside, "LeaderOptions", 500f, 0f, 700f, 60f, typeof(Selectable), typeof(FPNavigationGroup)).GetComponent<Selectable>();
		list.kickBtn = Kit.Button(list.leaderOptionsCanvasGroup.transform, "KickBtn", -170f, 0f, list.KickPlayer).gameObject;
		list.promoteBtn = Kit.Button(list.leaderOptionsCanvasGroup.transform, "PromoteBtn", 170f, 0f, list.PromotePlayer).gameObject;
		FPNavigationGroup options = list.leaderOptionsCanvasGroup.GetComponent<FPNavigationGroup>();
		options.changeState = true;
		options.onChildDeselected.AddListener(list.DeactiveLeaderOptions);
		list.leaderOptionsCanvasGroup.gameObject.SetActive(false);

		list.friendsCanvasGroup = Kit.Rect(list.transform, "FriendsGroup", 0f, -200f, 500f, 500f, typeof(Selectable), typeof(FPNavigationGroup)).GetComponent<Selectable>();
		FriendsScrollView friends = Kit.Rect(list.friendsCanvasGroup.transform, "FriendsScroll", 0f, 0f, 500f, 500f, typeof(FriendsScrollView)).GetComponent<FriendsScrollView>();
		ScrollRect friendsScroll = friends.GetComponent<ScrollRect>();
		friendsScroll.viewport = Kit.Rect(friends.transform, "Viewport", 0f, 0f, 500f, 500f);
		friendsScroll.content = Kit.Rect(friendsScroll.viewport, "FriendsContainer", 0f, 0f, 500f, 500f, typeof(GridLayoutGroup));
		friends.cellContainer = friendsScroll.content.GetComponent<GridLayoutGroup>();
		friendsScroll.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(480f, 80f);   // one friend a row
		GameObject cell = Kit.Go("FriendCell", null, typeof(RectTransform), typeof(Image), typeof(Button), typeof(Animator), typeof(FriendCellBtn), typeof(ClickListener));
		cell.GetComponent<ClickListener>().target = cell.GetComponent<FriendCellBtn>();
		cell.GetComponent<ClickListener>().method = "InviteFriendButtonPressed";
		friends.cellPrefab = Kit.Prefab(cell);
		list.friendsContainer = friendsScroll.content;
		list.friendCellPrefab = friends.cellPrefab;
		FPNavigationGroup party = list.partyCanvasGroup.GetComponent<FPNavigationGroup>(), friendsNav = list.friendsCanvasGroup.GetComponent<FPNavigationGroup>();
		party.forceNavigation = friendsNav.forceNavigation = party.forceOnlyIfEmpty = friendsNav.forceOnlyIfEmpty = true;
		party.forceDown = list.friendsCanvasGroup;
		friendsNav.forceUp = list.partyCanvasGroup;
		list.gameObject.SetActive(false);

		InvitePanel invite = ui.onlinePanel.invitePanel = Kit.Rect(ui.onlinePanel.transform, "InvitePanel", 0f, 0f, 800f, 300f, typeof(InvitePanel)).GetComponent<InvitePanel>();
		invite.firstButton = Kit.Button(invite.transform, "JoinBtn", -200f, -80f, invite.JoinPressed);
		Kit.Button(invite.transform, "IgnoreBtn", 200f, -80f, invite.IgnorePressed);
		invite.gameObject.SetActive(false);
		CancelQueuePanel cancel = ui.onlinePanel.cancelQueuePanel = Kit.Rect(ui.onlinePanel.transform, "CancelQueuePanel", 0f, 0f, 800f, 300f, typeof(CancelQueuePanel)).GetComponent<CancelQueuePanel>();
		cancel.firstButton = Kit.Button(cancel.transform, "ConfirmBtn", -200f, -80f, cancel.ConfirmPressed);
		Kit.Button(cancel.transform, "CancelBtn", 200f, -80f, cancel.CancelPressed);
		cancel.gameObject.SetActive(false);
	}

	/// <summary>A party slot: a button showing a player's name, avatar and leader crown.</summary>
	static PartyMemberSlab Slab(Transform party, string name, float y)
	{
		return Kit.Rect(party, name, 0f, y, 400f, 60f, typeof(Image), typeof(Button), typeof(PartyMemberSlab)).GetComponent<PartyMemberSlab>();
	}

	static void Managers(Assets a)
	{
		GameObject gmo = Root("GameManager", typeof(FPDictionariesGroup), typeof(MatchInfo), typeof(StageInfo), typeof(LocalizationManager), typeof(AchievementsManager), typeof(GameManager));
		FPDictionariesGroup dicts = gmo.GetComponent<FPDictionariesGroup>();
		Dictionary(dicts, "Characters", a.characters);
		Dictionary(dicts, "Stages", a.stages);
		Dictionary(dicts, "Weather", a.weather);
		Dictionary(dicts, "AI", a.ai);
		LocalizationManager loc = gmo.GetComponent<LocalizationManager>();
		loc.languages.Add(new LocalizationManager.Language { name = "English", language = "eng", xml = a.english });
		loc.languages.Add(new LocalizationManager.Language { name = "Português", language = "por", xml = a.portuguese });
		StageInfo stage = gmo.GetComponent<StageInfo>();
		stage.weatherManagerPrefab = a.weatherManager;
		GameManager gm = gmo.GetComponent<GameManager>();
		gm.version = a.version;
		gm.localizationManager = loc;
		gm.achievementsManager = gmo.GetComponent<AchievementsManager>();
		gm.storyManagerPrefab = a.storyManager;
		// Player1 is persistent: a later lobby load keeps the first one, so only the first gets made.
		GameObject p1 = GameObject.Find("Player1");
		gm.player1 = p1 != null ? p1.GetComponent<PlayerInfo>() : Kit.Go("Player1", null, typeof(PlayerInfo)).GetComponent<PlayerInfo>();

		SoundManager sound = Root("SoundManager", typeof(SoundManager)).GetComponent<SoundManager>();
		sound.sfxClips.AddRange(a.sfx);
		sound.musicClips.AddRange(a.music);
		Root("GameInputManager", typeof(GameInputManager));
		Root("FPPoolManager", typeof(FPPoolManager));
		VFXManager vfx = Root("VFXManager", typeof(VFXManager), typeof(DamageType)).GetComponent<VFXManager>();
		vfx.damageManager = vfx.GetComponent<DamageType>();
		vfx.effectPrefabs = Repeat(a.effect, Enum.GetValues(typeof(VFXManager.effects)).Length);
		vfx.aoeTelegraphPrefabs = Repeat(a.effect, Enum.GetValues(typeof(VFXManager.aoeTelegraph)).Length);
		vfx.wepVsWepClashPrefab = a.effect;
		foreach (StageInfo.Arenas arena in Enum.GetValues(typeof(StageInfo.Arenas)))
			vfx.arenaBasedEffects.Add(new VFXManager.ArenaBasedEffects { arena = arena, smokePuffContinuousPrefab = a.effect, smokePuffGoUpAndDestroyPrefab = a.effect, snapTrailSprite = Kit.Sprite("snapTrail") });
		Root("NotificationManager", typeof(NotificationManager));

		RectTransform loading = UiRoot("LoadingScreen");
		LoadingScreen ls = loading.gameObject.AddComponent<LoadingScreen>();
		ls.loadingScreenImage = Kit.Rect(loading, "Image", 0f, 0f, 1920f, 1080f, typeof(Image)).GetComponent<Image>();
		ls.loadingScreenImage.gameObject.SetActive(false);
		ls.maxSpeedInPercentage = 1.5f;
		ls.progressBar = Kit.Rect(loading, "ProgressBar", 0f, -400f, 1200f, 20f, typeof(Image)).GetComponent<Image>();
		ls.text = Kit.Rect(loading, "Text", 0f, -350f, 600f, 60f, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

		GameObject transition = Root("TransitionCanvas");
		Kit.Go("Transition", transition.transform, typeof(SpriteRenderer), typeof(Transition)).GetComponent<SpriteRenderer>().material = new Material(Shader.Find("Transition"));

		Root("NetworkLobby", typeof(NetworkLobby));
		Root("RemoteCtrl", typeof(RemoteCtrlSE));
		Root("RazerStrikers", typeof(RazerStrikers));
		GameObject twitch = Root("Twitch", typeof(Twitch), typeof(TwitchInteraction));
		twitch.GetComponent<Twitch>().twitchInteraction = twitch.GetComponent<TwitchInteraction>();
		twitch.GetComponent<Twitch>().accountDetails = ScriptableObject.CreateInstance<TwitchAccountDetails>();
		TwitchArena(twitch.GetComponent<TwitchInteraction>(), a);
	}

	/// <summary>
	/// What the chat sends into the arena: the viewers' name tags, cheer and boo throwables, the three
	/// vote keys (Q, W, E) on the left with their mirrors on the right, the throw spots of each side
	/// and the prefab of each key power (the spear is Valkyrie's).
	/// </summary>
	static void TwitchArena(TwitchInteraction ti, Assets a)
	{
		GameObject tag = Kit.Go("TwitchUserName", null, typeof(RectTransform), typeof(Canvas));
		Kit.Rect(tag.transform, "Name", 0f, 0f, 200f, 30f, typeof(TextMeshProUGUI));
		ti.twitchUserNameCanvasPrefab = Kit.Prefab(tag);
		ti.cheerPrefabs.Add(Kit.Prefab(Kit.Go("Cheer", null, typeof(SpriteRenderer), typeof(ParticleSystem), typeof(TwitchThrowable))));
		ti.booPrefabs.Add(Kit.Prefab(Kit.Go("Boo", null, typeof(SpriteRenderer), typeof(ParticleSystem), typeof(TwitchThrowable))));
		TwitchArenaObjects arena = Kit.Go("TwitchArenaObjects", ti.transform, typeof(TwitchArenaObjects)).GetComponent<TwitchArenaObjects>();
		ti.twitchArenaObjects = arena;
		arena.twitchActionKeys = new TwitchIngameKey[3];
		for (int i = 0; i < 3; i++)
		{
			TwitchIngameKey key = Kit.Go("Key" + i, arena.transform, typeof(TwitchIngameKey)).GetComponent<TwitchIngameKey>();
			key.mirrorKey = Kit.Go("MirrorKey" + i, arena.transform, typeof(TwitchIngameKey)).GetComponent<TwitchIngameKey>();
			key.mirrorKey.mirrorKey = key;
			key.fireStartPos = Kit.Go("FireStart", key.transform).transform;
			key.fireStartPos.position = new Vector3(-330f, 100f - 100f * i, 0f);
			key.mirrorKey.fireStartPos = Kit.Go("FireStart", key.mirrorKey.transform).transform;
			key.mirrorKey.fireStartPos.position = new Vector3(330f, 100f - 100f * i, 0f);
			arena.twitchActionKeys[i] = key;
			arena.team1ThrowSpots.Add(Kit.Go("Team1Spot" + i, arena.transform).transform);
			arena.team1ThrowSpots[i].position = new Vector3(-150f, 100f - 100f * i, 0f);
			arena.team2ThrowSpots.Add(Kit.Go("Team2Spot" + i, arena.transform).transform);
			arena.team2ThrowSpots[i].position = new Vector3(150f, 100f - 100f * i, 0f);
		}
		arena.ToggleKeys(false);
		GameObject spear = ((GameObject)a.characters["Valkyrie"]).GetComponentInChildren<WeaponSocket>().weaponPrefab;
		ti.twitchActions = new TwitchInteraction.TwitchVoteAction[]
		{
			new TwitchInteraction.TwitchVoteAction { power = TwitchInteraction.TwitchKeyAction.SPEAR, prefab = spear },
			new TwitchInteraction.TwitchVoteAction { power = TwitchInteraction.TwitchKeyAction.PUP_HEAL, prefab = Kit.Prefab(Kit.Go("PupHeal", null, typeof(PowerUp))) },
			new TwitchInteraction.TwitchVoteAction { power = TwitchInteraction.TwitchKeyAction.PUP_BLOCK, prefab = Kit.Prefab(Kit.Go("PupBlock", null, typeof(PowerUp))) },
		};
	}

	static GameObject[] Repeat(GameObject o, int n)
	{
		GameObject[] arr = new GameObject[n];
		for (int i = 0; i < n; i++)
			arr[i] = o;
		return arr;
	}

	static void Dictionary(FPDictionariesGroup group, string name, Dictionary<string, UnityEngine.Object> entries)
	{
		group.AddDict(name);
		FPDictionary d = group.fpDictionaries[group.fpDictionaries.Count - 1];
		foreach (KeyValuePair<string, UnityEngine.Object> e in entries)
		{
			d.keys.Add(e.Key);
			d.values.Add(e.Value);
		}
	}

	static T Panel<T>(Transform canvas, string name) where T : MenuPanel
	{
		return Kit.Rect(canvas, name, 0f, 0f, 1920f, 1080f, typeof(CanvasGroup), typeof(T)).GetComponent<T>();
	}

	/// <summary>Two intro screens (the logo animation, then a plain one) and the press-start prompt.</summary>
	static TitleMenuPanel Title(Transform canvas)
	{
		TitleMenuPanel title = Panel<TitleMenuPanel>(canvas, "TitlePanel");
		title.screens = new TitlePanel[]
		{
			Kit.Rect(title.transform, "StudioScreen", 0f, 0f, 1920f, 1080f, typeof(CanvasGroup), typeof(TitlePanel)).GetComponent<TitlePanel>(),
			Kit.Rect(title.transform, "LogoScreen", 0f, 0f, 1920f, 1080f, typeof(CanvasGroup), typeof(AudioSource), typeof(DrareTiaAnim), typeof(Animator)).GetComponent<TitlePanel>()
		};
		foreach (TitlePanel s in title.screens)
			s.canvas = s.GetComponent<CanvasGroup>();
		title.pressToStartBtn = Kit.Rect(title.transform, "PressToStart", 0f, -300f, 400f, 60f, typeof(Image), typeof(Animator)).GetComponent<Animator>();
		return title;
	}

	/// <summary>The main menu's buttons, top to bottom; Play Local is focused first.</summary>
	static MainMenuPanel MainMenu(Transform canvas)
	{
		MainMenuPanel menu = Panel<MainMenuPanel>(canvas, "MainMenuPanel");
		Button local = Kit.Button(menu.transform, "PlayLocalBtn", 0f, 200f, menu.PlayLocalPressed);
		Button online = Kit.Button(menu.transform, "PlayOnlineBtn", 0f, 120f, menu.PlayOnlinePressed);
		Kit.Button(menu.transform, "CampaignBtn", 0f, 40f, menu.CampaignPressed);
		Kit.Button(menu.transform, "TutorialBtn", 0f, -40f, menu.TutorialPressed);
		Kit.Button(menu.transform, "OptionsBtn", 0f, -120f, menu.OptionsPressed);
		Kit.Button(menu.transform, "ExtrasBtn", 0f, -200f, menu.ExtrasPressed);
		Kit.Button(menu.transform, "FriendsBtn", 0f, -280f, menu.FriendsPressed);
		Kit.Button(menu.transform, "QuitBtn", 0f, -360f, menu.QuitPressed);
		menu.firstButtonToFocus = local;
		menu.leaderOnlyButtons = new Selectable[] { local, online };
		return menu;
	}

	/// <summary>
	/// Play Online: the Normal, Competitive and Custom banners, then the 1v1 and 2v2 banners they
	/// fold out to; each holds its banner, highlight, title, description and button; and the fun mode
	/// checkbox.
	/// </summary>
	static PlayOnlinePanel PlayOnline(Transform canvas)
	{
		PlayOnlinePanel online = Panel<PlayOnlinePanel>(canvas, "PlayOnlinePanel");
		UnityEngine.Events.UnityAction[] pressed = { () => online.NormalGamePressed(true), () => online.CompetitiveGamePressed(true), () => online.CustomGamePressed(true), online.Play1v1Pressed, online.Play2v2Pressed };
		string[] names = { "Normal", "Competitive", "Custom", "1v1", "2v2" };
		online.buttonTransforms = new RectTransform[names.Length];
		Button[] buttons = new Button[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			RectTransform banner = Kit.Rect(online.transform, names[i], -600f + 300f * i, i < 3 ? 30f : 320f, 280f, 500f, i < 3 ? new Type[0] : new[] { typeof(GameModeBanner) });
			foreach (string part in new[] { "banner", "highlight", "title", "description" })
				Kit.Rect(banner, part, 0f, 0f, 280f, 100f, typeof(Image));
			buttons[i] = Kit.Button(banner, names[i] + "Btn", 0f, -200f, pressed[i]);
			online.buttonTransforms[i] = banner;
		}
		// The game slides the banners about (and out of view), so their buttons lead only to their
		// row neighbours: Normal, Competitive, Custom; 1v1, 2v2.
		for (int i = 0; i < names.Length; i++)
			buttons[i].navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnLeft = i == 0 || i == 3 ? null : buttons[i - 1], selectOnRight = i == 2 || i == 4 ? null : buttons[i + 1] };
		online.firstButtonToFocus = online.buttonTransforms[0].GetComponentInChildren<Button>();
		online.funModePanel = Kit.Rect(online.transform, "FunModePanel", 0f, -450f, 300f, 60f);
		FunModeCheckbox fun = Kit.Rect(online.funModePanel, "FunModeCheckbox", 0f, 0f, 60f, 60f, typeof(Image), typeof(FunModeCheckbox)).GetComponent<FunModeCheckbox>();
		fun.checkImage = Kit.Rect(fun.transform, "Check", 0f, 0f, 40f, 40f, typeof(Image)).GetComponent<Image>();
		return online;
	}

	/// <summary>Options: one cell per setting, top to bottom, showing its value; volumes play a reference sound.</summary>
	static OptionsPanel Options(Transform canvas, Assets a)
	{
		OptionsPanel options = Panel<OptionsPanel>(canvas, "OptionsPanel");
		foreach (OptionsPanel.OptionType type in Enum.GetValues(typeof(OptionsPanel.OptionType)))
		{
			RectTransform row = Kit.Rect(options.transform, type + "Cell", 0f, 200f - 100f * (int)type, 800f, 80f, typeof(Image), typeof(Button), typeof(OptionsCell));
			// Left and Right change the value, so they must not move the focus.
			row.GetComponent<Button>().navigation = new Navigation { mode = Navigation.Mode.Vertical };
			OptionsCell cell = row.GetComponent<OptionsCell>();
			cell.optionType = type;
			cell.propertyText = Kit.Rect(row, "Value", 300f, 0f, 200f, 80f, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
			if (type == OptionsPanel.OptionType.RUMBLE_ON)
				cell.propertyText.gameObject.AddComponent<LocalizationElement>().textKey = "ON";
			else if (type != OptionsPanel.OptionType.LANGUAGE)
				cell.referenceSound = a.sfx.Find(c => c.name == "uiSelect");
			options.optionCells.Add(cell);
		}
		options.firstButtonToFocus = options.optionCells[0].GetComponent<Selectable>();
		return options;
	}

	/// <summary>
	/// Extras: its three tabs (stats, credits, streaming) between the NavLeft and NavRight prompts,
	/// and the snap scroll view holding each tab's content, then the Achievements button and the
	/// scroll bar; the first of these buttons shown takes the focus.
	/// </summary>
	static ExtrasPanel Extras(Transform canvas, Assets a)
	{
		ExtrasPanel extras = Panel<ExtrasPanel>(canvas, "ExtrasPanel");
		extras.creditsData = a.credits;
		string[] tabs = { "EXTRAS_STATS", "EXTRAS_CREDITS", "EXTRAS_STREAMING" };
		extras.navButtons = new TabButton[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			RectTransform tab = Kit.Rect(extras.transform, tabs[i], -300f + 300f * i, 450f, 280f, 60f, typeof(Image), typeof(Animator), typeof(TabButton));
			extras.navButtons[i] = tab.GetComponent<TabButton>();
			extras.navButtons[i].anim = tab.GetComponent<Animator>();
			Kit.Rect(tab, "Text", 0f, 0f, 260f, 50f, typeof(TextMeshProUGUI), typeof(LocalizationElement)).GetComponent<LocalizationElement>().textKey = tabs[i];
		}
		extras.navLeftBtn = Prompt(extras.transform, "NavLeftPrompt", -550f, 450f, PlatformContextButton.ButtonType.NAV_LEFT);
		extras.navRightBtn = Prompt(extras.transform, "NavRightPrompt", 550f, 450f, PlatformContextButton.ButtonType.NAV_RIGHT);
		RectTransform scroll = Kit.Rect(extras.transform, "ScrollView", 0f, 0f, 1200f, 800f, typeof(ScrollRect), typeof(FPSnapScrollView), typeof(FPNavigationGroup));
		extras.scrollRect = scroll.GetComponent<ScrollRect>();
		extras.scrollRect.content = Kit.Rect(scroll, "Content", 0f, -800f, 1200f, 2400f);   // taller than the view: the credits scroll
		extras.statsPanel = Kit.Rect(extras.scrollRect.content, "StatsPanel", 0f, 0f, 1200f, 800f);
		extras.creditsPanel = Kit.Rect(extras.scrollRect.content, "CreditsPanel", 1200f, 0f, 1200f, 800f);
		extras.version = Kit.Rect(extras.creditsPanel, "Version", 0f, -380f, 1200f, 40f, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		extras.twitchPanel = Kit.Rect(scroll, "TwitchPanel", 2400f, 0f, 1200f, 800f, typeof(TwitchPanel));
		TwitchPanel(extras.twitchPanel.GetComponent<TwitchPanel>());
		Label(Kit.Button(scroll, "AchievementsBtn", 0f, -460f, extras.AchievementsBtnPressed), "ACHIEVEMENTS");
		extras.scrollRect.verticalScrollbar = Kit.Rect(scroll, "Scrollbar", 620f, 0f, 20f, 800f, typeof(Scrollbar)).GetComponent<Scrollbar>();
		extras.sectionHeaderPrefabs.Add(Kit.Prefab(Kit.Go("SectionHeader", null, typeof(RectTransform), typeof(TextMeshProUGUI))));
		extras.sectionDividerPrefab.Add(Kit.Prefab(Kit.Go("SectionDivider", null, typeof(RectTransform), typeof(Image))));
		extras.namePrefab = Kit.Prefab(Kit.Go("Name", null, typeof(RectTransform), typeof(TextMeshProUGUI)));
		// One row per career stat: a title (key STATS_TIME_PLAYED for timePlayed) and a text per column, found by name.
		string[] stats = { "timePlayed", "gamesPlayed", "gamesWon", "ties", "damageDone", "damageTaken", "kills", "deaths", "shotsFired", "shotsHit", "accuracy", "headshots", "blocks" };
		for (int i = 0; i < stats.Length; i++)
		{
			RectTransform row = Kit.Rect(extras.statsPanel, stats[i], 0f, 350f - 60f * i, 1200f, 50f);
			foreach (string column in new[] { "title", "Overall", "Local", "Online_QP", "Online_Ranked" })
				Kit.Rect(row, column, 0f, 0f, 200f, 50f, typeof(TextMeshProUGUI));
			Label(row, "STATS_" + System.Text.RegularExpressions.Regex.Replace(stats[i], "[A-Z]", "_$0").ToUpperInvariant());
			typeof(ExtrasPanel).GetField(stats[i]).SetValue(extras, row);
		}
		return extras;
	}

	/// <summary>
	/// Character select: the panel prefab, the two team containers, four player chips and the eight
	/// character slots (in Strikers order).
	/// </summary>
	static CharSelectPanel CharSelect(Transform canvas, Assets a)
	{
		CharSelectPanel cs = Panel<CharSelectPanel>(canvas, "CharSelectPanel");
		cs.charPanelPrefab = a.charInfoPanel;
		cs.team1Container = Kit.Rect(cs.transform, "Team1Container", -480f, -200f, 900f, 600f);
		cs.team2Container = Kit.Rect(cs.transform, "Team2Container", 480f, -200f, 900f, 600f);
		cs.fightButton = Kit.Rect(cs.transform, "FightButton", 0f, -480f, 300f, 80f, typeof(Image), typeof(FightButton)).GetComponent<FightButton>();
		cs.readyBar = Kit.Rect(cs.transform, "ReadyBar", 0f, -420f, 1920f, 60f, typeof(Image), typeof(ReadyBar)).GetComponent<ReadyBar>();
		cs.bgImage = Kit.Rect(cs.transform, "Bg", 0f, 0f, 1920f, 1080f, typeof(Image)).GetComponent<Image>();
		cs.modifiersPanel = ModifiersPanel(cs.transform);
		cs.difficultyPickerPanel = Kit.Rect(cs.transform, "DifficultyPicker", 0f, 0f, 600f, 400f, typeof(DifficultyPickerPanel)).GetComponent<DifficultyPickerPanel>();
		Kit.Button(cs.difficultyPickerPanel.transform, "EasyBtn", 0f, 100f, cs.difficultyPickerPanel.EasyPressed);
		Kit.Button(cs.difficultyPickerPanel.transform, "NormalBtn", 0f, 0f, cs.difficultyPickerPanel.NormalPressed);
		Kit.Button(cs.difficultyPickerPanel.transform, "HardBtn", 0f, -100f, cs.difficultyPickerPanel.HardPressed);
		cs.difficultyPickerPanel.gameObject.SetActive(false);
		cs.leaveWarningPanel = Kit.Rect(cs.transform, "LeaveWarning", 0f, 0f, 800f, 300f, typeof(WarningLeaveCharSelectPanel)).GetComponent<WarningLeaveCharSelectPanel>();
		cs.leaveWarningPanel.firstButton = Kit.Button(cs.leaveWarningPanel.transform, "YesBtn", -200f, -100f, cs.LeaveCharSelectBtnPressed);
		Kit.Button(cs.leaveWarningPanel.transform, "NoBtn", 200f, -100f, cs.CancelLeaveCharSelectPressed);
		cs.leaveWarningPanel.gameObject.SetActive(false);
		cs.menuPlayerChips = new PlayerChip[4];
		for (int i = 0; i < 4; i++)
		{
			RectTransform chip = Kit.Rect(cs.transform, "PlayerChip" + (i + 1), 0f, 0f, 40f, 40f, typeof(Image), typeof(PlayerChip));
			PlayerChip pc = chip.GetComponent<PlayerChip>();
			pc.chip = chip.GetComponent<Image>();
			pc.reinforceImg = Kit.Rect(chip, "Reinforce", 0f, 0f, 40f, 40f, typeof(Image)).GetComponent<Image>();
			cs.menuPlayerChips[i] = pc;
		}
		RectTransform slots = Kit.Rect(cs.transform, "CharSlots", 0f, 300f, 1600f, 200f);
		cs.charactersData = new CharSelectPanel.CharPanelSingleData[8];
		for (int i = 0; i < 8; i++)
		{
			string name = PlayerInfo.StrikerEnumToString((PlayerInfo.Strikers)i);
			RectTransform slot = Kit.Rect(slots, name + "Slot", -700f + 200f * i, 0f, 180f, 180f, typeof(Image), typeof(Button), typeof(CharSlotIcon));
			slot.GetComponent<CharSlotIcon>().index = i;
			cs.charactersData[i].charSlotImage = slot.GetComponent<Image>();
			cs.charactersData[i].charAnimator = (RuntimeAnimatorController)a.portraits[name];
			cs.charactersData[i].charSelectionType = (PlayerInfo.Strikers)i;
			cs.charactersData[i].charName = name;
			cs.charactersData[i].charType = name + "Type";
			cs.charactersData[i].charSkills = new CharSelectPanel.CharPanelSkills { title1 = "Throw", title2 = "Charge", title3 = "Special", title4 = "Ultimate" };
		}
		return cs;
	}

	/// <summary>Stage select: one button per arena (top to bottom) and the map.</summary>
	static StageSelectPanel StageSelect(Transform canvas)
	{
		StageSelectPanel ss = Panel<StageSelectPanel>(canvas, "StageSelectPanel");
		ss.buttonsContainer = Kit.Rect(ss.transform, "Buttons", -600f, 0f, 400f, 600f);
		ss.arenaButtons = new Button[4];
		for (int i = 0; i < 4; i++)
		{
			int index = i;
			ss.arenaButtons[i] = Kit.Button(ss.buttonsContainer, "ArenaBtn" + i, 0f, 150f - 100f * i, null);
			// The panel moves the selection itself (Up/Down); the buttons take no navigation.
			ss.arenaButtons[i].navigation = new Navigation { mode = Navigation.Mode.None };
			ss.arenaButtons[i].gameObject.AddComponent<OnSelectListener>().selected = () => ss.ButtonSelected(index);
		}
		ss.firstButtonToFocus = ss.arenaButtons[0];
		ss.stagesProperties = new List<StageSelectPanel.StageSelectionProperties>();
		for (int i = 0; i < 4; i++)
			ss.stagesProperties.Add(new StageSelectPanel.StageSelectionProperties { arenaToSelect = (StageInfo.Arenas)i, bgImage = Kit.Sprite("arenaBg" + i) });
		RectTransform yes = Kit.Rect(ss.transform, "LeaveWarning", 0f, 0f, 600f, 300f);
		ss.leaveWarningPanel = yes;
		Kit.Button(yes, "YesBtn", -100f, -100f, ss.LeaveStageSelectBtnPressed);
		Kit.Button(yes, "NoBtn", 100f, -100f, ss.CancelLeaveStageSelectPressed);
		yes.gameObject.SetActive(false);
		ss.map = Kit.Rect(ss.transform, "Map", 300f, 0f, 1000f, 800f, typeof(Image), typeof(StagesMap)).GetComponent<StagesMap>();
		ss.modifiersPanel = ModifiersPanel(ss.transform);
		ss.gameObject.SetActive(false);
		return ss;
	}

	/// <summary>
	/// The Twitch tab: the login panel (the token form holding the input field, the login button, and
	/// the default sub-panel with the know-more link, in that focus order), the logged-in panel with a
	/// user name, a button row per option and the logout button, and the notice colours.
	/// </summary>
	static void TwitchPanel(TwitchPanel tw)
	{
		tw.errorColor = Color.red;
		tw.normalColor = Color.white;
		tw.loginPanel = Kit.Rect(tw.transform, "LoginPanel", 0f, 0f, 1200f, 600f);
		tw.tokenSubPanel = Kit.Rect(tw.loginPanel, "TokenForm", 0f, 100f, 1200f, 100f);
		tw.inputPanel = Kit.Rect(tw.tokenSubPanel, "Input", 0f, 0f, 800f, 80f);
		tw.inputField = Kit.Rect(tw.inputPanel, "Field", 0f, 0f, 800f, 80f, typeof(TMP_InputField)).GetComponent<TMP_InputField>();
		tw.loginBtn = Kit.Button(tw.loginPanel, "LoginBtn", 0f, 0f, tw.LoginBtnPressed);
		Label(tw.loginBtn, "TWITCH_LOGIN");
		tw.preLoginSubPanel = Kit.Rect(tw.loginPanel, "PreLogin", 0f, -100f, 1200f, 100f);
		Label(Kit.Button(tw.preLoginSubPanel, "KnowMoreBtn", 0f, 0f, tw.KnowMoreAboutTwitchPressed), "TWITCH_KNOW_MORE");
		tw.logoutPanel = Kit.Rect(tw.transform, "LogoutPanel", 0f, 0f, 1200f, 600f);
		tw.userNameText = Kit.Rect(tw.logoutPanel, "UserName", 0f, 340f, 1000f, 60f, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		float y = 250f;
		foreach (TwitchAccountDetails.TwitchUserOptionsList o in Enum.GetValues(typeof(TwitchAccountDetails.TwitchUserOptionsList)))
		{
			TwitchOptionCell cell = Kit.Rect(tw.logoutPanel, o + "Cell", 0f, y, 1000f, 80f, typeof(Image), typeof(Button), typeof(TwitchOptionCell)).GetComponent<TwitchOptionCell>();
			cell.option = o;
			cell.GetComponent<Button>().onClick.AddListener(cell.ButtonPressed);
			y -= 90f;
		}
		Label(Kit.Button(tw.logoutPanel, "LogoutBtn", 0f, y, tw.LogoutBtnPressed), "TWITCH_LOGOUT");
	}

	/// <summary>The chat's modifier vote (closed): a grid for the eight cells, the timer, chat floaters.</summary>
	static RectTransform ModifiersPanel(Transform parent)
	{
		TwitchModsPanel mods = Kit.Rect(parent, "TwitchModsPanel", 0f, 0f, 1200f, 600f, typeof(TwitchModsPanel)).GetComponent<TwitchModsPanel>();
		mods.modCellPrefab = Kit.Prefab(Kit.Go("ModifierCell", null, typeof(RectTransform), typeof(TwitchModifierCell)));
		mods.messagePrefab = Kit.Prefab(Kit.Go("ChatFloater", null, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(TwitchFloaterMessage)));
		mods.gameObject.SetActive(false);
		return (RectTransform)mods.transform;
	}
	#endregion

	#region Stage
	/// <summary>
	/// The arena scene (and the tutorial, which adds its manager): stage manager, HUD, camera with
	/// its image effects, replay system. The arena itself comes from StageInfo.UnpackLevel.
	/// </summary>
	static void Stage(bool tutorial)
	{
		Assets a = Assets.Current;
		MainCamera(typeof(FPCamera), typeof(ColorRemap), typeof(HSLProcessFS), typeof(VignetteAndChromaticAberration), typeof(DistortEffect), typeof(Ethereal));
		EventSystemObject();

		GameObject smo = Root("StageManager", typeof(StageManager));
		StageManager sm = smo.GetComponent<StageManager>();
		sm.noDayCicleCam = Kit.Go("NoDayCycleCamera", smo.transform, typeof(Camera), typeof(FPCamera)).GetComponent<FPCamera>();
		sm.crowdManager = Kit.Go("CrowdManager", smo.transform, typeof(CrowdManager)).GetComponent<CrowdManager>();
		sm.crowdManager.crowdCharacters = ScriptableObject.CreateInstance<CrowdCharacters>();
		sm.crowdManager.crowdCharacters.commonCharacters = new[] { new CrowdCharacters.CrowdChar { prefab = a.crowdMember, rarity = 1 } };
		sm.crowdManager.crowdCharacters.unlockedCharacters = sm.crowdManager.crowdCharacters.commonCharacters;
		sm.ultimateQuad = Kit.Go("UltimateQuad", smo.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		Root("ReplaySystem", typeof(ReplaySystem));
		NotificationManager notifications = Root("NotificationManager", typeof(NotificationManager)).GetComponent<NotificationManager>();

		RectTransform canvas = UiRoot("StageCanvas");
		notifications.container = Notifications(canvas, a);
		StageUI ui = canvas.gameObject.AddComponent<StageUI>();
		sm.stageUI = ui;
		RectTransform score = Kit.Rect(canvas, "ScorePanel", 0f, 480f, 1920f, 120f, typeof(FPDictionariesGroup), typeof(ScoreUI));
		Dictionary(score.GetComponent<FPDictionariesGroup>(), "Characters", a.portraits);
		ui.scorePanel = score.GetComponent<ScoreUI>();
		int stock = GameManager.instance.matchInfo.stockLives;
		ui.scorePanel.team1StockGems = Gems(score, "Team1Stock", stock);
		ui.scorePanel.team2StockGems = Gems(score, "Team2Stock", stock);
		ui.scorePanel.team1RoundGems = Gems(score, "Team1Round", 3);
		ui.scorePanel.team2RoundGems = Gems(score, "Team2Round", 3);
		RectTransform combat = Kit.Rect(canvas, "CombatText", 0f, 0f, 1920f, 1080f, typeof(CombatTextDisplayer));
		GameObject combatText = Kit.Go("CombatTextPrefab", null, typeof(RectTransform), typeof(Image), typeof(Animator), typeof(FPPoolObject), typeof(CombatText));
		Kit.Go("Label", combatText.transform, typeof(TextMeshProUGUI));
		combat.GetComponent<CombatTextDisplayer>().combatTextPrefab = Kit.Prefab(combatText);
		ui.combatTextDisplayer = combat.GetComponent<CombatTextDisplayer>();
		ui.roundWonUI = Kit.Rect(canvas, "RoundWonUI", 0f, 0f, 1920f, 1080f, typeof(Animator), typeof(RoundWonUI)).GetComponent<RoundWonUI>();
		ui.roundWonUI.endGameAnims = EndGameAnimations(ui.roundWonUI.transform);
		ui.gameWonUI = GameWon(canvas, ui);
		ui.pausePanelLocal = Pause<PausePanelLocal>(canvas, "PausePanelLocal");
		ui.pausePanelCampaign = Pause<PausePanelCampaign>(canvas, "PausePanelCampaign");
		ui.pausePanelOnline = PauseOnline(canvas);
		// The results and pause panels stay hidden until the game shows them.
		foreach (Component panel in new Component[] { ui.roundWonUI, ui.gameWonUI, ui.pausePanelLocal, ui.pausePanelCampaign, ui.pausePanelOnline })
			panel.gameObject.SetActive(false);
		ui.countdownText = Kit.Rect(canvas, "Countdown", 0f, 0f, 400f, 200f, typeof(TextMeshProUGUI), typeof(Animator)).GetComponent<TextMeshProUGUI>();

		Dialog(canvas);
		if (tutorial)   // the teacher gives its lessons from its spawn point, on its own side
		{
			TutorialManager tm = Root("TutorialManager", typeof(TutorialManager)).GetComponent<TutorialManager>();
			tm.teacherTutorialPosition4 = Kit.Go("TeacherPosition", null).transform;
			tm.teacherTutorialPosition4.position = new Vector3(200f, 0f, 0f);
		}
		FillRoots();
	}

	/// <summary>The notification bubbles' column, with its left and right cell prefabs.</summary>
	static NotificationContainer Notifications(Transform canvas, Assets a)
	{
		NotificationContainer c = Kit.Rect(canvas, "NotificationContainer", -700f, 0f, 400f, 800f, typeof(NotificationContainer)).GetComponent<NotificationContainer>();
		c.cellPrefabLeft = c.cellPrefabRight = a.notificationCell;
		return c;
	}

	static Animator[] Gems(Transform parent, string name, int count)
	{
		Animator[] gems = new Animator[count];
		for (int i = 0; i < gems.Length; i++)
			gems[i] = Kit.Rect(parent, name + i, 0f, 0f, 30f, 30f, typeof(Image), typeof(Animator)).GetComponent<Animator>();
		return gems;
	}

	static T Pause<T>(Transform canvas, string name) where T : PausePanelLocal
	{
		T pause = Kit.Rect(canvas, name, 0f, 0f, 800f, 600f, typeof(T)).GetComponent<T>();
		pause.resumeButtonRef = Kit.Button(pause.transform, "ResumeBtn", 0f, 100f, pause.ResumeBtnPressed);
		pause.restartRoundButtonRef = Kit.Button(pause.transform, "RestartBtn", 0f, 0f, pause.RestartBtnPressed);
		pause.exitButtonRef = Kit.Button(pause.transform, "ExitBtn", 0f, -100f, pause.BackToMenuBtnPressed);
		pause.firstButtonToFocus = pause.resumeButtonRef;
		return pause;
	}

	/// <summary>The online pause menu (Resume, Exit) and its leave confirmation (Yes, No), each a navigation group.</summary>
	static PausePanelOnline PauseOnline(Transform canvas)
	{
		PausePanelOnline pause = Kit.Rect(canvas, "PausePanelOnline", 0f, 0f, 800f, 600f, typeof(PausePanelOnline)).GetComponent<PausePanelOnline>();
		RectTransform buttons = Kit.Rect(pause.transform, "Buttons", 0f, 0f, 800f, 600f, typeof(Selectable), typeof(FPNavigationGroup));
		pause.firstButtonToFocus = Kit.Button(buttons, "ResumeBtn", 0f, 100f, pause.ResumeBtnPressed);
		Kit.Button(buttons, "ExitBtn", 0f, -100f, pause.ExitBtnPressed);
		pause.confirmOnlineLeavePanel = Kit.Rect(pause.transform, "ConfirmLeave", 0f, 0f, 800f, 300f, typeof(Selectable), typeof(FPNavigationGroup));
		pause.confirmPanelFirstButtonToFocus = Kit.Button(pause.confirmOnlineLeavePanel, "YesBtn", -200f, -80f, pause.ConfirmLeaveBtnPressed);
		Kit.Button(pause.confirmOnlineLeavePanel, "NoBtn", 200f, -80f, pause.CancelLeavingBtnPressed);
		pause.confirmOnlineLeavePanel.gameObject.SetActive(false);
		return pause;
	}

	/// <summary>
	/// The results screen: per-player frames (hidden until the match results fill them), the balance
	/// bar and the four option buttons (the first one's label is the game's); its show clip focuses
	/// the options at its end.
	/// </summary>
	static GameWonUI GameWon(Transform canvas, StageUI ui)
	{
		GameWonUI won = Kit.Rect(canvas, "GameWonUI", 0f, 0f, 1920f, 1080f, typeof(Animator), typeof(GameWonUI)).GetComponent<GameWonUI>();
		won.anim = won.GetComponent<Animator>();
		won.anim.runtimeAnimatorController = Events("EndGameOptionsFocus", 1f, "Show");
		won.endGameAnimations = EndGameAnimations(won.transform);
		won.playerFramesTeam1 = Frames(won.transform, "Team1Frame");
		won.playerFramesTeam2 = Frames(won.transform, "Team2Frame");
		won.matchBalanceContainer = Kit.Rect(won.transform, "MatchBalance", 0f, 380f, 800f, 40f);
		won.balanceSlider = Kit.Rect(won.matchBalanceContainer, "Slider", 0f, 0f, 16f, 40f, typeof(Image)).GetComponent<Image>();
		won.matchBalanceText = Kit.Rect(won.matchBalanceContainer, "Verdict", 0f, 50f, 800f, 40f, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		won.ratioCurve = won.barCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));   // straight: the verdict and the bar follow the winner's share
		won.groupButton = new Button[]
		{
			Kit.Button(won.transform, "ContinueBtn", 0f, -200f, ui.CampaignContinuePressed),
			Kit.Button(won.transform, "RematchBtn", 0f, -280f, ui.RematchPressed),
			Kit.Button(won.transform, "CharSelectBtn", 0f, -360f, ui.BackToCharSelectPressed),
			Kit.Button(won.transform, "MenuBtn", 0f, -440f, ui.BackToMenuPressed)
		};
		Label(won.groupButton[1], "REMATCH");
		Label(won.groupButton[2], "CHAR_SELECT");
		Label(won.groupButton[3], "MAIN_MENU");
		won.firstOptionsBtnCampaign = won.groupButton[0];
		won.firstOptionsBtnOffline = won.groupButton[1];
		won.firstOptionsBtnOnline = won.groupButton[3];   // online shows only the menu button
		return won;
	}

	/// <summary>The winner banner's animator, whose result clips sweep the swoosh in (SwooshEventScript).</summary>
	static EndGameAnimations EndGameAnimations(Transform parent)
	{
		EndGameAnimations e = Kit.Rect(parent, "EndGameAnimations", 0f, 0f, 1920f, 1080f, typeof(EndGameAnimations)).GetComponent<EndGameAnimations>();
		e.gameModeAnim = Kit.Rect(e.transform, "GameModeAnim", 0f, 200f, 1920f, 400f, typeof(Image), typeof(Animator), typeof(SwooshEventScript)).GetComponent<Animator>();
		e.gameModeAnim.runtimeAnimatorController = Events("StartSwoosh", 0.5f, "Team1WinRound", "Team2WinRound", "Team1WinGame", "Team2WinGame");
		return e;
	}

	/// <summary>
	/// An animator controller whose states (by name) play clips calling method on the animator's
	/// object at time seconds: the animation events of the scene's clips.
	/// </summary>
	static RuntimeAnimatorController Events(string method, float time, params string[] states)
	{
		AnimationClip[] clips = new AnimationClip[states.Length];
		for (int i = 0; i < states.Length; i++)
		{
			clips[i] = new AnimationClip { name = states[i] };
			clips[i].AddEvent(new AnimationEvent { functionName = method, time = time });
		}
		return new RuntimeAnimatorController { name = method, animationClips = clips };
	}

	static PlayerEndGameFrame[] Frames(Transform parent, string name)
	{
		PlayerEndGameFrame[] frames = new PlayerEndGameFrame[2];
		for (int i = 0; i < frames.Length; i++)
		{
			frames[i] = Kit.Rect(parent, name + i, 0f, 0f, 300f, 500f, typeof(PlayerEndGameFrame)).GetComponent<PlayerEndGameFrame>();
			frames[i].gameObject.SetActive(false);
		}
		return frames;
	}
	#endregion

	/// <summary>
	/// The campaign's map scene: the world map with a place per arena, the lore text, the dialogue
	/// box and the exit panel.
	/// </summary>
	static void Story()
	{
		MainCamera();
		EventSystemObject();
		RectTransform canvas = UiRoot("StoryCanvas");
		StoryMapPanel panel = canvas.gameObject.AddComponent<StoryMapPanel>();
		RectTransform view = Kit.Rect(canvas, "MapView", 0f, 0f, 1920f, 1080f);
		panel.map = Kit.Rect(view, "Map", 0f, 0f, 1920f, 1080f, typeof(StagesMap)).GetComponent<StagesMap>();
		StagesMap map = panel.map;
		map.mapBg = Kit.Rect(view, "MapBg", 0f, 0f, 2400f, 1400f, typeof(Image)).GetComponent<Image>();
		map.playerMarker = Kit.Rect(map.mapBg.transform, "PlayerMarker", 0f, 0f, 60f, 60f);
		map.sacredTreeMapPos = Kit.Rect(map.mapBg.transform, "SacredTree", -500f, 200f, 10f, 10f);
		map.snowMapPos = Kit.Rect(map.mapBg.transform, "Snow", 400f, 400f, 10f, 10f);
		map.shipsMapPos = Kit.Rect(map.mapBg.transform, "Ships", 600f, -300f, 10f, 10f);
		map.forestMapPos = Kit.Rect(map.mapBg.transform, "Forest", -300f, -350f, 10f, 10f);
		map.sacredTreeGlobalPos = Kit.Rect(canvas, "SacredTreeGlobal", 200f, 400f, 10f, 10f);
		map.snowGlobalPos = Kit.Rect(canvas, "SnowGlobal", 1100f, 600f, 10f, 10f);
		map.shipsGlobalPos = Kit.Rect(canvas, "ShipsGlobal", 1300f, -100f, 10f, 10f);
		map.forestGlobalPos = Kit.Rect(canvas, "ForestGlobal", 400f, -150f, 10f, 10f);
		panel.loreText = Kit.Rect(canvas, "Lore", 0f, 200f, 1400f, 500f, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		Dialog(canvas);
		ExitCampaignPanel exit = Kit.Rect(canvas, "ExitCampaignPanel", 0f, 0f, 600f, 300f, typeof(ExitCampaignPanel)).GetComponent<ExitCampaignPanel>();
		exit.cancelButton = Kit.Button(exit.transform, "CancelBtn", -160f, -80f, exit.CancelPressed);
		exit.exitButton = Kit.Button(exit.transform, "ExitBtn", 160f, -80f, exit.ExitPressed);
		exit.gameObject.SetActive(false);
		panel.exitPanel = exit;
		FillRoots();
	}

	/// <summary>The speech box of the campaign and the tutorial, with a portrait per character.</summary>
	static void Dialog(Transform canvas)
	{
		DialogBox box = Kit.Rect(canvas, "DialogBox", 0f, -380f, 1600f, 240f, typeof(CanvasGroup), typeof(DialogBox)).GetComponent<DialogBox>();
		Kit.Rect(box.transform, "Lines", 0f, 0f, 1400f, 200f, typeof(HorizontalLayoutGroup));
		box.textAppearTime = 0.02f;
		List<DialogBox.Portrait> portraits = new List<DialogBox.Portrait>();
		foreach (string name in Assets.Current.characters.Keys)
			portraits.Add(new DialogBox.Portrait { name = name, textID = name + "Name", image = Kit.Sprite(name) });
		box.portraits = portraits.ToArray();
	}
}

/// <summary>
/// A prefab button's persistent onClick listener: the named method of a component in the prefab,
/// which a clone keeps (pointed at the clone's component, as Instantiate points the reference).
/// </summary>
public class ClickListener : MonoBehaviour
{
	public Component target;
	public string method;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), target, method));
	}
}

/// <summary>A select listener a scene sets on a button (an event trigger's Select entry).</summary>
public class OnSelectListener : MonoBehaviour, ISelectHandler
{
	public Action selected;

	public void OnSelect(BaseEventData eventData)
	{
		selected();
	}
}
