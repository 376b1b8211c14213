/*
 * Drives the lobby's online party display. It mirrors the network lobby's party list onto three
 * remote member slabs and the local player's display, and it reacts to invites, kicks, timeouts,
 * screen changes and remote selections. OnEnable subscribes the handlers to static NetworkLobby
 * and PartyMemberSlab events, and OnDisable removes them, so they run only while the panel is
 * enabled. PartyUpdate is the central path: it compares the current party with the snapshot in
 * _oldPartyIds and _oldPartyLeader, removes departed players, then rebuilds the slab contents from
 * scratch. Connection failures start a 30-second login retry, and the play state loads the stage
 * scene using the arena chosen remotely.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FPLibrary;
using WelneBex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OnlinePanel : MonoBehaviour
{
	/// <summary>
	/// Takes the friends list panel's first three slabs as the slabs for remote players 2 to 4 and
	/// blanks them. This requires memberSlabs to hold at least three entries. _memberSlabs stays
	/// null until this runs, and PartyUpdate and HandleOnPartySlabChanged check for that.
	/// </summary>
	private void Start()
	{
		this.player2Slab = this.friendsListPanel.memberSlabs[0];
		this.player3Slab = this.friendsListPanel.memberSlabs[1];
		this.player4Slab = this.friendsListPanel.memberSlabs[2];
		this.player2Slab.TogglePartyMember(false, false, null, null);
		this.player3Slab.TogglePartyMember(false, false, null, null);
		this.player4Slab.TogglePartyMember(false, false, null, null);
		// The order here is the index used by HandleOnPartySlabChanged, which pairs
		// _memberSlabs[i] with memberDisplayCells[i].
		this._memberSlabs = new PartyMemberSlab[]
		{
			this.player2Slab,
			this.player3Slab,
			this.player4Slab
		};
	}

	private void Update()
	{
		// Player 0's "Detail" button opens the cancel panel only while queued, meaning the queue
		// state is neither NONE nor MATCH.
		if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Detail") && NetworkLobby.Instance.queueState != NetworkLobby.QueueState.NONE && NetworkLobby.Instance.queueState != NetworkLobby.QueueState.MATCH)
		{
			this.cancelQueuePanel.gameObject.SetActive(true);
		}
		// The invite hint shows only on the main menu, and only while logged in.
		if (LobbyManager.instance.uiManager.currentScreen != LobbyUI.MenuScreens.MAIN_MENU_SCREEN || !NetworkLobby.isLogged)
		{
			this.inviteLabel.gameObject.SetActive(false);
		}
		else
		{
			this.inviteLabel.gameObject.SetActive(true);
		}
		// The cancel-queue hint follows the WAIT state exactly, so it hides again as soon as the
		// state leaves WAIT.
		this.cancelQueueLabel.gameObject.SetActive(NetworkLobby.Instance.queueState == NetworkLobby.QueueState.WAIT);
		// The Twitch graphics appear when the state is ONLINE and hide only on a return to
		// INITIALIZING; any other state leaves them as they are. The activeInHierarchy checks skip
		// redundant SetActive calls.
		if (Twitch.instance.state == Twitch.TwitchState.ONLINE)
		{
			if (!this.twitchBg.gameObject.activeInHierarchy)
			{
				this.twitchBg.gameObject.SetActive(true);
				this.twitchLogo.gameObject.SetActive(true);
			}
		}
		else if (Twitch.instance.state == Twitch.TwitchState.INITIALIZING && this.twitchBg.gameObject.activeInHierarchy)
		{
			this.twitchBg.gameObject.SetActive(false);
			this.twitchLogo.gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		NetworkLobby.OnInvite += this.HandleOnNetworkInvite;
		NetworkLobby.OnInviteStatusEvent += this.HandleOnNetworkInviteStatusEvent;
		NetworkLobby.OnNetworkEvent += this.HandleOnNetworkEvent;
		NetworkLobby.OnPartyUpdate += this.PartyUpdate;
		NetworkLobby.OnKick += this.HandleOnKick;
		NetworkLobby.OnTimeout += this.HandleOnTimeout;
		NetworkLobby.OnReconnect += this.HandleOnReconnect;
		NetworkLobby.OnJoinScreen += this.HandleOnScreenJoin;
		NetworkLobby.OnLeaveScreen += this.HandleOnScreenLeave;
		NetworkLobby.OnCharSelect += this.HandleOnRemoteCharSelected;
		NetworkLobby.OnTeamSelect += this.HandleOnRemoteTeamSelected;
		NetworkLobby.OnStageSelect += this.HandleOnStageSelect;
		PartyMemberSlab.OnPartyMemberSlabStatusChanged += this.HandleOnPartySlabChanged;
	}

	/// <summary>
	/// The events are static and hold a reference to this panel. Without these removals, the
	/// handlers would keep firing after the panel is disabled, and re-enabling it would subscribe
	/// them a second time.
	/// </summary>
	private void OnDisable()
	{
		NetworkLobby.OnInvite -= this.HandleOnNetworkInvite;
		NetworkLobby.OnInviteStatusEvent -= this.HandleOnNetworkInviteStatusEvent;
		NetworkLobby.OnNetworkEvent -= this.HandleOnNetworkEvent;
		NetworkLobby.OnPartyUpdate -= this.PartyUpdate;
		NetworkLobby.OnKick -= this.HandleOnKick;
		NetworkLobby.OnTimeout -= this.HandleOnTimeout;
		NetworkLobby.OnReconnect -= this.HandleOnReconnect;
		NetworkLobby.OnJoinScreen -= this.HandleOnScreenJoin;
		NetworkLobby.OnLeaveScreen -= this.HandleOnScreenLeave;
		NetworkLobby.OnCharSelect -= this.HandleOnRemoteCharSelected;
		NetworkLobby.OnTeamSelect -= this.HandleOnRemoteTeamSelected;
		NetworkLobby.OnStageSelect -= this.HandleOnStageSelect;
		PartyMemberSlab.OnPartyMemberSlabStatusChanged -= this.HandleOnPartySlabChanged;
	}

	private void HandleOnNetworkEvent(NetworkLobby.NetworkState state)
	{
		switch (state)
		{
		// After authentication starts, the display name is shown and any pending retry countdown
		// is cancelled.
		case NetworkLobby.NetworkState.STATE_AUTH:
			this.playerNameText.text = NetworkLobby.Instance.userDisplayName;
			this.HandleRetryLogin(false);
			break;
		case NetworkLobby.NetworkState.STATE_AUTH_OK:
		{
			// Refresh already calls PartyUpdate, which rewrites the snapshot. The snapshot is then
			// seeded again from the party at login, so the next PartyUpdate compares against this
			// membership and this leader.
			this.RefreshOnlineStatusOnMainMenuEnter();
			List<NetworkLobby.PartyMember> party = NetworkLobby.GetParty();
			this._oldPartyLeader = NetworkLobby.Instance.partyLeader;
			this._oldPartyIds.Clear();
			if (party != null)
			{
				foreach (NetworkLobby.PartyMember partyMember in party)
				{
					// A member with an empty userId is identified by its platformId. PartyUpdate
					// stores ids by the same rule, so the two snapshots compare consistently.
					if (partyMember.userId == string.Empty)
					{
						this._oldPartyIds.Add(partyMember.platformId);
					}
					else
					{
						this._oldPartyIds.Add(partyMember.userId);
					}
				}
			}
			this.HandleRetryLogin(false);
			break;
		}
		// These failures hide the friends list and start a new 30-second retry countdown.
		case NetworkLobby.NetworkState.FAIL_LOGIN:
		case NetworkLobby.NetworkState.FAIL_LOGIN_GS:
		case NetworkLobby.NetworkState.FAIL_FRIENDS:
		case NetworkLobby.NetworkState.FAIL_LOGIN_NO_CONNECTION:
			if (this.friendsListPanel.gameObject.activeInHierarchy)
			{
				this.friendsListPanel.HideFriendsList();
			}
			this.HandleRetryLogin(true);
			break;
		// This state hides the friends list and cancels any pending retry without scheduling a new
		// one.
		case NetworkLobby.NetworkState.FAIL_NO_PSN:
			if (this.friendsListPanel.gameObject.activeInHierarchy)
			{
				this.friendsListPanel.HideFriendsList();
			}
			this.HandleRetryLogin(false);
			break;
		// The same as above: the list is hidden and no retry is scheduled.
		case NetworkLobby.NetworkState.FAIL_LOGIN_AGE:
		case NetworkLobby.NetworkState.FAIL_NO_PSN_PLUS:
		case NetworkLobby.NetworkState.FAIL_NO_STEAM:
			if (this.friendsListPanel.gameObject.activeInHierarchy)
			{
				this.friendsListPanel.HideFriendsList();
			}
			this.HandleRetryLogin(false);
			break;
		case NetworkLobby.NetworkState.STATE_WAITMATCH:
			break;
		case NetworkLobby.NetworkState.STATE_PLAY:
			// The arena and its seed are copied from RemoteCtrlSE into stageInfo before the scene
			// load is started. The local remote connection is opened after that.
			GameManager.instance.stageInfo.selectedArena = RemoteCtrlSE.GetArenaSelected();
			GameManager.instance.stageInfo.arenaSeed = RemoteCtrlSE.GetArenaSeed();
			GameManager.instance.LoadScene("StageScene");
			RemoteCtrl.Instance.LocalConnect();
			break;
		default:
			return;
		}
	}

	public void RefreshOnlineStatusOnMainMenuEnter()
	{
		// Cancels any pending retry and hides the leader icon until UpdateP1Display sets it again.
		// PartyUpdate runs immediately, while SetupPlayer1 may still be waiting for player1 to
		// exist.
		this.HandleRetryLogin(false);
		this.playerNameText.text = NetworkLobby.Instance.userDisplayName;
		this.playerLeaderIcon.gameObject.SetActive(false);
		base.StartCoroutine(this.SetupPlayer1());
		this.PartyUpdate();
	}

	/// <summary>
	/// Polls once per frame until GameManager has a player1, then copies the local id and names
	/// onto it and redraws the display.
	/// </summary>
	private IEnumerator SetupPlayer1()
	{
		while (GameManager.instance.player1 == null)
		{
			yield return null;
		}
		GameManager.instance.player1.userID = NetworkLobby.GetLocalID();
		GameManager.instance.player1.userName = NetworkLobby.Instance.userName;
		GameManager.instance.player1.userDisplayName = NetworkLobby.Instance.userDisplayName;
		this.UpdateP1Display();
		yield break;
	}

	public void UpdateP1Display()
	{
		this.playerNameText.text = GameManager.instance.player1.userDisplayName;
		// The avatar is replaced only when a sprite is found; otherwise the previous sprite stays.
		Sprite avatarForUserID = NetworkLobby.GetAvatarForUserID(GameManager.instance.player1.userID);
		if (avatarForUserID != null)
		{
			this.playerAvatar.sprite = avatarForUserID;
		}
		// One leader flag drives both the friends-list slab for player 1 and this panel's leader
		// icon.
		bool p1IsLeader = NetworkLobby.isPartyLeader(null);
		this.friendsListPanel.player1Slab.TogglePartyMember(true, p1IsLeader, GameManager.instance.player1.userDisplayName, NetworkLobby.GetAvatarForUserID(GameManager.instance.player1.userID));
		this.playerLeaderIcon.gameObject.SetActive(p1IsLeader);
	}

	private void HandleOnNetworkInviteStatusEvent(string userID, string userName, string displayName, NetworkLobby.InviteStatus status)
	{
		// An acceptance rebuilds the party. If the accepting user is not the local player, the
		// local player is returned to the main menu whenever they are on another screen.
		if (status == NetworkLobby.InviteStatus.INVITE_ACCEPTED)
		{
			this.PartyUpdate();
			if (userID != NetworkLobby.Instance.localID)
			{
				if (LobbyManager.instance.uiManager.currentScreen != LobbyUI.MenuScreens.MAIN_MENU_SCREEN)
				{
					LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, null);
				}
			}
		}
		else if (status == NetworkLobby.InviteStatus.INVITE_DECLINED || status == NetworkLobby.InviteStatus.INVITE_TIMEOUT || status == NetworkLobby.InviteStatus.INVITE_DECLINED_ALREADY_IN_PARTY)
		{
			// A decline, a timeout or an "already in party" answer only refreshes the friends
			// list's party view.
			this.friendsListPanel.HandleOnPartyUpdate();
		}
		else if (status == NetworkLobby.InviteStatus.INVITE_CANCEL)
		{
			// Cancelling an invite clears the stored challenge ids so no stale invite can be
			// answered, then hides the invite panel.
			this.challengedId = string.Empty;
			this.challengerUserId = string.Empty;
			this.invitePanel.gameObject.SetActive(false);
			this.friendsListPanel.HandleOnFriendsListUpdate();
		}
	}

	private void HandleOnNetworkInvite(string _challengeId, string displayName, string _userId)
	{
		// Stores the ids so the invite panel's answer can refer back to this challenge.
		this.challengedId = _challengeId;
		this.challengerUserId = _userId;
		this.invitePanel.gameObject.SetActive(true);
		this.invitePanel.invitingUser.text = displayName;
	}

	private void HandleOnKick(string userID)
	{
		// When the local player is the one kicked, a full rebuild is enough, because PartyUpdate
		// disbands a party that is down to the local member alone.
		if (NetworkLobby.Instance.localID == userID)
		{
			this.PartyUpdate();
			return;
		}
		// Otherwise the code blanks the first active slab whose player has this userID and deletes
		// that player. Then it schedules a rebuild after 0.5 s and a friends-list update after 0.6
		// s.
		foreach (PartyMemberSlab partyMemberSlab in this._memberSlabs)
		{
			if (partyMemberSlab.isActive && partyMemberSlab.pInfo.userID == userID)
			{
				partyMemberSlab.TogglePartyMember(false, false, null, null);
				GameManager.instance.DeletePlayer(partyMemberSlab.pInfo.playerNumber);
				break;
			}
		}
		// Invoke looks the method up by name, so renaming PartyUpdate would silently stop this
		// delayed call.
		base.Invoke("PartyUpdate", 0.5f);
		this.friendsListPanel.DelayedPartyUpdate(0.6f);
	}

	public void LeaveParty()
	{
		// Leaving the party is done by kicking the local id.
		NetworkLobby.Instance.KickPlayer(NetworkLobby.Instance.localID);
		LobbyManager.instance.uiManager.friendsListPanel.HideFriendsList();
		LobbyManager.instance.uiManager.RefocusSelectables();
	}

	private void PartyUpdate()
	{
		List<NetworkLobby.PartyMember> party = NetworkLobby.GetParty();
		bool partyChanged = false;
		// The membership comparison runs only when both the old snapshot and the current party are
		// non-empty. The first pass marks a change if any old id matches neither the userId nor
		// the platformId of any current member. Example: old {A,B} and party {A,C} means B is
		// missing, so the party changed.
		if (this._oldPartyIds.Count > 0 && party != null && party.Count > 0)
		{
			foreach (string item in this._oldPartyIds)
			{
				bool stillInParty = false;
				foreach (NetworkLobby.PartyMember partyMember in party)
				{
					if (partyMember.userId == item)
					{
						stillInParty = true;
					}
				}
				if (!stillInParty)
				{
					foreach (NetworkLobby.PartyMember memberByPlatform in party)
					{
						if (memberByPlatform.platformId == item)
						{
							stillInParty = true;
						}
					}
				}
				if (!stillInParty)
				{
					partyChanged = true;
				}
			}
			// The second pass runs only if the first found nothing. It marks a change for any
			// current member whose userId and platformId are both absent from the old ids.
			// Example: old {A,B} and party {A,B,C} means C is new.
			if (!partyChanged)
			{
				foreach (NetworkLobby.PartyMember newMember in party)
				{
					bool inOldParty = false;
					foreach (string oldId in this._oldPartyIds)
					{
						if (newMember.userId == oldId)
						{
							inOldParty = true;
						}
					}
					if (!inOldParty)
					{
						foreach (string oldId in this._oldPartyIds)
						{
							if (newMember.platformId == oldId)
							{
								inOldParty = true;
							}
						}
					}
					if (!inOldParty)
					{
						partyChanged = true;
					}
				}
			}
		}
		// A leader change counts even when the comparison above was skipped, for example with an
		// empty snapshot, and the stored leader is updated.
		if (this._oldPartyLeader != NetworkLobby.Instance.partyLeader)
		{
			partyChanged = true;
			this._oldPartyLeader = NetworkLobby.Instance.partyLeader;
		}
		if (partyChanged)
		{
			// OnPartyChanged reads _oldPartyIds, so it must run before the snapshot is replaced
			// below.
			this.OnPartyChanged();
		}
		this._oldPartyIds.Clear();
		if (party != null)
		{
			foreach (NetworkLobby.PartyMember snapshotMember in party)
			{
				if (snapshotMember.userId == string.Empty)
				{
					this._oldPartyIds.Add(snapshotMember.platformId);
				}
				else
				{
					this._oldPartyIds.Add(snapshotMember.userId);
				}
			}
			// A party whose only member is the local player is disbanded, and the slab rebuild is
			// skipped.
			if (party.Count == 1 && (party[0].userId == NetworkLobby.Instance.localID || party[0].platformId == NetworkLobby.Instance.localID))
			{
				this.DisbandParty();
				return;
			}
		}
		if (this._memberSlabs == null)
		{
			// If this is called before Start, it retries every 0.05 s until the slabs exist.
			base.Invoke("PartyUpdate", 0.05f);
			return;
		}
		// Every slab and its player are unlinked in both directions and the slab is blanked, so
		// the loop below assigns slabs fresh.
		foreach (PartyMemberSlab partyMemberSlab in this._memberSlabs)
		{
			if (partyMemberSlab.pInfo != null)
			{
				if (partyMemberSlab.pInfo.partySlab != null)
				{
					partyMemberSlab.pInfo.partySlab = null;
				}
				partyMemberSlab.pInfo = null;
			}
			partyMemberSlab.TogglePartyMember(false, false, null, null);
		}
		if (party != null)
		{
			for (int j = 0; j < party.Count; j++)
			{
				NetworkLobby.PartyMember member = party[j];
				PlayerInfo playerInfo = null;
				// The party position is 1-based; for example, the third entry (j = 2) gets remote
				// number 3.
				int remotePlayerNumber = j + 1;
				int localPlayerNumber = 0;
				bool isPartyLeader = NetworkLobby.isPartyLeader(member.userId);
				// The local member gets no slab; only its party position is recorded on player1
				// and its display redrawn.
				if (member.userId == NetworkLobby.GetLocalID() || member.platformId == NetworkLobby.GetLocalID())
				{
					GameManager.instance.player1.remotePlayerNumber = remotePlayerNumber;
					this.UpdateP1Display();
				}
				else if (member.status == NetworkLobby.InviteStatus.INVITE_ACCEPTED)
				{
					// Only members who have accepted get a slab. An existing PlayerInfo is reused
					// when its userID equals the member's non-empty userId or its platformId.
					List<PlayerInfo> playersPlaying = GameManager.instance.PlayersPlaying;
					foreach (PlayerInfo knownPlayer in playersPlaying)
					{
						if (knownPlayer.userID != null && ((knownPlayer.userID == member.userId && member.userId != string.Empty) || knownPlayer.userID == member.platformId))
						{
							playerInfo = knownPlayer;
							break;
						}
					}
					if (playerInfo == null)
					{
						// When no existing player matches, a free local slot is requested, and -1
						// means none is left.
						localPlayerNumber = GameManager.instance.GetFreePlayerPlayingSlot();
						if (localPlayerNumber == -1)
						{
							Debug.LogError("Can't find open slot for joining player - Searching for an invalid slot that can be reused...");
							// The fallback takes the first entry that is null, has a null userID,
							// or has a userID matching no party member; the slot number is the
							// index plus 1. An entry that does match has its userID rewritten to
							// that member's userId.
							List<PlayerInfo> playersPlayingWithNull = GameManager.instance.PlayersPlayingWithNull;
							for (int l = 0; l < playersPlayingWithNull.Count; l++)
							{
								PlayerInfo playerInfo4 = playersPlayingWithNull[l];
								if (playerInfo4 == null)
								{
									localPlayerNumber = l + 1;
									break;
								}
								if (playerInfo4.userID == null)
								{
									localPlayerNumber = l + 1;
									break;
								}
								string b = playerInfo4.userID;
								bool slotHeldByMember = false;
								foreach (NetworkLobby.PartyMember owningMember in party)
								{
									if (b == owningMember.userId || b == owningMember.platformId)
									{
										playerInfo4.userID = owningMember.userId;
										slotHeldByMember = true;
										break;
									}
								}
								if (!slotHeldByMember)
								{
									localPlayerNumber = l + 1;
									break;
								}
							}
							if (localPlayerNumber == -1)
							{
								// The last resort looks for a slot whose PlayerInfo is the same
								// object as, or has the same userID as, another entry, and takes
								// the later entry's slot. Example: entries 0 and 2 share a userID,
								// so m = 0, n = 2 and slot 3 is taken.
								for (int m = 0; m < playersPlayingWithNull.Count; m++)
								{
									PlayerInfo playerInfo5 = playersPlayingWithNull[m];
									for (int n = 0; n < playersPlayingWithNull.Count; n++)
									{
										if (m != n)
										{
											PlayerInfo playerInfo6 = playersPlayingWithNull[n];
											if (playerInfo5 == playerInfo6)
											{
												localPlayerNumber = n + 1;
												break;
											}
											if (playerInfo5.userID == playerInfo6.userID)
											{
												localPlayerNumber = n + 1;
												break;
											}
										}
									}
									if (localPlayerNumber != -1)
									{
										break;
									}
								}
							}
							// If every search fails, localPlayerNumber stays -1 and is still passed to
							// CreateRemotePlayer.
							if (localPlayerNumber == -1)
							{
								Debug.LogError("Still couldn't find an open slot - Really big error...");
							}
						}
					}
					if (playerInfo == null)
					{
						// A player is created in the slot found above. A reused player only has
						// its party position updated.
						playerInfo = GameManager.instance.CreateRemotePlayer(localPlayerNumber, remotePlayerNumber, 0, member.userName, member.userId, member.displayName, isPartyLeader);
					}
					else
					{
						playerInfo.remotePlayerNumber = remotePlayerNumber;
					}
					// Assumes a free slab exists. The three slabs cover at most three remote
					// members, and a fourth accepted member would leave freeSlab null.
					PartyMemberSlab freeSlab = null;
					foreach (PartyMemberSlab slab in this._memberSlabs)
					{
						if (!slab.isActive)
						{
							freeSlab = slab;
							break;
						}
					}
					// The slab and the player are linked both ways, and HandleOnPartySlabChanged
					// reads slab.pInfo.
					freeSlab.pInfo = playerInfo;
					playerInfo.partySlab = freeSlab;
					Sprite playerAvatar = null;
					// The avatar is looked up with the same id rule used for the snapshot.
					if (member.userId == string.Empty)
					{
						playerAvatar = NetworkLobby.GetAvatarForUserID(member.platformId);
					}
					else
					{
						playerAvatar = NetworkLobby.GetAvatarForUserID(member.userId);
					}
					freeSlab.TogglePartyMember(true, isPartyLeader, member.displayName, playerAvatar);
				}
			}
		}
		if (partyChanged)
		{
			// Leader privileges are recomputed only when the membership or the leader changed.
			this.TogglePartyLeaderPrivileges(NetworkLobby.isCommandingPlayer);
		}
		if (LobbyManager.instance.uiManager.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN)
		{
			// Online teams are rearranged only while the main menu is showing.
			GameManager.instance.RearrangeOnlinePartyMemberTeams();
		}
	}

	/// <summary>
	/// Mirrors a slab into the display cell at the same index. This requires memberDisplayCells to
	/// be at least as long as _memberSlabs.
	/// </summary>
	public void HandleOnPartySlabChanged(PartyMemberSlab slab, bool active)
	{
		if (this._memberSlabs == null)
		{
			return;
		}
		for (int i = 0; i < this._memberSlabs.Length; i++)
		{
			PartyMemberSlab partyMemberSlab = this._memberSlabs[i];
			if (!(partyMemberSlab == null))
			{
				if (!(partyMemberSlab != slab))
				{
					PartyMemberDisplay partyMemberDisplay = this.memberDisplayCells[i];
					if (!(partyMemberDisplay == null))
					{
						if (!partyMemberSlab.isActive || partyMemberSlab.pInfo == null)
						{
							// The "EMPTY" placeholder is drawn only when the cell has never shown
							// a player, meaning lastPinfo is null.
							if (partyMemberDisplay.lastPinfo == null)
							{
								partyMemberDisplay.TogglePartyMember(false, false, null, "EMPTY", partyMemberSlab.defaultAvatar);
							}
						}
						else
						{
							if (!partyMemberDisplay.isActive)
							{
								// A cell that is becoming active pops its avatar: it scales up to
								// 4 over 0.1 s, then bounces back to 1 over 0.15 s.
								Sequence sequence = DOTween.Sequence();
								sequence.Append(partyMemberDisplay.avatar.rectTransform.DOScale(new Vector3(4f, 4f, 4f), 0.1f).SetEase(Ease.OutQuad)).Append(partyMemberDisplay.avatar.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.15f).SetEase(Ease.OutBounce)).OnComplete(delegate
								{
								});
							}
							partyMemberDisplay.TogglePartyMember(true, NetworkLobby.isPartyLeader(partyMemberSlab.pInfo.userID), partyMemberSlab.pInfo, partyMemberSlab.pInfo.userDisplayName, partyMemberSlab.avatar.sprite);
						}
						// The cell's visibility follows the slab's isActive flag, even when it
						// holds a placeholder.
						partyMemberDisplay.gameObject.SetActive(partyMemberSlab.isActive);
					}
				}
			}
		}
		// The local player's leader icons are refreshed on every slab change, and each icon is
		// null-checked.
		if (GameManager.instance.player1 != null)
		{
			bool p1IsLeader = NetworkLobby.isPartyLeader(GameManager.instance.player1.userID);
			if (this.playerLeaderIcon != null)
			{
				this.playerLeaderIcon.gameObject.SetActive(p1IsLeader);
			}
			if (this.friendsListPanel.player1Slab.leaderIcon != null)
			{
				this.friendsListPanel.player1Slab.leaderIcon.gameObject.SetActive(p1IsLeader);
			}
		}
		// Buttons are refocused only on the main menu, and only while the friends list is closed.
		if (LobbyManager.instance.uiManager.currentScreen == LobbyUI.MenuScreens.MAIN_MENU_SCREEN && !LobbyManager.instance.uiManager.friendsListPanel.gameObject.activeInHierarchy)
		{
			LobbyManager.instance.uiManager.currentPanel.WaitForStateUpdateAndFocusBtns();
		}
	}

	private void OnPartyChanged()
	{
		// Without a party, the players numbered 0 to 3 are deleted.
		List<NetworkLobby.PartyMember> party = NetworkLobby.GetParty();
		if (party == null)
		{
			for (int i = 0; i < 4; i++)
			{
				GameManager.instance.DeletePlayer(i);
			}
		}
		else
		{
			// Each old id missing from the party deletes the first playing player whose userID
			// equals that id.
			foreach (string item in this._oldPartyIds)
			{
				bool stillInParty = false;
				foreach (NetworkLobby.PartyMember partyMember in party)
				{
					if (partyMember.userId == item || partyMember.platformId == item)
					{
						stillInParty = true;
						break;
					}
				}
				if (!stillInParty)
				{
					List<PlayerInfo> playersPlaying = GameManager.instance.PlayersPlaying;
					foreach (PlayerInfo playerInfo in playersPlaying)
					{
						if (playerInfo.userID == item)
						{
							GameManager.instance.DeletePlayer(playerInfo.playerNumber);
							break;
						}
					}
				}
			}
		}
		// Matchmaking is withdrawn on every party change.
		NetworkLobby.Instance.WithdrawMatchmaking();
	}

	private void HandleOnTimeout(string userId)
	{
		// A member who timed out is kicked from the party.
		NetworkLobby.Instance.KickPlayer(userId);
	}

	private void HandleOnReconnect(string usedId)
	{
	}

	private void HandleOnScreenJoin(GameManager.GameMode gameMode, bool is2v2, LobbyUI.SelectionPanels screen)
	{
		// The mode and the 2v2 flag are set before the panel opens. Only the character and stage
		// select screens open a panel; other values just show the loading overlay.
		GameManager.instance.gameMode = gameMode;
		GameManager.instance.is2v2 = is2v2;
		LobbyManager.instance.uiManager.ShowJoiningPartyLoading(1f);
		if (screen == LobbyUI.SelectionPanels.CHAR_SELECT)
		{
			LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.CHAR_SELECT, null, true);
		}
		else if (screen == LobbyUI.SelectionPanels.STAGE_SELECT)
		{
			LobbyManager.instance.uiManager.ShowSelectionPanel(LobbyUI.SelectionPanels.STAGE_SELECT, null, true);
		}
	}

	private void HandleOnScreenLeave()
	{
		this.LeaveCharSelectAsGroup();
	}

	private void HandleOnRemoteCharSelected(int playerNumber, string userId, PlayerInfo.Strikers character, bool commit)
	{
		// The first playing player with this userId has its chip updated, with the character enum
		// passed as an int.
		foreach (PlayerInfo playerInfo in GameManager.instance.PlayersPlaying)
		{
			if (playerInfo.userID == userId)
			{
				playerInfo.menuPlayer.UpdatePlayerChip(true, new int?((int)character), new bool?(commit));
				break;
			}
		}
	}

	private void HandleOnRemoteTeamSelected(int playerNumber, string userId, int teamSelected, bool isTeamLocked)
	{
		// The first playing player with this userId receives the team and its lock state.
		foreach (PlayerInfo playerInfo in GameManager.instance.PlayersPlaying)
		{
			if (playerInfo.userID == userId)
			{
				playerInfo.menuPlayer.UpdateRemotePlayerTeam(isTeamLocked, new int?(teamSelected));
				break;
			}
		}
	}

	private void HandleOnStageSelect(int arenaIndex)
	{
		LobbyManager.instance.uiManager.stageSelectPanel.SelectedArenaRemoteChanged(arenaIndex);
	}

	public void ForceMainMenu()
	{
		base.StartCoroutine(this.ForceMainMenuCR());
	}

	/// <summary>
	/// Waits until some screen is current, then resets the online menu, shows the main menu and
	/// tells the team this player left with a SCREEN_LEAVE message.
	/// </summary>
	private IEnumerator ForceMainMenuCR()
	{
		while (LobbyManager.instance.uiManager.currentScreen == LobbyUI.MenuScreens.NONE)
		{
			yield return null;
		}
		LobbyManager.instance.uiManager.playOnlinePanel.ResetPlayOnlineUIState();
		LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, null);
		NetworkLobby.Instance.SendTeamMessage("SCREEN_LEAVE:" + NetworkLobby.GetLocalID());
		yield break;
	}

	public void LeaveCharSelectAsGroup()
	{
		// The same reset as ForceMainMenuCR, but it sends no message and does not wait for a
		// screen.
		LobbyManager.instance.uiManager.playOnlinePanel.ResetPlayOnlineUIState();
		LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, null);
	}

	private void DisbandParty()
	{
		if (this._memberSlabs == null)
		{
			return;
		}
		// Each active slab is blanked and its player deleted, then the leader privileges are
		// dropped.
		foreach (PartyMemberSlab partyMemberSlab in this._memberSlabs)
		{
			if (partyMemberSlab.isActive)
			{
				partyMemberSlab.TogglePartyMember(false, false, null, null);
				GameManager.instance.DeletePlayer(partyMemberSlab.pInfo.playerNumber);
			}
		}
		this.TogglePartyLeaderPrivileges(false);
	}

	/// <summary>
	/// Counts down 30 seconds of frame time, then calls Login and clears the handle so a new retry
	/// can start.
	/// </summary>
	private IEnumerator RetryLogin()
	{
		this.retryLoginTimer = 30f;
		while (this.retryLoginTimer > 0f)
		{
			this.retryLoginTimer -= Time.deltaTime;
			yield return null;
		}
		NetworkLobby.Instance.Login();
		this._retryLoginRoutine = null;
		yield break;
	}

	private void HandleRetryLogin(bool retry)
	{
		// Any running countdown is stopped first, so at most one countdown exists. A retry
		// restarts from 30 s; for example, two failures 10 s apart lead to a login 40 s after the
		// first.
		if (this._retryLoginRoutine != null)
		{
			base.StopCoroutine(this._retryLoginRoutine);
		}
		if (retry)
		{
			this._retryLoginRoutine = base.StartCoroutine(this.RetryLogin());
		}
	}

	private void TogglePartyLeaderPrivileges(bool active)
	{
		// The icon's visibility is captured before it changes. The player is sent back to the main
		// menu only when losing privileges on the local or online play screens while the icon was
		// showing.
		bool activeInHierarchy = this.playerLeaderIcon.gameObject.activeInHierarchy;
		this.playerLeaderIcon.gameObject.SetActive(active);
		this.friendsListPanel.player1Slab.leaderIcon.gameObject.SetActive(active);
		if (!active && (LobbyManager.instance.uiManager.currentScreen == LobbyUI.MenuScreens.PLAY_LOCAL_SCREEN || LobbyManager.instance.uiManager.currentScreen == LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN) && activeInHierarchy)
		{
			LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, null);
		}
		// Both the current panel and the main menu panel are told that the party was refreshed.
		LobbyManager.instance.uiManager.currentPanel.OnlinePartyRefreshed();
		LobbyManager.instance.uiManager.mainMenuPanel.OnlinePartyRefreshed();
	}

	private void RefreshSlabsNavigation()
	{
		// Collects the active slabs in order. For each one it builds explicit navigation whose
		// left and right links point to the neighbouring active slab's selectable.
		List<PartyMemberSlab> list = new List<PartyMemberSlab>();
		foreach (PartyMemberSlab partyMemberSlab in this._memberSlabs)
		{
			if (partyMemberSlab.isActive)
			{
				list.Add(partyMemberSlab);
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			PartyMemberSlab activeSlab = list[j];
			Selectable selectable = activeSlab.GetComponent<Selectable>();
			Navigation navigation = new Navigation
			{
				mode = Navigation.Mode.Explicit
			};
			Navigation navigation2 = new Navigation
			{
				mode = Navigation.Mode.Explicit
			};
			Navigation navigation3 = new Navigation
			{
				mode = Navigation.Mode.Explicit
			};
			if (j != 0)
			{
				navigation.selectOnLeft = list[j - 1].slab.GetComponent<Selectable>();
				navigation2.selectOnLeft = list[j - 1].slab.GetComponent<Selectable>();
				navigation3.selectOnLeft = list[j - 1].slab.GetComponent<Selectable>();
			}
			if (j < list.Count - 1)
			{
				navigation.selectOnRight = list[j + 1].slab.GetComponent<Selectable>();
				navigation2.selectOnRight = list[j + 1].slab.GetComponent<Selectable>();
				navigation3.selectOnRight = list[j + 1].slab.GetComponent<Selectable>();
			}
		}
	}

	[Header("--- PLAYER INFO ---")]
	public Image playerLeaderIcon;

	public TextMeshProUGUI playerNameText;

	public Image playerAvatar;

	[Header("--- PARTY MEMBER SLABS ---")]
	[HideInInspector]
	public PartyMemberSlab player2Slab;

	[HideInInspector]
	public PartyMemberSlab player3Slab;

	[HideInInspector]
	public PartyMemberSlab player4Slab;

	/// <summary>
	/// Null until Start runs. Holds the slabs for remote players 2 to 4 in order.
	/// </summary>
	private PartyMemberSlab[] _memberSlabs;

	/// <summary>
	/// Index-aligned with _memberSlabs.
	/// </summary>
	public PartyMemberDisplay[] memberDisplayCells;

	public RectTransform inviteLabel;

	[HideInInspector]
	public float retryLoginTimer;

	[Header("--- FRIENDS LIST ---")]
	public FriendsListPanel friendsListPanel;

	public InvitePanel invitePanel;

	/// <summary>
	/// Set when an invite arrives and cleared when it is cancelled.
	/// </summary>
	[HideInInspector]
	public string challengedId;

	[HideInInspector]
	public string challengerUserId;

	/// <summary>
	/// Ids from the last party update, using userId or, when that is empty, platformId.
	/// </summary>
	private List<string> _oldPartyIds = new List<string>();

	/// <summary>
	/// The party leader seen at the last update.
	/// </summary>
	private string _oldPartyLeader = string.Empty;

	[Header("--- CANCEL QUEUE ---")]
	public RectTransform cancelQueueLabel;

	public CancelQueuePanel cancelQueuePanel;

	[Header("--- TWITCH GRAPHICS ---")]
	public Image twitchLogo;

	public Image twitchBg;

	private int counter;

	/// <summary>
	/// The running retry countdown, or null when none is running.
	/// </summary>
	private Coroutine _retryLoginRoutine;
}
