/*
 * Runs chat-driven audience play for a match. In the lobby, chat commands such as "!vote3" add
 * votes to modifier entries. In the stage scene, viewers can join the crowd, boo or cheer, and
 * type single letters to vote on three in-game power keys; a key that reaches the threshold sends
 * a power event through RemoteCtrlSE. StreamerNetworkEventRecieved handles incoming events of
 * those types: it spawns the thrown weapon or power-up and copies key layouts, vote counts and
 * active modifiers. The countdown sync in Update reads the key layout that
 * HandleOnStageSceneStarted and SetupKeys put in actionKeys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelneBex;

// Manage all Twitch interactions, create the Twitch crowd members, store modifier/command values
public class TwitchInteraction : MonoBehaviour
{
    /// <summary>
    /// Raised by SyncModifiers with the ModifierData entries for every modifier named in an
    /// incoming SYNC_MODIFIERS payload.
    /// </summary>
    public delegate void TwitchSynced(ModifierData[] activeMods);
    public static event TwitchSynced OnTwitchSynced;

    /// <summary>
    /// Raised once for each matching lobby chat vote, after that modifier's vote count has been
    /// incremented.
    /// </summary>
    public delegate void ModifierVote(ModifierData modData);
    public static event ModifierVote OnModifierVote;
    /// <summary>
    /// The integer values of these members travel in the SYNC_MODIFIERS payload, and the
    /// TwitchModifiers constructor maps index i to member i, so reordering them changes both.
    /// </summary>
    public enum Modifiers
    {
        SLIPPERY_FLOORS,
        ONE_SHOT,
        AUTO_AIM,
        OVERSIZED_WEPS,
        SPAM_MODE,
        QUICK_CHARGE,
        MINI_CHARS,
        LIGHTS_OUT
    };

    /// <summary>
    /// Integer values of these members are sent in the key layout and in the STREAMER_POWER event
    /// type; SetupKeys draws only PUP_HEAL, PUP_BLOCK and SPEAR.
    /// </summary>
    public enum TwitchKeyAction
    {
        SPEAR,
        SPIKE_BALL,
        HOT_POTATO,
        PUP_HEAL,
        PUP_BLOCK
    }

    public enum TwitchCrowdAction
    {
        CHEER,
        BOO
    }

    /// <summary>
    /// Links a power to its sprite and to the prefab that ActivateStreamPower instantiates.
    /// </summary>
    [System.Serializable]
    public struct TwitchVoteAction
    {
        public TwitchKeyAction power;
        public Sprite image;
        public GameObject prefab;
    }

    [System.Serializable]
    public class ModifierData
    {
        public TwitchInteraction.Modifiers modifierType;
        public Sprite modImage;
        public Sprite modIcon;
        public string modName;
        public string voteCommand;
        /// <summary>
        /// Number of matching chat votes since the last ResetModifierVotes.
        /// </summary>
        public int votes;
    };

    /// <summary>
    /// Holds one flag per Modifiers member. SyncModifiers sets the flags, SendSyncStreamerModifiers
    /// reads them and ResetModifierVotes clears them.
    /// </summary>
    [System.Serializable]
    public class TwitchModifiers
    {
        public bool slipperyFloors;
        public bool oneShot;
        public bool autoAim;
        public bool oversizeWeps;
        public bool spamMode;
        public bool quickCharge;
        public bool miniChars;
        public bool lightsOut;

        public List<ModifierData> modifiersData;

        public TwitchModifiers()
        {
            slipperyFloors = false;
            oneShot = false;
            autoAim = false;
            oversizeWeps = false;
            spamMode = false;
            quickCharge = false;
            miniChars = false;
            lightsOut = false;

            modifiersData = new List<ModifierData>();
            // Builds one entry per Modifiers member in enum order; for example, i = 2 gives
            // AUTO_AIM with the command "!vote3". The bound of 8 equals the enum's eight members.
            for (int i = 0; i < 8; i++)
            {
                ModifierData newData = new ModifierData();
                newData.modifierType = (TwitchInteraction.Modifiers)i;
                newData.voteCommand = "!vote" + (i + 1);
                modifiersData.Add(newData);
            }
        }
    };

    /// <summary>
    /// True only when the stage was entered online, outside the tutorial, with crowd helpers or
    /// crowd weapons on. It also marks the side that chose its own keys, which makes
    /// SyncStreamerKeys and SyncKeyVotes ignore incoming data.
    /// </summary>
    private bool twitchActionsEnabled;

    public TwitchArenaObjects twitchArenaObjects;
    [Space]
    [Header("Modifiers")]
    public TwitchModifiers twitchMods = new TwitchModifiers();
    [HideInInspector]
    public bool modifiersChosen;
    /// <summary>
    /// Names of viewers who got a crowd spot through !join; only these viewers can boo or cheer.
    /// </summary>
    private List<string> twitchCrowdMembers = new List<string>();
    /// <summary>
    /// Taken from StageManager on stage start, but only when online and not in the tutorial; chat
    /// handling in the stage depends on it.
    /// </summary>
    private CrowdManager crowdManager;

    [Space]
    [Header("Crowd")]
    public GameObject twitchUserNameCanvasPrefab;
    public List<GameObject> cheerPrefabs = new List<GameObject>();
    public List<GameObject> booPrefabs = new List<GameObject>();

    [Space]
    [Header("Keys")]
    public KeyCode[] interactionKeyCodes;
    /// <summary>
    /// Letters that viewers type for the three keys, filled on stage start; index i matches
    /// actionKeys[i].
    /// </summary>
    private string[] keys = new string[3];
    /// <summary>
    /// A key fires when its count equals this value exactly, so further votes before a reset do not
    /// fire it again.
    /// </summary>
    public int votesToActivatePower = 4;
    private TwitchIngameKey[] actionKeys;
    /// <summary>
    /// Appended to the power name to build network ids, so each thrown object in a stage gets a
    /// distinct id.
    /// </summary>
    private int remoteObjectsIDSerializer;
    public TwitchVoteAction[] twitchActions;

    /// <summary>
    /// Seconds until the next key-vote broadcast; Update counts it down and sets it back to 1 after
    /// each send.
    /// </summary>
    private float timer = 1f;
    /// <summary>
    /// Keeps the countdown sync to one run per match; cleared on lobby start.
    /// </summary>
    private bool hasDoneSync;

    void Start()
    {
        Twitch.OnChatRecieved += HandleOnTwitchChatMessage;
        GameManager.OnStageSceneStarted += HandleOnStageSceneStarted;
        GameManager.OnLobbySceneStarted += HandleOnLobbySceneStarted;
    }

    void Update()
    {
        // Only the side that owns the keys broadcasts, and only in the stage scene before the
        // match has ended.
        if (!twitchActionsEnabled)
            return;

        if (SceneManager.GetActiveScene().name != "StageScene")
            return;

        if (StageManager.instance.matchState == StageManager.MatchState.ENDED)
            return;

        // Sync modifiers and streamer keys
        if (StageManager.instance.matchState == StageManager.MatchState.COUNTDOWN && !hasDoneSync && Twitch.instance.accountDetails.userOptions.modifierEnabled)
        {
            SendSyncStreamerKeys();
            SendSyncStreamerModifiers();
            // Setting the flag here makes the sync happen once, on the first countdown frame that
            // meets these conditions.
            hasDoneSync = true;
        }

        // Vote broadcasts wait for the sync, so peers never receive counts before the key layout.
        if (!hasDoneSync)
            return;


        // Key votes are broadcast while modifiers are enabled, the same condition as the sync
        // above.
        if (Twitch.instance.accountDetails.userOptions.modifierEnabled)
        {
            // Starting from 1, the timer makes votes go out about once per second, with the first
            // send after roughly one second of frames.
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                timer = 1f;
                SendStreamerKeyVotes();
            }
        }        
    }

    private void OnDisable()
    {

    }

    void HandleOnStageSceneStarted()
    {
        // These letters are both the chat input that CheckForKeyInput compares and the label
        // passed to each key.
        keys[0] = "Q";
        keys[1] = "W";
        keys[2] = "E";

        // actionKeys is set before the online check, so SyncStreamerKeys can fill it on a side
        // whose own actions stay disabled.
        actionKeys = twitchArenaObjects.twitchActionKeys;

        if (Twitch.instance.state == Twitch.TwitchState.ONLINE && GameManager.instance.gameMode != GameManager.GameMode.TUTORIAL)
        {
            crowdManager = StageManager.instance.crowdManager;

            twitchActionsEnabled = Twitch.instance.accountDetails.userOptions.crowdHelpers || Twitch.instance.accountDetails.userOptions.crowdWeapons;

            if (Twitch.instance.accountDetails.userOptions.modifierEnabled)
                twitchArenaObjects.ToggleKeys(twitchActionsEnabled);
            
            if (twitchActionsEnabled)
            {
                SetupKeys();
                remoteObjectsIDSerializer = 0;
            }
        }
    }

    void HandleOnLobbySceneStarted()
    {
        // Hides the keys and clears the sync flag and the votes, so the next match starts with a
        // fresh modifier vote and a fresh countdown sync.
        twitchArenaObjects.ToggleKeys(false);
        hasDoneSync = false;
        ResetModifierVotes();

        // clear previous powers
        PowerUp[] pups = GetComponentsInChildren<PowerUp>();
        if (pups.Length > 0)
        {
            foreach (PowerUp pup in pups)
            {
                Destroy(pup.gameObject);
            }
        }
    }

    /// <summary>
    /// Zeroes every vote count, turns all modifier flags off, and reopens voting by clearing
    /// modifiersChosen.
    /// </summary>
    public void ResetModifierVotes()
    {
        foreach (ModifierData data in twitchMods.modifiersData)
        {
            data.votes = 0;
        }

        twitchMods.slipperyFloors = false;
        twitchMods.oneShot = false;
        twitchMods.autoAim = false;
        twitchMods.oversizeWeps = false;
        twitchMods.spamMode = false;
        twitchMods.quickCharge = false;
        twitchMods.miniChars = false;
        twitchMods.lightsOut = false;

        modifiersChosen = false;
    }

    /// <summary>
    /// Compares the message with each vote command as typed, lowercased and uppercased; "!VOTE3"
    /// lowercases to "!vote3" and adds one vote to AUTO_AIM. Nothing is counted once
    /// modifiersChosen is set.
    /// </summary>
    private void CheckForModifierVote(string input)
    {
        if (modifiersChosen)
            return;

        for (int i = 0; i < twitchMods.modifiersData.Count; i++)
        {
            if (twitchMods.modifiersData[i].voteCommand == input ||
                twitchMods.modifiersData[i].voteCommand == input.ToLower() ||
                twitchMods.modifiersData[i].voteCommand == input.ToUpper())
            {
                twitchMods.modifiersData[i].votes += 1;
                if (OnModifierVote != null)
                {
                    OnModifierVote(twitchMods.modifiersData[i]);
                }
            }
        }
    }

    #region Twitch keys

    /// <summary>
    /// Gives each key a random power from the pool that the user options allow: helpers add
    /// PUP_HEAL and PUP_BLOCK, and weapons add SPEAR.
    /// </summary>
    public void SetupKeys()
    {
        if(!Twitch.instance.accountDetails.userOptions.crowdHelpers && !Twitch.instance.accountDetails.userOptions.crowdWeapons)
        {
            return;
        }

        List<TwitchKeyAction> possibleActions = new List<TwitchKeyAction>();

        if(Twitch.instance.accountDetails.userOptions.crowdHelpers)
        {
            possibleActions.AddRange(new TwitchKeyAction[] { TwitchKeyAction.PUP_HEAL, TwitchKeyAction.PUP_BLOCK });
        }

        if(Twitch.instance.accountDetails.userOptions.crowdWeapons)
        {
            possibleActions.AddRange(new TwitchKeyAction[] { TwitchKeyAction.SPEAR });
        }

        for (int i = 0; i < actionKeys.Length; i++)
        {
            TwitchKeyAction randAction = TwitchKeyAction.SPEAR;
            int poolIt = 0;
            // ensure a key actions don't repeat
            while (poolIt < 20)
            {
                // Up to 20 draws try to avoid a power already used on an earlier key; if the pool
                // is smaller than the key count, the last draw is kept anyway, so with only SPEAR
                // in the pool every key gets SPEAR.
                randAction = possibleActions[Random.Range(0, possibleActions.Count)];
                poolIt++;
                bool repeated = false;
                for (int r = 0; r < i; r++)
                {
                    if (actionKeys[r].action.power == randAction)
                    {
                        repeated = true;
                        break;
                    }
                }
                if (!repeated)
                    break;
            }


            // .Value throws InvalidOperationException when twitchActions has no entry for the
            // power, so every power that can be drawn needs an entry.
            TwitchVoteAction voteAction = GetActionForPower(randAction).Value;
            TwitchIngameKey activeKey = actionKeys[i];
            activeKey.SetPowerAndKey(voteAction, keys[i]);
            activeKey.voteCount = 0;
        }
    }

    /// <summary>
    /// Returns the first twitchActions entry for the power, or null when none matches.
    /// </summary>
    TwitchVoteAction? GetActionForPower(TwitchKeyAction keyAction)
    {
        foreach (TwitchVoteAction action in twitchActions)
        {
            if (action.power == keyAction)
                return action;
        }

        return null;
    }

    /// <summary>
    /// Called once per chat vote; with votesToActivatePower at 4, the fourth vote fires the power
    /// and the fifth does not until the counts are reset.
    /// </summary>
    public void KeyPointAdded(TwitchIngameKey key)
    {
        key.voteCount++;
        if (key.voteCount == votesToActivatePower)
        {
            ThrowActionEvent(key);
        }
    }

    /// <summary>
    /// Matches the message against the key letters in any case; "q" uppercases to "Q" and returns
    /// actionKeys[0]. Returns null when no letter matches.
    /// </summary>
    private TwitchIngameKey CheckForKeyInput(string input)
    {
        int keyIndex = -1;
        for (int i = 0; i < keys.Length; i++)
        {
            if (keys[i] == input || keys[i] == input.ToLower() || keys[i] == input.ToUpper())
                keyIndex = i;
        }

        // The message was a power activation
        if (keyIndex != -1)
        {
            return actionKeys[keyIndex];
        }

        return null;
        
    }

    /// <summary>
    /// Called when a power activates on the side that owns the keys.
    /// </summary>
    void ResetKeyVotes()
    {
        foreach (TwitchIngameKey key in actionKeys)
            key.voteCount = 0;
    }
    #endregion

    #region Networking

    void SendSyncStreamerKeys()
    {
        // Sends the first three keys' powers as enum integers joined by colons; PUP_HEAL,
        // PUP_BLOCK and SPEAR give "3:4:0".
        string keySetup = ((int)actionKeys[0].action.power).ToString() + ":" + ((int)actionKeys[1].action.power).ToString() + ":" + ((int)actionKeys[2].action.power).ToString();
        RemoteCtrlSE.ThrowStreamerEvent("JOIN_STREAMER_MODE", keySetup);
    }

    void SendStreamerKeyVotes()
    {
        // Vote counts use the same colon format, for example "2:0:1", which SyncKeyVotes reads
        // back.
        string keyVotes = actionKeys[0].voteCount.ToString() + ":" + actionKeys[1].voteCount.ToString() + ":" + actionKeys[2].voteCount.ToString();
        RemoteCtrlSE.ThrowStreamerEvent("STREAMER_KEY_VOTE", keyVotes);
    }

    void ThrowActionEvent(TwitchIngameKey key)
    {
        TwitchKeyAction actionKey = key.action.power;

        // randomly decide which weapon to throw from the 2 weapon sets on each key
        int rand = Random.Range(0, 2);
        int keyIndex = System.Array.IndexOf(actionKeys, key);
        // The key index is sent as one digit for this side, or with "2" appended by string
        // concatenation for the mirrored side: key 1 gives "1" or "12". ActivateStreamPower reads
        // the side from the length and the key from the first character.
        string spawnDataString = (rand == 0) ? keyIndex.ToString() : keyIndex.ToString() + 2;

        // The power's integer travels in the event type after a colon, and the running counter is
        // passed as the object id.
        RemoteCtrlSE.ThrowStreamerEvent("STREAMER_POWER" + ":" + (int)actionKey,
                                        spawnDataString, remoteObjectsIDSerializer);
        remoteObjectsIDSerializer++;
    }

    /// <summary>
    /// Appends the integer of each modifier whose flag is on, followed by a colon; ONE_SHOT and
    /// LIGHTS_OUT give "1:7" after trimming, and no flags give an empty string.
    /// </summary>
    void SendSyncStreamerModifiers()
    {
        string modifiers = string.Empty;
        foreach (ModifierData mod in twitchMods.modifiersData)
        {
            switch (mod.modifierType)
            {
                case TwitchInteraction.Modifiers.SLIPPERY_FLOORS:
                    if (twitchMods.slipperyFloors)
                        modifiers += (int)TwitchInteraction.Modifiers.SLIPPERY_FLOORS + ":";
                    break;
                case TwitchInteraction.Modifiers.ONE_SHOT:
                    if (twitchMods.oneShot)
                        modifiers += (int)TwitchInteraction.Modifiers.ONE_SHOT + ":";
                    break;
                case TwitchInteraction.Modifiers.AUTO_AIM:
                    if (twitchMods.autoAim)
                        modifiers += (int)TwitchInteraction.Modifiers.AUTO_AIM + ":";
                    break;
                case TwitchInteraction.Modifiers.OVERSIZED_WEPS:
                    if (twitchMods.oversizeWeps)
                        modifiers += (int)TwitchInteraction.Modifiers.OVERSIZED_WEPS + ":";
                    break;
                case TwitchInteraction.Modifiers.SPAM_MODE:
                    if (twitchMods.spamMode)
                        modifiers += (int)TwitchInteraction.Modifiers.SPAM_MODE + ":";
                    break;
                case TwitchInteraction.Modifiers.QUICK_CHARGE:
                    if (twitchMods.quickCharge)
                        modifiers += (int)TwitchInteraction.Modifiers.QUICK_CHARGE + ":";
                    break;
                case TwitchInteraction.Modifiers.MINI_CHARS:
                    if (twitchMods.miniChars)
                        modifiers += (int)TwitchInteraction.Modifiers.MINI_CHARS + ":";
                    break;
                case TwitchInteraction.Modifiers.LIGHTS_OUT:
                    if (twitchMods.lightsOut)
                        modifiers += (int)TwitchInteraction.Modifiers.LIGHTS_OUT + ":";
                    break;
                default:
                    break;
            }
        }

        // Remove last character
        if(modifiers.Length > 0)
            modifiers = modifiers.Remove(modifiers.Length - 1, 1);

        Debug.Log("SYNC MODS: " + modifiers);
        RemoteCtrlSE.ThrowStreamerEvent("SYNC_MODIFIERS", modifiers);
    }

    public void StreamerNetworkEventRecieved(int peerID, string type, string data, int id)
    {
        // Dispatches on the text before the first colon; for "STREAMER_POWER:3" the second part is
        // parsed as PUP_HEAL. Unknown types fall through and are ignored.
        string[] types = type.Split(':');

        switch (types[0])
        {
            case "JOIN_STREAMER_MODE":
                SyncStreamerKeys(data);
                break;
            case "STREAMER_KEY_VOTE":
                SyncKeyVotes(data);
                break;
            case "STREAMER_POWER":
                TwitchKeyAction actionKey = (TwitchKeyAction)System.Int32.Parse(types[1]);
                ActivateStreamPower(peerID, actionKey, data, id);
                break;
            case "SYNC_MODIFIERS":
                SyncModifiers(data);
                break;
        }
    }

    /// <summary>
    /// Applies a received layout such as "3:4:0" to the keys in order and zeroes their counts.
    /// </summary>
    void SyncStreamerKeys(string data)
    {
        if (twitchActionsEnabled)
            return;

        twitchArenaObjects.ToggleKeys(true);

        string[] numDatas = data.Split(':');
        for (int i = 0; i < numDatas.Length; i++)
        {
            TwitchIngameKey activeKey = actionKeys[i];
            TwitchVoteAction voteAction = GetActionForPower((TwitchKeyAction)System.Int32.Parse(numDatas[i])).Value;
            activeKey.SetPowerAndKey(voteAction, keys[i]); 
            activeKey.voteCount = 0;
        }
    }

    void SyncKeyVotes(string data)
    {
        if (twitchActionsEnabled)
            return;

        // Overwrites each key's count with the received value, so the counts shown follow the
        // sender.
        string[] numDatas = data.Split(':');

        for (int i = 0; i < numDatas.Length; i++)
        {
            TwitchIngameKey activeKey = actionKeys[i];
            activeKey.voteCount = System.Int32.Parse(numDatas[i]);
        }
    }

    /// <summary>
    /// Spawns the power's prefab at a key's launch point and sends it toward the mirrored key, as a
    /// networked weapon shot or a power-up thrown at a team spot.
    /// </summary>
    public void ActivateStreamPower(int peerID, TwitchKeyAction power, string spawnPointString, int objectId)
    {
        if(twitchActionsEnabled)
        {
            // Counts are cleared only on the side that owns the keys; other sides get new counts
            // through SyncKeyVotes.
            ResetKeyVotes();
        }

        Debug.Log("TWITCH:ACTIVATING STREAM POWER: " + power.ToString());

        TwitchVoteAction powerAction = GetActionForPower(power).Value;

        // With "12" the flag is true and key 1 is used; launch and target then swap, so the object
        // flies from the mirror key back toward this key.
        bool spawnOnPlayer2Side = (spawnPointString.Length > 1);
        int activeKeyIndex = System.Int32.Parse(spawnPointString.Substring(0, 1));
        TwitchIngameKey activeKey = actionKeys[activeKeyIndex];

        Vector3 spawnPos = spawnOnPlayer2Side ? activeKey.mirrorKey.fireStartPos.position : activeKey.fireStartPos.position;
        Vector3 targetPos = spawnOnPlayer2Side ? activeKey.fireStartPos.position : activeKey.mirrorKey.fireStartPos.position;

        // Parenting under this object lets HandleOnLobbySceneStarted find and destroy leftover
        // power-ups.
        GameObject thrownObj = Instantiate(powerAction.prefab, transform);
        thrownObj.transform.position = spawnPos;

        Weapon newWep = thrownObj.GetComponent<Weapon>();
        PowerUp powerUp = thrownObj.GetComponent<PowerUp>();

        GameObject playerArena = RemoteCtrl.GetPeer(peerID).obj;

        // For example, SPEAR with objectId 5 gives "SPEAR5"; it is used as the id whenever a
        // NetworkObject has to be added.
        string netid = power.ToString() + objectId;
        Character character = playerArena.GetComponent<Character>();

        if (newWep != null)
        {
            Vector2 throwDir = targetPos - spawnPos; // target pos needs to be set to the mirrored key

            float angle = FPMath.AngleFromVector2(throwDir);
            // Adding 180, plus another 180 for rightward throws, leaves rightward throws at the
            // computed angle and turns leftward throws by 180 degrees.
            thrownObj.transform.rotation = Quaternion.Euler(0, 0, angle + 180 + ((throwDir.x > 0) ? 180 : 0));

            NetworkObject netObj = thrownObj.GetComponent<NetworkObject>();
            if (netObj == null)
                netObj = RemoteCtrl.AddNetworkObject(thrownObj, playerArena, netid);

            netObj.interpolationSpeed = 1.0f;
            netObj.errorCorrectionOnly = false;
            netObj.sendVelocity = true;
            netObj.positionEstimation = newWep.networkPositionEstimation;
            netObj.interpolationSpeed = newWep.networkInterpolationSpeed;

            // The weapon is credited to the Character on the peer's arena object before it is shot
            // along the angle.
            newWep.player = character;
            newWep.Shoot(angle, false);
        }
        else if (powerUp != null)
        {
            // The power-up gets a new NetworkObject; its position is owned by the sending peer,
            // while ownerPeerID is 0.
            NetworkObject netObj = thrownObj.AddComponent<NetworkObject>();
            netObj.networkID = netid;
            netObj.ownerPeerID = 0;
            netObj.positionOwnerPeerID = peerID;
            netObj.dataUpdateTimerScale = 0f;
            netObj.interpolationSpeed = 1.0f;
            netObj.targetTransform = powerUp.powerUpObj;

            // spawn points
            List<Transform> spots = (spawnPos.x < 180f) ? Twitch.instance.twitchInteraction.twitchArenaObjects.team1ThrowSpots : Twitch.instance.twitchInteraction.twitchArenaObjects.team2ThrowSpots;
            // The spot is picked with a generator seeded from objectId rather than with Unity's
            // Random.
            RndGenerator rng = new RndGenerator((uint)objectId);
            Transform targetSpot = spots[rng.RangeI(0, spots.Count)];

            powerUp.ShootProjectile(spawnPos, targetSpot.position);
        }
    }

    /// <summary>
    /// An empty payload (no modifier chosen) turns nothing on. Flags are only set to true here, so
    /// earlier state is cleared only by ResetModifierVotes.
    /// </summary>
    void SyncModifiers(string data)
    {
        List<ModifierData> activeMods = new List<ModifierData>();

        string[] numDatas = data.Split(new[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < numDatas.Length; i++)
        {
            // Each entry is parsed as a Modifiers integer; "1:7" turns on oneShot and lightsOut
            // and adds their data in that order. Values outside the enum reach default and are
            // skipped.
            TwitchInteraction.Modifiers mod = (TwitchInteraction.Modifiers)System.Int32.Parse(numDatas[i]);
            switch (mod)
            {
                case TwitchInteraction.Modifiers.SLIPPERY_FLOORS:
                    twitchMods.slipperyFloors = true;
                    activeMods.Add(GetModifierData(TwitchInteraction.Modifiers.SLIPPERY_FLOORS));
                    break;
                case TwitchInteraction.Modifiers.ONE_SHOT:
                    twitchMods.oneShot = true;
                    activeMods.Add(GetModifierData(TwitchInteraction.Modifiers.ONE_SHOT));
                    break;
                case TwitchInteraction.Modifiers.AUTO_AIM:
                    twitchMods.autoAim = true;
                    activeMods.Add(GetModifierData(TwitchInteraction.Modifiers.AUTO_AIM));
                    break;
                case TwitchInteraction.Modifiers.OVERSIZED_WEPS:
                    twitchMods.oversizeWeps = true;
                    activeMods.Add(GetModifierData(TwitchInteraction.Modifiers.OVERSIZED_WEPS));
                    break;
                case TwitchInteraction.Modifiers.SPAM_MODE:
                    twitchMods.spamMode = true;
                    activeMods.Add(GetModifierData(TwitchInteraction.Modifiers.SPAM_MODE));
                    break;
                case TwitchInteraction.Modifiers.QUICK_CHARGE:
                    twitchMods.quickCharge = true;
                    activeMods.Add(GetModifierData(TwitchInteraction.Modifiers.QUICK_CHARGE));
                    break;
                case TwitchInteraction.Modifiers.MINI_CHARS:
                    twitchMods.miniChars = true;
                    activeMods.Add(GetModifierData(TwitchInteraction.Modifiers.MINI_CHARS));
                    break;
                case TwitchInteraction.Modifiers.LIGHTS_OUT:
                    twitchMods.lightsOut = true;
                    activeMods.Add(GetModifierData(TwitchInteraction.Modifiers.LIGHTS_OUT));
                    break;
                default:
                    break;
            }
        }

        if(OnTwitchSynced != null)
        {
            OnTwitchSynced(activeMods.ToArray());
        }
    }

    /// <summary>
    /// Returns the last entry of that type, or null when there is none.
    /// </summary>
    ModifierData GetModifierData(TwitchInteraction.Modifiers mod)
    {
        ModifierData found = null;
        foreach (ModifierData data in twitchMods.modifiersData)
        {
            if(data.modifierType == mod)
            {
                found = data;
            }
        }
        return found;
    }

    #endregion Networking

    /// <summary>
    /// Chat is handled only in online play. In the lobby every message is a possible modifier vote;
    /// in other scenes messages are checked for join, boo, cheer and key votes.
    /// </summary>
    private void HandleOnTwitchChatMessage(TwitchChatter.TwitchChatMessage chatMessage)
    {
        if (GameManager.instance.isOnlinePlay)
        {
            // Choose Modifier
            if (SceneManager.GetActiveScene().name == "LobbyScene")
            {
                CheckForModifierVote(chatMessage.chatMessagePlainText);
            }
            else
            {
                // Crowd sign ups
                if (chatMessage.chatMessagePlainText == "!join")
                {
                    // A viewer who already has a crowd spot is not added again.
                    if (crowdManager.GetCrowdSpotForUser(chatMessage.userName) != null)
                        return;

                    // When subscriber-only crowds are on, non-subscribers cannot join.
                    if (Twitch.instance.accountDetails.userOptions.crowdSubsOnly && !chatMessage.isSubscriber)
						return;

                    if (crowdManager.CrowdSpotsAvailable())
                    {
                        crowdManager.GenerateTwitchCrowdUser(chatMessage.userName);
                        twitchCrowdMembers.Add(chatMessage.userName);
                    }
                }

                if (chatMessage.chatMessagePlainText == "!boo")
                {
                    // Only viewers who joined can boo or cheer.
                    if (twitchCrowdMembers.Contains(chatMessage.userName))
                    {
                        crowdManager.TwitchCrowdMemberAction(chatMessage.userName, TwitchCrowdAction.BOO);
                    }
                }
                else if (chatMessage.chatMessagePlainText == "!cheer")
                {
                    if (twitchCrowdMembers.Contains(chatMessage.userName))
                    {
                        crowdManager.TwitchCrowdMemberAction(chatMessage.userName, TwitchCrowdAction.CHEER);
                    }
                }

                // chat votes
                if (chatMessage.chatMessagePlainText.Length == 1)
                {
                    if (Twitch.instance.accountDetails.userOptions.modifierEnabled)
                    {
                        TwitchIngameKey key = CheckForKeyInput(chatMessage.chatMessagePlainText);
                        if (key != null)
                        {
                            KeyPointAdded(key);
                        }
                    }
                }
            }
        }
    }
}
