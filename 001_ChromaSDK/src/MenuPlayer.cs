/*
 * Drives one player's cursor chip on the character-select screen: directional input moves a
 * clamped slot index, submit locks a character and then, in team modes, a team, and cancel undoes
 * those locks in reverse order. The selection itself lives in the assigned PlayerInfo, and
 * isCharSelected is derived from its selectedCharacter. Each change is reported to the shared char
 * select panel through PlayerSelectedIndexChanged and, in online play, sent through NetworkLobby.
 * Remote updates come back through UpdatePlayerChip and UpdateRemotePlayerTeam and are applied
 * only when the PlayerInfo belongs to another user. playerInfo must be set before most members are
 * used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuPlayer : MonoBehaviour {

	PlayerInfo _playerInfo = null;
	public int playerNumber;
	int _selectedIndex = 0;
	/// <summary>
	/// Starts at 0, outside the 1..2 range the setter enforces, until ActivatePlayer assigns it
	/// from the player's team.
	/// </summary>
	int _teamIWantToSelect = 0;
	[HideInInspector]
	public bool isTeamSelected = false;
	[HideInInspector]
	public bool denySameChar = false;

	//are we locked into selecting a character?
	[HideInInspector]
	public bool isCharSelected {
		// Locked means the PlayerInfo holds any character other than NONE; with no PlayerInfo yet
		// the player counts as unlocked.
		get {
			if (playerInfo != null) {
				return (playerInfo.selectedCharacter != PlayerInfo.Strikers.NONE);
			}
			return false;
		}
		// Assignments are ignored, so the lock can only change through
		// playerInfo.selectedCharacter.
		set { }
	}



	public PlayerInfo playerInfo {
		get { return _playerInfo; }
		// Copies displayPlayerNumber into playerNumber, which picks the chip and matches removal
		// events; assigning null leaves playerNumber as it was.
		set {
			_playerInfo = value;
			if (_playerInfo != null)
            {
                playerNumber = _playerInfo.displayPlayerNumber;
            }

		}
	}

	public int selectedIndex {
		get { return _selectedIndex; }
		// No wrap-around: from index 7 a move right stays at 7, and from 0 a move up (offset -2)
		// stays at 0.
		set { _selectedIndex = Mathf.Clamp(value, 0, 7); }
	}

	public PlayerChip playerChip {
		// playerNumber is 1-based, so player 1 uses chip 0.
		get { return charSelectPanel.menuPlayerChips[playerNumber - 1]; }
	}
	public CharInfoPanel charSelectInfoPanel {
		get {
			CharInfoPanel returnVal = null;
			// Scans every panel and keeps the last one bound to this PlayerInfo; returns null if
			// none is.
			foreach (CharInfoPanel panel in LobbyManager.instance.uiManager.charSelectPanel.charPanels) {
				if (panel.pInfo != null) {
					if (panel.pInfo == playerInfo) {
						returnVal = panel;
					}
				}
			}
			return returnVal;
		}
	}
	public Image reinforceImg {
		get {
			// Returns the first Image in the chip's hierarchy that passes the comparison below, or
			// null when there is none.
			Image[] chipImages = playerChip.GetComponentsInChildren<Image>();
			foreach (Image chip in chipImages) {
				if (chip != playerChip) {
					return chip;
				}
			}
			return null;
		}
	}

	CharSelectPanel charSelectPanel {
		get {
			return LobbyManager.instance.uiManager.charSelectPanel;
		}
	}
    public int teamIWantToSelect {
		get { return _teamIWantToSelect; }
		// Wraps within 1..2: 3 becomes 1 and 0 becomes 2, so incrementing from either team toggles
		// to the other.
		set {
			if (value > 2) {
				_teamIWantToSelect = 1;
			} else if (value < 1) {
				_teamIWantToSelect = 2;
			} else {
				_teamIWantToSelect = value;
			}
		}
	}
	public bool wantToChangeTeam {
		get {
			if (_playerInfo.team == teamIWantToSelect) { return false; }
			return true;
		}
	}

    void OnEnable()     {
        // Subscribed only while enabled, so a disabled player neither reacts to removals nor stays
        // registered.
        GameManager.OnPlayerRemoved += HandleOnPlayerRemoved;
    }

    void OnDisable() {
        GameManager.OnPlayerRemoved -= HandleOnPlayerRemoved;
    }

    private void HandleOnPlayerRemoved(int playerNumber)
    {
        // The parameter shadows the field; this.playerNumber is the field.
        if (this.playerNumber == playerNumber)
        {
            DeactivatePlayer();
        }
    }

    public void ActivatePlayer() {
        playerChip.chip.enabled = true;
        teamIWantToSelect = _playerInfo.team;
        // Places the chip at once for the team just copied from PlayerInfo.
        UpdatePlayerChip(false);
    }

    public void DeactivatePlayer() {
        playerChip.chip.enabled = false;
    }

    /// <summary>
    /// With a remote index, adopts that index and lock state for another user's player, or skips
    /// the chip move when the update echoes the local user. Without one, online play broadcasts the
    /// local striker and lock state. The chip is then repositioned unless skipped.
    /// </summary>
    public void UpdatePlayerChip(bool animated = true, int? remotePlayerSelectedIndex = null, bool? remoteCharLocked = null) {
		bool shouldUpdateChipPosition = true;
		if (remotePlayerSelectedIndex.HasValue)
		{
			//this info comes from a remote player
			if (playerInfo.userID != NetworkLobby.Instance.localID)
			{
				selectedIndex = remotePlayerSelectedIndex.Value;

				// A missing lock flag counts as unlocked; this local shadows the property.
				bool isCharSelected = remoteCharLocked.HasValue ? remoteCharLocked.Value : false;
				if (isCharSelected)
				{
					playerInfo.selectedCharacter = LobbyManager.instance.uiManager.charSelectPanel.charactersData[selectedIndex].charSelectionType;
					// Both branches clear namedSkin, so a remote lock or unlock always drops any
					// chosen skin.
					playerInfo.namedSkin = string.Empty;
				}
				else
				{
					playerInfo.selectedCharacter = PlayerInfo.Strikers.NONE;
					playerInfo.namedSkin = string.Empty;
				}

				LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo, isCharSelected, !isCharSelected);
			}
			else
			{
				shouldUpdateChipPosition = false;
			}
		}
		else if (GameManager.instance.isOnlinePlay)
		{
			NetworkLobby.Instance.SetStriker(LobbyManager.instance.uiManager.charSelectPanel.charactersData[selectedIndex].charSelectionType, isCharSelected);
		}

		if (shouldUpdateChipPosition)
		{
			UpdateChipPosition(true);
		}
	}

	public void UpdateRemotePlayerTeam(bool teamLocked, int? remotePlayerTeamSelected = null)
	{
		// With a remote value, applies it to another user's player; without one, broadcasts the
		// local wanted team and lock only in online play, and does nothing offline.
		if (remotePlayerTeamSelected.HasValue)
		{
			//this info comes from a remote player
			if (playerInfo.userID != NetworkLobby.Instance.localID)
			{
				_playerInfo.menuPlayer.teamIWantToSelect = remotePlayerTeamSelected.Value;
				_playerInfo.menuPlayer.isTeamSelected = teamLocked;

				LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo, teamLocked, !teamLocked);
			}
		}
		else if (GameManager.instance.isOnlinePlay)
		{
			NetworkLobby.Instance.SetCharSelectTeam(teamIWantToSelect, teamLocked);
		}
	}

	/// <summary>
	/// Unlocked, the chip sits 20 units diagonally off the highlighted slot per display number (1
	/// up-left, 2 up-right, 3 down-left, 4 down-right): slot (100,50) for player 2 gives (120,70);
	/// other numbers leave zero. Locked, it goes to fight-button slot (team-1)*2 +
	/// (playerNumberOnTeam-1), so team 2 player 1 uses slotImages[2].
	/// </summary>
	void UpdateChipPosition(bool animated = true) {
		playerChip.chip.enabled = true;
		Vector2 position = Vector2.zero;
		bool confirm = false;
		if (!isCharSelected) {
			Image slot = charSelectPanel.charactersData[selectedIndex].charSlotImage;
			Vector2 slotPos = new Vector2(slot.rectTransform.anchoredPosition.x, slot.rectTransform.anchoredPosition.y);

			if (playerInfo.displayPlayerNumber == 1) {
				position = new Vector2(slotPos.x - 20, slotPos.y + 20);
			} else if (playerInfo.displayPlayerNumber == 2) {
				position = new Vector2(slotPos.x + 20, slotPos.y + 20);
			} else if (playerInfo.displayPlayerNumber == 3) {
				position = new Vector2(slotPos.x - 20, slotPos.y - 20);
			} else if (playerInfo.displayPlayerNumber == 4) {
				position = new Vector2(slotPos.x + 20, slotPos.y - 20);
			}
		} else {
			confirm = true;
			if (playerInfo.team == 1 && playerInfo.playerNumberOnTeam == 1) {
				position = LobbyManager.instance.uiManager.charSelectPanel.fightButton.slotImages[0].GetPosition(CoordinateSystem.AsChildOfCanvas);
			} else if (playerInfo.team == 1 && playerInfo.playerNumberOnTeam == 2) {
				position = LobbyManager.instance.uiManager.charSelectPanel.fightButton.slotImages[1].GetPosition(CoordinateSystem.AsChildOfCanvas);
			} else if (playerInfo.team == 2 && playerInfo.playerNumberOnTeam == 1) {
				position = LobbyManager.instance.uiManager.charSelectPanel.fightButton.slotImages[2].GetPosition(CoordinateSystem.AsChildOfCanvas);
			}else if (playerInfo.team == 2 && playerInfo.playerNumberOnTeam == 2) {
				position = LobbyManager.instance.uiManager.charSelectPanel.fightButton.slotImages[3].GetPosition(CoordinateSystem.AsChildOfCanvas);
			}
		}
		// When not animated the position is computed but never applied.
		if (!animated) {
			return;
		}
		// An unlocked target equal to the current spot means the move went nowhere, such as
		// pushing past a clamped edge, so the chip shakes strongly instead.
		if (position == playerChip.GetComponent<RectTransform>().anchoredPosition && !confirm) {
			playerChip.ChipDeny(true);
		} else {
			TweenCallback callback = new TweenCallback(delegate {
				if (confirm) {
					playerChip.ChipAccept();
				}
			});
			if (!confirm) {
				playerChip.GetComponent<RectTransform>().DOAnchorPos(position, 0.1f).SetEase(Ease.OutQuad).OnComplete(callback);
			} else {
				// Confirmation snaps straight to the fight slot and runs the accept pop at once
				// rather than after a tween.
				playerChip.GetComponent<RectTransform>().SetPosition(position, CoordinateSystem.AsChildOfCanvas);
				callback.Invoke();
			}
		}
	}

	public void MoveIndexRight() {
		IndexMoved(1, 0);
	}

	public void MoveIndexLeft() {
		IndexMoved(-1, 0);
	}

	public void MoveIndexUp() {
		IndexMoved(0, 1);
	}

	public void MoveIndexDown() {
		IndexMoved(0, -1);
	}

	/// <summary>
	/// Horizontal input wins over vertical; any horizontal value other than -1 counts as +1.
	/// Vertical steps by two indices: up subtracts 2, down adds 2. forceIndex -1 means a relative
	/// move, otherwise a jump to that index.
	/// </summary>
	public void IndexMoved(int horizontal, int vertical = 0, int forceIndex = -1) {
		int offset = 0;
		if (horizontal != 0) {
			offset = (horizontal == -1 ? -1 : 1);
		} else if (vertical != 0) {
			offset = (vertical == -1 ? 2 : -2);
		}
		// Navigation feedback fires before the leave-warning check, so it plays even while that
		// panel is open.
		if (!isCharSelected || !isTeamSelected) {
			if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT) {
				LobbyManager.instance.lobbyInput.ButtonPressedNavigationCharSelect(true);
			}
		}

		if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT
			&& !LobbyManager.instance.uiManager.charSelectPanel.leaveWarningPanel.gameObject.activeInHierarchy) {
			if (!isCharSelected) {
				if (forceIndex == -1) {
					selectedIndex = selectedIndex + offset;
				} else {
					selectedIndex = forceIndex;
				}
				LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo);
				UpdatePlayerChip();
			}
			else {
				// Once a character is locked, forced jumps are ignored.
				if (forceIndex != -1)
				{ return; }

				if (GameManager.instance.gameModeHasTeamSelect)
				{
					// Only horizontal input toggles the wanted team, and only before the team is
					// locked; the change is broadcast as unlocked.
					if (vertical == 0)
					{
						if (!isTeamSelected)
						{
							teamIWantToSelect++;
							LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo);
							UpdateRemotePlayerTeam(false);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Clears the denial flag 0.5 seconds after a duplicate-character rejection.
	/// </summary>
	IEnumerator DenyShakeReset() {
		yield return new WaitForSeconds(0.5f);
		denySameChar = false;
	}

	public void SubmitBtnPressed() {
		// Submit is ignored while the leave warning is open or a cancel queue is pending at frame
		// end.
		if (LobbyManager.instance.uiManager.charSelectPanel.leaveWarningPanel.gameObject.activeInHierarchy || LobbyManager.instance.uiManager.cancelQueueOpenAtFrameEnd) {
			return;
		}

		if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT) {
			if (!isCharSelected) {
				// A submit that landed on the cancel button consumes that flag and does nothing
				// else.
				if (LobbyManager.instance.uiManager.charSelectPanel.pressingSubmitOnCancelButton) {
					LobbyManager.instance.uiManager.charSelectPanel.pressingSubmitOnCancelButton = false;
					return;
				}
				bool hasSameCharOnTeam = false;
				PlayerInfo.Strikers selectedChar = LobbyManager.instance.uiManager.charSelectPanel.charactersData[selectedIndex].charSelectionType;
				TeamInfo selectedTeam = (teamIWantToSelect == 1 ? GameManager.instance.team1 : GameManager.instance.team2);
				// Only members who already locked their team count as holding a character.
				foreach (PlayerInfo pInfo in selectedTeam.members) {
					if (pInfo.selectedCharacter == selectedChar && pInfo.menuPlayer.isTeamSelected) {
						hasSameCharOnTeam = true;
					}
				}
				// In team-select modes the character lock is always allowed and duplicates are
				// checked at the team-lock step; otherwise a duplicate on the wanted team is
				// rejected.
				if (!hasSameCharOnTeam || GameManager.instance.gameModeHasTeamSelect) {
					playerInfo.selectedCharacter = selectedChar;
					playerInfo.namedSkin = string.Empty;
					LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo, true);
					UpdatePlayerChip();
					LobbyManager.instance.lobbyInput.ButtonPressedConfirmCharacterSelect(false);
				} else {
					Debug.Log("P1: " + GameManager.instance.player1.selectedCharacter);
					LobbyManager.instance.lobbyInput.ButtonPressedDeny();
					LobbyManager.instance.uiManager.ShowWarningToast(LocalizationManager.Get("TEAMS_DIFF_CHARS"), 0.3f);
					// Raised for 0.5 seconds through DenyShakeReset.
					denySameChar = true;
					StartCoroutine(DenyShakeReset());
					UpdatePlayerChip();
					LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo);
				}
			}
			else if (GameManager.instance.gameModeHasTeamSelect) {
				// Second submit in team modes locks the team, rejecting it when another locked
				// member of that team has the same character; the player excludes itself.
				bool hasSameCharOnTeam = false;
				PlayerInfo.Strikers selectedChar = playerInfo.selectedCharacter;
				TeamInfo selectedTeam = (teamIWantToSelect == 1 ? GameManager.instance.team1 : GameManager.instance.team2);
				foreach (PlayerInfo pInfo in selectedTeam.members) {
					if (pInfo.selectedCharacter == selectedChar && pInfo.menuPlayer.isTeamSelected && pInfo != playerInfo) {
						hasSameCharOnTeam = true;
					}
				}
				if (!hasSameCharOnTeam) {
					// Confirm feedback plays only on the first team lock, not on repeated submits.
					if (!playerInfo.menuPlayer.isTeamSelected) {
						LobbyManager.instance.lobbyInput.ButtonPressedConfirmCharacterSelect(true);
					}
					playerInfo.menuPlayer.isTeamSelected = true;
					LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo, true);
					UpdateRemotePlayerTeam(true);
				} else {
					LobbyManager.instance.lobbyInput.ButtonPressedDeny();
					LobbyManager.instance.uiManager.ShowWarningToast(LocalizationManager.Get("TEAMS_DIFF_CHARS"), 0.3f);
					denySameChar = true;
					StartCoroutine(DenyShakeReset());
					UpdatePlayerChip();
					LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo);
				}
			}
			else {
				// In modes without team select, a submit after locking only re-notifies the panel.
				LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo, true);
			}
		}
	}

	public void CancelBtnPressed() {
		if (LobbyManager.instance.uiManager.charSelectPanel.leaveWarningPanel.gameObject.activeInHierarchy) {
			return;
		}

		if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT) {
			// Undoes the latest lock first: the team lock if set, otherwise the character, which
			// also clears the skin and moves the chip back.
			if (isCharSelected) {
				if (isTeamSelected) {
					playerInfo.menuPlayer.isTeamSelected = false;
					LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo, false, true);
					UpdateRemotePlayerTeam(false);
				} else {
					playerInfo.selectedCharacter = PlayerInfo.Strikers.NONE;
					playerInfo.namedSkin = string.Empty;
					LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo, false, true);
					UpdatePlayerChip();
				}
				// Back feedback plays only when something was actually undone.
				LobbyManager.instance.lobbyInput.ButtonPressedBack();
			} else {
				LobbyManager.instance.uiManager.charSelectPanel.PlayerSelectedIndexChanged(_playerInfo, false, true);
			}
		}
	}

	public void DetailBtnPressed() {

	}

	public void ClearPlayer() {
		// Resets only the team lock; the character choice stays in PlayerInfo.
		isTeamSelected = false;
	}
}
