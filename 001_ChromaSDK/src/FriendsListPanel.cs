/*
 * Friends-and-party screen of the lobby menu: while enabled it listens to NetworkLobby events,
 * merges each fetched friend list into a persistent friendsList, sorts it and hands it to a
 * recycling scroll view that binds visible cells back onto each element. After every update it
 * reconciles the bound cells with the data, making them interactable only when the friend can be
 * invited and showing invite spinners from party status. It then waits one frame and rebuilds
 * controller navigation for the party and friends groups, moving focus to the party group when the
 * friends side has nothing usable. A party leader can open a floating options group next to a
 * party slab to kick or promote that member. Hiding the panel clears friendsList, so the next
 * showing builds every element afresh.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Collections;
using Rewired;
using Rewired.Integration.UnityUI;
using WelneBex;
using DG.Tweening;
using TMPro;

public class FriendsListPanel : MonoBehaviour
{
    /// <summary>
    /// Taken from the EventSystem on the first enable, and only if the current module is the
    /// Rewired one. The friends group switches one-move-per-press off so a held axis keeps moving,
    /// and the party group and OnDisable switch it back on.
    /// </summary>
    private RewiredStandaloneInputModule inputModule;

	[Header("Party")]
	public PartyMemberSlab player1Slab;
	public PartyMemberSlab[] memberSlabs;
	public RectTransform partyContainer;
	public RectTransform leavePartyBtn;
	/// <summary>
	/// The slab chosen last in SelectLeaderOptions, used by KickPlayer, PromotePlayer and
	/// UndoPressed.
	/// </summary>
	PartyMemberSlab selectedPartyMember;

	[Header("Friends")]
	public GameObject friendCellPrefab;
	public TextMeshProUGUI noFriendsLabel;
	public RectTransform friendsContainer;

	[Header("LeaderOptions")]
	public Selectable leaderOptionsCanvasGroup;
	public GameObject kickBtn;
	public GameObject promoteBtn;


	[Header("Naviation Groups")]
	public Selectable partyCanvasGroup;
	public Selectable friendsCanvasGroup;
	public Image partyBG;
	public Image friendsBG;
	public Sprite panelSelectedSprite;
	public Sprite panelIdleSprite;
	FPNavigationGroup partyCanvasGroupNav;
	FPNavigationGroup friendsCanvasGroupNav;

	/// <summary>
	/// Counted twice per update: first over the raw data in UpdateFriendList, then recounted in
	/// UpdateCellStructure over elements with a bound cell only, so the final value covers visible
	/// online friends and drives the friends group's interactable flag and focus fallback.
	/// </summary>
	int friendsOnlineCount;


	FriendsScrollView _scroll;
	/// <summary>
	/// Found lazily among friendsContainer's parents on first access.
	/// </summary>
	public FriendsScrollView scroll
	{
		get
		{
			if (_scroll == null)
			{
				_scroll = friendsContainer.GetComponentInParent<FriendsScrollView>();
			}
			return _scroll;
		}
		set
		{
			_scroll = value;
		}
	}


    /// <summary>
    /// Invitable friends sort before others, and within each group by displayName. Example: online
    /// "Zed" comes before offline "Amy", and online "Al" comes before online "Bo".
    /// </summary>
    private class FriendSortOrder: Comparer<FriendListElem>
    {
		//if two users are different, who is first? done by online
		//if they are the same, sort by displayName
		public override int Compare(FriendListElem x, FriendListElem y)
		{

			if (x.friend.canInvite == y.friend.canInvite)
			{
				return x.friend.displayName.CompareTo (y.friend.displayName);
			} else if (x.friend.canInvite && !y.friend.canInvite)
			{
				return -1;
			} else
			{
				return 1;
			}


		}
    }


	/// <summary>
	/// One element per friend, kept across updates and matched by userId; index is its position
	/// after sorting, and cell is the scroll cell currently bound to it or null.
	/// </summary>
	public class FriendListElem
	{
		//used to make sure we update the UI neccesarly
		public bool prevOnline;
		public string prevDisplayName;

		//desc
		public NetworkLobby.Friend friend;
		public int index;
		public FriendCellBtn cell;
	}


	void Awake ()
	{
		// Cached once, and later code reads both without looking them up again.
		friendsCanvasGroupNav = friendsCanvasGroup.GetComponent<FPNavigationGroup> ();
		partyCanvasGroupNav = partyCanvasGroup.GetComponent<FPNavigationGroup> ();

	}

    private void OnEnable()
    {
		// The same three handlers are removed in OnDisable, so the panel only reacts while it is
		// shown.
		NetworkLobby.OnPartyUpdate += HandleOnPartyUpdate;
        NetworkLobby.OnFriendListUpdate += HandleOnFriendsListUpdate;
        NetworkLobby.OnFriendListUpdateAvatar += HandleOnFriendsListUpdateAvatar;

        if (this.inputModule == null) this.inputModule = EventSystem.current.currentInputModule as RewiredStandaloneInputModule;

		// When the scroll view reports changed cells, bindings are reconciled and navigation
		// rebuilt.
		scroll.OnCellsChanged += HandleOnScrollCellsChanged;
    }

    private void OnDisable()
    {
		NetworkLobby.OnPartyUpdate -= HandleOnPartyUpdate;
        NetworkLobby.OnFriendListUpdate -= HandleOnFriendsListUpdate;
        NetworkLobby.OnFriendListUpdateAvatar -= HandleOnFriendsListUpdateAvatar;

		if (this.inputModule != null)
		{
			this.inputModule.MoveOneElementPerAxisPress = true;
		}
		scroll.OnCellsChanged -= HandleOnScrollCellsChanged;
    }

	void HandleOnScrollCellsChanged()
	{
		UpdateCellStructure ();
		RebuildNavigations ();
	}



	List<FriendListElem> friendsList = new List<FriendListElem>();
	bool hasChange = true;
	/// <summary>
	/// Friends that drop out of the incoming list are not removed here; their elements stay until
	/// HideFriendsList clears the list.
	/// </summary>
	void UpdateFriendList (List<NetworkLobby.Friend> friends)
	{
		friendsOnlineCount = 0;
		for (int i = 0; i < friends.Count; i++)
		{
			//find user
			NetworkLobby.Friend newFriend = friends [i];

			//online count
			if (newFriend.canInvite)
			{
				friendsOnlineCount++;
			}


			//does this friend exist in the friendList already?
			bool foundExisting = false;
			foreach (FriendListElem existingFriend in friendsList)
			{
				//found matching user
				if (newFriend.userId == existingFriend.friend.userId)
				{
					//if they go online/offline, we need to dynamically change the UI
					if (existingFriend.prevOnline != newFriend.canInvite)
					{
						hasChange = true;
					}
					if (existingFriend.prevDisplayName != newFriend.displayName)
					{
						hasChange = true;
					}


					//re-Set the cached previous var for next time
					existingFriend.prevOnline = existingFriend.friend.canInvite;
					// The stored friend object is kept and only its displayName overwritten, so a
					// cell bound to it still passes the reference comparison in
					// UpdateCellStructure.
					existingFriend.prevDisplayName = existingFriend.friend.displayName = newFriend.displayName;

					foundExisting = true;
					break;
				}
			}
				


			//never before added this user! (new friend)
			if (!foundExisting)
			{
				hasChange = true;
				FriendListElem elem = new FriendListElem ();
				elem.prevOnline = newFriend.canInvite;
				elem.prevDisplayName = newFriend.displayName;
				elem.friend = newFriend;

				friendsList.Add (elem);
			}
		}


		// Indexes are rewritten after the sort so they match list positions given to SetData,
		// which GetCellForDataIndex matches on.
		friendsList.Sort (new FriendSortOrder ());

		//reset index
		for (int i = 0; i < friendsList.Count; i++)
		{
			FriendListElem elem = friendsList [i];
			elem.index = i;
		}

		if (scroll != null)
		{
			scroll.SetData (friendsList);
		}


		//Main UI prep
		UpdateCellStructure ();



		//Then any FINAL UI related reporting, after relations have completed.
		FinalFriendListUpdate ();


	}


	//removes any old instances, updates which friends are online
	void UpdateCellStructure ()
	{
		friendsOnlineCount = 0;
		//reflect change to UI cells
		foreach (FriendListElem elem in friendsList)
		{
			if (elem.cell == null)
			{
				continue;
			}

			//scrolled to a new cell by a new user
			if (elem.cell.userInfo != elem.friend)
			{
				elem.cell = null;
				continue;
			}


			if (elem.friend.canInvite)
			{
				elem.cell.selectable.interactable = true;
				friendsOnlineCount++;
			} else
			{
				elem.cell.selectable.interactable = false;
			}
		}

		hasChange = false;
	}

	
	//Called by main menu panel (Main menu page 1) when "Friends" pressed
	public void DisplayFriendsListWithFriends (List<NetworkLobby.Friend> friends)
	{
		// With an empty list the method returns after showing the label, skipping the party update
		// and selection.
		gameObject.SetActive (true);

		LobbyManager.instance.uiManager.mainMenuPanel.FireOnTopTitlesChanged (1, true, "PARTY");
		LobbyManager.instance.uiManager.mainMenuPanel.FireOnTopTitlesChanged (0, false, null);

		LobbyManager.instance.uiManager.mainMenuPanel.FireOnTopButtonsChanged (1, true, "Back");
		LobbyManager.instance.uiManager.mainMenuPanel.FireOnTopButtonsChanged (0, false, null);
		noFriendsLabel.enabled = friends.Count == 0;

		if (friends.Count == 0)
		{
			return;
		}
		HandleOnPartyUpdate ();

		if (leaderOptionsCanvasGroup.gameObject.activeInHierarchy)
		{
			leaderOptionsCanvasGroup.gameObject.SetActive (false);
		}
		partyCanvasGroupNav.Select ();
	}





	public void DeactiveLeaderOptions()
	{
		// Leaves the options open only while the options group itself holds selection.
		if (EventSystem.current.currentSelectedGameObject != leaderOptionsCanvasGroup.gameObject)
		{
			leaderOptionsCanvasGroup.gameObject.SetActive (false);
		}

    }

    public void DelayedPartyUpdate(float time)
    {
		// Invoke calls by name, so HandleOnPartyUpdate must keep that name.
		Invoke ("HandleOnPartyUpdate", time);
    }

    // ██████╗  █████╗ ██████╗ ████████╗██╗   ██╗
    // ██╔══██╗██╔══██╗██╔══██╗╚══██╔══╝╚██╗ ██╔╝
    // ██████╔╝███████║██████╔╝   ██║    ╚████╔╝ 
    // ██╔═══╝ ██╔══██║██╔══██╗   ██║     ╚██╔╝  
    // ██║     ██║  ██║██║  ██║   ██║      ██║   
    // ╚═╝     ╚═╝  ╚═╝╚═╝  ╚═╝   ╚═╝      ╚═╝
	public void HandleOnPartyUpdate()
	{
		// True only when someone other than the local user has accepted; a party with only a
		// pending invitee keeps the leave button hidden.
		bool hasParty = false;
        var party = NetworkLobby.GetParty();
        if (party != null)
        {
            foreach (var member in party)
            {
                if (member.status == NetworkLobby.InviteStatus.INVITE_ACCEPTED && member.userId != NetworkLobby.GetLocalID())
                {
                    hasParty = true;
                    break;
                }
            }
        }

		leavePartyBtn.gameObject.SetActive (hasParty);

		//and always check for friendlist
		HandleOnFriendsListUpdate();
    }


    //Called externally, updates friendslist
    public void HandleOnFriendsListUpdate()
    {
        var friends = NetworkLobby.GetFriendList();
		UpdateFriendList( friends );
    }




    public void HandleOnFriendsListUpdateAvatar()
    {

		// Only refreshes visible cells; the data is left as it is.
		foreach (FriendListElem elem in friendsList)
		{
			if (elem.cell == null)
			{
				continue;
			}
			elem.cell.Refresh ();
		}
    }






	#region Final Friend List Update
	void FinalFriendListUpdate()
	{
    


		//generate new friendlist main elements
		foreach (FriendListElem elem in friendsList)
		{
			if (elem.cell == null)
			{
				continue;
			}

			// Read from the cell's bound friend before Refresh, after UpdateCellStructure has made
			// sure it is this element's friend.
			bool wasOnline = elem.cell.userInfo.canInvite;
			elem.cell.Refresh ();


			//change back to party canvas group if the selected friend slot friend goes offline
			if (EventSystem.current.currentSelectedGameObject == elem.cell.gameObject)
			{
				if (!wasOnline)
				{
					EventSystem.current.SetSelectedGameObject (partyCanvasGroupNav.gameObject);
				}
			}





			//Correct who is in the party, for multiple triggers, balls out of order.
			bool isInParty = false;
			// The loop does not stop at a match, so with several entries for one user the last
			// decides the spinner; with no entry the spinner is hidden.
			var party = NetworkLobby.GetParty();
			if (party != null)
			{
				foreach (var member in party)
				{
					//match
					if (member.userId == elem.cell.userInfo.userId)
					{
						isInParty = true;
						elem.cell.ToggleSpinner (member.status == NetworkLobby.InviteStatus.INVITE_PENDING);
					}
				}
			}
			if (!isInParty)
			{
				elem.cell.ToggleSpinner (false);
			}









			// Any outstanding invite to an offline visible friend is cancelled on every update,
			// and its spinner cleared regardless of the party check above.
			if (!wasOnline)
			{
				NetworkLobby.Instance.CancelInvite (elem.cell.userInfo.userId);
				elem.cell.ToggleSpinner (false);
			}

		}




		// Friends group can only be entered when at least one visible friend is invitable.
		friendsCanvasGroup.GetComponent<Selectable> ().interactable = friendsOnlineCount > 0;

		RebuildNavigations ();



	}
	#endregion












	void RebuildNavigations()
	{
		//toggle relative navigation, with a flag to not select any navigation
		//coroutine hack required to wait 1 frame after the panel was actived
		if (gameObject.activeInHierarchy)
			StartCoroutine(RebuildNavigationsCR());
	}


    /// <summary>
    /// After one frame it rebuilds both groups, then applies focus fallbacks in order: friends
    /// selected but none online, a non-interactable friend cell selected, and no selection in
    /// either group all move focus to the party group.
    /// </summary>
    IEnumerator RebuildNavigationsCR()
    {
        yield return null;

		if (friendsCanvasGroupNav != null)
		{
			friendsCanvasGroupNav.RebuildNavigation ();
		}
		if (partyCanvasGroupNav != null)
		{
			partyCanvasGroupNav.RebuildNavigation ();
		}

		if (friendsCanvasGroupNav.isChildSelected && friendsOnlineCount == 0)
		{
			EventSystem.current.SetSelectedGameObject( partyCanvasGroup.gameObject );
		}

		GameObject currentSel = EventSystem.current.currentSelectedGameObject;
        if ( currentSel != null)
        {
			FriendCellBtn cell = currentSel.GetComponent< FriendCellBtn >();
            if (cell != null)
            {
				if (!cell.GetComponent<Selectable>().interactable)
				{
					EventSystem.current.SetSelectedGameObject(partyCanvasGroup.gameObject);

				}
			}
		}


		if (!friendsCanvasGroupNav.isChildSelected && !partyCanvasGroupNav.isChildSelected)
		{
			EventSystem.current.SetSelectedGameObject( partyCanvasGroup.gameObject );
		}
	}



    public void HideFriendsList()
    {

		// Top titles and buttons are cleared before deactivation, and the list is cleared before
		// focus returns to the lobby UI.
		LobbyManager.instance.uiManager.logoAnim.SetTrigger ("LogoFadeIn");
        LobbyManager.instance.uiManager.mainMenuPanel.FireOnTopTitlesChanged(0, false, null);
        LobbyManager.instance.uiManager.mainMenuPanel.FireOnTopTitlesChanged(1, false, null);
        LobbyManager.instance.uiManager.mainMenuPanel.FireOnTopButtonsChanged(1, false, null);
        LobbyManager.instance.uiManager.mainMenuPanel.FireOnTopButtonsChanged(0, false, null);

        gameObject.SetActive( false );


		//hacky as hell, fixes individual overwriting data...
		friendsList.Clear ();

		LobbyManager.instance.uiManager.RefocusSelectables ();
    }

    public void TogglePartyPanelBG(bool active)
    {

        // With a zero duration both fades finish at once, so the dip to 0.5, sprite swap and
        // return to full alpha appear instant.
        float animDuration = 0f;
        Ease animEase = Ease.InOutSine;

        if (active)
        {
            inputModule.MoveOneElementPerAxisPress = true;
        }

		Sequence s = DOTween.Sequence()
			.Append (partyBG.DOFade (0.5f, animDuration).SetEase (animEase))
			.OnComplete (()=>{
				partyBG.sprite = active ? panelSelectedSprite : panelIdleSprite;
				DOTween.Sequence()
					.Append (partyBG.DOFade (1, animDuration).SetEase(animEase));
			});
    }

    public void ToggleFriendsPanelBG(bool active)
    {
        if (!active)
        {
            // Leaving the friends group resets the scroll position.
            scroll.ResetScroll();
        }

        float animDuration = 0f;
        Ease animEase = Ease.InOutSine;

        if (active)
        {
            inputModule.MoveOneElementPerAxisPress = false;
        }

		Sequence s = DOTween.Sequence()
			.Append (friendsBG.DOFade (0.5f, animDuration).SetEase (animEase))
			.OnComplete (()=>{
				friendsBG.sprite = active ? panelSelectedSprite : panelIdleSprite;
				DOTween.Sequence()
					.Append (friendsBG.DOFade (1, animDuration).SetEase(animEase));
			});

    }


	public void UndoPressed()
	{
		// Only acts while leader options are open; those only open through SelectLeaderOptions,
		// which sets selectedPartyMember.
		if (leaderOptionsCanvasGroup.gameObject.activeInHierarchy)
		{
			leaderOptionsCanvasGroup.gameObject.SetActive (false);


			//select the party slot requiring actions
			selectedPartyMember.GetComponent<Selectable> ().Select ();
		}
	}

	public void LeaveParty()
	{
		LobbyManager.instance.uiManager.onlinePanel.LeaveParty ();
		// The party is read again 0.15 s after leaving.
		DelayedPartyUpdate (0.15f);
	}

	#region Leader Options
	public void SelectLeaderOptions(int buttonIndex)
	{
		// Recorded even for non-leaders, but the options group only opens for the commanding
		// player, sliding its Y to the slab's anchored Y over 0.1 s.
		selectedPartyMember = memberSlabs [buttonIndex];

        if (NetworkLobby.isCommandingPlayer)
        {
			RectTransform slabRect = memberSlabs [buttonIndex].GetComponent<RectTransform> ();

			leaderOptionsCanvasGroup.gameObject.SetActive (true);
			leaderOptionsCanvasGroup.Select ();
			leaderOptionsCanvasGroup.GetComponent<RectTransform> ().DOAnchorPosY (slabRect.anchoredPosition.y, 0.1f).SetEase (Ease.InOutSine);
        }
	}


	public void KickPlayer()
	{
		if (selectedPartyMember != null)
		{
			NetworkLobby.Instance.KickPlayer (selectedPartyMember.pInfo.userID);
			// Focus returns to the first slab, and navigation is rebuilt a frame later.
			player1Slab.GetComponent<Selectable> ().Select ();
			RebuildNavigations ();
		}
	}

	public void PromotePlayer()
	{
		if (selectedPartyMember != null)
		{
			NetworkLobby.Instance.ChangeLeader (selectedPartyMember.pInfo.userID, false);
			player1Slab.GetComponent<Selectable> ().Select ();
			RebuildNavigations ();
		}
	}

	public void DismissPanel()
	{
		// Unlike HideFriendsList, this only deactivates: titles, the friend list and lobby focus
		// are left unchanged.
		gameObject.SetActive (false);
	}
	#endregion

}
