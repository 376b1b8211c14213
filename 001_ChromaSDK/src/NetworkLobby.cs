/*
 * Keeps one persistent lobby object that signs the player in through Steam and GameSparks, then
 * runs friends, parties, matchmaking and match results through GameSparks requests and messages.
 * Login runs as a coroutine that builds a Steam session ticket and sends a connect request.
 * LoginDone checks the server version and enable flags before it marks the player logged on and
 * loads friends, party and ratings. Party invitations travel as GameSparks challenges with short
 * code "InviteQuickParty", while party coordination (pings, leader changes, character, team and
 * stage choices) travels as colon-separated team chat messages on the team "<leader>.party".
 * Update does timed work each frame: presenting queued invites, retrying matchmaking, sending
 * keep-alive pings, detecting timeouts and refreshing friend online state, while static events and
 * helpers expose the shared state to the rest of the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using System.Collections;
using Steamworks;

/// <summary>
/// Singleton component: the first instance claims Instance in Awake and survives scene loads, and
/// any later copy destroys its own GameObject.
/// </summary>
public class NetworkLobby : MonoBehaviour {

    /// <summary>
    /// GetUsername, GetDisplayName, isPartyLeader, GetParty and GetFriendList dereference this
    /// directly, so they need Awake to have run on some instance first.
    /// </summary>
    public static NetworkLobby Instance;

    [Header("PSN specific")]
    public string appServerClientID;
    public string appServerScope;

    /// <summary>
    /// Awake reads this to decide whether to add a SteamManager, but LoginCR overwrites it from
    /// whether Steam is running, so the inspector value only matters before the first login.
    /// </summary>
    public bool platformLogin = true;
    /// <summary>
    /// Seeds userName and platformId in Awake; both go into the local PartyMember that ClearParty
    /// builds until a login replaces userName.
    /// </summary>
    public string defaultUsername = "test.player";
    public string defaultPassword = "123456";
    /// <summary>
    /// autoLogon makes Start call Login and, after a good login, triggers autoInvite or autoJoin;
    /// autoKillClients and autoStartClients only run batch scripts when in the editor.
    /// </summary>
    public bool autoLogon, autoJoin, autoKillClients, autoStartClients;
    /// <summary>
    /// Besides auto-join, RandomMatchmakingReal maps this to the MatchType sent with every
    /// FindMatch: NONE to Unranked1vs1, UNRANKED_2VS2 to Unranked2vs2, RANKED_1VS1 to Ranked1vs1,
    /// RANKED_2VS2 to Ranked2vs2.
    /// </summary>
    public ELORating.RankType autoJoinMode = ELORating.RankType.NONE;
    [HideInInspector]
    public int funMode;
    /// <summary>
    /// Used as the local member's character by ClearParty and re-announced by SetStriker after a
    /// party invite is accepted.
    /// </summary>
    protected PlayerInfo.Strikers character = PlayerInfo.Strikers.BARBARIAN;
    /// <summary>
    /// Seconds without a PING from a party member before Update raises OnTimeout for that member.
    /// </summary>
    public float timeoutTime = 60;
    /// <summary>
    /// Seconds between PING team messages that Update sends; ForcePingCR zeroes lastPingSent to
    /// send them sooner.
    /// </summary>
    public float keepAlive = 15;
    [HideInInspector]
    public bool loggedOn;
    [HideInInspector]
    public string matchId = string.Empty;
    [HideInInspector]
    public string localMatchID = string.Empty;
    /// <summary>
    /// Both flags start true so ResetNetworkState reports a failure state until LoginDone has
    /// checked a good reply and cleared them.
    /// </summary>
    bool _fail_version = true;
    bool _disabled = true;
    /// <summary>
    /// Set from the "CrossplayEnabled" login script data, and reset to true first so a missing key
    /// means enabled.
    /// </summary>
    bool crossplayEnable = true;

    /// <summary>
    /// When set, Update accepts queued invites itself instead of raising OnInvite for the UI.
    /// </summary>
    public bool autoAcceptInvite;
    /// <summary>
    /// Comma-separated usernames that LoginDone invites after an automatic logon, skipping any
    /// entry equal to the local userName.
    /// </summary>
    public string autoInvite = string.Empty;
    string platformId = string.Empty;
    public bool recheckPlus = true;
    public bool recheckPlusInGame;

    [HideInInspector]
    public string localID = string.Empty, userDisplayName = string.Empty, userName;
    string pass;
    /// <summary>
    /// Steam avatar of the local player, returned by GetAvatarForUserID when asked for localID.
    /// </summary>
    Sprite localAvatar = null;
    /// <summary>
    /// Filled by LoginDone from the "Ratings" script data and refreshed by UpdateRating after
    /// MatchEnd succeeds.
    /// </summary>
    public ELORating eloRating = new ELORating();
    /// <summary>
    /// An incoming party invite held until Update presents, accepts or declines it; processed marks
    /// it for removal at the end of that Update pass, and inviteRaised marks the one shown to the
    /// UI.
    /// </summary>
    class PartyRequest {
        public bool processed;
        public string challengeId;
        public string sourceName;
        public string sourceId;
        public bool inviteRaised;
    }
    /// <summary>
    /// Created in Awake; Update reads its Count every frame without a null check, so Awake must run
    /// before the first Update.
    /// </summary>
    List<PartyRequest> partyRequests = null;
    /// <summary>
    /// Cap on accepted members when inviting, and the number of numbered slots UpdatePartyFromGS
    /// scans in the server's party data.
    /// </summary>
    const int maxPartyMembers = 4;
    /// <summary>
    /// True once this player has joined a party; while set, AddPartyRequest and Update decline new
    /// invites with "AlreadyInParty".
    /// </summary>
    bool inParty = false;
    /// <summary>
    /// While true, the next invite first asks the server to clear the party and only sends the
    /// invite from that reply; RefreshNoPartyLeader clears it once the local player leads.
    /// </summary>
    bool firstInvite = true;
    /// <summary>
    /// User id of the party leader; empty means no party, which isPartyLeader treats as the local
    /// player leading, and the team chat id is this value plus ".party".
    /// </summary>
    public string partyLeader = string.Empty;
    public enum InviteStatus {
        INVITE_PENDING, INVITE_ACCEPTED, INVITE_DECLINED, INVITE_DECLINED_ALREADY_IN_PARTY, INVITE_TIMEOUT, INVITE_CANCEL
    };
    /// <summary>
    /// One party slot; lastPing and timeoutNotify drive the timeout check in Update, and
    /// notifiedNoPartyLeader records that this member reported losing the leader.
    /// </summary>
    public class PartyMember {
        public string userId;
        public string displayName;
        public string userName;
        public PlayerInfo.Strikers character;
        public InviteStatus status;
        public float lastPing;
        public bool timeoutNotify;
        public ELORating rating;
        public bool isInLobby;
        public string platformId;
        public bool notifiedNoPartyLeader;
    }
    public enum FriendSource {
        FRIEND_UNKNOWN, FRIEND_PSN, FRIEND_STEAM
    }
    /// <summary>
    /// Friend entry merged from the server list; platformId is the match key for merges and falls
    /// back to userId when the server gives no external id.
    /// </summary>
    public class Friend {
        public string userId;
        public string displayName;
        public string userName;
        public FriendSource source;
        public bool gsOnline;
        public bool platformOnline;
        public string platformId;
        public Sprite sprite;
        public ELORating ratings;
        public bool platformOnly = false;
        /// <summary>
        /// True when the friend is online on either GameSparks or the platform.
        /// </summary>
        public bool canInvite { get { if (gsOnline) return true; if (platformOnline) return true; return false; } }
    }

    /// <summary>
    /// After ClearParty the local player is the only entry; CHAR_SELECT and TEAM_SELECT events
    /// report a member's index in this list as its player number.
    /// </summary>
    List<PartyMember> party = new List<PartyMember>();
    List<Friend> friendList = new List<Friend>();
    /// <summary>
    /// At most one invite is shown at a time: Update stops scanning queued invites while this is
    /// set, and accepting, declining or a withdrawal of the shown invite clears it.
    /// </summary>
    bool inviteRaised = false;
    /// <summary>
    /// Countdown in seconds before Update handles queued invites; reset to 3 when a request arrives
    /// after it ran out, and to 1.5 or 1 after accepting or declining a shown invite.
    /// </summary>
    float timeToInvitePresent = 1.5f;
    /// <summary>
    /// Lets several friend list changes in one frame fire OnFriendListUpdate once, from Update.
    /// </summary>
    bool friendListUpdate = false;

    /// <summary>
    /// Per-peer match details copied from the match-found data by MatchFound.
    /// </summary>
    public class MatchPeerData {
        public string displayName;
        public string userId;
        public int team;
        public int numberOnTeam;
        public PlayerInfo.Strikers character;
        public ELORating rating;
    }

    /// <summary>
    /// Keyed by peer id; MatchFound overwrites entries per id without clearing the dictionary, and
    /// GetPeerData throws KeyNotFoundException for an id it never stored.
    /// </summary>
    Dictionary<int, MatchPeerData> matchPeerData = new Dictionary<int, MatchPeerData>();

    [HideInInspector]
    public NetworkState state = NetworkState.STATE_OK;

    /* For the paired queue state */
    [HideInInspector]
    public QueueState queueState = QueueState.NONE;
    /// <summary>
    /// Seconds the server reports this player has waited in the queue.
    /// </summary>
    float waitTime = 0.0f;
    /// <summary>
    /// Countdown until FindMatch is sent again; while above zero, RandomMatchmaking and CustomGame
    /// return without sending.
    /// </summary>
    float retryTime = 0.0f;
    /// <summary>
    /// Local Time.time when waitTime was last taken as a base, so queueWaitTime can keep counting
    /// between server reports.
    /// </summary>
    float lastWaitTimeReceived = 0.0f;
    float lastPingSent = 0.0f;
    [HideInInspector]
    public float avgWaitTime = 0.0f;
    [HideInInspector]
    public float eloWindowSize = 0.0f;
    
    /// <summary>
    /// Extrapolates the queue time locally: a report of 20 s taken at Time.time 100, read at 107,
    /// gives 27 s.
    /// </summary>
    public float queueWaitTime {
        get {
            return waitTime + (Time.time - lastWaitTimeReceived);
        }
    }

    /// <summary>
    /// Non-null while the login coroutine runs; Login ignores calls during that time and isLogging
    /// reports it.
    /// </summary>
    private Coroutine loginCR = null;
    /// <summary>
    /// Kept so ForcePing can stop a running burst before starting a new one.
    /// </summary>
    private Coroutine forcePingCR = null;

    /// <summary>
    /// Time of the last ChangeLeader request; another request within 10 s of it is ignored until a
    /// successful reply sets it back to 0.
    /// </summary>
    float changingPartyLeaderTime = 0.0f;
    /// <summary>
    /// Countdown to the next GetFriendList online-state poll; set to 120 s after each poll, or to
    /// -1 to force a poll on the next frame.
    /// </summary>
    float updateFriendListOnline = 10.0f;
    /// <summary>
    /// Countdown, restarted at 15 s, between comparisons of Steam in-game status with the
    /// GameSparks online flag.
    /// </summary>
    float crossMatchSteamFriends = 15.0f;

    public virtual void Awake() {
        // A duplicate returns right after Destroy, so none of the setup below runs twice.
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else {
            if (this != Instance) {
                Destroy(gameObject);
                return;
            }
        }
        // Credentials and platform id start from the inspector defaults until a login replaces
        // them.
        userName = defaultUsername;
        pass = defaultPassword;
        platformId = defaultUsername;
        if (platformLogin) {
            // SteamManager must exist before SteamManager.Initialized can become true, which
            // _Steam_WaitSteam and LoginCR depend on.
            gameObject.AddComponent<SteamManager>();
        }
        if (Application.isEditor) {
            // Editor-only helpers: the 1vs1 modes start two local clients and the 2vs2 modes start
            // four.
            if(autoKillClients)
                EditorHelpers.ExecuteCommand("Builds", "clients_kill.bat", true);
            if (autoStartClients) {
                if (autoJoinMode == ELORating.RankType.NONE || autoJoinMode == ELORating.RankType.RANKED_1VS1)
                    EditorHelpers.ExecuteCommand("Builds", "clients_start2.bat", false);
                else
                    EditorHelpers.ExecuteCommand("Builds", "clients_start4.bat", false);
            }
                
        }
        // partyRequests and matchPeerData are recreated here, so anything added before Awake is
        // dropped.
        partyRequests = new List<PartyRequest>();
        matchPeerData = new Dictionary<int, MatchPeerData>();
        StartCoroutine(_Steam_WaitSteam());
    }

    /// <summary>
    /// Polls each frame until Steam is ready, then shows the Steam persona name until LoginDone
    /// replaces it with the GameSparks display name.
    /// </summary>
    IEnumerator _Steam_WaitSteam() {
        while (!SteamManager.Initialized)
            yield return null;
        userDisplayName = SteamFriends.GetPersonaName();    
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so a disabled or destroyed instance stops
    /// receiving GameSparks messages and lobby scene events.
    /// </summary>
    void OnEnable() {
        GameSparks.Api.Messages.ChallengeWaitingMessage.Listener += ChallengeWaitingMessage;
        ChallengeIssuedMessage.Listener += ChallengeMessage;
        ChallengeExpiredMessage.Listener += ChallengeExpired;
        ChallengeDeclinedMessage.Listener += ChallengeDeclined;
        ChallengeAcceptedMessage.Listener += ChallengeAccepted;
        ChallengeStartedMessage.Listener += ChallengeStarted;
        ChallengeWithdrawnMessage.Listener += ChallengeWithdrawn;
        TeamChatMessage.Listener += TeamMessage;
        GameSparks.Api.Messages.ScriptMessage.Listener += ScriptMessage;

        GameManager.OnLobbySceneStarted += OnEnterLobby;
    }
	void OnDisable() {
        GameSparks.Api.Messages.ChallengeWaitingMessage.Listener -= ChallengeWaitingMessage;
        ChallengeIssuedMessage.Listener -= ChallengeMessage;
        ChallengeExpiredMessage.Listener -= ChallengeExpired;
        ChallengeDeclinedMessage.Listener -= ChallengeDeclined;
        ChallengeAcceptedMessage.Listener -= ChallengeAccepted;
        ChallengeStartedMessage.Listener -= ChallengeStarted;
        ChallengeWithdrawnMessage.Listener -= ChallengeWithdrawn;
        TeamChatMessage.Listener -= TeamMessage;
        GameSparks.Api.Messages.ScriptMessage.Listener -= ScriptMessage;

        GameManager.OnLobbySceneStarted -= OnEnterLobby;
    }
	
	// Use this for initialization
	public virtual void Start() {
        if(autoLogon)
            Login();
    }

    /// <summary>
    /// On returning to the lobby, a logged-on player sends a burst of pings so the party learns its
    /// scene status sooner than the normal keep-alive.
    /// </summary>
    void OnEnterLobby() {
        if (loggedOn) {
            ForcePing(5);
        }
    }

    /// <summary>
    /// Restarts the burst rather than running two at once.
    /// </summary>
    void ForcePing(int n) {
        if(forcePingCR != null)
            StopCoroutine(forcePingCR);
        forcePingCR = StartCoroutine(ForcePingCR(n));
    }

    /// <summary>
    /// Zeroing lastPingSent makes Update's keepAlive check pass on the next frame, so n = 5 gives
    /// five pings about 0.5 s apart, provided a party leader is set.
    /// </summary>
    IEnumerator ForcePingCR(int n) {
        for (int i = n; i > 0; i--) {
            yield return new WaitForSeconds(0.5f);
            lastPingSent = 0.0f;
        }
        forcePingCR = null;
    }


    public void Login() {
        
        // A login already in progress makes this a no-op.
        if (loginCR != null)
            return;
        loginCR = StartCoroutine(LoginCR());
    }

    private IEnumerator LoginCR() {
        // Queue state is cleared first so a player who was queued before logging in again starts
        // from NONE.
        SetNetworkState(NetworkState.STATE_AUTH, string.Empty);
        ResetQueueState();

        // platformLogin follows whether Steam is running, whatever the inspector said.
        if (!Steamworks.SteamAPI.IsSteamRunning())
            platformLogin = false;
        else
            platformLogin = true;
        
        if (platformLogin) {
            // The app quits if Steam is not running or SteamManager never initialised; a Steam
            // client that is running but not logged on instead sets FAIL_NO_STEAM and skips the
            // GameSparks connect.
            if (!Steamworks.SteamAPI.IsSteamRunning()) {
                platformLogin = false;
                Application.Quit();
            }
            else {
                if (SteamManager.Initialized) {
                    if (!Steamworks.SteamUser.BLoggedOn()) {
                        platformLogin = false;
                        SetNetworkState(NetworkState.FAIL_NO_STEAM, string.Empty);
                    }
                }
                else {
                    platformLogin = false;
                    Application.Quit();
                }
            }
        }
        if(platformLogin) {
            // The session ticket is written into a 512-byte buffer and turned into a hex string,
            // two uppercase digits per byte, so bytes 0x0A, 0xFF become "0AFF".
            byte[] ticketData = new byte[512];
            uint ticketSize;
            SteamUser.GetAuthSessionTicket(ticketData, 512, out ticketSize);
            string ticket = string.Empty;
            for (int i = 0; i < ticketSize; i++) {
                ticket += string.Format("{0:X2}", ticketData[i]);
            }
            // The local avatar is fetched from the Steam id written as a decimal number, which
            // _SteamFetchAvatar parses back.
            localAvatar = _SteamFetchAvatar(SteamUser.GetSteamID().m_SteamID.ToString());
            // Asks GameSparks to sign in with the ticket, switching to the player already tied to
            // this Steam account when possible and syncing its display name; LoginDone handles the
            // reply.
            new SteamConnectRequest()
                .SetDoNotLinkToCurrentPlayer(true)
                .SetErrorOnSwitch(false)
                .SetSessionTicket(ticket)
                .SetSwitchIfPossible(true)
                .SetSyncDisplayName(true)
                .Send(LoginDone);
        }
        // loginCR is cleared one frame after the request is sent, before the reply can arrive, so
        // isLogging turns false while state is still STATE_AUTH.
        yield return null;
        
        loginCR = null;
    }
    
    /// <summary>
    /// Zeroing retryTime lets matchmaking be requested again, and the NONE transition fires
    /// OnQueueEvent and returns the RazerStrikers lighting to Idle.
    /// </summary>
    void ResetQueueState() {
        waitTime = 0.0f;
        lastWaitTimeReceived = Time.time;
        retryTime = 0.0f;
        SetQueueState(QueueState.NONE, "ResetQueue");
        RazerStrikers.Idle();
    }

    void LoginDone(AuthenticationResponse response) {
        if (!response.HasErrors) {
            bool serverVersionOK = false;
            bool serverEnabled = true;
            // A reply without ServerVersion, or without any of major, minor and build, leaves
            // serverVersionOK false and ends in FAIL_VERSION.
            if (response.ScriptData != null) {
                if (response.ScriptData.ContainsKey("ServerVersion")) {
                    //need to check server version for client compatibility
                    GSData serverVersion = response.ScriptData.GetGSData("ServerVersion");
                    if (serverVersion.ContainsKey("major") && serverVersion.ContainsKey("minor") && serverVersion.ContainsKey("build")) {
                        int major = serverVersion.GetInt("major").Value;
                        int minor = serverVersion.GetInt("minor").Value;
                        int build = serverVersion.GetInt("build").Value;
                        if (GameManager.instance.AcceptVersion(major, minor, build)) {
                            serverVersionOK = true;
                        }
                    }
                }
                // A missing OnlineEnabled key leaves online play enabled.
                if (response.ScriptData.ContainsKey("OnlineEnabled")) {
                    serverEnabled = response.ScriptData.GetBoolean("OnlineEnabled").Value;
                }
                crossplayEnable = true;
                if (response.ScriptData.ContainsKey("CrossplayEnabled")) {
                    crossplayEnable = response.ScriptData.GetBoolean("CrossplayEnabled").Value;
                }
            }
            // The version is checked before the enable flag, and each stores its result in a flag
            // so that later ResetNetworkState calls keep reporting the same failure.
            _fail_version = false;
            if (serverVersionOK == false) {
                _fail_version = true;
                SetNetworkState(NetworkState.FAIL_VERSION, string.Empty);
                return;
            }
            _disabled = false;
            if (serverEnabled == false) {
                _disabled = true;
                SetNetworkState(NetworkState.FAIL_DISABLED, string.Empty);
                return;
            }

            // Reports the client version to the server without waiting for the result; an error is
            // only logged.
            new GameSparks.Api.Requests.LogEventRequest()
                .SetEventKey("SetPlayerVersion")
                .SetEventAttribute("major", GameManager.instance.clientMajor)
                .SetEventAttribute("minor", GameManager.instance.clientMinor)
                .SetEventAttribute("build", GameManager.instance.clientBuild)
                .Send((GameSparks.Api.Responses.LogEventResponse resp) => {
                if (resp.HasErrors) {
                    Debug.LogError("Failed to update player version : "+resp.JSONString);
                }
            }
            );

            //we're done, no errors, so we've logged on.
            loggedOn = true;
            waitTime = 0.0f;
            lastWaitTimeReceived = Time.time;

            ResetQueueState();
            // localID must be set before ClearParty below, which copies it into the local party
            // member.
            localID = response.UserId;
            if (platformLogin) {
                // Only Steam logins get the "ST: " prefix; autoInvite compares its entries against
                // this prefixed name.
                userName = "ST: " + response.DisplayName;
            }
            userDisplayName = response.DisplayName;

            GameManager.instance.achievementsManager.UpdateAchievements();

            // Starts from a solo party, then loads friends, then sets STATE_AUTH_OK through
            // ResetNetworkState since both failure flags are now false and the queue is NONE.
            ClearParty();
            UpdateFriendList();
            ResetNetworkState();

            if(response.ScriptData != null) {
                // A non-empty PartyLeader means the server still has this player in a party, so
                // the leader is restored and members are loaded from the team after 0.5 s.
                if (response.ScriptData.ContainsKey("PartyLeader")) {
                    string _partyLeader = response.ScriptData.GetString("PartyLeader");
                    if (_partyLeader != string.Empty) {
                        partyLeader = _partyLeader;
                        RefreshNoPartyLeader();
                        RefreshParty(0.5f);
                    }
                }

                // With no script data the local rating stays as it was.
                GSData ratings = response.ScriptData.GetGSData("Ratings");
                eloRating.Parse(ratings);
            }
            // Developer shortcuts: invite the listed users, or queue for a match, or else list
            // received InviteQuickParty challenges and queue each through AddPartyRequest.
            if (autoLogon) {
                if (autoInvite != string.Empty) {
                    string[] usernames = autoInvite.Split(new char[] { ',' });
                    foreach (string u in usernames) {
                        if (u != userName)
                            InviteByPlayerUsername(u, u, null);
                    }
                }
                else {
                    // Both auto-join branches queue with the current funMode; the match type
                    // itself comes from autoJoinMode inside RandomMatchmakingReal.
                    if ((autoJoinMode == ELORating.RankType.NONE || autoJoinMode == ELORating.RankType.RANKED_1VS1) && autoJoin) {
                        RandomMatchmaking(funMode);
                    }
                    else if ((autoJoinMode == ELORating.RankType.UNRANKED_2VS2 || autoJoinMode == ELORating.RankType.RANKED_2VS2) && autoJoin) {
                        RandomMatchmaking(funMode);
                    }
                    else {
                        ListChallengeRequest listPartyRequest = new ListChallengeRequest();
                        listPartyRequest.SetShortCode("InviteQuickParty");
                        listPartyRequest.SetState("RECEIVED");
                        listPartyRequest.Send((listResponse) => {
                            if (listResponse.ChallengeInstances != null) {
                                foreach (ListChallengeResponse._Challenge p in listResponse.ChallengeInstances) {
                                    AddPartyRequest(p.ShortCode, p.ChallengeId, p.Challenger.Name, p.Challenger.Id);
                                }
                            }
                        });
                    }
                }
            }
        }
        else {
            Debug.LogError("Failed to login: " + response.Errors.JSON);
            // A FAIL_VERSION already reported is kept instead of being replaced by the generic
            // GameSparks login failure.
            if(state != NetworkState.FAIL_VERSION)
                SetNetworkState(NetworkState.FAIL_LOGIN_GS, string.Empty);
        }
    }

    /// <summary>
    /// Waits, sets up the match from the data, then asks RemoteCtrl to connect locally; MatchFound
    /// must run first so peer data exists.
    /// </summary>
    IEnumerator StartMatch(float timeToWait, GSData currentMatch) {
        yield return new WaitForSeconds(timeToWait);
        MatchFound(currentMatch);
        RemoteCtrl.Instance.LocalConnect();
    }

    public enum NetworkState {
        /* Normal states */
        STATE_OK, STATE_AUTH, STATE_AUTH_OK, STATE_MATCHMAKING, STATE_WAITMATCH, STATE_MATCHFOUND, STATE_PLAY, STATE_MATCH_END_OK, STATE_MATCH_END_FAIL, 
        /* Failed states */
        FAIL_VERSION, FAIL_DISABLED, FAIL_NO_NETWORK, FAIL_LOGIN, FAIL_LOGIN_GS, FAIL_MATCHMAKING, FAIL_FRIENDS, FAIL_PARTY, FAIL_NOT_LEADER, FAIL_INVITES_PENDING, FAIL_LOGIN_AGE, FAIL_LOGIN_NO_CONNECTION, FAIL_NO_PSN, FAIL_NO_PSN_PLUS, FAIL_NO_STEAM
    };
    public enum QueueState {
        NONE, WAIT, MATCH, CANCELLED, FAILED_CANCEL, FAILED
    };

    public enum TwitchQueueType {
        NO_FUN_MODE,
        FUN_MODE_ALLOWED,
        FUN_MODE_MANDATORY
    };

    public void SetNetworkState(NetworkState inState, string inStateString = "") {
        state = inState;
        if (OnNetworkEvent != null)
            OnNetworkEvent(state);
    }
    public delegate void NetworkEvent(NetworkState state);
    public static event NetworkEvent OnNetworkEvent;

                
    /// <summary>
    /// FAILED_CANCEL is only reported and not stored, so queueState keeps its earlier value; FAILED
    /// is stored and sets Idle; other states are stored and mapped to RazerStrikers calls, WAIT to
    /// LookingForMatch, MATCH to MatchFound, everything else to Idle.
    /// </summary>
    void SetQueueState(QueueState inState, string inStateString = "") {
        if(inState == QueueState.FAILED_CANCEL) {
            if(OnQueueEvent != null)
                OnQueueEvent(inState, retryTime, waitTime, inStateString);
            RazerStrikers.Idle();
        } else if(inState == QueueState.FAILED) {
            queueState = inState;
            
            if(OnQueueEvent != null)
                OnQueueEvent(inState, retryTime, waitTime, inStateString);
            
            RazerStrikers.Idle();
            return;
        }
        else {
            queueState = inState;
            if (OnQueueEvent != null)
                OnQueueEvent(queueState, retryTime, waitTime, inStateString);

            switch (inState) {
                case QueueState.WAIT:
                    RazerStrikers.LookingForMatch();
                    break;
                case QueueState.MATCH:
                    RazerStrikers.MatchFound();
                    break;
                default:
                    RazerStrikers.Idle();
                    break;
            }
        }
        
    }
    public delegate void QueueEvent(QueueState state, float retryTime, float timeInQueue, string stateText);
    public static event QueueEvent OnQueueEvent;



    void RefreshFriendList() {
        UpdateFriendList();
    }

    public delegate void FriendListUpdate();
    public static event FriendListUpdate OnFriendListUpdate;
    public delegate void FriendListUpdateAvatar();
    public static event FriendListUpdateAvatar OnFriendListUpdateAvatar;

    /// <summary>
    /// Fetches the full friend list from the server and merges it into friendList.
    /// </summary>
    void UpdateFriendList()
    {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("GetFriendList")
            .Send((GameSparks.Api.Responses.LogEventResponse x) =>
            {
                UpdateFriendList(x);
            }
        );
    }

    /// <summary>
    /// Same server event as UpdateFriendList, but the reply only refreshes online flags of friends
    /// already known.
    /// </summary>
    void UpdateOnlineStateFriendList() {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("GetFriendList")
            .Send((GameSparks.Api.Responses.LogEventResponse x) =>
            {
                UpdateOnlineStateFriendList(x);
            }
        );
    }

    /// <summary>
    /// Merges by external id: new friends are appended, known ones have their fields rewritten, and
    /// no entry is ever removed; platformOnline is only set when an entry is created.
    /// </summary>
    void UpdateFriendList(LogEventResponse networkFriendList) {
        if(networkFriendList.HasErrors) {
            Debug.LogWarning("Can't retrieve friend list!");
            return;
        }
        // The reply must contain a "friends" list; each entry is read for id, displayName,
        // userName, online, externalId, ratings and source.
        List<GSData> friends = networkFriendList.ScriptData.GetGSDataList("friends");
        if(friendList == null) {
            friendList = new List<Friend>();
        }
        foreach(GSData f in friends) {
            Friend friend = null;
            foreach(Friend f2 in friendList) {
                if(f2.platformId == f.GetString("externalId")) {
                    friend = f2;
                    break;
                }
            }

            if(friend == null) {
                friend = new Friend();
                friend.sprite = null;
                friend.platformOnly = false;
                friend.platformOnline = f.GetBoolean("online").HasValue ? f.GetBoolean("online").Value : false;
                friendList.Add(friend);
            }
            friend.userId = f.GetString("id");
            friend.displayName = f.GetString("displayName");
            friend.userName = f.GetString("userName");
            friend.gsOnline = f.GetBoolean("online").HasValue ? f.GetBoolean("online").Value : false;
            friend.platformId = f.GetString("externalId");
            if (friend.platformId == null)
                friend.platformId = friend.userId;
            // Ratings are rebuilt from scratch on every merge.
            friend.ratings = new ELORating();
            GSData ratings = f.GetGSData("ratings");
            friend.ratings.Parse(ratings);
            string source = f.GetString("source");
            // Only "steam" and "psn" are recognised sources; anything else, including a missing
            // value, becomes FRIEND_UNKNOWN.
            if (source == "steam")
                friend.source = FriendSource.FRIEND_STEAM;
            else if (source == "psn")
                friend.source = FriendSource.FRIEND_PSN;
            else
                friend.source = FriendSource.FRIEND_UNKNOWN;
            // Steam avatars are fetched again on every merge, replacing the earlier sprite.
            if (friend.source == FriendSource.FRIEND_STEAM) {
                friend.sprite = _SteamFetchAvatar(friend.platformId);
            }

        }
        // The UI is told through the Update flag rather than directly.
        friendListUpdate = true;
    }

    /// <summary>
    /// Matches by GameSparks user id and only flips gsOnline; friends not in the reply keep their
    /// old flag, and the UI is notified only when at least one flag changed.
    /// </summary>
    void UpdateOnlineStateFriendList(LogEventResponse networkFriendList) {
        if (friendList == null)
            return;
        if (networkFriendList.HasErrors) {
            Debug.LogWarning("Can't retrieve friend list!");
            return;
        }
        List<GSData> friends = networkFriendList.ScriptData.GetGSDataList("friends");
        bool changed = false;
        foreach (GSData f in friends) {
            string userId = f.GetString("id");
            foreach (Friend friend in friendList) {
                if (friend.userId == userId) {
                    bool on = f.GetBoolean("online").HasValue ? f.GetBoolean("online").Value : false;
                    if (friend.gsOnline != on) {
                        changed = true;
                        friend.gsOnline = on;
                    }
                    break;
                }
            }
        }
        if (changed)
            friendListUpdate = true;
    }

    /// <summary>
    /// Builds a 64x64 sprite from a Steam id given as a decimal string; ulong.Parse throws on any
    /// text that is not such a number, and null comes back when Steam is not ready or has no image.
    /// </summary>
    Sprite _SteamFetchAvatar(string userId) {
        if (!SteamManager.Initialized)
            return null;
        CSteamID id = new CSteamID(ulong.Parse(userId));
        int iImage = SteamFriends.GetMediumFriendAvatar(id);
        int w = 64;
        int h = 64;
        int rgbaSize = w * h * 4;
        byte[] image = new byte[rgbaSize];
        // Steam fills the buffer as 4 bytes per pixel, R, G, B, A, rows from the top.
        if (SteamUtils.GetImageRGBA(iImage, image, rgbaSize)) {
            Color32[] colors = new Color32[w * h];
            // Rows are flipped because Unity textures start from the bottom row: source row 0
            // lands in row 63, and pixel (row 2, column 5) lands at index 61 * 64 + 5.
            for (int i = h - 1; i >= 0; i--) {
                for (int j = 0; j < w; j++) {
                    int pixelOffset = i * w + j;
                    int pixelOffsetNew = (h - 1 - i) * w + j;
                    colors[pixelOffsetNew].r = image[pixelOffset * 4];
                    colors[pixelOffsetNew].g = image[pixelOffset * 4 + 1];
                    colors[pixelOffsetNew].b = image[pixelOffset * 4 + 2];
                    colors[pixelOffsetNew].a = image[pixelOffset * 4 + 3];
                }
            }
            Texture2D m_Texture = new Texture2D(w, h, TextureFormat.RGBA32, false)	;
            m_Texture.SetPixels32(colors);
            m_Texture.Apply();
            // The sprite covers the whole texture with its pivot at the bottom-left corner.
            return Sprite.Create(m_Texture, new Rect(0, 0, w, h), new Vector2(0, 0));
        }
        return null;
    }

    /// <summary>
    /// True only when the Steam friend is not offline and is in a game whose id equals the fixed id
    /// compared below; any other game, or none, gives false.
    /// </summary>
    bool _SteamIsOnline(string userId) {
        CSteamID id = new CSteamID(ulong.Parse(userId));
        var onlineState = SteamFriends.GetFriendPersonaState(id);

        if (onlineState == EPersonaState.k_EPersonaStateOffline)
        {
            return false;
        }

        FriendGameInfo_t friendGameInfo;
        if (!SteamFriends.GetFriendGamePlayed(id, out friendGameInfo))
        {
            return false;
        }

        var gameId = new CGameID(520670);
        if (friendGameInfo.m_gameID == gameId)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds a pending member and sends the invite; returns false when the party is full or the user
    /// is already an accepted member, and true when an invite was sent or is already pending.
    /// </summary>
    public bool InviteByPlayerUsername(string playerUsername, string platformUsername, string accountId) {
        int playerCountInParty = 0;
        if(party != null) {
            foreach (PartyMember p in party) {
                // Only accepted members count toward the cap; at the cap every pending invite is
                // dropped and nothing is sent.
                if ((p.status == InviteStatus.INVITE_ACCEPTED)) {
                    playerCountInParty++;
                }
            }
            if(playerCountInParty >= maxPartyMembers) {
                RemovePendingInvites();
                return false;
            }
            foreach(PartyMember p in party) {
                if( p.userName == playerUsername) {
                    if (p.status == InviteStatus.INVITE_ACCEPTED)
                        return false;
                    // A pending invite is sent again at most every 5 s: pinged at 10 s, a call at
                    // 13 s just returns true while a call at 16 s resends it.
                    if(p.status == InviteStatus.INVITE_PENDING && (Time.time - p.lastPing)>5.0f) {
                        p.lastPing = Time.time;
                        NetworkInvite(playerUsername, platformUsername, 0);
                        return true;
                    } else {
                        return true;
                    }
                }
            }
        } else {
            ClearParty();
        }
        // This cap counts pending invites too, so four entries of any status refuse a new invite.
        if (party.Count >= maxPartyMembers)
            return false;

        string userIds = string.Empty;
        Friend f = null;
        bool platformOnly = false;
        if (friendList != null) {
            // The friend is looked up by platform id, and userId holds the platform name until
            // InviteSent replaces it with the id the server returns.
            f = friendList.Find(f2 => f2.platformId == platformUsername);
            userIds = platformUsername;
        }
        else
            platformOnly = true;

        PartyMember p2 = new PartyMember();
        p2.displayName = f != null ? f.displayName : playerUsername;
        p2.userId = userIds;
        p2.userName = playerUsername;
        p2.platformId = platformUsername;
        p2.character = PlayerInfo.Strikers.NONE;
        p2.status = InviteStatus.INVITE_PENDING;
        p2.lastPing = Time.time;
        p2.timeoutNotify = false;
        p2.rating = new ELORating();
        p2.notifiedNoPartyLeader = false;
        party.Add(p2);
        // The first invite of a session clears the server-side party and only sends the invite
        // from that reply, so a stale party cannot receive the new member.
        if (firstInvite) {
            firstInvite = false;
            NetworkClearParty((LogEventResponse response) => {
                firstInvite = false;
                NetworkInvite(playerUsername, platformUsername, 0);
            });
        }
        else
            NetworkInvite(playerUsername, platformUsername, 0);
        return true;
    }

    /// <summary>
    /// Waits 30 s between retries of the GameSparks id lookup.
    /// </summary>
    IEnumerator UpdatePartyUserID_CR(PartyMember pb, int retries) {
        yield return new WaitForSeconds(30.0f);
        UpdatePartyUserID(pb, retries);
    }

    /// <summary>
    /// Looks up the GameSparks id for a member's platform id; with the default 5 retries there are
    /// up to six attempts, 30 s apart, before the error is logged.
    /// </summary>
    public void UpdatePartyUserID(PartyMember pb, int retries = 5) {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("GetGSID")
            .SetEventAttribute("PlatformID", pb.platformId)
            .Send((LogEventResponse response) => {
                if (!response.HasErrors) {
                    pb.userId = response.ScriptData.GetString("UserID");
                    if (friendList != null) {
                        Friend f = friendList.Find(f2 => f2.platformId == pb.platformId);
                        if (f != null)
                            f.userId = pb.userId;
                    }

                    // A leader stored as a platform id is swapped for the GameSparks id once
                    // known.
                    if (partyLeader == pb.platformId) {
                        RefreshNoPartyLeader();
                        partyLeader = pb.userId;
                    }
                }
                else {
                    if (retries > 0) {
                        StartCoroutine(UpdatePartyUserID_CR(pb, retries - 1));
                    }
                    else {
                        Debug.LogError("Can't fetch GS ID for user " + pb.platformId + " : " + response.JSONString);
                    }
                }
            });
    }

    public void CancelInvite(string userId) {
    }

    /// <summary>
    /// Leaves only accepted members, the local player included.
    /// </summary>
    public void RemovePendingInvites() {
        if (party == null)
            return;
        party.RemoveAll(pb =>
        {
            return pb.status != InviteStatus.INVITE_ACCEPTED;
        });
    }

    /// <summary>
    /// Only the player username is sent; the reply is matched back to the party entry by that name
    /// in InviteSent.
    /// </summary>
    private void NetworkInvite(string playerUsername, string platformUsername, ulong accountId) {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("InvitePlayerByUsername")
            .SetEventAttribute("PlayerUsername", playerUsername)
            .Send((LogEventResponse x) => {
                InviteSent(x, playerUsername);
            });
    }
    private void RemovePlayerSent(LogEventResponse reply, string playerUsername) {
        if (reply.HasErrors) {
            Debug.LogWarning("Failed to remove player...");
            return;
        }
    }

    /// <summary>
    /// On failure the member is dropped and OnFriendListUpdate fires so the UI can refresh its
    /// invite state; on success the entry's name, ids and display name are replaced by the server's
    /// values and it stays pending.
    /// </summary>
    private void InviteSent(LogEventResponse reply, string playerUsername) {
        if (reply.HasErrors) {
            Debug.LogWarning("Failed to send invite...");
            party.RemoveAll(partyMember => {
                return (partyMember.userName == playerUsername);
            });
            if(OnFriendListUpdate != null)
                OnFriendListUpdate();
            return;
        } else {
            PartyMember p = party.Find(partyMember => {
                return (partyMember.userName == playerUsername);
            });
            if (p != null) {
                p.displayName = reply.ScriptData.GetString("userDisplayName");
                p.userId = reply.ScriptData.GetString("userId"); ;
                p.userName = reply.ScriptData.GetString("userName");
                p.character = PlayerInfo.Strikers.NONE;
                p.status = InviteStatus.INVITE_PENDING;
            }
        }
    }

    /// <summary>
    /// Replaces the list, not just its contents, with a single accepted entry for the local player
    /// built from the current login details.
    /// </summary>
    private void ClearParty() {
        party = new List<PartyMember>();
        PartyMember pm = new PartyMember();
        pm.displayName = userDisplayName;
        pm.userId = localID;
        pm.userName = userName;
        pm.character = character;
        pm.status = InviteStatus.INVITE_ACCEPTED;
        pm.lastPing = Time.time;
        pm.timeoutNotify = false;
        pm.rating = eloRating;
        pm.platformId = platformId;
        pm.notifiedNoPartyLeader = false;
        party.Add(pm);
    }

    /// <summary>
    /// The caller's callback runs when the server answers, whatever the result.
    /// </summary>
    private void NetworkClearParty(Action<LogEventResponse> callback) {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("ClearParty")
            .Send(callback);
    }

    public delegate void InviteStatusEvent(string userID, string userName, string displayName, InviteStatus status);
    public static event InviteStatusEvent OnInviteStatusEvent;

    public delegate void InviteEvent(string challengeId, string displayName, string userId);
    public static event InviteEvent OnInvite;

    /// <summary>
    /// Only invites this player sent are handled: each invited player is removed and reported as
    /// INVITE_TIMEOUT, and the challenge is withdrawn so it no longer lingers on the server.
    /// </summary>
    void ChallengeExpired(ChallengeExpiredMessage _message) {
        if (_message.Challenge.ShortCode == "InviteQuickParty") {
            if (_message.Challenge.Challenger.Id == localID) {
                foreach (ChallengeExpiredMessage._Challenge._PlayerDetail player in _message.Challenge.Challenged) {
                    // The entry is looked up before removal so its names can still be reported
                    // afterwards.
                    PartyMember pb = party.Find(user => {
                        return (user.userId == player.Id);
                    });
                    party.RemoveAll(user => {
                        return (user.userId == player.Id);
                    });
                    if(OnInviteStatusEvent != null)
                        OnInviteStatusEvent(pb.userId, pb.userName, pb.displayName, InviteStatus.INVITE_TIMEOUT);
                }

                new GameSparks.Api.Requests.WithdrawChallengeRequest()
                    .SetChallengeInstanceId(_message.Challenge.ChallengeId)
                    .SetMessage("NotNeeded")
                    .Send((x) => {
                    });
            }
        }
    }

    /// <summary>
    /// Handles an invite from someone else being withdrawn: the sender is dropped from the party,
    /// the queued request is removed, and the invite slot is freed if that request was on screen.
    /// </summary>
    void ChallengeWithdrawn(ChallengeWithdrawnMessage _message) {
        if(_message.Challenge.ShortCode == "InviteQuickParty") {
            if(_message.Challenge.Challenger.Id != localID) {
                PartyMember pb = party.Find(user => {
                    return (user.userId == _message.Challenge.Challenger.Id);
                });
                party.RemoveAll(user => {
                    return user.userId == _message.Challenge.Challenger.Id;
                });
                PartyRequest pr = partyRequests.Find(r => r.challengeId == _message.Challenge.ChallengeId);
                if (pr != null) {
                    if (pr.inviteRaised)
                        inviteRaised = false;
                    partyRequests.Remove(pr);
                }
                if(OnInviteStatusEvent != null)
                    OnInviteStatusEvent(_message.Challenge.Challenger.Id, pb != null ? pb.userName : null, pb != null ? pb.displayName : null, InviteStatus.INVITE_CANCEL);
            }
        }
    }

    /// <summary>
    /// The decline text "AlreadyInParty" selects INVITE_DECLINED_ALREADY_IN_PARTY, anything else
    /// INVITE_DECLINED; the status is only updated while a listener exists, but the member is
    /// removed either way and the challenge withdrawn.
    /// </summary>
    void ChallengeDeclined(ChallengeDeclinedMessage _message) {
        if (_message.Challenge.ShortCode == "InviteQuickParty") {
            if (_message.Challenge.Challenger.Id == localID) {
                foreach (ChallengeDeclinedMessage._Challenge._PlayerDetail player in _message.Challenge.Challenged) {
                    if (_message.Message == "AlreadyInParty") {
                        if (OnInviteStatusEvent != null) {
                            PartyMember pb = party.Find(user => {
                                return (user.userId == player.Id);
                            });
                            pb.status = InviteStatus.INVITE_DECLINED_ALREADY_IN_PARTY;
                            OnInviteStatusEvent(pb.userId, pb.userName, pb.displayName, pb.status);
                        }
                    } else {
                        if (OnInviteStatusEvent != null) {
                            PartyMember pb = party.Find(user => {
                                return (user.userId == player.Id);
                            });
                            pb.status = InviteStatus.INVITE_DECLINED;
                            OnInviteStatusEvent(pb.userId, pb.userName, pb.displayName, pb.status);
                        }
                    }
                    party.RemoveAll(user => {
                        return (user.userId == player.Id);
                    });
                }
                new GameSparks.Api.Requests.WithdrawChallengeRequest()
                    .SetChallengeInstanceId(_message.Challenge.ChallengeId)
                    .SetMessage("NotNeeded")
                    .Send((x) => {
                    });
            }
        }
    }

    /// <summary>
    /// Accepted and started messages both route to InviteAccepted, which only acts on a pending
    /// member, so receiving both for one player reports the acceptance once.
    /// </summary>
    void ChallengeAccepted(GameSparks.Api.Messages.ChallengeAcceptedMessage _message) {
        if (_message.Challenge.ShortCode == "InviteQuickParty") {
            if (_message.Challenge.Challenger.Id == localID) {
                foreach(GameSparks.Api.Messages.ChallengeAcceptedMessage._Challenge._PlayerDetail player in _message.Challenge.Challenged) {
                    InviteAccepted(_message.Challenge.ShortCode, _message.Challenge.ChallengeId, player.Id);
                }
            }
        }
    }

    void ChallengeStarted(GameSparks.Api.Messages.ChallengeStartedMessage _message) {
        if (_message.Challenge.ShortCode == "InviteQuickParty") {
            if (_message.Challenge.Challenger.Id == localID) {
                foreach (GameSparks.Api.Messages.ChallengeStartedMessage._Challenge._PlayerDetail player in _message.Challenge.Challenged) {
                    InviteAccepted(_message.Challenge.ShortCode, _message.Challenge.ChallengeId, player.Id);
                }
            }
        }
    }

    /// <summary>
    /// Marks a pending member accepted, makes the local player leader, fetches the member's rating
    /// and withdraws the challenge; returns true only on that pending-to-accepted change.
    /// </summary>
    bool InviteAccepted(string shortCode, string challengeId, string playerId) {
        if (shortCode == "InviteQuickParty") {
            PartyMember pb = party.Find(inUser => {
                return (inUser.userId == playerId);
            });
            // An unknown player is added with their id as both names so the acceptance is not
            // lost.
            if(pb == null) {
                pb = new PartyMember();
                pb.displayName = playerId;
                pb.userId = playerId;
                pb.userName = playerId;
                pb.status = InviteStatus.INVITE_PENDING;
                pb.rating = new ELORating();
                pb.notifiedNoPartyLeader = false;
                party.Add(pb);
            }
            if (pb.status == InviteStatus.INVITE_PENDING) {
                pb.status = InviteStatus.INVITE_ACCEPTED;
                pb.userId = playerId;
                UpdateRating(playerId, pb.rating);

                partyLeader = localID;
                RefreshNoPartyLeader();
                if (OnInviteStatusEvent != null)
                    OnInviteStatusEvent(pb.userId, pb.userName, pb.displayName, InviteStatus.INVITE_ACCEPTED);

                new GameSparks.Api.Requests.WithdrawChallengeRequest()
                    .SetChallengeInstanceId(challengeId)
                    .SetMessage("NotNeeded")
                    .Send((x) => {
                    });
                if(OnFriendListUpdate != null)  {
                    OnFriendListUpdate();
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true for every InviteQuickParty challenge, including ones declined at once because
    /// this player already has a party, and false for any other short code.
    /// </summary>
    bool AddPartyRequest(string shortCode, string challengeId, string sourceName, string sourceId) {
        if (shortCode == "InviteQuickParty") {
            if (inParty || party.Count > 1) {
                new GameSparks.Api.Requests.DeclineChallengeRequest()
                    .SetChallengeInstanceId(challengeId)
                    .SetMessage("AlreadyInParty")
                    .Send((x) => {
                    });
                return true;
            }
            PartyRequest pr = new PartyRequest();
            pr.processed = false;
            pr.challengeId = challengeId;
            pr.sourceName = sourceName;
            pr.sourceId = sourceId;
            pr.inviteRaised = false;
            partyRequests.Add(pr);
            // Delays presentation by 3 s when the countdown has run out; a countdown still running
            // is left as is.
            if (timeToInvitePresent <= 0.0f)
                timeToInvitePresent = 3.0f;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Frees the on-screen slot and shows the next queued invite after 1.5 s; the server accepts
    /// through the PartyAccept event, and only a successful reply makes the inviter leader and
    /// drops the request.
    /// </summary>
    public bool AcceptPartyRequest(string challengeId, string sourceName, string sourceId) {
        if(inviteRaised) {
            inviteRaised = false;
            if (partyRequests.Count > 0)
                timeToInvitePresent = 1.5f;
        }
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("PartyAccept")
            .SetEventAttribute("partyRequestId", challengeId)
            .Send((responseAccept) => {
                if(responseAccept.HasErrors) {
                    Debug.LogError("Failed to accept invite!");
                    Debug.LogError("error: " + responseAccept.JSONString);
                } else {
                    inParty = true;
                    partyLeader = sourceId;
                    // partyLeader is set before this call so the character announcement goes to
                    // the new party's team chat, without committing a choice.
                    SetStriker(character, false);
                    RefreshNoPartyLeader();
                    partyRequests.RemoveAll(pr => {
                        return (pr.challengeId == challengeId);
                    });
                }
            });
        return true;
    }

    /// <summary>
    /// Frees the on-screen slot with a 1 s wait before the next queued invite, and declines the
    /// challenge on the server without a message.
    /// </summary>
    public bool DeclinePartyRequest(string challengeId, string sourceName, string sourceId) {
        if (inviteRaised) {
            inviteRaised = false;
            if (partyRequests.Count > 0)
                timeToInvitePresent = 1.0f;
        }
        new GameSparks.Api.Requests.DeclineChallengeRequest()
            .SetChallengeInstanceId(challengeId)
            .Send((x) => {
            });
        return true;
    }

    /// <summary>
    /// A committed choice is also stored on the server; either way the party gets
    /// "CHAR_SELECT:&lt;id&gt;:&lt;character&gt;:&lt;0|1&gt;", for example
    /// "CHAR_SELECT:abc:&lt;character string&gt;:1" when committed.
    /// </summary>
    public void SetStriker(PlayerInfo.Strikers striker, bool commit) {
        string charString = PlayerInfo.StrikerEnumToString(striker);
        if (commit) {
            new GameSparks.Api.Requests.LogEventRequest()
                .SetEventKey("SetStriker")
                .SetEventAttribute("Character", charString)
                .Send((LogEventResponse x) => {
                });
        }

        SendTeamMessage("CHAR_SELECT:" + localID + ":" + charString + (commit ? ":1" : ":0"));
    }

    public delegate void CharSelect(int playerNumber, string userId, PlayerInfo.Strikers character, bool commit);
    public static event CharSelect OnCharSelect;

    public delegate void TeamSelect(int playerNumber, string userId, int teamSelected, bool teamLocked);
    public static event TeamSelect OnTeamSelect;

    /// <summary>
    /// Broadcasts "TEAM_SELECT:&lt;id&gt;:&lt;team&gt;:&lt;0|1&gt;", so team 2 locked is
    /// "TEAM_SELECT:abc:2:1".
    /// </summary>
    public void SetCharSelectTeam(int teamIWantToSelect, bool teamLocked) {
        SendTeamMessage("TEAM_SELECT:" + localID + ":" + teamIWantToSelect + (teamLocked ? ":1" : ":0"));
    }

    public delegate void StageSelect(int arenaIndex);
    public static event StageSelect OnStageSelect;

    public delegate void JoinScreen(GameManager.GameMode gameMode, bool is2v2, LobbyUI.SelectionPanels screen);
    public static event JoinScreen OnJoinScreen;

    public delegate void LeaveScreen();
    public static event LeaveScreen OnLeaveScreen;

    public delegate void PlayerSceneStatusChanged(string userID, bool inLobby);
    public static event PlayerSceneStatusChanged OnPlayerSceneStatusChanged;

    private void ChallengeMessage(GameSparks.Api.Messages.ChallengeIssuedMessage _message) {
        // Issued and waiting challenges take the same path into the invite queue.
        if (AddPartyRequest(_message.Challenge.ShortCode, _message.Challenge.ChallengeId, _message.Challenge.Challenger.Name, _message.Challenge.Challenger.Id)) {
            return;
        }
    }

    private void ChallengeWaitingMessage(GameSparks.Api.Messages.ChallengeWaitingMessage _message) {
        if (AddPartyRequest(_message.Challenge.ShortCode, _message.Challenge.ChallengeId, _message.Challenge.Challenger.Name, _message.Challenge.Challenger.Id)) {
            return;
        }
    }

    private void TeamMessage(TeamChatMessage _message) {
        string chatMessage = _message.Message;
        TeamMessage(_message.FromId, chatMessage);
    }

    public delegate void RecTeamMessage(string userId, string msg);
    public static event RecTeamMessage OnTeamMessage;

    public delegate void KickEvent(string userID);
    public static event KickEvent OnKick;


    /// <summary>
    /// Party protocol: the text is split on ':' and the first field selects the command; the
    /// branches read fixed positions, so a message needs the fields this class's senders write.
    /// </summary>
    void TeamMessage(string source, string msg) {
        string[] elems = msg.Split(new char[] { ':' });
        if (elems[0] == "JOIN") {
            // JOIN makes this client queue for matchmaking with its current funMode.
            RandomMatchmaking(this.funMode);
        }
        else if (elems[0] == "REMOVE_FROM_PARTY") {
            // A kick naming the local player resets it to a solo party with no leader; any other
            // id is removed and the party reloaded after 1 s; OnKick fires in both cases.
            if (localID == elems[1]) {
                ClearParty();
                inParty = false;
                partyLeader = string.Empty;
                RefreshNoPartyLeader();
            }
            else {
                party.RemoveAll(p => p.userId == elems[1]);
                RefreshParty(1);
            }
            if (OnKick != null)
                OnKick(elems[1]);
        }
        else if (elems[0] == "CHANGE_LEADER") {
            // CHANGE_LEADER carries two extra fields, retry and wait times, only when the old
            // leader was queuing; the new leader then clears its queue state and withdraws the
            // party from the queue.
            partyLeader = elems[1];
            RefreshNoPartyLeader();
            RefreshParty(1);
            if(isPartyLeader()) {
                if (elems.Length >= 4) {
                    ResetQueueState();
                    WithdrawMatchmaking();
                }
            }
        }
        else if (elems[0] == "SCREEN_JOIN") {
            // Format "SCREEN_JOIN:<id>:<panel>:<mode>:<1v1 or 2v2>"; the sender's own echo is
            // ignored, any panel other than CHAR_SELECT means stage select, and an unknown mode
            // stays PLAY_ONLINE_NORMAL.
            if (OnJoinScreen != null && elems[1] != GetLocalID()) {
                LobbyUI.SelectionPanels p = elems[2] == "CHAR_SELECT" ? LobbyUI.SelectionPanels.CHAR_SELECT : LobbyUI.SelectionPanels.STAGE_SELECT;
                GameManager.GameMode m = GameManager.GameMode.PLAY_ONLINE_NORMAL;
                if (elems[3] == "QUICK")
                    m = GameManager.GameMode.PLAY_ONLINE_NORMAL;
                else if (elems[3] == "RANKED")
                    m = GameManager.GameMode.PLAY_ONLINE_RANKED;
                else if (elems[3] == "CUSTOM")
                    m = GameManager.GameMode.PLAY_ONLINE_CUSTOM;
                bool is2v2 = elems[4] == "2v2";
                OnJoinScreen(m, is2v2, p);
            }
        }
        else if (elems[0] == "SCREEN_LEAVE") {
            if (OnLeaveScreen != null && elems[1] != GetLocalID()) {
                OnLeaveScreen();
            }
        }
        else if (elems[0] == "CHAR_SELECT") {
            // Reported with the sender's index in the party list, so a sender not in the list is
            // ignored; the last field is 1 for committed.
            if (OnCharSelect != null) {
                for (int i = 0; i < party.Count; i++) {
                    if (party[i].userId == elems[1]) {
                        int commit = int.Parse(elems[3]);
                        bool bCommit = false;
                        if (commit == 1)
                            bCommit = true;
                        OnCharSelect(i, elems[1], PlayerInfo.StrikerStringToEnum(elems[2]), bCommit);
                        break;
                    }
                }
            }
        }
        else if(elems[0] == "TEAM_SELECT") {
            if (OnTeamSelect != null) {
                for (int i = 0; i < party.Count; i++) {
                    if (party[i].userId == elems[1]) {
                        int teamSelected = int.Parse(elems[2]);
                        int commit = int.Parse(elems[3]);
                        bool bCommit = false;
                        if (commit == 1)
                            bCommit = true;
                        OnTeamSelect(i, elems[1], teamSelected, bCommit);
                        break;
                    }
                }
            }
        }
        else if (elems[0] == "STAGE_SELECT") {
            // Stage changes from other members pass the arena index through; the local echo is
            // ignored.
            if (OnStageSelect != null && elems[1] != GetLocalID()) {
                int arenaIndex = int.Parse(elems[2]);
                OnStageSelect(arenaIndex);
            }
        }
        else if (elems[0] == "UPDATE_PLAYER_SCENE") {
            // Updates the sender's lobby flag from "1" or another value and reports it; messages
            // naming the local player are skipped.
            if (OnPlayerSceneStatusChanged != null) {
                for (int i = 0; i < party.Count; i++) {
                    if (party[i].userId == elems[1] && elems[1] != GetLocalID()) {
                        int val = int.Parse(elems[2]);
                        bool inLobby = false;
                        if (val == 1)
                            inLobby = true;
                        party[i].isInLobby = inLobby;
                        OnPlayerSceneStatusChanged(party[i].userId, inLobby);
                        break;
                    }
                }
            }
        }
        else if (elems[0] == "UPDATE_PARTY") {
            RefreshParty(0.5f);
        }
        else if (elems[0] == "PING") {
            // Receivers read field 2 of "PING:1:<1 or 0>" as the sender's in-lobby flag; a ping
            // from a member that had timed out raises OnReconnect, and a ping from the leader
            // clears the leader entry's no-leader mark.
            if (party != null) {
                bool partyLeaderInSource = false;
                if (source == partyLeader)
                    partyLeaderInSource = true;
                foreach (PartyMember pb in party) {
                    if (pb.userId == source) {
                        pb.lastPing = Time.time;
                        pb.isInLobby = elems[2] == "1" ? true : false;

                        if(pb.timeoutNotify && OnReconnect != null) {
                            OnReconnect(pb.userId);
                        }

                        pb.timeoutNotify = false;
                        if(partyLeaderInSource)
                            pb.notifiedNoPartyLeader = false;
                    }
                }
            }
        }
        else if (elems[0] == "NO_LEADER") {
            // The sender reports that it lost the leader, so this member checks whether every
            // non-leader agrees and a takeover is due.
            if (party != null) {
                PartyMember pb = GetPartyMemberByID(source);
                if (pb != null)
                    pb.notifiedNoPartyLeader = true;
            }
            CheckLeaderOnline();
        }
        else {
            // Any other command is handed to OnTeamMessage unparsed.
            if (OnTeamMessage != null)
                OnTeamMessage(source, msg);
        }
    }

    /// <summary>
    /// Sends to the team named after the current leader; with no leader set the team id is just
    /// ".party".
    /// </summary>
    public void SendTeamMessage(string msg) {
        new GameSparks.Api.Requests.SendTeamChatMessageRequest()
            .SetMessage(msg)
            .SetTeamId(partyLeader + ".party")
            .Send((x) => {
            });
    }

    /// <summary>
    /// Clears every member's no-leader mark, so a takeover needs fresh reports after each leader
    /// change.
    /// </summary>
    public void RefreshNoPartyLeader() {
        if(party != null) {
            foreach(PartyMember pb in party) {
                pb.notifiedNoPartyLeader = false;
            }
        }
        if (partyLeader == localID) {
            firstInvite = false;
        }
    }

    public void KickPlayer(string playerID) {
        // A non-leader may only remove itself; asking to kick the leader instead marks the local
        // player as having lost the leader and runs the takeover check.
        if(playerID != localID && !isPartyLeader()) {
            if (isPartyLeader(playerID)) {
                PartyMember pb = GetPartyMemberByID(localID);
                if (pb != null) {
                    pb.notifiedNoPartyLeader = true;
                    CheckLeaderOnline();
                }
            }
            return;
        }
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("RemovePlayerByID")
            .SetEventAttribute("PlayerID", playerID == null ? localID : playerID)
            .Send((LogEventResponse x) => {
                RemovePlayerSent(x, playerID);
            });
        if (party != null) {
            party.RemoveAll(p => playerID == p.userId);
            // Removing oneself leaves a solo party in which the local player is leader.
            if (playerID == localID) {
                ClearParty();
                partyLeader = localID;
            }
        }
        RefreshParty(0.5f);
    }

    /// <summary>
    /// Unforced changes need the local player to lead and no pending invites; the 10 s throttle
    /// starts at the request, so a call at 50 s blocks further calls until 60 s unless the reply
    /// succeeds first.
    /// </summary>
    public void ChangeLeader(string newLeaderID, bool force) {
        if (Time.time - changingPartyLeaderTime < 10.0f)
            return;
        if (!isPartyLeader() && !force) {
            SetNetworkState(NetworkState.FAIL_NOT_LEADER);
            return;
        }
        if (!force) {
            foreach (PartyMember p in party) {
                if(p.status == InviteStatus.INVITE_PENDING) {
                    SetNetworkState(NetworkState.FAIL_INVITES_PENDING);
                    return;
                }
            }
        }

        var changePartyLeaderRequest = new GameSparks.Api.Requests.LogEventRequest();
        // A forced change uses a separate server event and skips the leader and pending-invite
        // checks.
        if(force) {
            changePartyLeaderRequest = changePartyLeaderRequest
                .SetEventKey("ForceChangePartyLeader")
                .SetEventAttribute("PlayerID", newLeaderID);
        } else {
            changePartyLeaderRequest = changePartyLeaderRequest
                .SetEventKey("ChangePartyLeader")
                .SetEventAttribute("PlayerID", newLeaderID);
        }
        changePartyLeaderRequest
            .Send((response) => {
                if (!response.HasErrors) {
                    partyLeader = newLeaderID;
                    RefreshParty(1);
                    changingPartyLeaderTime = 0.0f;
                    string msg = "CHANGE_LEADER:" + newLeaderID;
                    // While queuing, the retry and wait times ride along so the new leader can
                    // take over the queue.
                    if (queueState == QueueState.WAIT) {
                        msg += ":" + retryTime + ":" + waitTime;
                    }
                    SendTeamMessage(msg);
                }
            });
        changingPartyLeaderTime = Time.time;
    }

    public delegate void PartyUpdate();
    public static event PartyUpdate OnPartyUpdate;

    /// <summary>
    /// Rebuilds the party from the first team the server returns, keeping names, ping times and
    /// flags of members already known by id, then appends local pending invites.
    /// </summary>
    void RefreshParty() {
        new GameSparks.Api.Requests.GetTeamRequest()
            .SetTeamId(partyLeader + ".party")
            .Send((ret) => {
                if (ret.HasErrors) {
                    SetNetworkState(NetworkState.FAIL_PARTY);
                }
                else {
                    bool foundMe = false;
                    List<PartyMember> newParty = new List<PartyMember>();
                    foreach (GetTeamResponse._Team t in ret.Teams) {
                        GSEnumerable<GetTeamResponse._Team._Player> players = t.Members;
                        foreach (GetTeamResponse._Team._Player p in players) {
                            PartyMember pb = new PartyMember();
                            pb.status = InviteStatus.INVITE_ACCEPTED;
                            pb.displayName = p.DisplayName;
                            pb.userId = p.Id;
                            pb.character = PlayerInfo.Strikers.NONE;
                            pb.lastPing = Time.time;
                            pb.timeoutNotify = false;
                            pb.isInLobby = true;
                            pb.notifiedNoPartyLeader = false;
                            foreach(PartyMember pb2 in party) {
                                if(pb2.userId == pb.userId) {
                                    pb.userName = pb2.userName;
                                    pb.lastPing = pb2.lastPing;
                                    pb.timeoutNotify = pb2.timeoutNotify;
                                    pb.notifiedNoPartyLeader = pb2.notifiedNoPartyLeader;
                                    break;
                                }
                            }
                            newParty.Add(pb);
                            if (p.Id == localID) {
                                foundMe = true;
                            }
                        }
                        // Only the first returned team is read.
                        break;
                    }
                    foreach (PartyMember pb2 in party) {
                        if (pb2.status == InviteStatus.INVITE_PENDING) {
                            newParty.Add(pb2);
                        }
                    }
                    bool partyChanged = CheckIfPartyChanged(newParty, party);

                    // The new list is kept only when it contains the local player and someone
                    // else; otherwise the player drops back to a solo party with no leader.
                    if (foundMe && newParty.Count > 1) {
                        party = newParty;
                        inParty = true;

                        if (OnPartyUpdate != null)
                            OnPartyUpdate();
                    }
                    else {
                        ClearParty();
                        inParty = false;
                        partyLeader = string.Empty;
                        if (OnPartyUpdate != null)
                            OnPartyUpdate();
                    }
                    // Any change in membership sends the lobby's online panel back to its main
                    // menu.
                    if(partyChanged && LobbyManager.instance != null) {
                        LobbyManager.instance.uiManager.onlinePanel.ForceMainMenu();
                    }
                }
            });
    }

    /// <summary>
    /// Compares membership by user id in both directions, ignoring order and status: [a, b] against
    /// [b, a] is unchanged, [a, b] against [a] is changed.
    /// </summary>
    bool CheckIfPartyChanged(List<PartyMember> newParty, List<PartyMember> oldParty) {
        foreach(PartyMember pb in newParty) {
            PartyMember p = oldParty.Find(_p => _p.userId == pb.userId);
            if(p == null) {
                return true;
            }
        }

        foreach (PartyMember pb in oldParty) {
            PartyMember p = newParty.Find(_p => _p.userId == pb.userId);
            if (p == null) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Runs a takeover only when every non-leader has reported losing the leader, and only the
    /// member with the lowest id by string comparison acts, so one member forces leadership; with
    /// flagged members "b" and "a", member "a" takes over.
    /// </summary>
    void CheckLeaderOnline() {
        string lowestId = string.Empty;
        bool foundOnlyLeader = true;
        foreach (PartyMember pb in party) {
            if (pb.userId == partyLeader)
                continue;
            if (!pb.notifiedNoPartyLeader) {
                foundOnlyLeader = false;
                break;
            }

            int comp = lowestId.CompareTo(pb.userId);
            if (lowestId == string.Empty || comp > 0) {
                lowestId = pb.userId;
            }
        }
        if(foundOnlyLeader && lowestId == localID) {
            ChangeLeader(localID, true);
        }
    }

    // Need the new GS IDs
    void UpdatePartyFromGS(GameSparks.Api.Responses.LogEventResponse response) {
        // The server party comes as slots "0" to "3"; for each accepted member the slots are
        // scanned up to the first missing one, and a platform id match rewrites the member, any
        // matching playing PlayerInfo and the friend entry with the new ids.
        GSData _party = response.ScriptData.GetGSData("party");
        string _partyLeader = response.ScriptData.GetString("partyLeader");
        foreach (PartyMember pb in party) {
            if(pb.status == InviteStatus.INVITE_ACCEPTED) {
                for(int i=0; i<maxPartyMembers; i++) {
                    GSData p = _party.GetGSData(i.ToString());
                    if(p != null) {
                        string platformId = p.GetString("platformId");
                        if(pb.platformId == platformId) {
                            string userID = p.GetString("id");
                            string displayName = p.GetString("displayName");
                            string userName = p.GetString("userName");
                            foreach(PlayerInfo player in GameManager.instance.PlayersPlaying) {
                                if(player.userID == pb.userId || player.userID == pb.platformId) {
                                    player.userID = userID;
                                    player.userDisplayName = displayName;
                                    player.userName = userName;
                                }
                            }
                            pb.userId = userID;
                            pb.displayName = displayName;
                            pb.userName = userName;
                            Friend f = friendList.Find(x => x.platformId == platformId);
                            if(f != null) {
                                f.userId = userID;
                                f.userName = userName;
                                f.displayName = displayName;
                            }
                            break;
                        }
                    } else {
                        break;
                    }
                }
            }
        }

        // The leader is replaced by the server's value even when no member matched.
        partyLeader = _partyLeader;
    }

    /// <summary>
    /// Each call schedules its own delayed refresh, so several calls close together each send a
    /// request.
    /// </summary>
    void RefreshParty(float time) {
        IEnumerator coroutine = RefreshPartyCR(time);
        StartCoroutine(coroutine);
    }

    IEnumerator RefreshPartyCR(float time) {
        yield return new WaitForSeconds(time);
        RefreshParty();
    } 

    /// <summary>
    /// Throws KeyNotFoundException for a peer id MatchFound never stored.
    /// </summary>
    public MatchPeerData GetPeerData(int peerId) {
        return matchPeerData[peerId];
    }

    public void RandomMatchmaking(int funMode) {
        // Queueing is refused while a match is found or playing, after a matchmaking failure until
        // the state is reset, and while a retry countdown is running.
        if( state == NetworkState.FAIL_MATCHMAKING || state == NetworkState.STATE_MATCHFOUND || state == NetworkState.STATE_PLAY)
            return;
        if (retryTime > 0.0f)
            return;
        if (queueState != QueueState.WAIT) {
            RandomMatchmakingReal(funMode);
        }
        else {
            RandomMatchmakingReal(funMode);
        }
    }

    /// <summary>
    /// Sends FindMatch and handles the immediate reply; later queue updates arrive through
    /// ScriptMessage.
    /// </summary>
    void RandomMatchmakingReal(int funMode) {
        SetNetworkState(NetworkState.STATE_MATCHMAKING);

        var findMatchRequest = new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("FindMatch");
        if (autoJoinMode == ELORating.RankType.NONE) {
            findMatchRequest.SetEventAttribute("MatchType", "Unranked1vs1");
        }
        else if (autoJoinMode == ELORating.RankType.UNRANKED_2VS2) {
            findMatchRequest.SetEventAttribute("MatchType", "Unranked2vs2");
        }
        else if (autoJoinMode == ELORating.RankType.RANKED_1VS1) {
            findMatchRequest.SetEventAttribute("MatchType", "Ranked1vs1");
        }
        else if (autoJoinMode == ELORating.RankType.RANKED_2VS2) {
            findMatchRequest.SetEventAttribute("MatchType", "Ranked2vs2");
        }
        findMatchRequest.SetEventAttribute("FunMode", funMode);
        findMatchRequest
            .Send((response) => {
                if (!response.HasErrors) {
                    string status = response.ScriptData.GetString("Status");

                    // Pending answers start a retry countdown at 90% of the server's recommended
                    // time, so 10 s becomes 9 s, and record queue statistics for the UI.
                    if (status == "Pending") {
                        // A pending reply that arrives after a match was found is ignored, the
                        // queue is marked as matched and the player is withdrawn from the queue.
                        if(state == NetworkState.STATE_MATCHFOUND || state == NetworkState.STATE_PLAY) {
                            Debug.LogError("Got a match pending although a match has already been found, so skip the rest...");
                            retryTime = waitTime = 0.0f;
                            lastWaitTimeReceived = Time.time;
                            queueState = QueueState.MATCH;
                            RazerStrikers.MatchFound();
                            WithdrawMatchmaking();
                            return;
                        }
                        retryTime = response.ScriptData.GetFloat("RecommendedRetryTime").Value*0.9f;
                        waitTime = response.ScriptData.GetFloat("TimeWaiting").Value;
                        avgWaitTime = response.ScriptData.GetFloat("AvgWaitTime").Value;
                        eloWindowSize = response.ScriptData.GetFloat("ELOWindowSize").Value;
                        SetQueueState(QueueState.WAIT, "Pending");
                        SetNetworkState(NetworkState.STATE_WAITMATCH);
                        lastWaitTimeReceived = Time.time;
                    }
                    else if (status == "MatchFound") {
                        
                    }
                    else {
                        // Any other status marks the queue failed and sets FAIL_MATCHMAKING, which
                        // blocks further matchmaking until the network state is reset.
                        Debug.LogError("FindMatch error: " + status);
                        SetQueueState(QueueState.FAILED);
                        SetNetworkState(NetworkState.FAIL_MATCHMAKING, status);
                    }
                }
                else {
                    Debug.LogError("FindMatch error: " + response.Errors.JSON.ToString());
                }
            });
    }

    /* Only the host do this */
    public void CustomGame(List<string> playerIDs, List<int> teams, List<string> characters, int arena, int funMode) {
        // The same guards as RandomMatchmaking apply before a custom match is requested.
        if (state == NetworkState.FAIL_MATCHMAKING || state == NetworkState.STATE_MATCHFOUND || state == NetworkState.STATE_PLAY)
            return;
        if (retryTime > 0.0f)
            return;
        SetNetworkState(NetworkState.STATE_MATCHMAKING, string.Empty);

        // The players, teams and characters lists are sent as given and are paired up by index.
        var customMatch = new GameSparks.Api.Requests.LogEventRequest()
        .SetEventKey("CreateCustomMatch")
        .SetEventAttribute("players", playerIDs)
        .SetEventAttribute("teams", teams)
        .SetEventAttribute("characters", characters)
        .SetEventAttribute("arena", arena)
        .SetEventAttribute("funMode", funMode);
        customMatch.Send((response) => {
            if (!response.HasErrors) {
                string status = response.ScriptData.GetString("Status");
                if (status == "Pending") {
                    if (state == NetworkState.STATE_MATCHFOUND || state == NetworkState.STATE_PLAY) {
                        Debug.LogError("Got a match pending although a match has already been found, so skip the rest...");
                        retryTime = waitTime = 0.0f;
                        lastWaitTimeReceived = Time.time;
                        WithdrawMatchmaking();
                        return;
                    }
                    retryTime = response.ScriptData.GetFloat("RecommendedRetryTime").Value*0.9f;
                    waitTime = response.ScriptData.GetFloat("TimeWaiting").Value;
                    avgWaitTime = response.ScriptData.GetFloat("AvgWaitTime").Value;
                    eloWindowSize = response.ScriptData.GetFloat("ELOWindowSize").Value;
                    SetQueueState(QueueState.WAIT, "Pending");
                    SetNetworkState(NetworkState.STATE_WAITMATCH);
                    lastWaitTimeReceived = Time.time;
                }
                else if (status == "MatchFound") {

                }
                else {
                    Debug.LogError("FindMatch error: " + status);
                    SetQueueState(QueueState.FAILED);
                    SetNetworkState(NetworkState.FAIL_MATCHMAKING, status);
                }
            }
        });
    }

    /// <summary>
    /// Server messages drive the queue: MatchFound sets up the match, MatchPending updates queue
    /// statistics, and QueueWithdraw cancels a running wait.
    /// </summary>
    void ScriptMessage(ScriptMessage _message) {
        if(_message.ExtCode == "MatchFound") {
            SetNetworkState(NetworkState.STATE_MATCHFOUND, string.Empty);
            MatchFound(_message.Data);
        }
        else if(_message.ExtCode == "MatchPending") {
            GSData status = _message.Data;
            // Only a report under 5 s re-bases the local clock; later reports replace waitTime but
            // keep the earlier base in queueWaitTime.
            waitTime = status.GetFloat("TimeWaiting").Value;
            if (waitTime < 5.0f)
                lastWaitTimeReceived = Time.time;
            avgWaitTime = status.GetFloat("AvgWaitTime").Value;
            eloWindowSize = status.GetFloat("ELOWindowSize").Value;
            SetQueueState(QueueState.WAIT, "Pending");
            SetNetworkState(NetworkState.STATE_WAITMATCH);
        }
        else if(_message.ExtCode == "QueueWithdraw") {
            // A waiting queue is reported CANCELLED first, then any non-NONE queue is reset and
            // the network state recomputed.
            if(queueState == QueueState.WAIT)
                SetQueueState(QueueState.CANCELLED, string.Empty);
            if (queueState != QueueState.NONE) {
                ResetQueueState();
                ResetNetworkState();
            }
        }
    }

    /// <summary>
    /// Priority: not logged on gives FAIL_NO_NETWORK, then version failure, then disabled server,
    /// then STATE_AUTH_OK if not queuing; any other queue state leaves the current state untouched.
    /// </summary>
    public void ResetNetworkState() {
        if (loggedOn) {
            if (_fail_version) {
                SetNetworkState(NetworkState.FAIL_VERSION);
            } else if (_disabled) {
                SetNetworkState(NetworkState.FAIL_DISABLED);
            } else if (queueState == QueueState.NONE || queueState == QueueState.CANCELLED) {
                SetNetworkState(NetworkState.STATE_AUTH_OK);
            }
        }
        else {
            SetNetworkState(NetworkState.FAIL_NO_NETWORK);
        }
    }

    /// <summary>
    /// The match data holds parallel lists indexed by peer; every list must have at least as many
    /// entries as peerIDs, and entry i of each list describes peerIDs[i].
    /// </summary>
    void MatchFound(GSData data) {
        SoundManager.instance.QueueWarning();
        List<int> peerIDs = data.GetIntList("peerIDs");
        List<int> teams = data.GetIntList("teams");
        List<int> numbersOnTeam = data.GetIntList("numbersOnTeam");
        List<string> characters = data.GetStringList("characters");
        List<string> names = data.GetStringList("names");
        List<string> players = data.GetStringList("players");
        List<GSData> ratings = data.GetGSDataList("ratings");
        for (int i = 0; i < peerIDs.Count; i++) {
            matchPeerData[peerIDs[i]] = new MatchPeerData();
            matchPeerData[peerIDs[i]].team = teams[i];
            matchPeerData[peerIDs[i]].numberOnTeam = numbersOnTeam[i];
            matchPeerData[peerIDs[i]].character = PlayerInfo.StrikerStringToEnum(characters[i]);
            matchPeerData[peerIDs[i]].displayName = names[i];
            matchPeerData[peerIDs[i]].userId = players[i];
            matchPeerData[peerIDs[i]].rating = new ELORating();
            matchPeerData[peerIDs[i]].rating.Parse(ratings[i]);
        }
        string matchType = data.GetString("matchType");
        // The match type sets game mode and team size; "Custom" counts as 2v2 when more than two
        // characters are listed, so four characters give 2v2, and an unknown type leaves both
        // unchanged.
        if (matchType == "Unranked1vs1") {
            GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_NORMAL;
            GameManager.instance.is2v2 = false;
        }
        else if (matchType == "Ranked1vs1") {
            GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_RANKED;
            GameManager.instance.is2v2 = false;
        }
        else if (matchType == "Unranked2vs2") {
            GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_NORMAL;
            GameManager.instance.is2v2 = true;
        }
        else if (matchType == "Ranked2vs2") {
            GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_RANKED;
            GameManager.instance.is2v2 = true;
        }
        else if (matchType == "Custom") {
            GameManager.instance.gameMode = GameManager.GameMode.PLAY_ONLINE_CUSTOM;
            GameManager.instance.is2v2 = characters.Count > 2;
        }

        int? funModeData = data.GetInt("funMode");
        if (funModeData.HasValue) {
            funMode = funModeData.Value;
        } else {
            funMode = 0;
        }


        // ResetQueueState sets the queue to NONE and the lighting to Idle right after the MATCH
        // event, so MatchFound is called again to leave the match-found lighting on.
        SetQueueState(QueueState.MATCH, "MatchFound");
        ResetQueueState();
        RazerStrikers.MatchFound();
        matchId = data.GetString("matchID");
        // The match data is handed to RemoteCtrl before the state becomes STATE_PLAY.
        RemoteCtrl.Instance.SwitchToRT(data);
        SetNetworkState(NetworkState.STATE_PLAY, string.Empty);
    }

    /// <summary>
    /// One modifier is sent for winner, loser and draw; an empty match id falls back to the last
    /// online matchId.
    /// </summary>
    public void MatchEnd(int winningTeam, float eloModifier, string _matchID = "") {
        string modifier = eloModifier.ToString();
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("UpdateRating")
            .SetEventAttribute("ModifierWinner", modifier)
            .SetEventAttribute("ModifierLoser", modifier)
            .SetEventAttribute("ModifierDraw", modifier)
            .SetEventAttribute("MatchID", _matchID == string.Empty ? matchId : _matchID)
            .SetEventAttribute("Winner", winningTeam)
            .Send((response) => {
                if (response.HasErrors) {
                    SetNetworkState(NetworkState.STATE_MATCH_END_FAIL, "Can't update rankings!");
                }
                else {
                    SetNetworkState(NetworkState.STATE_MATCH_END_OK);

                    UpdateRating(localID, eloRating);
                }
            });
        // Runs at once, before the reply; the reply then sets STATE_MATCH_END_OK or
        // STATE_MATCH_END_FAIL, which is the state left afterwards.
        ResetNetworkState();
    }

    /// <summary>
    /// Fetches a player's ratings and parses them into the given object when the reply arrives;
    /// errors and empty replies are only logged.
    /// </summary>
    void UpdateRating(string playerID, ELORating dest) {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("GetRatings")
            .SetEventAttribute("PlayerID", playerID)
            .Send((responseELO) => {
                if (!responseELO.HasErrors) {
                    if (responseELO.ScriptData != null) {
                        GSData ratings = responseELO.ScriptData.GetGSData("Ratings");
                        dest.Parse(ratings);
                    }
                    else {
                        Debug.LogError("Can't retrieve ELO rating for player " + playerID + ": response empty!");
                    }
                }
                else {
                    Debug.LogError("Can't retrieve ELO rating for player " + playerID + "!");
                }
            });
    }

    /// <summary>
    /// A failed withdraw is reported as FAILED_CANCEL while queued, a successful one as CANCELLED
    /// while waiting, and the local queue is reset in both cases.
    /// </summary>
    public void WithdrawMatchmaking() {
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("WithdrawFromQueue")
            .Send((response) => {
                if(response.HasErrors) {
                    if(queueState != QueueState.NONE)
                        SetQueueState(QueueState.FAILED_CANCEL, "WithdrawFromQueue");
                } else {
                    if(queueState == QueueState.WAIT)
                        SetQueueState(QueueState.CANCELLED, "WithdrawFromQueue");
                }
                ResetQueueState();
            });
    }

    /// <summary>
    /// Registers a local match on the server with each player's character and team and the chosen
    /// arena; localMatchID stays empty until a reply with a "MatchID" arrives.
    /// </summary>
    public void RegisterLocalMatch() {
        List<PlayerInfo> players = GameManager.instance.PlayersPlaying;
        int numberOnTeam = 0;
        List<GSData> allPlayers = new List<GSData>();
        foreach (PlayerInfo p in players) {
            GSData data = new GSData(new Dictionary<string, object>
                { { "character", p.selectedCharString },
                    { "team", p.team }
                });
            allPlayers.Add(data);
            numberOnTeam++;
        }
        localMatchID = string.Empty;
        new GameSparks.Api.Requests.LogEventRequest()
            .SetEventKey("AddLocalMatch")
            .SetEventAttribute("arena", (int)GameManager.instance.stageInfo.selectedArena)
            .SetEventAttribute("players", allPlayers)
            .Send((resp) => {
                if (resp.HasErrors) {
                    Debug.LogError("Failed to register local match: " + resp.JSONString);
                }
                else {
                    if (resp.ScriptData.ContainsKey("MatchID")) {
                        localMatchID = resp.ScriptData.GetString("MatchID");
                    }
                }
            });
    }

    void Update() {
        // Steam callbacks are pumped here once per frame.
        if(SteamManager.Initialized)
            Steamworks.SteamAPI.RunCallbacks();
        
        if (partyRequests.Count > 0) {
            // Queued invites wait while the lobby shows the local play, online play or main menu
            // screens, and the presentation countdown only runs outside them.
            if (LobbyManager.instance && LobbyManager.instance.uiManager.currentScreen != LobbyUI.MenuScreens.PLAY_LOCAL_SCREEN && LobbyManager.instance.uiManager.currentScreen != LobbyUI.MenuScreens.PLAY_ONLINE_SCREEN && LobbyManager.instance.uiManager.currentScreen != LobbyUI.MenuScreens.MAIN_MENU_SCREEN)
            {
                if (timeToInvitePresent > 0.0f)
                    timeToInvitePresent -= Time.deltaTime;
                else {
                    if (partyRequests != null) {
                        foreach (PartyRequest p in partyRequests) {
                            // The scan stops while an invite is on screen or on reaching a request
                            // already processed; processed requests are removed after the scan.
                            if (inviteRaised)
                                break;
                            if (p.processed == false) {
                                // Joined players decline automatically, and auto-accept accepts
                                // without asking.
                                if (inParty) {
                                    new GameSparks.Api.Requests.DeclineChallengeRequest()
                                        .SetChallengeInstanceId(p.challengeId)
                                        .SetMessage("AlreadyInParty")
                                        .Send((x) => {
                                        });
                                    p.processed = true;
                                }
                                else if (autoAcceptInvite) {
                                    AcceptPartyRequest(p.challengeId, p.sourceName, p.sourceId);
                                    p.processed = true;
                                }
                                else {
                                    // A player who already has others in their party declines this
                                    // request and drops the whole queue.
                                    if (party != null && party.Count > 1) {
                                        DeclinePartyRequest(p.challengeId, p.sourceName, p.sourceId);
                                        partyRequests.Clear();
                                        break;
                                    } else {
                                        // Raises one invite for the UI and holds the slot until
                                        // the player answers or the invite is withdrawn.
                                        if (OnInvite != null && !p.inviteRaised) {
                                            OnInvite(p.challengeId, p.sourceName, p.sourceId);
                                            p.inviteRaised = true;
                                            inviteRaised = true;
                                        }
                                    }
                                }
                            }
                            else {
                                break;
                            }
                        }
                        partyRequests.RemoveAll(pr => pr.processed == true);
                    }
                }
            }
        }
        if(queueState == QueueState.WAIT) {
            // Only the party leader counts down and resends FindMatch; other members wait for the
            // leader's queue.
            if(isPartyLeader() && retryTime > 0.0f) {
                retryTime -= Time.deltaTime;
                if(retryTime <= 0.0f) {
                    RandomMatchmaking(funMode);
                }
            }
        }
        if(party != null) {
            // Pings only when a leader is set: "PING:1:1" in the lobby scene and "PING:1:0"
            // elsewhere; a member that lost the leader repeats NO_LEADER with each ping.
            if ((Time.time - lastPingSent) > keepAlive && partyLeader != string.Empty) {
                string ping_msg = "PING";

                ping_msg += ":1";
                if (SceneManager.GetActiveScene().name == "LobbyScene") {
                    ping_msg += ":1";
                }
                else {
                    ping_msg += ":0";
                }
                SendTeamMessage(ping_msg);
                lastPingSent = Time.time;
                PartyMember me = GetPartyMemberByID(GetLocalID());
                if(me != null) {
                    if(me.notifiedNoPartyLeader) {
                        SendTeamMessage("NO_LEADER");
                    }
                }
            }

            // At most one timeout is raised per frame because of the break, and timeoutNotify
            // stops repeats until that member pings again.
            foreach (PartyMember pb in party) {
                if (pb.userId == GetLocalID())
                    continue;
                if (pb.timeoutNotify)
                    continue;
                float delta = Time.time - pb.lastPing;
                if (delta > timeoutTime) {
                    if (OnTimeout != null)
                        OnTimeout(pb.userId);
                    pb.timeoutNotify = true;
                    break;
                }
            }
        }
        
        // Every 15 s each Steam friend's in-game status is compared with its GameSparks flag, and
        // any mismatch forces an immediate GameSparks poll.
        crossMatchSteamFriends -= Time.deltaTime;
        if(crossMatchSteamFriends <= 0.0f) {
            crossMatchSteamFriends = 15.0f;
            if(friendList != null && SteamManager.Initialized) {
                foreach (Friend friend in friendList) {
                    if (friend.source == FriendSource.FRIEND_STEAM) {
                        bool newonline = _SteamIsOnline(friend.platformId);
                        if (newonline != friend.gsOnline)
                            updateFriendListOnline = -1.0f;
                    }
                }
            }
        }
        // While RemoteCtrlSE.networkEnable is true the countdown stays at 0, so the poll runs on
        // the first frame it turns false and then waits 120 s.
        updateFriendListOnline -= Time.deltaTime;
        if(updateFriendListOnline <= 0.0f) {
            updateFriendListOnline = 0.0f;
            if(!RemoteCtrlSE.networkEnable) {
                UpdateOnlineStateFriendList();
                updateFriendListOnline = 120.0f;
            }
        }

        // Fires the deferred friend list event at most once per frame.
        if(friendListUpdate) {
            if(OnFriendListUpdate != null)
                OnFriendListUpdate();
            friendListUpdate = false;
        }
    }

    /// <summary>
    /// Gives an empty id when there is no instance, so callers can compare without a null check.
    /// </summary>
    public static string GetLocalID() {
        if (!Instance)
            return string.Empty;
        return Instance.localID;
    }

    public static string GetUsername() {
        return Instance.userName;
    }


    public static string GetDisplayName() {
        return Instance.userDisplayName;
    }

    /// <summary>
    /// Without an argument, no party counts as leading; with one, it checks whether that user is
    /// the leader.
    /// </summary>
    public static bool isPartyLeader(string userID = null) {
        if (userID == null) {
            if (Instance.partyLeader == string.Empty)
                return true;
            return Instance.partyLeader == Instance.localID;
        } else {
            return Instance.partyLeader == userID;
        }
    }
    /// <summary>
    /// The fixed leader value "xxxxNULLPARTYLEADERxxxx" always gives false; otherwise the leader or
    /// a solo player commands.
    /// </summary>
    public static bool isCommandingPlayer {
        get {
            if (Instance.partyLeader == "xxxxNULLPARTYLEADERxxxx")
                return false;
            return isPartyLeader() || GetPartyCount() < 2;
        }
    }

    /// <summary>
    /// Matches any entry by user id, pending invites included.
    /// </summary>
    public static bool PlayerIsOnParty(string userId) {

        List<PartyMember> partyChecker = GetParty();

        foreach (PartyMember p in partyChecker) {
            if (p.userId == userId)
                return true;
        }
        return false;
    }

    /// <summary>
    /// A party counts only with more than one entry, and not when all the extra entries are pending
    /// invites.
    /// </summary>
    public static bool isOnParty {
        get {
            if (!Instance)
                return false;
            if (Instance.party != null && Instance.party.Count > 1) {
                if (hasPendingInvitations == true && hasActualMembers == false)
                    return false;

                return true;
            }
            return false;
        }
    }
    public static bool isLogged {
        get {
            if (!Instance)
                return false;
            return Instance.loggedOn;
        }
    }
    public static bool isLogging {
        get {
            if (!Instance)
                return false;
            return Instance.loginCR != null;
        }
    }
    /// <summary>
    /// Any entry not accepted counts, whether pending, declined or timed out.
    /// </summary>
    public static bool hasPendingInvitations {
        get {
            var p = GetParty();
            if (p == null)
                return false;

            bool pending = false;
            foreach (PartyMember member in p) {
                if (member.status != InviteStatus.INVITE_ACCEPTED) {
                    pending = true;
                }
            }
            return pending;
        }
    }

    public static PartyMember GetPartyMemberByID(string i) {
        if (Instance.party != null) {
            return Instance.party.Find(p => p.userId == i);
        }
        return null;
    }

    /// <summary>
    /// True when someone other than the local player has accepted.
    /// </summary>
    public static bool hasActualMembers {
        get {
            bool found = false;
            var p = GetParty();
            foreach (PartyMember member in p) {
                if (member.status == InviteStatus.INVITE_ACCEPTED && member.userId != NetworkLobby.GetLocalID())
                    found = true;
            }
            return found;
        }
    }
    /// <summary>
    /// Pending invites are skipped; every other entry, the local player included, must be flagged
    /// as in the lobby.
    /// </summary>
    public static bool areAllPartyMembersInLobby {
        get {
            var p = GetParty();
            foreach (PartyMember member in p) {
                if (member.status == NetworkLobby.InviteStatus.INVITE_PENDING)
                    continue;
                if (!member.isInLobby) {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Removes null entries from the live list before returning it, so callers get the list itself,
    /// not a copy.
    /// </summary>
    public static List<PartyMember> GetParty() {
        if (NetworkLobby.Instance.party != null) {
            NetworkLobby.Instance.party.RemoveAll(x => x == null);
            return NetworkLobby.Instance.party;
        }
        return null;
    }

    public static bool IsFriend(string userId) {
        if (!Instance)
            return false;
        foreach (Friend friend in Instance.friendList) {
            if (friend.userId == userId) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts every entry, pending invites included, and reports 1 when there is no instance or
    /// party.
    /// </summary>
    public static int GetPartyCount() {
        if (Instance == null)
            return 1;
        if (Instance.party == null)
            return 1;
        return Instance.party.Count;
    }

    public static List<Friend> GetFriendList() {
        return NetworkLobby.Instance.friendList;
    }

    /// <summary>
    /// The local id returns the local avatar; others are matched by GameSparks id or platform id,
    /// and null comes back when no friend matches.
    /// </summary>
    public static Sprite GetAvatarForUserID(string userID) {
        if (userID == GetLocalID()) {
            return Instance.localAvatar;
        }
        if (Instance.friendList == null)
            return null;
        if (Instance.friendList.Count == 0)
            return null;
        foreach (Friend f in Instance.friendList) {
            if (f.userId == userID || f.platformId == userID) {
                return f.sprite;
            }
        }
        return null;
    }

    public delegate void GroupCharSelectLeave();
    public static event GroupCharSelectLeave OnGroupCharSelectLeave;

    void OnApplicationQuit() {
        // Leaving on quit goes through KickPlayer with the local id, which every member may do for
        // itself.
        KickPlayer(localID);
    }

    public delegate void Reconnect(string usedId);
    public static event Reconnect OnReconnect;
    public delegate void Timeout(string usedId);
    public static event Timeout OnTimeout;

    /// <summary>
    /// Marks the player logged off and recovers by scene: during a loading screen an online match
    /// is dropped and the game returns to the main menu after 2 s; in the lobby it withdraws from
    /// the queue, logs in again and returns to the main menu; in an online stage the local peer is
    /// marked disconnected and the match is forfeited.
    /// </summary>
    void HandleDisconnect(string reason) {
        bool alreadyLoggedOn = loggedOn;
        loggedOn = false;

        
        if (LoadingScreen.s_loadingScreen.isLoading()) {
            if (GameManager.instance.isOnlinePlay && alreadyLoggedOn) {
                RemoteCtrl.Disconnect("Failed to connect on loading: " + reason);
                LoadingScreen.SetMessage(LocalizationManager.Get("FAILED_CONNECT_SELF"));
                LoadingScreen.ForceMainMenu(2.0f);
            }
        }
        else {
            if (SceneManager.GetActiveScene().name == "LobbyScene") {
                WithdrawMatchmaking();
                Login();
                if (LobbyManager.instance.uiManager.currentScreen != LobbyUI.MenuScreens.MAIN_MENU_SCREEN)
                    LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, new Vector2(1.0f, 0.0f));

            }
            else if (SceneManager.GetActiveScene().name == "StageScene" && GameManager.instance.gameMode != GameManager.GameMode.PLAY_LOCAL) {
                RemoteCtrl.Peer localPeer = RemoteCtrl.GetPeer(RemoteCtrl.localPeerId);
                localPeer.connected = false;
                RemoteCtrlSE.Instance.AnotherPlayerForfeitMatch(reason);
            }
        }
        

    }


}
