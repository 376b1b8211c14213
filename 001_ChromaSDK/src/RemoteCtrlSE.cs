/*
 * Adds the game's match logic on top of the RemoteCtrl real-time base. CustomAwake registers extra
 * message attributes, event handlers and one question handler. Server packets in ServerRecData and
 * peer events in the Remote* handlers are replayed as local weapon, obstacle, power-up and
 * character actions, and static Notify/Local methods pack local actions for other peers. Each
 * replay is wrapped in PushNetworkEnable(false)/PopNetworkEnable so the game code it calls does
 * not broadcast the action again, and Update clears that stack every frame. SwitchToRT stores the
 * arena choice and hooks level loading so obstacle and spawner lists are uploaded, while Update
 * runs a disconnect watchdog and a periodic latency report.
 */
using GameSparks.Api.Responses;
using GameSparks.RT;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works as a singleton through Instance, which CustomAwake assigns. Most static helpers read
/// Instance or the shared static send flag rather than per-object state.
/// </summary>
public class RemoteCtrlSE : RemoteCtrl
{
    /// <summary>
    /// Multiplier for the radius of a character's "SlowMoTrigger" CircleCollider2D. It is applied
    /// once, when OnPlayerConnect first adds NetworkObject_Character. For example, 1.5 turns a
    /// radius of 2 into 3, and 1 leaves it unchanged.
    /// </summary>
    public float slowmoHitboxScale = 1f;

    /// <summary>
    /// True only when Instance exists, the local peer exists and is connected, and the push/pop
    /// send flag is on. GetNetworkName uses it to decide whether a peer id goes into generated
    /// names.
    /// </summary>
    public static bool networkEnable
    {
        get
        {
            if (!Instance)
            {
                return false;
            }
            if (Instance.localPeer == null)
            {
                return false;
            }
            return Instance.localPeer.connected && _networkEnable;
        }
    }

    /// <summary>
    /// Assigned at the end of CustomAwake. GetArenaSelected and GetArenaSeed read it directly, so
    /// they need an awake instance.
    /// </summary>
    public static RemoteCtrlSE Instance = null;

    /// <summary>
    /// Attribute ids handed out by NetworkDefs.AddAttribute in CustomAwake. Until then they keep
    /// the default 0.
    /// </summary>
    public static uint SPAWN_VALKYRIE_PATCH_POSITION;
    public static uint SPAWN_VALKYRIE_PATCH_ANGLE;
    /// <summary>
    /// Id of the first per-stat attribute. SyncStats reads stat i at STAT_SYNC_START + i, so the
    /// stat attributes registered in CustomAwake must receive consecutive ids in stat order.
    /// </summary>
    public static uint STAT_SYNC_START;

    public static uint PLAYER_MESSAGE;

    /// <summary>
    /// Gate for outgoing events. Static senders return early when it is false, and it is false
    /// while a remote action is being replayed.
    /// </summary>
    static bool _networkEnable = true;
    /// <summary>
    /// Saved previous values for PushNetworkEnable/PopNetworkEnable. Update and the local player's
    /// connect clear it and reset the flag to true, so a push left without its pop cannot keep
    /// sending off beyond the current frame.
    /// </summary>
    static Stack<bool> _networkEnableList = new Stack<bool>();
    /// <summary>
    /// One counter shared by both GetNetworkName overloads. It grows on every call, so two calls
    /// never produce the same suffix during a run.
    /// </summary>
    static int gNetworkIDs = 0;

    /// <summary>
    /// Ensures OnArenaReset is subscribed to StageInfo.OnLevelLoaded only once. Disconnect_Impl
    /// unsubscribes it and clears this flag.
    /// </summary>
    private bool registeredReset = false;

    /// <summary>
    /// Holds -1 until SwitchToRT reads the server value. GetArenaSelected maps -1, like any other
    /// unknown index, to its default arena.
    /// </summary>
    private int arenaSelected = -1;
    private int arenaSeed;
    /// <summary>
    /// A value of 0 means no disconnect is pending. Otherwise it holds the Time.time when a peer
    /// dropped or silence was detected, and Update turns that into a forfeit after more than one
    /// second.
    /// </summary>
    private float timeOfDisconnect = 0f;
    /// <summary>
    /// Seconds accumulated from Time.deltaTime since the last latency check. A report is attempted
    /// once it passes 30, and the value then returns to 0.
    /// </summary>
    private float lastLatencyUpdate = 0f;
    /// <summary>
    /// Maps a damage id to the Time.time of the last handled MESSAGE_OBSTACLE_HIT, so repeated
    /// packets for the same hit are dropped.
    /// </summary>
    Dictionary<float, float> obstacleCollisions = new Dictionary<float, float>();
    /// <summary>
    /// Same duplicate filter for MESSAGE_OBSTACLE_DIE, keyed by death id. An id of -1 is never
    /// stored here.
    /// </summary>
    Dictionary<float, float> obstacleDeaths = new Dictionary<float, float>();

    /// <summary>
    /// Must run NetworkDefs.Init before any AddAttribute call. The handler names registered here
    /// have to match the names the sender methods pass to ThrowEvent, for example "shoot" in
    /// LocalShoot.
    /// </summary>
    protected override void CustomAwake()
    {
        NetworkDefs.Init();
        SPAWN_VALKYRIE_PATCH_POSITION = NetworkDefs.AddAttribute(NetworkDefs.MESSAGE_EVENT, "spawn_valkyrie_patch_position", NetworkDefs.AttrType.VEC3);
        SPAWN_VALKYRIE_PATCH_ANGLE = NetworkDefs.AddAttribute(NetworkDefs.MESSAGE_EVENT, "spawn_valkyrie_patch_angle", NetworkDefs.AttrType.FLOAT);

        // The first stat is registered on its own so its returned id can be kept as the base. The
        // loop below then adds stats 1 through MAX-1 directly after it.
        STAT_SYNC_START = NetworkDefs.AddAttribute(NetworkDefs.MESSAGE_EVENT, "Stat" + PlayerInfo.PlayerStats.NEAR_MISS.ToString(), NetworkDefs.AttrType.FLOAT);
        for (int i = 1; i < (int)PlayerInfo.PlayerStats.MAX; ++i)
        {
            NetworkDefs.AddAttribute(NetworkDefs.MESSAGE_EVENT, "Stat" + ((PlayerInfo.PlayerStats)i).ToString(), NetworkDefs.AttrType.FLOAT);
        }

        PLAYER_MESSAGE = NetworkDefs.AddAttribute(NetworkDefs.MESSAGE_EVENT, "player_message_string", NetworkDefs.AttrType.STRING);

        // Each string names a remote event. The delegate receives the sender's peer id and the
        // StructuredData built by the matching Notify/Local method.
        AddEventHandler("shoot", RemoteShoot);
        AddEventHandler("trigger_special", RemoteTriggerSpecial);
        AddEventHandler("hit_player", RemoteHitPlayer);
        AddEventHandler("block_player", RemoteBlockPlayer);
        AddEventHandler("notify_death", RemoteNotifyDeath);
        AddEventHandler("slow_motion", RemoteSlowMotion);
        AddEventHandler("hit_weapon", RemoteHitWeapon);
        AddEventHandler("confirm_hit", RemoteConfirmHit);
        AddEventHandler("deny_hit", RemoteDenyHit);
        AddEventHandler("spawn_valkyrie_patch", SpawnValkyriePatch);
        AddEventHandler("sync_stats", SyncStats);
        AddEventHandler("player_message", PlayerMessageReceived);
        AddEventHandler("streamer_event", StreamerEventRecieved);
        // "continue" questions are answered by Question_Continue with this client's ready state.
        AddQuestionHandler("continue", Question_Continue);
        timeOfDisconnect = 0f;
        // Set last, so static helpers see an instance only after all attributes and handlers
        // exist.
        Instance = this;
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Called when the lobby hands over to the real-time session. It records arena selection and
    /// seed for GetArenaSelected and GetArenaSeed, and hooks level loading for arena uploads.
    /// </summary>
    public override void SwitchToRT(GameSparks.Core.GSData data)
    {
        base.SwitchToRT(data);
        // The data must carry "arenaSelect", because the explicit cast of the nullable result
        // throws when the key is missing. "arenaSeed" below is optional, and when it is absent the
        // previous seed is kept.
        arenaSelected = (int)data.GetInt("arenaSelect");
        var s = data.GetInt("arenaSeed");
        if (s != null)
        {
            arenaSeed = s.Value;
        }
        // Subscribes only once per session, so repeated switches do not upload the arena several
        // times per level load.
        if (!registeredReset)
        {
            registeredReset = true;
            StageInfo.OnLevelLoaded += OnArenaReset;
        }
        // Restarts the latency timer, so the first report comes about 30 seconds after switching.
        lastLatencyUpdate = 0;
    }

    /// <summary>
    /// Runs the base update, a disconnect watchdog, a periodic latency report, and a per-frame
    /// reset of the send flag.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        // Once the session has ended, nothing below runs, which also stops the watchdog from
        // forfeiting twice.
        if (connectionState == ConnectionState.END) { return; }

        // The watchdog runs only in a playing scene with a StageManager, in READY state, more than
        // 10 seconds after matchStartTime was set, and only while the stage allows forfeiting.
        if (GameManager.instance.isPlayingScene() && StageManager.instance && connectionState == ConnectionState.READY && Time.time - matchStartTime > 10 &&
            matchStartTime > 0 && StageManager.instance.CanForfeit())
        {
            // A pending disconnect becomes a forfeit once more than one second has passed and the
            // match is still ONGOING. For example, a drop at 100.0 forfeits on the first frame
            // after 101.0. Setting END afterwards stops further checks.
            if (timeOfDisconnect > 0)
            {
                if (Time.time - timeOfDisconnect > 1)
                {
                    if (StageManager.instance.matchState == StageManager.MatchState.ONGOING)
                    {
                        AnotherPlayerForfeitMatch("There was a disconnect detected!");
                        connectionState = ConnectionState.END;
                        timeOfDisconnect = 0;
                    }
                }
            }
            else
            {
                // No peer message for over 30 seconds is treated like a disconnect. It only marks
                // the time, and the forfeit follows on a later frame through the branch above.
                if (Time.time - lastPeerMessageReceivedTime > 30)
                {
                    timeOfDisconnect = Time.time;
                    ServerLog("No data received for 30 seconds...");
                }
            }
        }

        lastLatencyUpdate += Time.deltaTime;
        // A report also needs a local peer and a non-empty match id.
        if (lastLatencyUpdate > 30 && localPeer != null && matchId != string.Empty)
        {
            // only report when all peers are connected
            bool report = true;
            foreach (var p in peers.Values)
            {
                if (!p.connected)
                {
                    report = false;
                    break;
                }
            }

            if (report)
            {
                var request = new GameSparks.Api.Requests.LogEventRequest();
                request.SetEventKey("LogLatency");
                // Always fills four fixed slots, 1 to 4, with UDP and TCP latency in whole
                // milliseconds. For example, 0.0859 s becomes 85 after the cast truncates. The
                // local slot reports serverLatency as UDP and 0 as TCP, and slots without a peer
                // report 0.
                for (int i = 1; i <= 4; ++i)
                {
                    if (peers.ContainsKey(i))
                    {
                        var p = peers[i];
                        if (i != localPeer.peerId)
                        {
                            request.SetEventAttribute("latencyUDP" + p.peerId, (int)(p.latencyUDP * 1000));
                            request.SetEventAttribute("latencyTCP" + p.peerId, (int)(p.latencyTCP * 1000));
                        }
                        else
                        {
                            request.SetEventAttribute("latencyUDP" + p.peerId, (int)(serverLatency * 1000));
                            request.SetEventAttribute("latencyTCP" + p.peerId, 0);
                        }
                    }
                    else
                    {
                        request.SetEventAttribute("latencyUDP" + i, 0);
                        request.SetEventAttribute("latencyTCP" + i, 0);
                    }
                }
                request.SetEventAttribute("matchID", matchId);
                request.SetEventAttribute("reporterPeerId", localPeer.peerId);
                // The send is fire-and-forget, and only an error response is logged.
                request.Send((response) =>
                {
                    if (response.HasErrors)
                    {
                        Debug.LogError("Error reporting latency: " + response.JSONString);
                    }
                });
            }
            // Resets even when the report was skipped because a peer was disconnected, so the next
            // attempt waits another 30 seconds.
            lastLatencyUpdate = 0;
        }

        // Make sure network enable is correct
        _networkEnableList.Clear();
        // A push that was never popped is dropped here, so sending is back on by the next frame at
        // the latest.
        _networkEnable = true;
    }

    /// <summary>
    /// Level-load callback. Relies on the ConnectionState enum order: any state from CONNECTING up
    /// to, but not including, END uploads the new arena.
    /// </summary>
    private void OnArenaReset()
    {
        if (connectionState >= ConnectionState.CONNECTING && connectionState < ConnectionState.END)
        {
            UploadArenaData();
        }
    }



    /// <summary>
    /// Sends a log line, prefixed with the local peer id, reliably to peer 0 in slot 1. It does
    /// nothing outside online play.
    /// </summary>
    public static void ServerLog(string msg)
    {
        if (GameManager.instance.isOnlinePlay)
        {
            using (RTData customData = RTData.Get())
            {
                customData.SetString(1, "ClientLog (Peer=" + localPeerId + "): " + msg);
                GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_SERVER_LOG, GameSparksRT.DeliveryIntent.RELIABLE, customData, new int[] { 0 });
            }
        }
    }

    /// <summary>
    /// Logs the reason first, then lets the base tear down. It then detaches the arena callback so
    /// later level loads no longer upload, and resets the lobby's network state.
    /// </summary>
    public override void Disconnect_Impl(string reason)
    {
        ServerLog("Player " + localPeerId + " disconnect: " + reason);
        base.Disconnect_Impl(reason);
        if (registeredReset)
        {
            StageInfo.OnLevelLoaded -= OnArenaReset;
            registeredReset = false;
        }
        NetworkLobby.Instance.ResetNetworkState();
    }

    /// <summary>
    /// Sends the loaded stage's obstacles and power-up spawners to peer 0 as two reliable packets,
    /// then lets ArenaEvents upload its own data. Each listed object gets a NetworkObject owned by
    /// peer 0 and carrying its prefs id, which is the id server packets use to find it with
    /// NetworkObject.Find.
    /// </summary>
    void UploadArenaData()
    {
        // With no stage loaded, nothing is sent at all, including the ArenaEvents data.
        if (GameManager.instance.stageInfo.currentLoadedStage == null)
        {
            return;
        }
        Obstacle[] obstacles = GameManager.instance.stageInfo.currentLoadedStage.GetComponentsInChildren<Obstacle>();
        if (obstacles != null)
        {
            using (RTData customData = RTData.Get())
            {
                int count = 0;
                // Packet layout: slot 1 holds the count, and from slot 2 each obstacle takes six
                // slots: id, destructible flag, HP, revivable flag, and revive interval min and
                // max in milliseconds. For example, the second obstacle starts at slot 8 and the
                // third at slot 14.
                uint DATA_OBSTACLE = 2;
                foreach (Obstacle o in obstacles)
                {
                    NetworkObjectPrefs netprefs = o.GetComponent<NetworkObjectPrefs>();
                    if (netprefs)
                    {
                        // Objects still carrying the placeholder id are neither sent nor counted,
                        // so the slots stay contiguous and the count matches.
                        if (netprefs.networkID == "NEED_TO_SETUP_A_NAME")
                        {
                            Debug.LogError("Need to setup a name for the obstacle for network support!");
                            continue;
                        }

                        customData.SetString(DATA_OBSTACLE, netprefs.networkID);
                        customData.SetFloat(DATA_OBSTACLE + 1, o.isDestructible ? 1 : 0);
                        customData.SetFloat(DATA_OBSTACLE + 2, o.HP);
                        customData.SetFloat(DATA_OBSTACLE + 3, o.isRevivable ? 1 : 0);
                        // The revive interval is converted from seconds to milliseconds, so 2.5 is
                        // sent as 2500.
                        customData.SetFloat(DATA_OBSTACLE + 4, o.reviveInterval.x * 1000);
                        customData.SetFloat(DATA_OBSTACLE + 5, o.reviveInterval.y * 1000);
                        DATA_OBSTACLE += 6;

                        NetworkObject netobj = o.GetComponent<NetworkObject>();
                        if (!netobj)
                        {
                            netobj = o.gameObject.AddComponent<NetworkObject>();
                        }
                        netobj.ownerPeerID = 0;
                        netobj.networkID = netprefs.networkID;
                        netobj.dataUpdateTimerScale = 0f;
                        netobj.interpolationSpeed = 0.3f;
                        netobj.notifyDestroy = false;
                        count++;
                    }

                }
                // The count is written after the loop, once the number of objects actually sent is
                // known.
                customData.SetFloat(1, count);
                GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_OBSTACLE_LIST, GameSparksRT.DeliveryIntent.RELIABLE, customData, new int[] { 0 });
            }
        }

        PupSpawner[] pupSpawners = GameManager.instance.stageInfo.currentLoadedStage.GetComponentsInChildren<PupSpawner>();
        if (pupSpawners != null)
        {
            using (RTData customData = RTData.Get())
            {
                int count = 0;
                // Spawner records vary in length: id, spawn interval min and max in milliseconds,
                // the number n of power-up prefabs, then n power-up type codes. For example, a
                // spawner with two prefabs takes six slots, so the next one starts six slots
                // later.
                uint DATA_PUP_SPAWN = 2;
                foreach (PupSpawner p in pupSpawners)
                {
                    NetworkObjectPrefs netprefs = p.GetComponent<NetworkObjectPrefs>();
                    if (netprefs)
                    {
                        if (netprefs.networkID == "NEED_TO_SETUP_A_NAME")
                        {
                            Debug.LogWarning("Need to setup a name for the pupSpawner for network support!");
                            continue;
                        }


                        customData.SetString(DATA_PUP_SPAWN, netprefs.networkID);
                        DATA_PUP_SPAWN++;
                        customData.SetFloat(DATA_PUP_SPAWN, p.pupSpawnInterval.x * 1000);
                        DATA_PUP_SPAWN++;
                        customData.SetFloat(DATA_PUP_SPAWN, p.pupSpawnInterval.y * 1000);
                        DATA_PUP_SPAWN++;
                        customData.SetFloat(DATA_PUP_SPAWN, p.pupsToSpawn.Length);
                        DATA_PUP_SPAWN++;
                        for (int i = 0; i < p.pupsToSpawn.Length; ++i)
                        {
                            // Each prefab in pupsToSpawn is expected to carry a PowerUp component,
                            // whose type is sent as a float code.
                            PowerUp pwr = p.pupsToSpawn[i].GetComponent<PowerUp>();
                            customData.SetFloat(DATA_PUP_SPAWN, (int)pwr.powerUpType);
                            DATA_PUP_SPAWN++;
                        }

                        NetworkObject netobj = p.GetComponent<NetworkObject>();
                        if (!netobj)
                        {
                            netobj = p.gameObject.AddComponent<NetworkObject>();
                        }
                        netobj.ownerPeerID = 0;
                        netobj.networkID = netprefs.networkID;
                        netobj.dataUpdateTimerScale = 0f;
                        netobj.interpolationSpeed = 0.3f;
                        netobj.notifyDestroy = false;
                        count++;
                    }
                }
                customData.SetFloat(1, count);
                GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_PUPSPAWNER_LIST, GameSparksRT.DeliveryIntent.RELIABLE, customData, new int[] { 0 });
            }
        }

        // Arena events are uploaded last, after the obstacle and spawner lists.
        ArenaEvents arenaEvents = FindObjectOfType<ArenaEvents>();
        if (arenaEvents != null)
        {
            arenaEvents.UploadArenaData();
        }
    }

    /// <summary>
    /// Sends one arena event's name and timing to peer 0 in slots 1 to 4, using the same reliable
    /// delivery as the arena lists.
    /// </summary>
    public static void RegisterArenaEvent(string eventName, float timeToStart, float minTime, float maxTime)
    {
        using (RTData customData = RTData.Get())
        {
            customData.SetString(1, eventName);
            customData.SetFloat(2, timeToStart);
            customData.SetFloat(3, minTime);
            customData.SetFloat(4, maxTime);
            GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_ARENA_EVENT, GameSparksRT.DeliveryIntent.RELIABLE, customData, new int[] { 0 });
        }
    }


    /// <summary>
    /// Ends the match after a disconnect. It counts disconnected players per team and forces a
    /// result in favour of the team that lost fewer players. An open online pause panel is closed
    /// first.
    /// </summary>
    public void AnotherPlayerForfeitMatch(string reason)
    {
        ServerLog("Other player forfeited the match: " + reason);
        if (StageManager.instance.stageUI.pausePanelOnline != null)
        {
            StageManager.instance.stageUI.pausePanelOnline.PausePressed(false);
        }
        // Index 0 counts team 1 and index 1 counts team 2, so team numbers are expected to be 1 or
        // 2.
        int[] count = { 0, 0 };
        int ally_team = -1;
        foreach (var p in peers.Values)
        {
            if (!p.connected)
            {
                if (p.obj)
                {
                    var c = p.obj.GetComponent<Character>();
                    if (c)
                    {
                        count[c.pInfo.team - 1]++;
                    }
                    // ally_team ends up as the displayPlayerNumber of the last disconnected peer
                    // found, whether or not that peer still has an object.
                    ally_team = p.obj.GetComponent<Character>().pInfo.displayPlayerNumber;
                }
                else
                {
                    // find the player info object for the teammate who quit
                    var infos = GameManager.instance.PlayersPlaying;
                    // Without a spawned object, the player is matched by team and number on team,
                    // so no team count is added for that peer.
                    foreach (var info in infos)
                    {
                        if (info.team == p.team && info.playerNumberOnTeam == p.numberOnTeam)
                        {
                            ally_team = info.displayPlayerNumber;
                            break;
                        }
                    }
                }
            }
        }
        // Equal counts, including none at all, end with result 0. For example, counts {0, 1} mean
        // team 2 lost more players, giving result 1, while {1, 0} gives result 2.
        if (count[0] == count[1])
        {
            StageManager.instance.ForceMatchEnd(0, ally_team);
        }
        else if (count[0] < count[1])
        {
            RazerStrikers.VictoryBlue();
            StageManager.instance.ForceMatchEnd(1, ally_team);
        }
        else
        {
            RazerStrikers.VictoryRed();
            StageManager.instance.ForceMatchEnd(2, ally_team);
        }
    }

    /// <summary>
    /// Spawns the player for a newly connected peer from its lobby data. The local peer gets
    /// PCController and others get RemoteController, and the character and its target are
    /// registered as network objects owned by that peer.
    /// </summary>
    protected override void OnPlayerConnect(int peerId)
    {
        // A peer that is already connected returns early, so a repeated connect event does not
        // create a second player.
        if (peers[peerId].connected)
        {
            return;
        }

        base.OnPlayerConnect(peerId);
        var peerLobbyData = NetworkLobby.Instance.GetPeerData(peerId);
        var playerInfo = GameManager.instance.CreateRemotePlayer(peerId, peerLobbyData.team, peerLobbyData.numberOnTeam, peerLobbyData.userId, peerLobbyData.displayName);
        playerInfo.selectedCharacter = peerLobbyData.character;
        playerInfo.namedSkin = string.Empty;

        if (peerId == localPeerId)
        {
            playerInfo.InstantiateCharacter(typeof(PCController));

            // reset client sync flags
            _networkEnableList.Clear();
            _networkEnable = true;
        }
        else
        {
            playerInfo.InstantiateCharacter(typeof(RemoteController));
        }


        // NetworkObject_Character is added only once, so the slow-motion trigger is scaled once
        // and not compounded by later connects. The character's network id is the player's user
        // id.
        var character = playerInfo.GetComponentInChildren<Character>();
        if (character)
        {
            var go = character.gameObject;
            var netobj = go.GetComponent<NetworkObject_Character>();
            if (!netobj)
            {
                netobj = go.AddComponent<NetworkObject_Character>();
                netobj.remoteController = playerInfo.charController as RemoteController;
                foreach (Transform child in go.transform)
                {
                    if (child.name == "SlowMoTrigger")
                    {
                        CircleCollider2D slowMoCollider = child.GetComponent<CircleCollider2D>();
                        if (slowMoCollider)
                        {
                            slowMoCollider.radius = slowMoCollider.radius * RemoteCtrlSE.Instance.slowmoHitboxScale;
                        }
                    }
                }
            }
            netobj.ownerPeerID = peerId;
            netobj.networkID = playerInfo.userID;
            netobj.dataUpdateTimerScale = 0;
            // Turns on state history, which RemoteHitPlayer needs for its WasBlocking and WasHit
            // checks at a past server time.
            character.FSM.EnableHistory();
        }

        var target = playerInfo.GetComponentInChildren<Target>();
        if (target)
        {
            var go = target.gameObject;
            var netobj = go.GetComponent<NetworkObject>();
            if (!netobj)
            {
                netobj = go.AddComponent<NetworkObject>();
            }
            netobj.ownerPeerID = peerId;
            // The target's id is derived from the same user id with a "_Target" suffix, so peers
            // can find it without exchanging extra ids.
            netobj.networkID = playerInfo.userID + "_Target";
            netobj.dataUpdateTimerScale = 0;
            netobj.interpolationSpeed = 0.3f;
            netobj.positionInterpolation = 25000;
            netobj.notifyDestroy = false;
        }

        peers[peerId].obj = character.gameObject;

        // The arena is uploaded again on every player connect.
        UploadArenaData();
    }

    /// <summary>
    /// Logs the local disconnect of a peer before the base handling.
    /// </summary>
    protected override void PlayerDC_Internal(int peer_id, string reason)
    {
        ServerLog("Local disconnect " + peer_id + ": " + reason);
        base.PlayerDC_Internal(peer_id, reason);
    }

    protected override void OnPlayerDC(int peerId)
    {
        // Read before the base handler runs, and the comparison below uses this earlier value.
        int localId = localPeerId;
        base.OnPlayerDC(peerId);
        // Only the first disconnect time is kept, so several drops do not push back the watchdog's
        // one-second forfeit.
        if (timeOfDisconnect == 0)
        {
            timeOfDisconnect = Time.time;
        }

        // A drop while connecting, or while still on the loading screen in READY, aborts to the
        // main menu instead of forfeiting. Setting END keeps Update from also forfeiting.
        if (connectionState == ConnectionState.CONNECTING || (connectionState == ConnectionState.READY && LoadingScreen.s_loadingScreen.isLoading()))
        {
            if (peerId == localId)
            {
                LoadingScreen.SetMessage(LocalizationManager.Get("FAILED_CONNECT_SELF"));
            }
            else
            {
                LoadingScreen.SetMessage(LocalizationManager.Get("FAILED_CONNECT"));
            }

            StartCoroutine(BackToMainMenuCR("Got info that player " + peerId + " disconnected"));
            connectionState = ConnectionState.END;
        }
    }

    protected override void MatchReady()
    {
        base.MatchReady();
    }

    /// <summary>
    /// Handles server packets by opcode and passes unknown opcodes to the base. The ready handshake
    /// is: CLIENT_READY makes this client answer START_COUNTDOWN_READY with its peer id, and the
    /// server's START_COUNTDOWN_READY then starts the match.
    /// </summary>
    protected override void ServerRecData(RTPacket packet)
    {
        if (packet.OpCode == NetworkDefs.MESSAGE_SERVER_CLIENT_READY)
        {
            Debug.Log("Server RecData: MESSAGE_SERVER_CLIENT_READY");
            using (RTData customData = RTData.Get())
            {
                customData.SetInt(1, localPeerId);
                GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_SERVER_START_COUNTDOWN_READY, GameSparksRT.DeliveryIntent.RELIABLE, customData, new int[] { 0 });
            }
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_SERVER_START_COUNTDOWN_READY)
        {
            Debug.Log("Server RecData: MESSAGE_SERVER_START_COUNTDOWN_READY");
            // matchStartTime starts the watchdog's 10-second grace period, and clearing
            // timeOfDisconnect discards drops seen during loading.
            matchStartTime = Time.time;
            timeOfDisconnect = 0;
            MatchReady();
            StartCountdown();
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_SERVER_READY_TIMEOUT)
        {
            Debug.Log("Server RecData: MESSAGE_SERVER_READY_TIMEOUT");
            // A timeout while loading returns to the menu, and one later in the match counts as a
            // forfeit.
            if (LoadingScreen.s_loadingScreen.isLoading())
            {
                LoadingScreen.SetMessage(LocalizationManager.Get("FAILED_CONNECT"));
                StartCoroutine(BackToMainMenuCR("Received message from server SERVER_READY_TIMEOUT"));
            }
            else
            {
                AnotherPlayerForfeitMatch("Received server ready timeout from server");
            }
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_OBSTACLE_HIT)
        {
            // Payload: 1 obstacle id, 2 weapon id (empty means no weapon), 3 damage, 4 headshot
            // flag, 5 optional obstacle HP, 6 damage id.
            RTData data = packet.Data;
            string oname = data.GetString(1);
            string wname = data.GetString(2);
            float damage = data.GetFloat(3).Value;
            bool headshot = data.GetFloat(4).Value == 1 ? true : false;
            float? obstacle_hp = data.GetFloat(5);
            float damage_id = data.GetFloat(6).Value;

            bool handle_hit = true;
            // A repeat of a damage id is ignored until 500 seconds of Time.time have passed. For
            // example, a hit handled at 12.0 and repeated at 20.0 gives 8 < 500, so it is dropped.
            if (obstacleCollisions.ContainsKey(damage_id))
            {
                float last_col_time = obstacleCollisions[damage_id];
                if (Time.time - last_col_time < 500)
                {
                    handle_hit = false;
                }
            }
            if (handle_hit)
            {
                // The time is recorded before the lookups, so a packet whose weapon or obstacle
                // cannot be found still blocks its repeats.
                obstacleCollisions[damage_id] = Time.time;
                NetworkObject weapon_obj = null;
                if (wname != string.Empty)
                {
                    weapon_obj = NetworkObject.Find(wname);
                    if (weapon_obj == null)
                    {
                        Debug.LogWarning("Could not find weapon " + wname + "!");
                        return;
                    }
                }
                NetworkObject obstacle_obj = NetworkObject.Find(oname);
                if (obstacle_obj == null)
                {
                    Debug.LogWarning("Could not find obstacle " + oname + "!");
                    return;
                }

                Weapon weapon = weapon_obj ? weapon_obj.GetComponentInParent<Weapon>() : null;
                NetworkObject weapon_hit = weapon ? weapon.GetComponentInChildren<NetworkObject>() : null;
                // Replays the hit locally without sending it back out. With a weapon, the weapon
                // runs its own obstacle collision; without one, the damage is applied directly
                // with a zero impulse.
                PushNetworkEnable(false);
                Obstacle obstacle = obstacle_obj.GetComponent<Obstacle>();
                if (weapon)
                {
                    weapon.ObstacleCollision(obstacle);
                }
                else
                {
                    obstacle.DamageObstacle(damage, Vector2.zero);
                }
                // The server's HP, when sent, overwrites whatever the local damage produced.
                if (obstacle_hp != null)
                {
                    obstacle.currentHP = obstacle_hp.Value;
                }
                PopNetworkEnable();
            }
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_OBSTACLE_DIE)
        {
            // Payload: 1 obstacle id, 2 impact vector, 3 death id, where -1 means no duplicate
            // tracking.
            RTData data = packet.Data;
            string oname = data.GetString(1);
            var impact = data.GetVector2(2).Value;
            float id = data.GetFloat(3).Value;

            bool handle_death = true;
            // Deaths with id -1 skip the filter and are never recorded, so each one is applied.
            // Other ids use the same 500-second window as hits.
            if (id != -1 && obstacleDeaths.ContainsKey(id))
            {
                float last_death_time = obstacleDeaths[id];
                if (Time.time - last_death_time < 500)
                {
                    handle_death = false;
                }
            }


            if (handle_death)
            {
                if (id != -1)
                {
                    obstacleDeaths[id] = Time.time;
                }
                // An obstacle that cannot be found is ignored silently.
                NetworkObject obstacle_obj = NetworkObject.Find(oname);
                if (obstacle_obj != null)
                {
                    Obstacle obstacle = obstacle_obj.GetComponent<Obstacle>();
                    PushNetworkEnable(false);
                    obstacle.Die(impact);
                    PopNetworkEnable();
                }
            }
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_OBSTACLE_REVIVE)
        {
            RTData data = packet.Data;
            string oname = data.GetString(1);
            // The revive is delayed by one second minus the server latency. For example, with a
            // latency of 0.12 it waits 0.88 seconds.
            StartCoroutine(ObstacleReviveCR(oname, 1f - serverLatency));
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_PUPSPAWNER_PREPARE_SPAWN)
        {
            RTData data = packet.Data;
            string pname = data.GetString(1);
            NetworkObject pup_obj = NetworkObject.Find(pname);
            PupSpawner pupSpawner = pup_obj.GetComponent<PupSpawner>();
            // The server sends the timer in milliseconds, so 2500 becomes 2.5 seconds here.
            pupSpawner.StartNewTimer(data.GetFloat(2).Value / 1000f);
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_PUPSPAWNER_SPAWN)
        {
            RTData data = packet.Data;
            string pname = data.GetString(1);
            NetworkObject pup_obj = NetworkObject.Find(pname);
            PupSpawner pupSpawner = pup_obj.GetComponent<PupSpawner>();
            // The type arrives as a float code and is cast to int and then to the enum. Slot 3 is
            // a string and slot 4 an integer passed on to Spawn.
            pupSpawner.Spawn((PowerUp.PowerUpType)(int)data.GetFloat(2).Value, data.GetString(3), (int)data.GetFloat(4).Value);
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_PUP_CATCH)
        {
            RTData data = packet.Data;
            string networkID = data.GetString(1);
            // A non-zero value means a weapon caught the power-up, so that weapon's HitPowerup
            // also runs after the power-up dies.
            float hitRuby = data.GetFloat(2).Value;
            string weapon = data.GetString(3);
            NetworkObject pup_obj = NetworkObject.Find(networkID);
            if (pup_obj)
            {
                PowerUp pup = pup_obj.GetComponent<PowerUp>();
                pup.Die();
                if (hitRuby != 0)
                {
                    NetworkObject weap_obj = NetworkObject.Find(weapon);
                    if (weap_obj)
                    {
                        Weapon weap = weap_obj.GetComponentInParent<Weapon>();
                        if (weap)
                        {
                            weap.HitPowerup();
                        }
                    }
                }
            }
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_READY_FOR_NEXT_ROUND)
        {
            RTData data = packet.Data;
            int readyCount = (int)data.GetFloat(1).Value;

            // A count of 0 means the round continues, so the counter is cleared and play resumes.
            // Any other value only updates the shown count.
            if (readyCount == 0)
            {
                StageManager.instance.stageUI.UpdateOnlineCounter(0);
                StageManager.instance.stageUI.ContinuePlaying();
            }
            else
            {
                StageManager.instance.stageUI.UpdateOnlineCounter(readyCount);
            }
        }
        else if (packet.OpCode == NetworkDefs.MESSAGE_ARENA_EVENT)
        {
            RTData data = packet.Data;
            string eventName = data.GetString(1);
            double timeToStart = data.GetDouble(2).Value;
            // The minimum time is truncated to int, so 2.9 becomes 2, while the start time and
            // maximum stay doubles.
            int minTime = (int)data.GetDouble(3).Value;
            double maxTime = data.GetDouble(4).Value;

            ArenaEvents arenaEvents = FindObjectOfType<ArenaEvents>();
            if (arenaEvents != null)
            {
                arenaEvents.TriggerArenaEventTimer(eventName, timeToStart, minTime, maxTime);
            }
        }
        else
        {
            base.ServerRecData(packet);
        }
    }

    /// <summary>
    /// Waits 3 seconds so the failure message stays readable, then disconnects. It returns to the
    /// main menu only if the loading screen is still up.
    /// </summary>
    IEnumerator BackToMainMenuCR(string reason)
    {
        // Show message for 3 seconds before going back to the main menu
        yield return new WaitForSeconds(3);
        RemoteCtrl.Disconnect(reason);
        if (LoadingScreen.s_loadingScreen.isLoading())
        {
            GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, 0f);
        }
    }

    /// <summary>
    /// Looks the obstacle up by id only after the wait, so one removed in the meantime is skipped.
    /// </summary>
    IEnumerator ObstacleReviveCR(string obstacle_name, float time)
    {
        yield return new WaitForSeconds(time);
        NetworkObject obstacle_object = NetworkObject.Find(obstacle_name);

        if (obstacle_object)
        {
            Obstacle obstacle = obstacle_object.GetComponent<Obstacle>();
            if (obstacle)
            {
                obstacle.Revive();
            }
        }
    }

    /// <summary>
    /// Resets the score panel and finishes the loading screen when the server starts the countdown.
    /// </summary>
    void StartCountdown()
    {
        StageManager.instance.stageUI.scorePanel.ResetUIValues();
        LoadingScreen.s_loadingScreen.WrapUpLoader();
    }

    /// <summary>
    /// Writes this client's StageUI ready state as an int into the answer and always reports the
    /// question as handled.
    /// </summary>
    bool Question_Continue(int id, string question, int question_source, StructuredData question_data, StructuredData output_data)
    {
        output_data.SetInt(NetworkDefs.ANSWER_CONTINUE_READY_STATE, (int)StageUI.instance.readyState);
        return true;
    }

    /// <summary>
    /// Sends the shooter's charge progress, charge time and cooldown with the weapon name, so
    /// RemoteShoot can reproduce the same shot. Nothing is sent while a remote action is being
    /// replayed.
    /// </summary>
    public static void LocalShoot(Character _char, string name, float delay)
    {
        if (_networkEnable)
        {
            StructuredData data = new StructuredData();
            data.SetFloat(NetworkDefs.CHARACTER_CHARGING1, _char.timeCharging);
            data.SetFloat(NetworkDefs.CHARACTER_CHARGING2, _char.chargeTime);
            data.SetString(NetworkDefs.WEAPON_NAME, name);
            data.SetFloat(NetworkDefs.WEAPON_COOLDOWN, _char.shootCooldown);
            ThrowEvent("shoot", data, delay, true);
        }
    }

    /// <summary>
    /// Sends the special's data string and animation flag. Like LocalShoot, it is silent while
    /// _networkEnable is false.
    /// </summary>
    public static void LocalTriggerSpecial(Character _char, float delay, bool triggerAnimations, string networkData)
    {
        if (_networkEnable)
        {
            StructuredData data = new StructuredData();
            data.SetString(NetworkDefs.SPECIAL_DATA, networkData);
            data.SetBool(NetworkDefs.TRIGGER_ANIMS, triggerAnimations);
            ThrowEvent("trigger_special", data, delay, true);
        }
    }

    /// <summary>
    /// Runs slow motion for the sender's character without re-broadcasting it, and returns 0.
    /// </summary>
    private float RemoteSlowMotion(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        Character _char = peers[peer_id].obj.GetComponentInChildren<Character>();
        if (_char)
        {
            PushNetworkEnable(false);
            StageManager.instance.RunSlowMotion(_char, true);
            PopNetworkEnable();
        }
        return 0;
    }

    /// <summary>
    /// Replays a peer's shot. A positive return is the retry time reported by the weapon socket
    /// when it cannot shoot yet; otherwise 0 is returned.
    /// </summary>
    private float RemoteShoot(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        // A shot from a peer whose character was never spawned ends the session.
        if (peers[peer_id].obj == null)
        {
            Debug.LogError("Unspawned character is shooting - Disconnect!");
            Disconnect("Unspawned character is shooting");
            return 0;
        }
        Character _char = peers[peer_id].obj.GetComponentInChildren<Character>();
        if (_char)
        {
            float retry = _char.wepSocket.NetworkGetShootRetryTime();
            if (retry > 0)
            {
                return retry;
            }
            PushNetworkEnable(false);
            // The local timeCharging and shootCooldown are saved and restored after the shot,
            // because Shoot reads the sender's values copied in below.
            float localChargeTime = _char.timeCharging;
            float localCooldown = _char.shootCooldown;
            _char.timeCharging = data.GetFloat(NetworkDefs.CHARACTER_CHARGING1);
            _char.chargeTime = data.GetFloat(NetworkDefs.CHARACTER_CHARGING2);
            _char.shootCooldown = data.GetFloat(NetworkDefs.WEAPON_COOLDOWN);
            string name = data.GetString(NetworkDefs.WEAPON_NAME);

            _char.wepSocket.Shoot(name);

            PopNetworkEnable();
            _char.timeCharging = localChargeTime;
            _char.shootCooldown = localCooldown;
        }
        return 0;
    }

    private float RemoteTriggerSpecial(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        string specialData = data.GetString(NetworkDefs.SPECIAL_DATA);
        bool triggerAnimations = data.GetBool(NetworkDefs.TRIGGER_ANIMS);
        Character _char = peers[peer_id].obj.GetComponentInChildren<Character>();
        if (_char)
        {
            // Special animation triggering is turned off for the duration of the call and set to
            // true afterwards.
            PushNetworkEnable(false);
            _char.triggerSpecialAnimation = false;
            _char.wepSocket.HandleOnPlayerSpecialButtonPressed(specialData);
            _char.triggerSpecialAnimation = true;
            PopNetworkEnable();
        }
        return 0;
    }

    /// <summary>
    /// Resolves another peer's hit report against the target's network history and answers it with
    /// confirm_hit, deny_hit or a block. The payload matches NotifyWeaponHitPlayer, and reports are
    /// ignored when the weapon is unknown or owned by the local peer.
    /// </summary>
    private float RemoteHitPlayer(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        string wname = data.GetString(NetworkDefs.WEAPON_NAME);
        string oname = data.GetString(NetworkDefs.WEAPON_TARGET_NAME);
        Vector2 impact = data.GetVector2(NetworkDefs.WEAPON_IMPACT_SPEED);
        bool headshot = data.GetBool(NetworkDefs.WEAPON_HEADSHOT);
        float damage = data.GetFloat(NetworkDefs.WEAPON_DAMAGE);
        Character.HitType type = (Character.HitType)data.GetInt(NetworkDefs.WEAPON_DAMAGE_TYPE);
        bool fromCollision = data.GetBool(NetworkDefs.HIT_FROM_COLLISION);
        double serverTime = data.GetDouble(NetworkDefs.HIT_SERVER_TIME);
        Vector3 position = data.GetVector3(NetworkDefs.HIT_POSITION);
        float radius = data.GetFloat(NetworkDefs.HIT_RADIUS);
        int damageId = (int)data.GetInt(NetworkDefs.DAMAGE_ID);

        NetworkObject wo = NetworkObject.Find(wname);
        if (wo == null)
        {
            return 0;
        }

        NetworkObject target = NetworkObject.Find(oname);
        Weapon weapon = wo.GetComponentInParent<Weapon>();
        Character ch = target.GetComponentInParent<Character>();

        if (wo.ownerPeerID != localPeerId)
        {
            if (wo)
            {
                wo.Resume();
            }

            PushNetworkEnable(false);
            // A weapon that is no longer harmful but has struck another weapon is denied, and the
            // weapon it struck is named, so the shooter replays that weapon collision.
            if (!weapon.isHarmful && weapon.weaponHit != null)
            {
                weapon.RemoveStuck();
                DenyHit(ch, peer_id, damageId, wname, weapon.weaponHit.networkObject.networkID);
            }
            else if (ch.networkHistory.WasBlocking(serverTime))
            {
                wo.targetTransform.position = position;
                weapon.RemoveStuck();
                ch.DoBlock(weapon, damage, impact);
                weapon.OnBlock(ch);
                // A temporary push to true inside the outer push to false lets exactly this one
                // notification out. The pop returns sending to false.
                PushNetworkEnable(true);
                NotifyWeaponBlock(weapon.gameObject, target.gameObject, position, impact, damage, false, false, true, damageId);
                PopNetworkEnable();
            }
            else
            {
                float speedAtFrame;
                if (ch.WasHit(serverTime, position, radius, wname, out speedAtFrame))
                {
                    ch.GotHit(headshot, damage, impact, type, false, fromCollision, weapon, weapon.player, 0f, DamageType.Type.NORMAL, true);
                    // The sender's peer id goes out as reporter, so RemoteConfirmHit applies the
                    // answer only on that peer.
                    ConfirmHit(ch, peer_id, damageId, weapon.networkObject.networkID);
                }
                else
                {
                    // maybe we pushed the character back and missed, try calculate the shot with predicted future
                    float serverLatency = 0f;
                    if (weapon && weapon.networkObject)
                    {
                        var peer = peers[weapon.networkObject.ownerPeerID];
                        if (peer != null)
                        {
                            serverLatency = peer.latencyUDP;
                        }
                    }
                    if (serverLatency > 0)
                    {
                        var newServerPos = position + (impact.xyz() * serverLatency);
                        double newServerTime = serverTime + serverLatency * 1000;
                        if (newServerTime > GetServerTime())
                        {
                            newServerTime = GetServerTime();
                        }
                        if (ch.WasHit(newServerTime, newServerPos, radius, wname, out speedAtFrame))
                        {
                            ch.GotHit(headshot, damage, impact, type, false, fromCollision, weapon, weapon.player, 0f, DamageType.Type.NORMAL, true);
                            ConfirmHit(ch, peer_id, damageId, weapon.networkObject.networkID);
                        }
                        else
                        {
                            DenyHit(ch, peer_id, damageId, wname,string.Empty);
                            weapon.RemoveStuck();
                            weapon.DenyHit(ch);
                        }
                    }
                    else
                    {
                        DenyHit(ch, peer_id, damageId, wname, string.Empty);
                        weapon.DenyHit(ch);
                    }
                }
            }
            PopNetworkEnable();
        }
        return 0;
    }

    /// <summary>
    /// Replays a ground-trail patch at the sender's position and angle. It gives up quietly if the
    /// weapon or its WeaponGroundTrail cannot be found.
    /// </summary>
    private float SpawnValkyriePatch(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        string wname = data.GetString(NetworkDefs.WEAPON_NAME);
        NetworkObject wo = NetworkObject.Find(wname);
        if (wo == null)
        {
            return 0;
        }
        Weapon weapon = wo.GetComponentInParent<Weapon>();
        if (weapon == null)
        {
            return 0;
        }

        WeaponGroundTrail groundTrail = weapon.GetComponentInChildren<WeaponGroundTrail>();
        if (groundTrail == null)
        {
            return 0;
        }

        Vector3 position = data.GetVector3(RemoteCtrlSE.SPAWN_VALKYRIE_PATCH_POSITION);
        float angle = data.GetFloat(RemoteCtrlSE.SPAWN_VALKYRIE_PATCH_ANGLE);

        PushNetworkEnable(false);
        groundTrail.SpawnPatch(position, angle);
        PopNetworkEnable();

        return 0;
    }

    /// <summary>
    /// Applies a hit confirmation only on the peer named as reporter, and only when the named
    /// character is the sender's character. It sets that character's HP from the message and lets
    /// the weapon react, if its network object still exists.
    /// </summary>
    private float RemoteConfirmHit(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        int reporter_id = (int)data.GetInt(NetworkDefs.REPORTER_ID);
        if (reporter_id != localPeerId)
        {
            return 0f;
        }
        int damage_id = (int)data.GetInt(NetworkDefs.DAMAGE_ID);
        int new_hp = (int)data.GetInt(NetworkDefs.CURRENT_CHARACTER_HP);
        string weapon_name = data.GetString(NetworkDefs.WEAPON_NAME);
        Character character = peers[peer_id].obj.GetComponentInChildren<Character>();
        if (character == null)
        {
            return 0f;
        }
        string character_name = data.GetString(NetworkDefs.CHARACTER_ID);
        if (character_name != character.networkObject.networkID)
        {
            return 0f;
        }
        character.ConfirmHit(damage_id, new_hp);
        NetworkObject wepNet = NetworkObject.Find(weapon_name);
        Weapon weapon = null;
        if (wepNet != null)
        {
            weapon = wepNet.GetComponentInParent<Weapon>();
        }
        if (weapon)
        {
            weapon.ConfirmHit(character);
        }

        return 0f;
    }

    /// <summary>
    /// Undoes a hit that was rejected, applying only on the reporter and for the sender's own
    /// character. A pending destroy coroutine on the weapon is stopped and the weapon made harmful
    /// and visible again, then the character rolls back the damage id.
    /// </summary>
    private float RemoteDenyHit(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        int reporter_id = (int)data.GetInt(NetworkDefs.REPORTER_ID);
        if (reporter_id != localPeerId)
        {
            return 0f;
        }
        int damage_id = (int)data.GetInt(NetworkDefs.DAMAGE_ID);
        string weapon_name = data.GetString(NetworkDefs.WEAPON_NAME);
        NetworkObject wepNet = NetworkObject.Find(weapon_name);
        Weapon weapon = null;
        if (wepNet != null)
        {
            weapon = wepNet.GetComponentInParent<Weapon>();
        }
        Character character = peers[peer_id].obj.GetComponentInChildren<Character>();
        if (character == null)
        {
            return 0f;
        }
        string character_name = data.GetString(NetworkDefs.CHARACTER_ID);
        if (character_name != character.networkObject.networkID)
        {
            return 0f;
        }
        if (weapon)
        {
            if (weapon.isDestroyed != null)
            {
                StopCoroutine(weapon.isDestroyed);
                weapon.isDestroyed = null;
                weapon.isHarmful = true;
            }
            weapon.DenyHit(character);
            weapon.Show();
        }
        character.DenyHit(damage_id);

        // A non-empty name means the rejected weapon had struck another weapon, so that collision
        // is replayed locally.
        string other_weapon_name = data.GetString(NetworkDefs.WEAPON_TARGET_NAME);
        if (other_weapon_name != string.Empty)
        {
            NetworkObject otherNetObj = NetworkObject.Find(other_weapon_name);
            Weapon otherWeapon = otherNetObj.GetComponentInParent<Weapon>();
            if (otherWeapon)
            {
                weapon.WeaponCollision(otherWeapon, true);
            }
        }

        return 0f;
    }

    private float RemoteHitObstacle(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        string wname = data.GetString(NetworkDefs.WEAPON_NAME);
        string oname = data.GetString(NetworkDefs.WEAPON_TARGET_NAME);

        NetworkObject wo = NetworkObject.Find(wname);
        GameObject o = GameObject.Find(oname);

        Weapon weapon = wo.GetComponentInParent<Weapon>();
        NetworkObject wh = weapon.GetComponentInChildren<NetworkObject>();
        if (wh.ownerPeerID != localPeerId)
        {
            PushNetworkEnable(false);
            weapon.ObstacleCollision(o.GetComponent<Obstacle>());
            PopNetworkEnable();
        }

        return 0f;
    }

    /// <summary>
    /// Replays a weapon-on-weapon collision reported by a peer. Both objects must exist, the first
    /// weapon must not be owned locally, and the target must belong to a Weapon.
    /// </summary>
    private float RemoteHitWeapon(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        string wname = data.GetString(NetworkDefs.WEAPON_NAME);
        string oname = data.GetString(NetworkDefs.WEAPON_TARGET_NAME);

        NetworkObject wo = NetworkObject.Find(wname);
        NetworkObject target = NetworkObject.Find(oname);


        if (wo && target)
        {
            Weapon weapon = wo.GetComponentInParent<Weapon>();
            if (!weapon)
            {
                return 0;
            }

            if (wo.ownerPeerID != localPeerId)
            {
                Weapon targetWeapon = target.GetComponentInParent<Weapon>();
                if (!targetWeapon)
                {
                    return 0;
                }

                PushNetworkEnable(false);
                weapon.WeaponCollision(targetWeapon, true);
                PopNetworkEnable();
            }
        }

        return 0f;
    }

    /// <summary>
    /// Applies a block reported by a peer. It runs for weapons not owned locally, or for any weapon
    /// when forceBlock is set, as in the echo sent from RemoteHitPlayer.
    /// </summary>
    private float RemoteBlockPlayer(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        Debug.Log(string.Empty + Time.time + ": Player block");
        string wname = data.GetString(NetworkDefs.WEAPON_NAME);
        string oname = data.GetString(NetworkDefs.WEAPON_TARGET_NAME);
        Vector3 position = data.GetVector3(NetworkDefs.HIT_POSITION);
        Vector2 impact = data.GetVector2(NetworkDefs.WEAPON_IMPACT_SPEED);
        float damage = data.GetFloat(NetworkDefs.WEAPON_DAMAGE);
        bool forceBlock = data.GetBool(NetworkDefs.FORCE_BLOCK);
        int damageId = (int)data.GetInt(NetworkDefs.DAMAGE_ID);

        NetworkObject wo = NetworkObject.Find(wname);
        Weapon weapon = wo.GetComponentInParent<Weapon>();
        NetworkObject target = NetworkObject.Find(oname);
        Character ch = target.GetComponent<Character>();


        if (wo.ownerPeerID != localPeerId || forceBlock)
        {
            // A normal block first puts the character into its blocking state if it is not already
            // there. A forced block instead unfreezes the character's network state.
            if (!forceBlock)
            {
                var CharState = ch.FSM.CurrentState;
                if (CharState != ch.charStates.blocking)
                    ch.FSM.GoToState(ch.charStates.blocking);
            }
            else
            {
                ch.networkObject.UnfreezeState();
            }

            PushNetworkEnable(false);
            wo.targetTransform.position = position;
            // History is rolled back to this damage id before the block is applied, so damage
            // already taken from that hit is undone.
            ch.networkHistory.Rollback(damageId);
            ch.DoBlock(weapon, damage, impact);
            weapon.RemoveStuck();
            weapon.OnBlock(ch);

            PopNetworkEnable();
        }

        return 0f;
    }

    /// <summary>
    /// Applies a death reported by a peer. The hit is confirmed with 0 HP at once, and the death
    /// itself runs one frame later.
    /// </summary>
    private float RemoteNotifyDeath(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        string wname = data.GetString(NetworkDefs.WEAPON_NAME);
        string oname = data.GetString(NetworkDefs.WEAPON_TARGET_NAME);
        Vector2 impact = data.GetVector2(NetworkDefs.WEAPON_IMPACT_SPEED);
        bool headshot = data.GetBool(NetworkDefs.WEAPON_HEADSHOT);
        float damage = data.GetFloat(NetworkDefs.WEAPON_DAMAGE);
        Character.HitType type = (Character.HitType)data.GetInt(NetworkDefs.WEAPON_DAMAGE_TYPE);
        bool fromCollision = data.GetBool(NetworkDefs.HIT_FROM_COLLISION);
        int damageId = (int)data.GetInt(NetworkDefs.DAMAGE_ID);

        // An empty weapon name, which NotifyDeath sends for deaths without a weapon, leaves weapon
        // null.
        NetworkObject w = wname != string.Empty ? NetworkObject.Find(wname) : null;
        NetworkObject target = NetworkObject.Find(oname);
        Weapon weapon = w ? w.GetComponentInParent<Weapon>() : null;
        Character ch = target.GetComponentInParent<Character>();

        PushNetworkEnable(false);
        ch.ConfirmHit(damageId, 0);
        // DieOnNextFrameCR runs after PopNetworkEnable has restored the flag, so Die is told
        // through its own argument that the death came from the network.
        StartCoroutine(DieOnNextFrameCR(ch, weapon, impact, damage, type, headshot, fromCollision, true, damageId));
        PopNetworkEnable();
        return 0f;
    }

    /// <summary>
    /// Copies every stat, from 0 to MAX-1, from consecutive attribute ids into the sender's
    /// PlayerInfo. A sender without a PlayerInfo is ignored.
    /// </summary>
    public float SyncStats(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        PlayerInfo pInfo = peers[peer_id].obj.GetComponentInParent<PlayerInfo>();
        if (pInfo == null)
        {
            return 0;
        }
        for (int i = 0; i < (int)PlayerInfo.PlayerStats.MAX; ++i)
        {
            float val = data.GetFloat(RemoteCtrlSE.STAT_SYNC_START + (uint)i);
            pInfo.playerMatchStats[(PlayerInfo.PlayerStats)i] = val;
        }
        return 0;
    }

    /// <summary>
    /// Yielding a plain value makes Unity resume on the next frame, then Die is called with its
    /// network argument set to true.
    /// </summary>
    IEnumerator DieOnNextFrameCR(Character character, Weapon weapon, Vector2 speedAtImpact, float damage,
    Character.HitType dmgType, bool isHeadshot, bool fromCollision, bool fromNetwork, int damageId)
    {
        yield return 1;
        character.Die(weapon, speedAtImpact, damage, dmgType, isHeadshot, fromCollision, true, damageId);
    }

    /// <summary>
    /// Offline names are "base_counter"; online names add the local peer id. For example, peer 2
    /// with the counter at 7 gets "Arrow_2_7", and the counter then becomes 8.
    /// </summary>
    public static string GetNetworkName(string base_name)
    {
        if (!networkEnable)
        {
            return base_name + "_" + gNetworkIDs++;
        }
        return base_name + "_" + localPeerId + "_" + (gNetworkIDs++);
    }

    /// <summary>
    /// Same scheme, but the middle part is the given player number, not the local peer id.
    /// </summary>
    public static string GetNetworkName(string base_name, int remotePlayerNumber)
    {
        if (!networkEnable)
        {
            return base_name + "_" + gNetworkIDs++;
        }
        return base_name + "_" + remotePlayerNumber + "_" + (gNetworkIDs++);
    }

    // Use this to notify other peers that a weapon hit another player
    public static void NotifyWeaponHitPlayer(Weapon weapon, GameObject target, Vector3 hitPosition, float hitRadius, Vector2 speedImpact, float damage, Character.HitType dmgType, bool headshot, bool fromCollision, int damageId)
    {
        // Only NORMAL hits are reported, and nothing is sent while a remote action is being
        // replayed. The server time lets the receiver check its history at the moment of the hit.
        if (!_networkEnable || dmgType != Character.HitType.NORMAL)
        {
            return;
        }
        NetworkObject weaponNetObj = weapon.networkObject;
        NetworkObject targetNetObj = target.GetComponentInChildren<NetworkObject>();

        StructuredData data = new StructuredData();
        data.SetString(NetworkDefs.WEAPON_NAME, weaponNetObj.networkID);
        data.SetString(NetworkDefs.WEAPON_TARGET_NAME, targetNetObj.networkID);
        data.SetVector2(NetworkDefs.WEAPON_IMPACT_SPEED, speedImpact);
        data.SetBool(NetworkDefs.WEAPON_HEADSHOT, headshot);
        data.SetFloat(NetworkDefs.WEAPON_DAMAGE, damage);
        data.SetInt(NetworkDefs.WEAPON_DAMAGE_TYPE, (int)dmgType);
        data.SetBool(NetworkDefs.HIT_FROM_COLLISION, fromCollision);
        data.SetDouble(NetworkDefs.HIT_SERVER_TIME, GetServerTime());
        data.SetVector3(NetworkDefs.HIT_POSITION, hitPosition);
        data.SetFloat(NetworkDefs.HIT_RADIUS, hitRadius);
        data.SetInt(NetworkDefs.DAMAGE_ID, damageId);

        ThrowEvent(-1, "hit_player", data, 0f, false);
    }

    // Use this to notify other peers that a player blocked a weapon (could be your or another player)
    public static void NotifyWeaponBlock(GameObject weapon, GameObject target, Vector3 hitPosition, Vector2 speedImpact, float damage, bool headshot, bool fromCollision, bool forceBlock, int damageId)
    {
        if (!_networkEnable)
        {
            return;
        }

        NetworkObject weaponNetObj = weapon.GetComponentInChildren<NetworkObject>();
        NetworkObject targetNetObj = target.GetComponentInChildren<NetworkObject>();

        StructuredData data = new StructuredData();
        data.SetString(NetworkDefs.WEAPON_NAME, weaponNetObj.networkID);
        data.SetString(NetworkDefs.WEAPON_TARGET_NAME, targetNetObj.networkID);
        data.SetVector2(NetworkDefs.WEAPON_IMPACT_SPEED, speedImpact);
        data.SetBool(NetworkDefs.WEAPON_HEADSHOT, headshot);
        data.SetFloat(NetworkDefs.WEAPON_DAMAGE, damage);
        data.SetBool(NetworkDefs.HIT_FROM_COLLISION, fromCollision);
        data.SetVector3(NetworkDefs.HIT_POSITION, hitPosition);
        data.SetBool(NetworkDefs.FORCE_BLOCK, forceBlock);
        data.SetInt(NetworkDefs.DAMAGE_ID, damageId);

        ThrowEvent("block_player", data, 0f, false);
    }

    /// <summary>
    /// Registers a single obstacle using the same six fields as UploadArenaData, with a count of 1
    /// in slot 1 and the fields in slots 2 to 7.
    /// </summary>
    public static void RegisterObstacle(string networkID, Obstacle obstacle)
    {
        using (RTData customData = RTData.Get())
        {
            customData.SetFloat(1, 1);
            customData.SetString(2, networkID);
            customData.SetFloat(3, obstacle.isDestructible ? 1 : 0);
            customData.SetFloat(4, obstacle.HP);
            customData.SetFloat(5, obstacle.isRevivable ? 1 : 0);
            customData.SetFloat(6, obstacle.reviveInterval.x * 1000);
            customData.SetFloat(7, obstacle.reviveInterval.y * 1000);
            GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_OBSTACLE_LIST, GameSparksRT.DeliveryIntent.RELIABLE, customData, new int[] { 0 });
        }
    }

    /// <summary>
    /// Tells peer 0 to drop the obstacle with this network id.
    /// </summary>
    public static void UnregisterObstacle(string networkID)
    {
        using (RTData customData = RTData.Get())
        {
            customData.SetString(1, networkID);
            GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_OBSTACLE_UNREGISTER, GameSparksRT.DeliveryIntent.RELIABLE, customData, new int[] { 0 });
        }
    }

    // Use this to notify other peers that a weapon killed a player
    public static void NotifyDeath(Weapon weapon, GameObject target, Vector2 speedImpact, float damage, Character.HitType dmgType, bool headshot, bool fromCollision, int damageId)
    {
        NetworkObject weaponNetObj = null;
        if (weapon)
        {
            weaponNetObj = weapon.GetComponentInChildren<NetworkObject>();
        }
        NetworkObject targetNetObj = target.GetComponentInChildren<NetworkObject>();

        StructuredData data = new StructuredData();
        data.SetString(NetworkDefs.WEAPON_NAME, weaponNetObj ? weaponNetObj.networkID : string.Empty);
        data.SetString(NetworkDefs.WEAPON_TARGET_NAME, targetNetObj.networkID);
        data.SetVector2(NetworkDefs.WEAPON_IMPACT_SPEED, speedImpact);
        data.SetBool(NetworkDefs.WEAPON_HEADSHOT, headshot);
        data.SetFloat(NetworkDefs.WEAPON_DAMAGE, damage);
        data.SetInt(NetworkDefs.WEAPON_DAMAGE_TYPE, (int)dmgType);
        data.SetBool(NetworkDefs.HIT_FROM_COLLISION, fromCollision);
        data.SetInt(NetworkDefs.DAMAGE_ID, damageId);

        ThrowEvent("notify_death", data, 0f, false);
    }

    /// <summary>
    /// The reporter id is the peer that sent hit_player, and the message carries the character's HP
    /// after the hit was applied.
    /// </summary>
    public static void ConfirmHit(Character character, int reportId, int damageId, string weapon_name)
    {
        StructuredData data = new StructuredData();
        data.SetInt(NetworkDefs.REPORTER_ID, reportId);
        data.SetInt(NetworkDefs.DAMAGE_ID, damageId);
        data.SetInt(NetworkDefs.CURRENT_CHARACTER_HP, character.currentHP);
        data.SetString(NetworkDefs.WEAPON_NAME, weapon_name);
        data.SetString(NetworkDefs.CHARACTER_ID, character.networkObject.networkID);
        ThrowEvent("confirm_hit", data, 0f, false);
    }

    /// <summary>
    /// weaponHit names a weapon the shot struck instead, or is empty when there is none.
    /// </summary>
    public static void DenyHit(Character character, int reportId, int damageId, string weapon_name, string weaponHit)
    {
        StructuredData data = new StructuredData();
        data.SetInt(NetworkDefs.REPORTER_ID, reportId);

        data.SetInt(NetworkDefs.DAMAGE_ID, damageId);
        data.SetString(NetworkDefs.WEAPON_NAME, weapon_name);
        data.SetString(NetworkDefs.WEAPON_TARGET_NAME, weaponHit);
        data.SetString(NetworkDefs.CHARACTER_ID, character.networkObject.networkID);
        ThrowEvent("deny_hit", data, 0f, false);
    }

    /// <summary>
    /// Decides whether a hit is processed locally. Weapon local gives true. Weapon and character
    /// both remote gives true. Weapon remote with a local character gives false, and that case
    /// arrives through hit_player from the weapon's owner.
    /// </summary>
    public static bool ShouldHandleHit(NetworkObject character, NetworkObject weapon)
    {
        if (weapon.isLocal)
        {
            return true;
        }
        if (!character.isLocal)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Expects "prefix:text". The prefix "t" sets isTwitch, and only the part between the first and
    /// second colon is shown, so "t:hi" gives "hi" and "x:a:b" gives "a".
    /// </summary>
    public float PlayerMessageReceived(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        string notifyMsg = data.GetString(PLAYER_MESSAGE);
        PlayerInfo owner = peers[peer_id].obj.GetComponentInParent<PlayerInfo>();
        var msgParts = notifyMsg.Split(new char[] { ':' });
        bool isTwitch = msgParts[0] == "t";
        NotificationManager.instance.ReceiveNotificationFromNetwork(isTwitch, msgParts[1], owner);
        return 0;
    }


    /// <summary>
    /// Sends a streamer event with its type, extra data and object id, where the id defaults to -1.
    /// </summary>
    public static void ThrowStreamerEvent(string eventName, string extraData, int id = -1, float delayTime = 0f)
    {
        StructuredData data = new StructuredData();
        data.SetString(NetworkDefs.STREAMER_MESSAGE_TYPE, eventName);
        data.SetString(NetworkDefs.STREAMER_MESSAGE_EXTRA_DATA, extraData);
        data.SetInt(NetworkDefs.STREAMER_MESSAGE_OBJECT_ID, id);
        ThrowEvent("streamer_event", data, delayTime, true);
    }
    /// <summary>
    /// Passes the sender's peer id and the three fields on to the streamer interaction handler, and
    /// returns 0.
    /// </summary>
    public float StreamerEventRecieved(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        string eventName = data.GetString(NetworkDefs.STREAMER_MESSAGE_TYPE);
        string extraData = data.GetString(NetworkDefs.STREAMER_MESSAGE_EXTRA_DATA);
        int id = (int)data.GetInt(NetworkDefs.STREAMER_MESSAGE_OBJECT_ID);

        WelneBex.Twitch.instance.twitchInteraction.StreamerNetworkEventRecieved(peer_id, eventName, extraData, id);

        return 0f;
    }

    /// <summary>
    /// The caller must already have built the "prefix:text" form that PlayerMessageReceived splits.
    /// </summary>
    public static void SendPlayerMessage(string player_message)
    {
        StructuredData data = new StructuredData();
        data.SetString(PLAYER_MESSAGE, player_message);
        ThrowEvent("player_message", data, 0f, false);
    }

    /// <summary>
    /// Maps the server index 0 to 3 to an arena. Any other value, including the initial -1, falls
    /// back to SACRED_TREE.
    /// </summary>
    public static StageInfo.Arenas GetArenaSelected()
    {
        switch (Instance.arenaSelected)
        {
            case 0: return StageInfo.Arenas.SACRED_TREE;
            case 1: return StageInfo.Arenas.SNOW;
            case 2: return StageInfo.Arenas.SHIPS;
            case 3: return StageInfo.Arenas.FOREST;
            default: return StageInfo.Arenas.SACRED_TREE;
        }
    }

    /// <summary>
    /// Returns the last seed from SwitchToRT, or 0 if none was received.
    /// </summary>
    public static int GetArenaSeed()
    {
        return Instance.arenaSeed;
    }

    /// <summary>
    /// Saves the current flag and sets a new one. Each call must be matched by PopNetworkEnable in
    /// the same frame, since Update clears the stack.
    /// </summary>
    private static void PushNetworkEnable(bool b)
    {
        _networkEnableList.Push(_networkEnable);
        _networkEnable = b;
    }

    /// <summary>
    /// Restores the flag saved by the latest push. Stack.Pop throws on an empty stack, so a pop
    /// without a push in the same frame fails.
    /// </summary>
    private static bool PopNetworkEnable()
    {
        _networkEnable = _networkEnableList.Pop();
        return _networkEnable;
    }

    /// <summary>
    /// Returns the TCP latency of the peer that owns the character. It returns 0 for a null
    /// character, a missing network object or an unknown peer.
    /// </summary>
    public static float GetMaxLatency(Character character)
    {
        if (character == null) { return 0; }
        if (character.networkObject == null) { return 0; }
        Peer peer = GetPeer(character.networkObject.ownerPeerID);
        if (peer == null)
        {
            return 0;
        }
        return peer.latencyTCP;
    }
}
