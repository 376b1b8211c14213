using Rewired;
using UnityEngine;

/// <summary>
/// Input settings and local joining. lastInputMethod follows the device of the last menu action
/// pressed by any Rewired player (joystick, keyboard or mouse) or the last mouse move. On the
/// lobby's character select in local versus play, Rewired players 1 to 3 that are not playing
/// yet join by pressing "Submit": they take the lowest free player slot through
/// GameManager.CreateLocalPlayer. Rumble is saved in PlayerPrefs ("rumble", 1 = on).
/// </summary>
public class GameInputManager : MonoBehaviour
{
	public enum UIInputMethod
	{
		MOUSE,
		MOUSE_KEYBOARD,
		CONTROLLER_XBOX,
		CONTROLLER_PLAYSTATION
	}

	public static GameInputManager instance;

	static readonly string[] menuActions = { "Submit", "SubmitMouse", "Cancel", "Left", "Right", "Up", "Down", "Detail", "Navleft", "NavRight" };

	[HideInInspector]
	public UIInputMethod lastInputMethod = UIInputMethod.MOUSE;
	/// <summary>Set while loading or while a screen blocks the players; no one joins meanwhile.</summary>
	[HideInInspector]
	public bool lockPlayersInput;
	[HideInInspector]
	public bool rumble = true;
	public PlatformButtonAssets buttonAssets = new PlatformButtonAssets();

	Vector3 _lastMousePosition;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		if (transform.parent == null)
			DontDestroyOnLoad(gameObject);
		_lastMousePosition = Input.mousePosition;
	}

	public void UpdateInputSettingsFromPlayerPrefs()
	{
		rumble = PlayerPrefs.GetInt("rumble", 1) != 0;
	}

	public void ToggleRumble()
	{
		rumble = !rumble;
		PlayerPrefs.SetInt("rumble", rumble ? 1 : 0);
	}

	void Update()
	{
		if (instance != this)
			return;
		UpdateLastInputMethod();
		CheckForJoiningPlayers();
	}

	void UpdateLastInputMethod()
	{
		if (Input.mousePosition != _lastMousePosition)
		{
			_lastMousePosition = Input.mousePosition;
			lastInputMethod = UIInputMethod.MOUSE;
		}

		for (int id = 0; id < 4; id++)
		{
			Player player = ReInput.players.GetPlayer(id);
			foreach (string action in menuActions)
			{
				if (!player.GetButtonDown(action))
					continue;
				if (player.IsCurrentInputSource(action, ControllerType.Joystick))
					lastInputMethod = UIInputMethod.CONTROLLER_XBOX;
				else if (player.IsCurrentInputSource(action, ControllerType.Keyboard))
					lastInputMethod = UIInputMethod.MOUSE_KEYBOARD;
				else if (player.IsCurrentInputSource(action, ControllerType.Mouse))
					lastInputMethod = UIInputMethod.MOUSE;
			}
		}
	}

	/// <summary>
	/// Joining is open only on the character select of local versus play (not the campaign, which
	/// is single player) while input is not locked and a slot is free.
	/// </summary>
	void CheckForJoiningPlayers()
	{
		if (lockPlayersInput || StoryManager.campaignMode || !LobbyManager.instance || LobbyManager.instance.uiManager == null)
			return;
		LobbyUI ui = LobbyManager.instance.uiManager;
		if (ui.currentSelectionMenuOpen != LobbyUI.SelectionPanels.CHAR_SELECT || ui.charSelectPanel == null || !ui.charSelectPanel.gameObject.activeInHierarchy)
			return;
		GameManager gm = GameManager.instance;
		if (gm.gameMode != GameManager.GameMode.PLAY_LOCAL)
			return;

		for (int id = 1; id < 4; id++)
		{
			if (!ReInput.players.GetPlayer(id).GetButtonDown("Submit") || IsPlaying(id))
				continue;
			int slot = gm.GetFreePlayerPlayingSlot();
			if (slot == -1)
				return;
			gm.CreateLocalPlayer(slot, id, true);
		}
	}

	static bool IsPlaying(int rewiredPlayerID)
	{
		foreach (PlayerInfo p in GameManager.instance.PlayersPlaying)
			if (p.rewiredPlayerID == rewiredPlayerID)
				return true;
		return false;
	}
}
