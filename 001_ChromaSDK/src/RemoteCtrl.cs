/*
 * Runs a real-time match between peers over the GameSparks RT service as one Unity component that
 * survives scene loads. SwitchToRT fills the peer tables and match data from a lobby message.
 * LocalConnect then hands that match data and four callbacks to GameSparksRTUnity, and RecData
 * sorts each incoming packet into server traffic, object state, spawns, questions, answers, events
 * or latency pings. Update and FixedUpdate drive the rest: they stream owned object state, count
 * down latency pings, delayed events and question timeouts, and apply queued peer connects. The
 * static members forward to the single Instance, so SwitchToRT must run before LocalConnect, which
 * reads matchData and the local peer's entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

using GameSparks.Api.Responses;
using GameSparks.Core;

using RTData = GameSparks.RT.RTData;
using GameSparks.RT;

public class RemoteCtrl : MonoBehaviour
{
    //PUBLIC TO SET
    public enum UpdateMode
    {
        /// <summary>
        /// updateModeGet picks the loop that streams state: VARIABLE streams from Update with
        /// Time.deltaTime, FIXED streams from FixedUpdate with Time.fixedDeltaTime, and NONE
        /// streams from neither.
        /// </summary>
        NONE = 0,
        VARIABLE,
        FIXED
    };

    public UpdateMode updateModeGet = UpdateMode.VARIABLE;
    public UpdateMode updateModeSet = UpdateMode.FIXED;
    /// <summary>
    /// Milliseconds, because the timers subtract deltaTime * 1000. The same value also sets the
    /// server ping interval, the latency meter refresh (x1.5, 3000 ms by default) and the server
    /// silence limit in Update (x0.01, read as seconds, so 20 s by default).
    /// </summary>
    public float latencyUpdateFrequencyUDP = 2000; //Every 2 seconds
    public float latencyUpdateFrequencyTCP = 2000; //Every 2 seconds
    /// <summary>
    /// Passed unchanged to each NetworkObject's ShouldSendData, which decides whether that object
    /// is due.
    /// </summary>
    public float objectUpdateFrequency = 500; //Every 500 ms
    /// <summary>
    /// Seconds of silence, compared with Time.time differences in GetAndSendState; zero or less
    /// turns the per-peer timeout off.
    /// </summary>
    public float connectionTimeoutTime = 5;
    public Text latencyMeter;
    public Text statusMessage;
    public bool _remotePlay;
    
    /// <summary>
    /// The last server time received in MESSAGE_SERVER_TIME. GetServerTime adds the milliseconds
    /// elapsed locally since serverTimeTime.
    /// </summary>
    public double serverTime;
    public double elapsedServerTime;
    /// <summary>
    /// The locally extrapolated server time minus the newly received value, taken just before
    /// serverTime is replaced.
    /// </summary>
    public float serverTimeDrift;
    /// <summary>
    /// Time.time at the moment serverTime and elapsedServerTime were last set; both are
    /// extrapolated from it.
    /// </summary>
    public float serverTimeTime;
    /**
     * RELIABILITY
     */
    public enum MessageReliability
    {
        /// <summary>
        /// RawSendTo maps each value onto the GameSparks delivery intent of the same name. SendTo
        /// also sends RELIABLE messages twice.
        /// </summary>
        UNRELIABLE,        //Fire, Forget and May Loose
        RELIABLE,        //Fire, Forget but Garantee
        UNRELIABLE_SEQUENCED,    //Fire, Forget but Garantee, in Sequence (no lost messages, unreliable but quiet)
    };

    /**
     * PEERS
     */
    public class Peer
    {
        /// <summary>
        /// Key in the peers dictionary and the target id for sends.
        /// </summary>
        public int peerId;
        /// <summary>
        /// Key in peersByUserID; SwitchToRT finds the local peer by comparing it with the lobby's
        /// local ID.
        /// </summary>
        public string userId;
        public int team;
        public int numberOnTeam;
        public string displayName;

        public bool connected;
        public bool local;

        public GameObject obj;

        /// <summary>
        /// Round trip in seconds: the reply echoes this instance's own Time.time, so both times
        /// come from one clock.
        /// </summary>
        public float latencyUDP;
        public float latencyTCP;

        /// <summary>
        /// Reset by any packet accepted from this peer. The per-peer timeout in GetAndSendState is
        /// measured from it.
        /// </summary>
        public float lastMessageTime;
        /// <summary>
        /// Raised on each GetAndSendState call while the peer is past the timeout; a value above 3
        /// drops the peer, and any accepted packet resets it to 0.
        /// </summary>
        public int networkFailCount;
        /// <summary>
        /// Message IDs already handled from this peer. RecData uses them to drop the second copy of
        /// a double-sent reliable message.
        /// </summary>
        public HashSet<int> receivedMessages;
    };

    /// <summary>
    /// Objects that are streamed out and matched to incoming updates by networkID.
    /// </summary>
    protected List<NetworkObject> networkObjects;

    /**
     * MATCH SCRIPTING FUNCTIONS
     */
    public enum ConnectionState
    {
        IDLE,
        PINGED,
        CONNECTING,
        READY,
        PLAY,
        END
    };

    /// <summary>
    /// The member order matters: IsConnected compares with "&lt; READY", so the states must keep
    /// their rising order.
    /// </summary>
    public ConnectionState connectionState;

    /// <summary>
    /// LocalConnect sets this to 0. The peer timeout check only starts once Time.time is more than
    /// 10 s past it.
    /// </summary>
    protected float matchStartTime = 0;
    /// <summary>
    /// Counted in SwitchToRT. A broadcast question completes when numPlayers - 1 replies have
    /// arrived.
    /// </summary>
    protected int numPlayers;

    protected float latencyUpdateTimerUDP;
    protected float latencyUpdateTimerTCP;
    /// <summary>
    /// Countdown in milliseconds to the next latency meter refresh and latency averaging.
    /// </summary>
    protected float latencyUpdateOutput;
    /// <summary>
    /// Bytes counted by RawSendTo for the bitrate line. MatchReady resets it to 0, and the next
    /// send then restarts the window in bytesSentTime.
    /// </summary>
    protected double bytesSent = 0;
    protected float bytesSentTime;

    protected float avgLatencyUDP = 0;
    protected float avgLatencyTCP = 0;

    protected float latencyUpdateTimerServer;
    /// <summary>
    /// Round trip to the server in seconds, set in ServerRecData.
    /// </summary>
    [HideInInspector] public float serverLatency = 0;

    /// <summary>
    /// Refreshed by server latency replies and by each applied connect. Update drops the local peer
    /// when it grows too old.
    /// </summary>
    protected float lastServerMessageReceivedTime;
    /// <summary>
    /// The silence check in Update only runs once FixedUpdate has sent at least one server ping.
    /// </summary>
    protected bool alreadySentPing = false;
    protected float lastPeerMessageReceivedTime;

    protected Dictionary<string, Peer> peersByUserID;
    protected Dictionary<int, Peer> peers;
    /// <summary>
    /// Null until SwitchToRT finds the local user. It is cleared again on disconnect, and many
    /// paths check it before streaming or pinging.
    /// </summary>
    protected Peer localPeer;

    /// <summary>
    /// A 60 s watchdog started by LocalConnect. Any connect notification stops it; if it runs out,
    /// the local peer is dropped.
    /// </summary>
    protected Coroutine failedToConnectCR;

    /**
    * QUESTIONS AND ANSWERS
    */
    public delegate bool QueryAnswer(int id, string question, int question_source, StructuredData question_data, StructuredData output_data);
    /// <summary>
    /// response_ok is false when the question timed out. data maps each replying peer id to its
    /// answer.
    /// </summary>
    public delegate void QueryResponse(bool response_ok, int id, string question, Dictionary<int, StructuredData> data);
    public delegate void MatchFound();

    /// <summary>
    /// Rises by one for each question asked here. Answers are matched to questions by this id
    /// alone.
    /// </summary>
    private int questionID;
    private class Question
    {
        public string question;
        public QueryResponse responseFunction;
        public Dictionary<int, StructuredData> replies;
        public int repliesReceived;
        /// <summary>
        /// -1 for a broadcast; otherwise the one peer asked, and the first reply then completes the
        /// question.
        /// </summary>
        public int target;
        /// <summary>
        /// Decreased by Time.deltaTime in Update. A value of zero or less at creation means the
        /// question never times out, and -1 marks one that has already fired.
        /// </summary>
        public float timeout;
    };

    private Dictionary<int, Question> questions;
    private Dictionary<string, QueryAnswer> answerHandlers;

    /**
    * EVENTS
    */
    public delegate float EventHandler(int peer_id, string event_name, StructuredData data, float message_latency);

    /// <summary>
    /// Several handlers may share one event name; they run in the order they were registered.
    /// </summary>
    private Dictionary<string, List<EventHandler>> eventHandlers;
    private class PendingEvent
    {
        public int sender;
        public string name;
        public StructuredData data;
        /// <summary>
        /// Seconds still to wait; Update decreases it each frame.
        /// </summary>
        public float delay;
        public float latency;
    };
    private List<PendingEvent> pendingEvents;
    /// <summary>
    /// Peer ids reported as connected whose connect is held back until the stage is loaded and the
    /// local peer is connected.
    /// </summary>
    private List<int> pendingConnect;

    public static event MatchFound OnMatchFound;

    /// <summary>
    /// Built from the host, port and token in SwitchToRT, and passed to GameSparksRTUnity.Configure
    /// by LocalConnect.
    /// </summary>
    [HideInInspector] public FindMatchResponse matchData;
    [HideInInspector] public string matchId;

    // Init Functions
    public virtual void Awake()
    {
        // The first instance is kept across scene loads. Any later copy destroys its GameObject
        // and returns before initializing anything.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        connectionState = ConnectionState.IDLE;

        // Init lists
        questions = new Dictionary<int, Question>();
        answerHandlers = new Dictionary<string, QueryAnswer>();

        eventHandlers = new Dictionary<string, List<EventHandler>>();

        peersByUserID = new Dictionary<string, Peer>();
        peers = new Dictionary<int, Peer>();

        // The timers start at half an interval, so the first pings go out after about 1000 ms with
        // the default values.
        latencyUpdateTimerUDP = latencyUpdateFrequencyUDP * 0.5f;
        latencyUpdateTimerTCP = latencyUpdateFrequencyTCP * 0.5f;
        latencyUpdateTimerServer = latencyUpdateFrequencyUDP * 0.5f;
        latencyUpdateOutput = latencyUpdateFrequencyUDP;

        // Starting both clocks now keeps the silence check from firing on stale values.
        lastServerMessageReceivedTime = Time.time;
        lastPeerMessageReceivedTime = Time.time;

        pendingEvents = new List<PendingEvent>();
        pendingConnect = new List<int>();

        // Two handlers are always built in: the connection handshake question, which is always
        // answered, and the event that destroys a network object.
        AddQuestionHandler("IsConnected", IsConnectedReply);
        AddEventHandler("object_destroy", ObjectDestroyMessage);

        networkObjects = new List<NetworkObject>();

        // A hook for subclasses; it runs after every collection exists and after the built-in
        // handlers are registered.
        CustomAwake();
    }

    protected virtual void CustomAwake()
    {

    }

    public virtual void Start()
    {
        // Each time the lobby scene starts, the remote play flag is cleared.
        GameManager.OnLobbySceneStarted += OnLobbySceneStarted;
    }

    private void OnLobbySceneStarted()
    {
        _remotePlay = false;
    }

    protected virtual void Update()
    {
        // END is set by Disconnect_Impl and stops all per-frame work.
        if (connectionState == ConnectionState.END)
            return;

        if ((connectionState == ConnectionState.READY || connectionState == ConnectionState.PLAY) && localPeer != null)
        {
            if (localPeer.connected && updateModeGet == UpdateMode.VARIABLE)
            {
                GetAndSendState(Time.deltaTime);
            }

            // With the default 2000 the limit is 20 seconds without a server latency reply or an
            // applied connect.
            if (Time.time - lastServerMessageReceivedTime > latencyUpdateFrequencyUDP * 0.01f && alreadySentPing)
            {
                localPeer.connected = false;
                PlayerDC_Internal(localPeerId, "Didn't received data from server for " + (latencyUpdateFrequencyUDP * 0.01f) + " seconds!");
            }
        }

        // A handler run here may queue a new pending event, so a copy of the list is walked.
        foreach (PendingEvent e in pendingEvents.ToArray())
        {
            // Each queued event is run with delay 0, so ProcessEvent runs it at once: 0 minus half
            // a non-negative latency is never positive.
            e.delay -= Time.deltaTime;
            if (e.delay <= 0)
                ProcessEvent(e.sender, e.name, e.data, 0, e.latency);
        }
        // Removes every event that just ran. Events that their handlers queued during the loop
        // have a positive delay, so they survive.
        pendingEvents.RemoveAll((PendingEvent evt) => { return evt.delay <= 0; });

        // This means the local instance has already been initialized (received server info and setup GameSparks properly)
        // Only then we can start cheking for stuff to process
        if (localPeer != null && localPeer.connected)
        {
            ProcessPendingConnect();
        }

        //QUESTIONS
        List<int> remove_list_questions = new List<int>();
        // A timed-out question's callback may ask a new one, so a copy of the entries is walked.
        foreach (KeyValuePair<int, Question> entry in new List<KeyValuePair<int, Question>>(questions))
        {
            // Only questions created with a positive timeout ever expire.
            if (entry.Value.timeout > 0)
            {
                entry.Value.timeout -= Time.deltaTime;
                if (entry.Value.timeout <= 0)
                {
                    // Set to -1 so that the callback cannot fire a second time.
                    entry.Value.timeout = -1;
                    // Reports a timeout with id -1 and passes whatever replies arrived before it.
                    entry.Value.responseFunction(false, -1, entry.Value.question, entry.Value.replies);
                    remove_list_questions.Add(entry.Key);
                }
            }
        }

        foreach (int i in remove_list_questions)
            questions.Remove(i);
    }

    private void ProcessPendingConnect()
    {
        // Until a stage is loaded the queued connects stay in the list and are tried again on the
        // next frame.
        if (GameManager.instance.stageInfo.currentLoadedStage == null)
            return;

        if (pendingConnect.Count == 0)
            return;

        foreach (int peerId in pendingConnect)
        {
            OnPlayerConnect_Internal_Actual(peerId);
        }

        pendingConnect.Clear();
        // done stays true only if every peer entry exists and is connected.
        bool done = true;
        foreach (KeyValuePair<int, Peer> entry in peers)
        {
            if (entry.Value != null)
            {
                if (!entry.Value.connected)
                {
                    done = false;
                    break;
                }
            }
            else
            {
                done = false;
                break;
            }
        }

        if (done)
        {
            // Tells the server, peer 0, that this client is ready, with the local peer id under
            // key 1. This is sent each time a non-empty queue is applied while every peer is
            // connected.
            using (RTData data = RTData.Get())
            {
                data.SetInt(1, localPeerId);
                GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_SERVER_CLIENT_READY,
                                                   GameSparksRT.DeliveryIntent.RELIABLE,
                                                   data,
                                                   new int[] { 0 });
            }
        }
    }

    protected virtual void FixedUpdate()
    {
        if (connectionState == ConnectionState.END)
            return;

        //MATCH READY CHECK
        if (connectionState == ConnectionState.IDLE)
        {
            // IDLE moves to PINGED on the first fixed step, and SessionReady only acts in PINGED.
            connectionState = ConnectionState.PINGED;
            alreadySentPing = false;
        }
        else if ((connectionState == ConnectionState.READY || connectionState == ConnectionState.PLAY) && localPeer != null)
        {
            if (localPeer.connected && updateModeGet == UpdateMode.FIXED)
            {
                GetAndSendState(Time.fixedDeltaTime);
            }
        }

        if (localPeer != null && localPeer.connected)
        {
            // Counts down the server ping in milliseconds. The reply's key 1 is subtracted from
            // Time.time in ServerRecData.
            latencyUpdateTimerServer -= Time.fixedDeltaTime * 1000;
            if (latencyUpdateTimerServer <= 0)
            {
                using (RTData data = RTData.Get())
                {
                    data.SetFloat(1, Time.time);
                    GameSparksRTUnity.Instance.SendData((int)NetworkDefs.MESSAGE_SERVER_LATENCY,
                                                        GameSparksRT.DeliveryIntent.UNRELIABLE,
                                                        data,
                                                        new int[] { 0 });
                }

                // The interval is added rather than reset, which keeps the cadence even when a
                // step overshoots; ServerRecData caps the timer with Min.
                latencyUpdateTimerServer += latencyUpdateFrequencyUDP;
                alreadySentPing = true;
            }
        }
    }

    /// <summary>
    /// Called from Update or FixedUpdate depending on updateModeGet; elapsedTime is in seconds.
    /// </summary>
    private void GetAndSendState(float elapsedTime)
    {
        // Manually update all objects owned by me
        StreamDataToPeers(elapsedTime);

        //LATENCY UPDATE - UDP
        latencyUpdateTimerUDP -= elapsedTime * 1000;
        if (latencyUpdateTimerUDP <= 0)
        {
            // Broadcast to every peer with the local Time.time. Each peer echoes the same data
            // back, and the reply handler takes the round trip.
            StructuredData data = new StructuredData(NetworkDefs.MESSAGE_LATENCY_UDP);
            data.SetFloat(NetworkDefs.LATENCY_TIME, Time.time);
            RawSendTo(-1, (int)NetworkDefs.MESSAGE_LATENCY_UDP, data, MessageReliability.UNRELIABLE);

            latencyUpdateTimerUDP += latencyUpdateFrequencyUDP;
        }

        //LATENCY UPDATE - TCP
        latencyUpdateTimerTCP -= elapsedTime * 1000;
        if (latencyUpdateTimerTCP <= 0)
        {
            StructuredData data = new StructuredData(NetworkDefs.MESSAGE_LATENCY_TCP);
            data.SetFloat(NetworkDefs.LATENCY_TIME, Time.time);
            // Sent with reliable intent, but through RawSendTo, so it carries no message ID and
            // keeps the base opcode.
            RawSendTo(-1, (int)NetworkDefs.MESSAGE_LATENCY_TCP, data, MessageReliability.RELIABLE);

            latencyUpdateTimerTCP += latencyUpdateFrequencyTCP;
        }

        //LATENCY METER
        latencyUpdateOutput -= elapsedTime * 1000;
        // The meter refreshes every 1.5 UDP intervals, which is 3000 ms by default.
        if (latencyUpdateOutput <= 0)
        {
            if (latencyMeter)
                latencyMeter.text = GetLatencyText_Impl();

            latencyUpdateOutput += latencyUpdateFrequencyUDP * 1.5f;

            // Averages only over peers whose UDP and TCP latencies have both been measured, that
            // is, are above 0. With no such peer both averages stay 0.
            int count = 0;
            avgLatencyUDP = 0;
            avgLatencyTCP = 0;
            foreach (Peer p in peers.Values)
            {
                if (p.latencyUDP > 0 && p.latencyTCP > 0)
                {
                    avgLatencyUDP += p.latencyUDP;
                    avgLatencyTCP += p.latencyTCP;
                    ++count;
                }
            }
            if (count > 0)
            {
                avgLatencyUDP /= count;
                avgLatencyTCP /= count;
            }
        }

        // REMATCH TIMEOUT
        if (connectionTimeoutTime > 0 && Time.time - matchStartTime > 10)
        {
            foreach (KeyValuePair<int, Peer> entry in peers)
            {
                if (entry.Value.connected)
                {
                    // The local peer is excluded; its own silence is watched through the server
                    // timer in Update.
                    if (Time.time - entry.Value.lastMessageTime > connectionTimeoutTime && entry.Key != localPeerId)
                    {
                        entry.Value.networkFailCount++;
                        if (entry.Value.networkFailCount > 3)
                        {
                            PlayerDC_Internal(entry.Key, "No messages receveid from peer for " + connectionTimeoutTime + " seconds");
                        }
                    }
                }
            }
        }
    }

    // Temporarily disabled
    private void ConnectionMessage(string str)
    {
        // Writes the progress text into the scene object of that name, and does nothing if the
        // object is absent.
        GameObject obj = GameObject.Find("connection_progress_text");
        if (obj == null)
        {
            return;
        }
        Text t = obj.GetComponent<Text>();
        t.text = str;
    }

    // Warning. THIS IS ALL CALLED OUT OF ORDER, BEHOLD GAMESPARKS!
    public virtual void SwitchToRT(GSData data)
    {
        // The lists are read in parallel by index, so each one must have at least as many entries
        // as "players", or indexing throws.
        _remotePlay = true;

        // Peers from any earlier match are discarded before the new table is built.
        peersByUserID.Clear();
        peers.Clear();
        numPlayers = 0;

        List<string> playerList = data.GetStringList("players");
        List<string> nameList = data.GetStringList("names");
        List<int> peerList = data.GetIntList("peerIDs");
        List<int> numberOnTeamList = data.GetIntList("numbersOnTeam");
        List<int> teamList = data.GetIntList("teams");

        for (int i = 0; i < playerList.Count; ++i)
        {
            Peer p = new Peer();
            p.connected = false;
            p.local = false;
            p.displayName = nameList[i];
            p.userId = playerList[i];
            p.peerId = peerList[i];
            p.team = teamList[i];
            p.numberOnTeam = numberOnTeamList[i];

            p.lastMessageTime = Time.time;
            p.networkFailCount = 0;
            p.receivedMessages = new HashSet<int>();

            // The local peer is recognized by its user id and counts as connected from the start.
            if (p.userId == NetworkLobby.GetLocalID())
            {
                p.connected = true;
                p.lastMessageTime = Time.time;
                p.local = true;
                localPeer = p;
            }

            peersByUserID[p.userId] = p;
            peers[p.peerId] = p;

            ++numPlayers;
        }

        // Builds a FindMatchResponse from host, port and token, the form that
        // GameSparksRTUnity.Configure takes.
        double port = (double)data.GetDouble("port");
        string host = (string)data.GetString("host");
        string token = (string)data.GetString("token");
        matchId = data.GetString("matchID");

        GSRequestData matchFoundData = new GSRequestData()
            .AddNumber("port", port)
            .AddString("host", host)
            .AddString("accessToken", token);
        matchData = new FindMatchResponse(matchFoundData);

        StageUI.SetDebugData("MatchID: " + matchId + " / " + (localPeer != null ? localPeer.peerId.ToString() : "*"));
    }

    public void LocalConnect()
    {
        // Each of the four transport callbacks routes into this class: connect, disconnect,
        // session ready and packet received.
        connectionState = ConnectionState.CONNECTING;
        matchStartTime = 0;
        GameSparksRTUnity.Instance.Configure
        (
            matchData,
            (int peerId) => { OnPlayerConnect_Internal(peerId); },
            (int peerId) => { PlayerDC_Internal(peerId, "GS notified disconnect"); },
            (bool ready) => { SessionReady(); },
            (RTPacket packet) => { RecData(packet); }
        );

        GameSparksRTUnity.Instance.Connect();

        // Marks the local peer disconnected until a connect is applied. This needs SwitchToRT to
        // have set localPeer, since peer id -1 has no entry.
        peers[localPeerId].connected = false;

        // Any earlier watchdog is stopped so that only one 60 s timer runs.
        if (failedToConnectCR != null)
        {
            StopCoroutine(failedToConnectCR);
        }
        failedToConnectCR = StartCoroutine(FailedToConnectCR(60));
    }

    public void LoadDone()
    {
        StartCoroutine(LoadDoneCR());
    }

    private IEnumerator LoadDoneCR()
    {
        // Waits 0.25 s, then marks the local peer connected, then waits another 0.5 s and applies
        // the queued peer connects.
        yield return new WaitForSeconds(0.25f);

        if (localPeer != null)
        {
            OnPlayerConnect_Internal_Actual(localPeer.peerId);
        }
        else
        {
            yield break;
        }

        yield return new WaitForSeconds(0.5f);

        ProcessPendingConnect();
    }

    private IEnumerator FailedToConnectCR(float timeToConnect)
    {
        yield return new WaitForSeconds(timeToConnect);
        Debug.LogWarning("FailedToConnectCR() - should drop!");
        PlayerDC_Internal(localPeerId, "Failed to connect");
        failedToConnectCR = null;
    }

    /// <summary>
    /// -1 when there is no local peer, which is the same value the send methods treat as a
    /// broadcast.
    /// </summary>
    public static int localPeerId
    {
        get
        {
            return RemoteCtrl.Instance.localPeer == null ? -1 : RemoteCtrl.Instance.localPeer.peerId;
        }
    }

    [HideInInspector] public static RemoteCtrl Instance = null;

    public virtual void Disconnect_Impl(string reason)
    {
        // The transport is always closed. Without a local peer the method stops there and leaves
        // the state and tables untouched.
        GameSparksRTUnity.Instance.Disconnect();

        if (localPeer == null)
            return;
        OnPlayerDC(localPeer.peerId);
        localPeer = null;

        // END halts Update and FixedUpdate. The tables are emptied so that nothing from this match
        // is processed again.
        connectionState = ConnectionState.END;
        networkObjects.Clear();
        peersByUserID.Clear();
        peers.Clear();
        questions.Clear();
        pendingEvents.Clear();
        pendingConnect.Clear();

        matchData = null;
        StageUI.SetDebugData(string.Empty);
    }

    public void Reconnect_Impl()
    {
        // Reconfigures and reconnects, then marks the local peer connected at once instead of
        // waiting for the transport callback.
        LocalConnect();
        OnPlayerConnect_Internal_Actual(localPeer.peerId);
    }

    protected void OnPlayerConnect_Internal(int peerId)
    {
        // Already connected peers are ignored. peerId must be a key in peers, or the indexer
        // throws.
        if (peers[peerId].connected)
        {
            return;
        }

        // Any connect notification counts as progress, so the 60 s watchdog is cancelled.
        if (failedToConnectCR != null)
        {
            StopCoroutine(failedToConnectCR);
            failedToConnectCR = null;
        }

        // Each peer id is queued only once. The connect itself is applied later by
        // ProcessPendingConnect.
        foreach (int i in pendingConnect)
        {
            if (i == peerId)
            {
                return;
            }
        }
        pendingConnect.Add(peerId);
    }

    protected void OnPlayerConnect_Internal_Actual(int peerId)
    {
        OnPlayerConnect(peerId);
        // Restarts the server silence clock so that the check in Update measures from the connect.
        lastServerMessageReceivedTime = Time.time;
    }

    protected virtual void OnPlayerConnect(int peerId)
    {
        peers[peerId].connected = true;
        peers[peerId].lastMessageTime = Time.time;

        // During PLAY, any peer that is still not connected sends the match back to READY.
        if (connectionState == ConnectionState.PLAY)
        {
            foreach (Peer p in peers.Values)
            {
                if (!p.connected)
                {
                    connectionState = ConnectionState.READY;
                    break;
                }
            }
        }
    }

    protected virtual void OnPlayerDC(int peerId)
    {
        // ZOMBIE KILL
        if (peers[peerId].connected)
        {
            peers[peerId].connected = false;
        }

        // A drop during CONNECTING leaves the state as it is; a drop during PLAY falls back to
        // READY.
        if (connectionState == ConnectionState.CONNECTING)
        {

        }
        else if (connectionState == ConnectionState.PLAY)
        {
            connectionState = ConnectionState.READY;
        }

        // Should not happen... Welllllllll....
        if (localPeer == peers[peerId])
        {
            localPeer = null;
        }
    }

    /**
     * INTERNAL STUFF
     */

    /*
    * Session is ready - players may connect !
    */
    private void SessionReady()
    {
        // Acts only in PINGED, the state FixedUpdate moves to from IDLE. It then broadcasts the
        // handshake question to every peer.
        if (connectionState == ConnectionState.PINGED)
        {
            connectionState = ConnectionState.CONNECTING;
            // At this point, all players have stabilished a relay connection, now wait for
            // the others to acknowledge that they can talk with us
            AskQuestion_Impl(string.Empty, "IsConnected", null, IsConnected, 5000);
        }
    }

    /*
    * Everyone is connected
    */
    protected void IsConnected(bool response_ok, int id, string question, Dictionary<int, StructuredData> data)
    {
        // Every peer that replied is queued for connect if it isn't connected yet.
        foreach (KeyValuePair<int, StructuredData> entry in data)
        {
            if (!peers[entry.Key].connected)
            {
                OnPlayerConnect_Internal(entry.Key);
            }
        }

        // If the question timed out before the match reached READY, the handshake is asked again.
        if (!response_ok && connectionState < ConnectionState.READY)
        {
            AskQuestion_Impl(string.Empty, "IsConnected", null, IsConnected, 5000);
        }
    }

    protected bool IsConnectedReply(int id, string question, int question_source, StructuredData question_data, StructuredData output_data)
    {
        // Always answers, and leaves the reply empty.
        return true;
    }

    /*
    * Sent from the host when a networked object is destroyed
    * this is used to break ownership of that object
    * this is also in charge of actually deleting the object from local and peer instances
    * (to remove ownership of local instance and destroy on remote instances)
    */
    private float ObjectDestroyMessage(int peer_id, string event_name, StructuredData data, float message_latency)
    {
        // Get objects from network ID
        string nid = data.GetString(NetworkDefs.OBJECT_NETWORK_ID);

        NetworkObject o = null;
        // Linear search by networkID; only the first match is destroyed.
        foreach (NetworkObject obj in networkObjects)
        {
            if (obj.networkID == nid)
            {
                o = obj;
                break;
            }
        }

        if (o)
        {
            // The coroutine runs on the object itself, so it ends if the object is destroyed by
            // other means.
            o.StartCoroutine(DestroyObjectInTime(o));
        }
        // Returning 0 keeps the event from being queued again.
        return 0;
    }

    private IEnumerator DestroyObjectInTime(NetworkObject nobj)
    {
        // fixes Crash when Destroying projectiles
        Weapon weapon = nobj.GetComponentInParent<Weapon>();
        if (weapon)
        {
            // Resets the weapon that owns the projectile before the 2 s wait.
            weapon.ResetWeapon(3f);
        }

        yield return new WaitForSeconds(2f);

        if (nobj)
        {
            // Waits frame by frame until the object's queued messages are drained before it is
            // removed from the list and destroyed.
            while (nobj.hasQueuedMessages)
            {
                yield return null;

                // fixes crash on closing networked scenes, e.g. end-up scene (happen after all medals are acquired)
                if (nobj == null)
                    yield break;
            }

            networkObjects.Remove(nobj);
            Destroy(nobj.gameObject);
        }
    }

    protected virtual void MatchReady()
    {
        // Queues a connect for each peer that isn't connected yet, then moves to READY.
        foreach (KeyValuePair<int, Peer> entry in peers)
        {
            if (entry.Value != null)
            {
                if (!entry.Value.connected)
                {
                    OnPlayerConnect_Internal(entry.Value.peerId);
                }
            }
        }

        if (statusMessage)
        {
            statusMessage.text = string.Empty;
        }

        connectionState = ConnectionState.READY;
        bytesSent = 0;
    }

    private void RecData(RTPacket packet)
    {
        // Packets from peer 0 or with opcode 512 or above go to ServerRecData and skip all peer
        // handling.
        if (packet.OpCode >= 512 || packet.Sender == 0)
        {
            ServerRecData(packet);
            return;
        }

        if (packet.StreamLength == 0)
            return;

        StructuredData data = new StructuredData(packet.Stream);

        int op_code = packet.OpCode;

        // Packets from senders outside the peer table are dropped.
        if (!peers.ContainsKey(packet.Sender))
            return;

        float latency = peers[packet.Sender].latencyUDP;
        bool udp = true;
        // Opcodes above BASE_TCP_MESSAGE are the reliable copies sent by SendTo. The offset is
        // removed so both copies dispatch the same way, and the matching latency is used.
        if (op_code > NetworkDefs.BASE_TCP_MESSAGE)
        {
            op_code -= NetworkDefs.BASE_TCP_MESSAGE;
            latency = peers[packet.Sender].latencyTCP;
            udp = false;
        }

        // Duplicate filter. SendTo stamps one MESSAGE_ID on both copies of a reliable message, so
        // the first arrival is handled and recorded, and the second finds the id, removes it and
        // is dropped. Latency pings carry no id and skip this.
        if (op_code != NetworkDefs.MESSAGE_LATENCY_TCP && op_code != NetworkDefs.MESSAGE_LATENCY_UDP &&
            op_code != NetworkDefs.MESSAGE_LATENCY_TCP_REPLY && op_code != NetworkDefs.MESSAGE_LATENCY_UDP_REPLY)
        {
            int msg_id = data.GetInt(NetworkDefs.MESSAGE_ID);
            if (peers[packet.Sender].receivedMessages.Contains(msg_id))
            {
                peers[packet.Sender].receivedMessages.Remove(msg_id);
                return;
            }

            peers[packet.Sender].receivedMessages.Add(msg_id);
            // Prunes ids more than 5000 below the newest one; receiving id 6000, for example,
            // removes every id below 1000.
            peers[packet.Sender].receivedMessages.RemoveWhere((int mid) => { return mid < (msg_id - 5000); });
        }

        // Monitor last received message time
        if (packet.Sender != localPeerId)
        {
            lastPeerMessageReceivedTime = Time.time;
        }

        Peer p = peers[packet.Sender];
        if (p != null)
        {
            // Any accepted packet also refreshes the local peer's time and fail count, besides the
            // sender's.
            p.lastMessageTime = localPeer.lastMessageTime = Time.time;
            p.networkFailCount = localPeer.networkFailCount = 0;
        }

        //OBJECT UPDATE
        if (op_code == NetworkDefs.MESSAGE_OBJECT_UPDATE)
        {
            int owner_id = data.GetInt(NetworkDefs.UPDATE_OWNER_ID);
            float remote_time = data.GetFloat(NetworkDefs.UPDATE_REMOTE_TIME);
            double remote_server_time = data.GetDouble(NetworkDefs.REMOTE_SERVER_TIME);

            //Filter out local updates
            if (owner_id != localPeer.peerId)
            {
                //This is an update from a remote instance
                List<StructuredData> objects = data.GetArray(NetworkDefs.UPDATE_OBJECTS);
                foreach (var d in objects)
                {
                    StructuredData obj = d;
                    // A null entry ends the whole array, not just that entry.
                    if (obj == null)
                        break;

                    // we can't use references for networkIDs, so strings it is
                    string network_id = obj.GetString(NetworkDefs.OBJECT_NETWORK_ID);
                    if (network_id == string.Empty)
                    {
                        Debug.LogWarning("Can't receive objects with no name on network!");
                        continue;
                    }

                    // Matches by networkID, or by GameObject name when an object's networkID is
                    // empty. The first match gets the data with the sender's UDP latency.
                    foreach (NetworkObject o in networkObjects)
                    {
                        string oName = o.networkID;
                        if (oName == string.Empty)
                        {
                            oName = o.name;
                        }

                        if (oName == network_id)
                        {
                            o.SetNetworkData(obj, remote_time, remote_server_time, peers[packet.Sender].latencyUDP);
                            break;
                        }
                    }
                }
            }
        }

        // Instanciate Network Prefab
        else if (op_code == NetworkDefs.MESSAGE_SPAWN_PREFAB)
        {
            string prefabName = data.GetString(NetworkDefs.SPAWN_PREFAB_NAME);
            Vector3 pos = data.GetVector3(NetworkDefs.SPAWN_POS);
            Quaternion ori = data.GetQuaternion(NetworkDefs.SPAWN_QUAT);
            Vector3 scale = data.GetVector3(NetworkDefs.SPAWN_SCALE);

            // Loads the prefab from Resources by name and spawns it locally with the sender's
            // transform.
            GameObject obj = Instantiate(Resources.Load(prefabName), pos, ori) as GameObject;
            obj.transform.localScale = scale;
        }

        // Receive questions
        else if (op_code == NetworkDefs.MESSAGE_QUESTION)
        {
            string question = data.GetString(NetworkDefs.QUESTION_TYPE);
            int id = data.GetInt(NetworkDefs.QUESTION_ID);

            // don't answer to my own questions
            if (packet.Sender != localPeer.peerId)
            {
                Answer(id, question, packet.Sender, data);
            }
        }
        // Receive answers
        else if (op_code == NetworkDefs.MESSAGE_ANSWER)
        {
            int id = data.GetInt(NetworkDefs.ANSWER_ID);
            string question = data.GetString(NetworkDefs.ANSWER_TYPE);

            GotReply(id, question, packet.Sender, data);
        }
        // Receive Event
        else if (op_code == NetworkDefs.MESSAGE_EVENT)
        {
            // Events from this instance are skipped here; ThrowEvent's self_invoke runs them
            // locally.
            if (packet.Sender != localPeerId)
            {
                string eventName = data.GetString(NetworkDefs.EVENT_NAME);
                float delay = data.GetFloat(NetworkDefs.EVENT_DELAY);

                // The sender's delay is passed on, and ProcessEvent subtracts half of this
                // channel's latency from it.
                ProcessEvent(packet.Sender, eventName, data, delay, latency);
            }
        }
        // Receive Latency Ping - UDP
        else if (op_code == NetworkDefs.MESSAGE_LATENCY_UDP)
        {
            //UDP Reply
            RawSendTo(packet.Sender, (int)NetworkDefs.MESSAGE_LATENCY_UDP_REPLY, data, MessageReliability.UNRELIABLE);
        }
        // Receive Latency Ping - TCP
        else if (op_code == NetworkDefs.MESSAGE_LATENCY_TCP)
        {
            RawSendTo(packet.Sender, (int)NetworkDefs.MESSAGE_LATENCY_TCP_REPLY, data, MessageReliability.RELIABLE);
        }
        // Receive Latency Ping Reply UDP
        else if (op_code == NetworkDefs.MESSAGE_LATENCY_UDP_REPLY)
        {
            // Round trip in seconds: sent at 10.00 and replied at 10.08 gives 0.08, which the
            // meter shows as 80 ms.
            float timeDiff = Time.time - data.GetFloat(NetworkDefs.LATENCY_TIME);
            peers[packet.Sender].latencyUDP = timeDiff;
            // Caps the countdown at one interval after a reply.
            latencyUpdateTimerUDP = Mathf.Min(latencyUpdateTimerUDP, latencyUpdateFrequencyUDP);
        }
        // Receive Latency Ping Reply TCP
        else if (op_code == NetworkDefs.MESSAGE_LATENCY_TCP_REPLY)
        {
            float timeDiff = Time.time - data.GetFloat(NetworkDefs.LATENCY_TIME);
            peers[packet.Sender].latencyTCP = timeDiff;
            latencyUpdateTimerTCP = Mathf.Min(latencyUpdateTimerTCP, latencyUpdateFrequencyTCP);
        }
    }

    protected virtual void ServerRecData(RTPacket packet)
    {
        int opCode = packet.OpCode;
        RTData data = packet.Data;

        if (opCode == NetworkDefs.MESSAGE_SERVER_LATENCY)
        {
            // The server echoes the ping's key 1, so this is a round trip in seconds.
            float diff = Time.time - (float)data.GetFloat(1);
            serverLatency = diff;
            latencyUpdateTimerServer = Mathf.Min(latencyUpdateTimerServer, latencyUpdateFrequencyUDP);

            lastServerMessageReceivedTime = Time.time;
        }
        else if (opCode == NetworkDefs.MESSAGE_PLAYERS_CONNECTED)
        {
            // Only handled while CONNECTING. It reads up to four peer ids from keys 1 to 4 and
            // stops at the first missing key.
            if (connectionState == ConnectionState.CONNECTING)
            {
                for (uint i = 0; i < 4; ++i)
                {
                    int? peerId = data.GetInt(i + 1);
                    if (peerId != null)
                    {
                        if (!peers[(int)peerId].connected)
                        {
                            OnPlayerConnect_Internal((int)peerId);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        else if (opCode == NetworkDefs.MESSAGE_SERVER_TIME)
        {
            // The drift is worked out before the anchor is replaced; a positive value means the
            // local estimate ran ahead of the server.
            serverTimeDrift = (float)(GetServerTime() - (double)data.GetDouble(1));
            serverTime = (double)data.GetDouble(1);
            elapsedServerTime = (double)data.GetDouble(2);
            serverTimeTime = Time.time;
        }
    }

    /*
    * REMOTE METHODS
    */
    private void Answer(int id, string question, int question_source, StructuredData data)
    {
        // The answer carries the question's id and type, so the asker can match it in GotReply.
        StructuredData answer = new StructuredData(NetworkDefs.MESSAGE_ANSWER);
        answer.SetInt(NetworkDefs.ANSWER_ID, id);
        answer.SetString(NetworkDefs.ANSWER_TYPE, question);

        if (answerHandlers.ContainsKey(question))
        {
            // The handler fills in the answer. Returning false, or an unknown question type, sends
            // nothing, and the asker then waits for its timeout.
            if (!answerHandlers[question](id, question, question_source, data, answer))
            {
                return;
            }
        }
        else
        {
            Debug.LogWarning("Unknown question type: " + question);
            return;
        }
        // Sent reliably, and so twice, to the peer that asked.
        SendTo(question_source, NetworkDefs.MESSAGE_ANSWER, answer, MessageReliability.RELIABLE);
    }

    /*
    * Got reply
    */
    private void GotReply(int id, string question, int peer_id, StructuredData data)
    {
        // Replies for ids that have already completed or timed out are ignored.
        if (questions.ContainsKey(id))
        {
            questions[id].replies[peer_id] = data;
            questions[id].repliesReceived++;

            // A broadcast question completes once every other player has replied (3 replies with 4
            // players); a targeted question completes on its first reply.
            if (questions[id].repliesReceived == numPlayers - 1 || questions[id].target != -1)
            {
                // All peers replied (except me !), or the one peer the question was sent to
                questions[id].responseFunction(true, id, question, questions[id].replies);
                questions.Remove(id);
            }
        }
    }

    /*
    * Events
    */
    private void ProcessEvent(int sender, string event_name, StructuredData data, float delay, float message_latency)
    {
        // Half of the round trip is taken as the one-way delay. For example, a delay of 0.1 s with
        // a latency of 0.08 s leaves 0.06 s to wait in the queue, while a delay of 0 runs at once.
        float delayToExecute = delay - message_latency * 0.5f;

        if (delayToExecute <= 0)
        {
            // Events whose names have no handler are dropped without notice.
            if (eventHandlers.ContainsKey(event_name))
            {
                List<EventHandler> listing = eventHandlers[event_name];
                foreach (EventHandler handler in listing)
                {
                    // If we return a value, keep it to process at the end
                    float new_delay = handler(sender, event_name, data, message_latency);

                    // The re-queued event later runs through ProcessEvent again, so every handler
                    // for that name runs again, not just the one that asked for the delay.
                    if (new_delay > 0)
                    {
                        PendingEvent evt = new PendingEvent();
                        evt.sender = sender;
                        evt.name = event_name;
                        evt.data = data;
                        evt.delay = new_delay;
                        evt.latency = message_latency;
                        pendingEvents.Add(evt);
                    }
                }
            }
        }
        else
        {
            PendingEvent evt = new PendingEvent();
            evt.sender = sender;
            evt.name = event_name;
            evt.data = data;
            evt.delay = delayToExecute;
            evt.latency = message_latency;
            pendingEvents.Add(evt);
        }
    }

    /*
    * Dropouts
    */
    protected virtual void PlayerDC_Internal(int peer_id, string reason)
    {
        // This base version ignores the reason; subclasses may override it.
        OnPlayerDC(peer_id);
    }

    private void StreamDataToPeers(float t)
    {
        // Due objects are packed into batched update messages, each stamped with the local time,
        // the server time and the owner id.
        bool data_to_send = false;
        int objects_to_update = 0;

        StructuredData obj_update = new StructuredData(NetworkDefs.MESSAGE_OBJECT_UPDATE);
        obj_update.SetFloat(NetworkDefs.UPDATE_REMOTE_TIME, Time.time);
        obj_update.SetDouble(NetworkDefs.REMOTE_SERVER_TIME, GetServerTime());
        obj_update.SetInt(NetworkDefs.UPDATE_OWNER_ID, localPeer.peerId);
        obj_update.SetArray(NetworkDefs.UPDATE_OBJECTS, new List<StructuredData>());

        foreach (NetworkObject obj in networkObjects)
        {
            // Each object decides on its own, from elapsed time, owner id and frequency, whether
            // it is due.
            if (obj.ShouldSendData(t, localPeer.peerId, objectUpdateFrequency))
            {
                StructuredData data = obj.GetNetworkData();
                obj_update.ArrayAdd(NetworkDefs.UPDATE_OBJECTS, data);
                data_to_send = true;
                objects_to_update++;

                //Limit amount of objects per message
                if (objects_to_update > 6)
                {
                    SendTo(-1, NetworkDefs.MESSAGE_OBJECT_UPDATE, obj_update, MessageReliability.UNRELIABLE_SEQUENCED);
                    data_to_send = false;
                    objects_to_update = 0;

                    obj_update = new StructuredData(NetworkDefs.MESSAGE_OBJECT_UPDATE);
                    obj_update.SetFloat(NetworkDefs.UPDATE_REMOTE_TIME, Time.time);
                    obj_update.SetDouble(NetworkDefs.REMOTE_SERVER_TIME, GetServerTime());
                    obj_update.SetInt(NetworkDefs.UPDATE_OWNER_ID, localPeer.peerId);
                    obj_update.SetArray(NetworkDefs.UPDATE_OBJECTS, new List<StructuredData>());
                }
            }
        }

        // The last partial batch is sent; if no object was due, nothing is sent.
        if (data_to_send)
        {
            SendTo(-1, NetworkDefs.MESSAGE_OBJECT_UPDATE, obj_update, MessageReliability.UNRELIABLE_SEQUENCED);
        }
    }

    /*
    * Float to Int
    */
    private int GetPlayerID(string player_id)
    {
        // Throws if the user id isn't in the peer table.
        return peersByUserID[player_id].peerId;
    }

    /**
    * ASK QUESTION
    */
    private int AskQuestion_Impl(string player_id, string question, StructuredData data, QueryResponse response_function, float timeout=0)
    {
        // When the caller supplies data, that object gets the question type and id keys written
        // into it.
        StructuredData question_data = data;
        if (question_data == null)
        {
            question_data = new StructuredData(NetworkDefs.MESSAGE_QUESTION);
        }

        // The id is taken before the counter rises, so the first question has id 0.
        int this_question = questionID;

        Question q = new Question();
        q.question = question;
        q.responseFunction = response_function;
        q.replies = new Dictionary<int, StructuredData>();
        q.repliesReceived = 0;
        // An empty player id means a broadcast (-1); any other user id must be in peersByUserID.
        q.target = player_id == string.Empty ? -1 : peersByUserID[player_id].peerId;
        q.timeout = timeout;
        questions[this_question] = q;

        ++questionID;

        question_data.SetString(NetworkDefs.QUESTION_TYPE, question);
        question_data.SetInt(NetworkDefs.QUESTION_ID, this_question);

        // Sent reliably, so through SendTo's double send.
        SendTo(q.target, NetworkDefs.MESSAGE_QUESTION, question_data, MessageReliability.RELIABLE);

        return this_question;
    }

    protected void AddQuestionHandler(string question, QueryAnswer answer_function)
    {
        // Each question type has one handler; registering again replaces the earlier one.
        answerHandlers[question] = answer_function;
    }

    /**
    * Event
    */
    protected void AddEventHandler(string event_name, EventHandler event_handler)
    {
        if (!eventHandlers.ContainsKey(event_name))
        {
            eventHandlers[event_name] = new List<EventHandler>();
        }
        eventHandlers[event_name].Add(event_handler);
    }

    protected void ThrowEvent_Impl(string event_name, StructuredData data, float delay = 0, bool self_invoke = false)
    {
        // The caller's data, if given, gets the event name and delay written into it.
        StructuredData event_data = data;
        if (event_data == null)
        {
            event_data = new StructuredData(NetworkDefs.MESSAGE_EVENT);
        }

        event_data.SetString(NetworkDefs.EVENT_NAME, event_name);
        event_data.SetFloat(NetworkDefs.EVENT_DELAY, delay);

        SendTo(-1, NetworkDefs.MESSAGE_EVENT, event_data);

        if (self_invoke)
        {
            // The local run uses zero latency, so it waits exactly the requested delay.
            ProcessEvent(localPeerId, event_name, event_data, delay, 0);
        }
    }

    protected void ThrowEvent_Impl(int peerId, string event_name, StructuredData data, float delay = 0, bool self_invoke = false)
    {
        StructuredData event_data = data;
        if (event_data == null)
        {
            event_data = new StructuredData(NetworkDefs.MESSAGE_EVENT);
        }

        event_data.SetString(NetworkDefs.EVENT_NAME, event_name);
        event_data.SetFloat(NetworkDefs.EVENT_DELAY, delay);

        // Same as the broadcast form, but sent to a single peer.
        SendTo(peerId, NetworkDefs.MESSAGE_EVENT, event_data);

        if (self_invoke)
        {
            ProcessEvent(localPeerId, event_name, event_data, delay, 0);
        }
    }

    /*
    * RAW SEND TO
    */
    protected void RawSendTo(int player_id, int opcode, StructuredData data, MessageReliability intent=MessageReliability.RELIABLE)
    {
        // Serializes without stamping a MESSAGE_ID, so receivers don't filter duplicates for these
        // messages.
        ArraySegment<byte> dataSegment;
        using (MemoryStream m = new MemoryStream())
        {
            data.Serialize(m);
            dataSegment = new ArraySegment<byte>(m.ToArray());
        }

        // Only logs a warning; the oversized packet is still sent.
        if (dataSegment.Count > 1500 && intent != MessageReliability.RELIABLE)
        {
            Debug.LogWarning("Can't send UDP packets with more than 1500 bytes!");
        }

        RawSendTo(player_id, opcode, dataSegment, intent);
    }

    // raw, with data, but don't insert message ID nor TCP ID into the packet
    // NOTE: data is limited to 1500 bytes for UDP and 20,000 bytes for TCP
    protected void RawSendTo(int player_id, int opcode, ArraySegment<byte> data,
        MessageReliability inIntent = MessageReliability.RELIABLE)
    {
        // The bitrate window starts at the first send after bytesSent was reset.
        if (bytesSent == 0)
        {
            bytesSentTime = Time.time;
        }

        bytesSent += data.Count;

        GameSparksRT.DeliveryIntent intent = GameSparksRT.DeliveryIntent.UNRELIABLE;
        if (inIntent == MessageReliability.RELIABLE)
        {
            intent = GameSparksRT.DeliveryIntent.RELIABLE;
        }
        else if (inIntent == MessageReliability.UNRELIABLE_SEQUENCED)
        {
            intent = GameSparksRT.DeliveryIntent.UNRELIABLE_SEQUENCED;
        }

        // -1 sends to every peer; any other id sends to that one peer.
        if (player_id == -1)
        {
            GameSparksRTUnity.Instance.SendBytes(opcode, intent, data);
        }
        else
        {
            int[] targets = { player_id };
            GameSparksRTUnity.Instance.SendBytes(opcode, intent, data, targets);
        }
    }

    /*
    * PUBLIC SEND TO
    */
    protected static int gMessageID = 0; // for reliability
    protected void SendTo(int player_id, uint opcode, StructuredData data, MessageReliability intent=MessageReliability.RELIABLE)
    {
        // The id is stamped before serializing, so both copies of a reliable message carry it.
        data.SetInt(NetworkDefs.MESSAGE_ID, gMessageID++);

        ArraySegment<byte> dataSegment;
        using (MemoryStream m = new MemoryStream())
        {
            data.Serialize(m);
            dataSegment = new ArraySegment<byte>(m.ToArray());
        }

        if (dataSegment.Count > 1500 && intent != MessageReliability.RELIABLE)
        {
            Debug.LogWarning("Can't send UDP packets with more than 1500 bytes!");
        }

        int internalOpCode = (int)opcode;
        // A reliable message goes out twice: an unreliable copy on the base opcode and a reliable
        // copy on opcode + BASE_TCP_MESSAGE. The receiver handles whichever arrives first, and
        // bytesSent counts both.
        if (intent == MessageReliability.RELIABLE)
        {
            RawSendTo(player_id, internalOpCode, dataSegment, MessageReliability.UNRELIABLE);
            internalOpCode += NetworkDefs.BASE_TCP_MESSAGE;
        }

        RawSendTo(player_id, internalOpCode, dataSegment, intent);
    }

    /*
    * PUBLIC SEND TO
    * To peer id
    */
    protected void SendTo(string player_id, uint opcode, StructuredData data, MessageReliability intent=MessageReliability.RELIABLE)
    {
        // Sends nothing while the local peer isn't connected.
        if (!localPeer.connected)
            return;

        if (player_id != string.Empty)
        {
            int peer_id = GetPlayerID(player_id);
            SendTo(peer_id, opcode, data, intent);
        }
        else
        {
            SendTo(-1, opcode, data, intent);
        }
    }

    /*
    * Remove Network Object
    */
    protected void RemoveObject(NetworkObject obj, bool notifyDestroy)
    {
        // Destroy object on remote instances
        if (localPeer != null && obj.ownerPeerID == localPeer.peerId && notifyDestroy)
        {
            // Send destroy event
            StructuredData data = new StructuredData();
            data.SetString(NetworkDefs.OBJECT_NETWORK_ID, obj.networkID);

            ThrowEvent("object_destroy", data);
        }

        // Finally remove thye object from the list so no more updates (or data) is sent
        networkObjects.Remove(obj);
    }

    /*
    * Latency Text
    */
    public string GetLatencyText_Impl()
    {
        int localPeerId = localPeer != null ? localPeer.peerId : -1;

        string str = (GameSparksSettings.PreviewBuild ? "Preview Server" : "Live Server") + "\n";
        str += "Player: " + NetworkLobby.GetUsername() + "(" + localPeerId + ")\n\n";
        // The latencies are stored in seconds and shown in milliseconds.
        str += "Server: " + (serverLatency * 1000.0f) + " ms\n\n";
        foreach (KeyValuePair<int, Peer> entry in peers)
        {
            // Lists every peer except the local one.
            if (entry.Value.peerId != localPeer.peerId)
            {
                str += peers[entry.Value.peerId].displayName + " = " + (entry.Value.latencyUDP * 1000) +
                        " ms (TCP " + (entry.Value.latencyTCP * 1000) + " ms)\n";
            }
        }

        // Bits per second since the window started; for example, 12,000 bytes over 4 s gives
        // 24,000 bps.
        float diff = Time.time - bytesSentTime;
        if (diff > 0)
        {
            int transferRate = (int)(bytesSent * 8.0f / diff);
            str += "\nBitrate: " + transferRate + " bps";
        }

        return str;
    }

    public static void InstancePrefab(string prefab_name, Vector3 pos, Quaternion ori, Vector3 scale)
    {
        StructuredData data = new StructuredData(NetworkDefs.MESSAGE_SPAWN_PREFAB);
        data.SetString(NetworkDefs.SPAWN_PREFAB_NAME, prefab_name);
        data.SetVector3(NetworkDefs.SPAWN_POS, pos);
        data.SetQuaternion(NetworkDefs.SPAWN_QUAT, ori);
        data.SetVector3(NetworkDefs.SPAWN_SCALE, scale);

        // Broadcast unreliably. This call spawns nothing locally; only receivers instantiate the
        // prefab in RecData.
        Instance.SendTo(-1, NetworkDefs.MESSAGE_SPAWN_PREFAB, data, MessageReliability.UNRELIABLE);
    }

    public static void InstancePrefab(string prefab_name, GameObject obj)
    {
        InstancePrefab(prefab_name, obj.transform.position, obj.transform.rotation, obj.transform.localScale);
    }

    // Every player can ask the same question to EVERY OTHER PLAYER and wait for the response
    public static int AskQuestion(string player_id, string question, StructuredData data, QueryResponse response_function)
    {
        // No timeout is passed, so a broadcast question that misses a reply never completes or
        // expires.
        return Instance.AskQuestion_Impl(player_id, question, data, response_function);
    }

    // Anyone can throw an event to everyone else
    public static void ThrowEvent(string event_name, StructuredData data, float delay = 0, bool self_invoke = false)
    {
        Instance.ThrowEvent_Impl(event_name, data, delay, self_invoke);
    }

    public static void ThrowEvent(int peerId, string event_name, StructuredData data, float delay = 0, bool self_invoke = false)
    {
        Instance.ThrowEvent_Impl(peerId, event_name, data, delay, self_invoke);
    }

    // Get Peer
    public static Peer GetPeer(int peer)
    {
        if (Instance.peers.ContainsKey(peer))
            return Instance.peers[peer];
        else
            return null;
    }

    // Get Connection State
    public static ConnectionState GetConnectionState()
    {
        return Instance.connectionState;
    }

    // Disconnect from server
    public static void Disconnect(string reason)
    {
        // Safe to call when no instance exists; it then does nothing.
        if (Instance)
        {
            Instance.Disconnect_Impl(reason);
        }
    }

    public static void Reconnect()
    {
        Instance.Reconnect_Impl();
    }

    public static bool connected
    {
        get
        {
            // False when there is no instance or no local peer.
            if (Instance == null)
                return false;

            if (Instance.localPeer == null)
                return false;

            return Instance.localPeer.connected;
        }
    }

    public static string GetLatencyText()
    {
        return Instance.GetLatencyText_Impl();
    }

    // Sync server time
    public static double GetServerTime()
    {
        // Extrapolates in milliseconds. For example, serverTime 50,000 received at Time.time 10
        // gives 52,500 at Time.time 12.5.
        return Instance.serverTime + (Time.time - Instance.serverTimeTime) * 1000.0;
    }

    public static double GetServerTimeDrift()
    {
        return Instance.serverTimeDrift;
    }

    public static double GetServerTimeElapsed()
    {
        return Instance.elapsedServerTime + (Time.time - Instance.serverTimeTime) * 1000.0;
    }

    // Network Objects
    public static NetworkObject AddNetworkObject(GameObject obj, GameObject parent, string network_id)
    {
        NetworkObject parentSi = null;
        // A child inherits the owner of its parent's NetworkObject; otherwise the local peer owns
        // it.
        if (parent)
        {
            parentSi = parent.GetComponent<NetworkObject>();
        }

        NetworkObject newNi = null;
        INetworkObjectFactory factory = obj.GetComponent<INetworkObjectFactory>();

        // Without a factory, a plain NetworkObject is added. With one, the factory builds it and
        // the component is then looked up on the object.
        if (factory == null)
        {
            newNi = obj.AddComponent<NetworkObject>();
        }
        else
        {
            factory.BuildNetworkObject();
            newNi = obj.GetComponent<NetworkObject>();
        }

        if (parentSi)
        {
            newNi.ownerPeerID = parentSi.ownerPeerID;
        }
        else
        {
            newNi.ownerPeerID = localPeerId;
        }

        newNi.networkID = network_id;
        newNi.dataUpdateTimerScale = 0;
        // Add skips objects that are already registered.
        Add(newNi);

        return newNi;
    }

    public static float GetAvgLatency(bool udp = true)
    {
        // In seconds; recomputed each time the latency meter refreshes.
        return udp ? Instance.avgLatencyUDP : Instance.avgLatencyTCP;
    }

    // Add Object
    public static void Add(NetworkObject obj)
    {
        // A linear scan keeps each object in the list only once.
        foreach (NetworkObject o in Instance.networkObjects)
        {
            if (o == obj)
                return;
        }

        Instance.networkObjects.Add(obj);
    }

    // Remove an object, notify peers of the destruction
    public static void Remove(NetworkObject obj, bool notifyDestroy)
    {
        Instance.RemoveObject(obj, notifyDestroy);
    }

    // Get network object
    public static NetworkObject GetObject(string networkID)
    {
        // Returns the first object with that networkID, or null. Unlike RecData, it doesn't fall
        // back to the GameObject name.
        foreach (NetworkObject o in Instance.networkObjects)
        {
            if (o.networkID == networkID)
            {
                return o;
            }
        }
        return null;
    }

    public static bool remotePlay
    {
        get
        {
            // Reads false and ignores writes when no instance exists.
            if (Instance)
            {
                return Instance._remotePlay;
            }
            return false;
        }
        set
        {
            if (Instance)
            {
                Instance._remotePlay = value;
            }
        }
    }

}
