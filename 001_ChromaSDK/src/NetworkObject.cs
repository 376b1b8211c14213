/*
 * Keeps a networked object's transform in step with the peer that owns it. On the sending side,
 * ShouldSendData decides when a send is due, and GetNetworkData packs the local position, rotation
 * and, optionally, velocity into StructuredData. On receiving peers, SetNetworkData stores each
 * snapshot as the new target. Each frame, UpdatePos moves the transform toward that target; it
 * runs from Update or FixedUpdate, depending on RemoteCtrl's update mode, and can extrapolate
 * ahead from a received velocity or the last two snapshots. Freeze pins the object and starts
 * queuing incoming snapshots, which are applied one per update after Resume; subclasses add their
 * own fields through GetNetworkDataExt and SetNetworkDataExt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using GameSparks;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using g_Int = System.Int64;

public class NetworkObject : MonoBehaviour
{
    /// <summary>
    /// GameSparks assigns IDs themselves, so don't sets this field on any game object 
    /// if you use them like RPC.
    /// </summary>
    public string networkID = string.Empty;
    /// <summary>
    /// Object owner peer id
    /// </summary>
    public int ownerPeerID = -1;
    /// <summary>
    /// Object authority peer id
    /// </summary>
    public int positionOwnerPeerID = -1;
    /// <summary>
    /// Don't check for movement and send regularly
    /// </summary>
    public bool forceManualUpdate = false;
    /// <summary>
    /// Time scale for send rate.
    /// </summary>
    [Range(0, 10)]
    public float dataUpdateTimerScale = 1.0f;
    /// <summary>
    /// Estimate object position based on two previous position using local timer
    /// </summary>
    public bool positionEstimation = true;
    /// <summary>
    /// This only makes correction when position error is small
    /// </summary>
    public bool errorCorrectionOnly = false;
    /// <summary>
    /// Position linear interpolation threshould. Less means fast.
    /// </summary>
    public float positionInterpolation = 2500.0f; // distance * distance
    /// <summary>
    /// Fraction of the remaining gap closed per update by Vector3.Lerp; 0.8 covers 80% of it each
    /// step.
    /// </summary>
    public float interpolationSpeed = 0.8f;
    /// <summary>
    /// Snapshot gaps of this many seconds or more disable two-snapshot extrapolation, leaving the
    /// destination at the raw target.
    /// </summary>
    public float maxEstimationTime = 1.0f; // limit too much inaccurate prediction
    /// <summary>
    /// Used only when errorCorrectionOnly is set; it is squared before comparing, so 30 means a
    /// snap once the error exceeds 30 units.
    /// </summary>
    public float errorCorrectionThreshould = 30.0f;

    /// <summary>
    /// The sender writes the velocity only if it also has a Rigidbody2D; the receiver reads the
    /// velocity key only when its own flag is set.
    /// </summary>
    public bool sendVelocity = false;
    /// <summary>
    /// Read and written in local space; Awake and GetNetworkData default it to this object's
    /// transform.
    /// </summary>
    public Transform targetTransform;

    /// <summary>
    /// Stored on every SetNetworkData call, even when the rest of the data is ignored.
    /// </summary>
    public double remoteServerTime;
    public bool debug = false;

    //Status
    protected Vector3? targetPos = null;
    protected Quaternion? targetOri = null;
    protected float targetPosLocalTime = 0.0f;
    /// <summary>
    /// Previous snapshot and its time, shifted in from the target fields whenever a new snapshot
    /// arrives; extrapolation, Freeze and Resume use the pair's displacement over its time span.
    /// </summary>
    protected Vector3? lastTargetPos = null;
    protected Quaternion? lastTargetOri = null;
    protected float lastTargetPosLocalTime = 0.0f;

    /// <summary>
    /// When non-null, this takes precedence over the two-snapshot estimate, and UpdatePos also
    /// writes it to the Rigidbody2D.
    /// </summary>
    public Vector2? velocity = null;

    /// <summary>
    /// Latency from the last received message; extrapolation projects the target forward by the
    /// rate times half this value.
    /// </summary>
    protected float currentLatency = 0.0f;
    /// <summary>
    /// Starts negative so the first timed ShouldSendData check for the owner sends at once.
    /// </summary>
    protected float dataUpdateTimer = -1.0f;
    /// <summary>
    /// Makes ShouldSendData return true regardless of the timer; GetNetworkData clears it.
    /// </summary>
    protected bool dirtyNetworkData = false;
    
    /// <summary>
    /// Null when the object has no Rigidbody2D; every use checks it first.
    /// </summary>
    protected Rigidbody2D body;

    //Freeze
    protected bool frozenEnable = false;
    /// <summary>
    /// While frozenEnable is set, UpdatePos consumes no network data; with frozenUseLastPos also
    /// set, it pins the transform to frozenPosition on every update.
    /// </summary>
    protected bool frozenUseLastPos = false;
    protected Vector3 frozenPosition = Vector3.zero;
    /// <summary>
    /// Target time at the moment of freezing; Resume extrapolates over the time between this and
    /// the newest target.
    /// </summary>
    protected float frozenTime;
    /// <summary>
    /// Across repeated Freeze calls, holds whichever velocity had the larger magnitude; Resume
    /// restores it to the body.
    /// </summary>
    protected Vector2 frozenVelocity = Vector2.zero;
    /// <summary>
    /// Non-null while a timed resume is pending; while it is set, later Freeze calls keep the first
    /// frozenPosition and start no second timer.
    /// </summary>
    protected Coroutine resumePosCo = null;

    /// <summary>
    /// For remote objects, the first full UpdatePos hides all child renderers, and the next
    /// SetNetworkData after that restores their earlier enabled states.
    /// </summary>
    public bool invisibleUntilNetwork = false; //keep and invisible until it is synced
    
    public bool isLocal
    {
        get
        {
            return ownerPeerID == RemoteCtrl.localPeerId;
        }
    }

    public float latency
    {
        get
        {
            // A locally owned object reports zero latency, whatever was last received.
            if (ownerPeerID == RemoteCtrl.localPeerId) return 0;
            return currentLatency;
        }
    }

    /// <summary>
    /// Passed to RemoteCtrl.Remove in OnDestroy; Awake resets it to true, so a subclass must clear
    /// it after calling base.Awake.
    /// </summary>
    [HideInInspector]
    public bool notifyDestroy = true;
    /// <summary>
    /// networkUpdateEnable gates both channels; the two flags below switch position and rotation
    /// separately.
    /// </summary>
    public bool networkUpdateEnable = true;
    public bool networkUpdatePosEnable = true;
    public bool networkUpdateOriEnable = true;

    //updating
    protected virtual void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        if (targetTransform == null) targetTransform = transform;
        notifyDestroy = true;
    }

    protected virtual void Start()
    {
        RemoteCtrl.Add(this);
    }

    void OnDestroy()
    {
        RemoteCtrl.Remove(this, notifyDestroy);
    }

    protected virtual void Update()
    {
        // Only one of Update and FixedUpdate drives UpdatePos, chosen by RemoteCtrl's mode, so
        // received data is never applied twice per frame.
        if (RemoteCtrl.Instance.updateModeSet != RemoteCtrl.UpdateMode.VARIABLE) return;
        UpdatePos();
    }

    protected virtual void FixedUpdate()
    {
        if (RemoteCtrl.Instance.updateModeSet != RemoteCtrl.UpdateMode.FIXED) return;
        UpdatePos();
    }
    
    private void UpdatePos()
    {
        // Returning here also skips the renderer-hiding step and the firstFrame reset below, so
        // hiding waits until the object is unfrozen.
        if (frozenEnable)
        {
            if(frozenUseLastPos)
                targetTransform.localPosition = frozenPosition;
            return;
        }
        else
        {
            // The queue exists from Freeze until drained; one entry is taken per update, and the
            // list is nulled once it is empty, which turns hasQueuedMessages false.
            if (pendingDataList != null)
            {
                if (pendingDataList.Count > 0)
                {
                    PendingData d = pendingDataList[0];
                    pendingDataList.RemoveAt(0);
                    if (pendingDataList.Count == 0)
                    {
                        pendingDataList = null;
                    }

                    // An entry no newer than the current target time is dropped without effect.
                    if (d.time > targetPosLocalTime)
                    {
                        lastTargetPos = targetPos;
                        lastTargetOri = targetOri;
                        lastTargetPosLocalTime = targetPosLocalTime;
                        targetPos = d.pos;
                        targetOri = d.ori;
                        targetPosLocalTime = d.time;
                        velocity = d.velocity;
                    }
                }
                else
                {
                    pendingDataList = null;
                }
            }

            // Rotation is applied directly, with no interpolation.
            if (targetOri != null && networkUpdateOriEnable && networkUpdateEnable)
            {
                targetTransform.localRotation = (Quaternion)targetOri;
            }

            // With nothing received yet, the destination is the current position, so the move
            // below changes nothing.
            Vector3 destPos = targetPos!=null? (Vector3)targetPos : targetTransform.localPosition;
            if (positionEstimation && targetPos != null && lastTargetPos != null)
            {
                // Example: velocity (2,0) and latency 0.1 give a destination of target + (0.1,0);
                // the body's velocity is overwritten on every update.
                if (velocity != null)
                {
                    Vector3 deltaPos = new Vector3(velocity.Value.x, velocity.Value.y, 0);
                    destPos = (Vector3)targetPos + deltaPos * currentLatency * 0.5f;
                    if (body)
                        body.velocity = (Vector2)velocity;
                }
                else
                {
                    // Example: target (10,0) at 1.2 s and previous (8,0) at 1.0 s with latency 0.2
                    // give a rate of (10,0)/s and a destination of (11,0); gaps outside (0,
                    // maxEstimationTime) keep the raw target.
                    float deltaTime = targetPosLocalTime - lastTargetPosLocalTime;
                    if (deltaTime > 0.0f && deltaTime < maxEstimationTime)
                    {
                        Vector3 deltaPos = ((Vector3)targetPos - (Vector3)lastTargetPos);
                        destPos = (Vector3)targetPos + deltaPos / deltaTime * currentLatency * 0.5f;
                        destPos = (Vector3)targetPos + (deltaPos / deltaTime) * currentLatency * 0.5f;
                    }

                    // Searched by name on every update; when present, the Phantom object shows the
                    // raw target and the Predictor shows the extrapolated destination, each
                    // keeping its own z.
                    GameObject phantom = GameObject.Find("Phantom" + networkID);
                    if (phantom)
                    {
                        phantom.transform.localPosition =
                                    new Vector3(((Vector3)targetPos).x, ((Vector3)targetPos).y, phantom.transform.localPosition.z);
                    }

                    phantom = GameObject.Find("Predictor" + networkID);
                    if (phantom)
                        phantom.transform.localPosition =
                                    new Vector3(destPos.x, destPos.y, phantom.transform.localPosition.z);
                }
            }

            // GetComponentInParent also checks this object itself; a weapon stuck on a player
            // takes no network position, and this return also skips the renderer-hiding step.
            var weapon = GetComponentInParent<Weapon>();
            if (weapon && weapon.stuckOnPlayer != null)
            {
                //if stuck in body, don't take position from network
                return;
            }
            else if (networkUpdateEnable && networkUpdatePosEnable)
            {
                // Squared distance, so every threshold below is a squared value.
                float distance = (destPos - targetTransform.localPosition).sqrMagnitude;
                // In this mode, small errors are left alone entirely, with no lerp.
                if (errorCorrectionOnly)
                {
                    //if correction exceed the threashold -> move to right position
                    if (distance > errorCorrectionThreshould * errorCorrectionThreshould)
                    {
                        targetTransform.localPosition = destPos;
                    }
                }
                else if (distance > positionInterpolation)
                {
                    targetTransform.localPosition = destPos;
                }
                else
                {
                    targetTransform.localPosition = Vector3.Lerp(targetTransform.localPosition, destPos, interpolationSpeed);
                }
            }
        }

        // Records each child renderer's enabled state before hiding it, so SetNetworkData can
        // restore exactly those states.
        if (invisibleUntilNetwork && firstFrame && !isLocal)
        {
            invisibleInitialStateRenderer = new Dictionary<Renderer, bool>();
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                invisibleInitialStateRenderer.Add(r, r.enabled);
                r.enabled = false;
            }
        }
        firstFrame = false;
    }

    /// <summary>
    /// Cleared at the end of the first UpdatePos that is not cut short by the freeze or
    /// stuck-weapon returns.
    /// </summary>
    bool firstFrame = true;

    /// <summary>
    /// Should object be sent to network? If not possible, early return, or return true.
    /// </summary>
    public virtual bool ShouldSendData(float t, int owner_peer_id, float global_update_time)
    {
        // With ownerPeerID 0 the position owner sends; otherwise only the owner does, and every
        // other peer never sends this object.
        if (ownerPeerID == 0)
        {
            if (positionOwnerPeerID != owner_peer_id) return false;
        }
        else
        {
            if (ownerPeerID != owner_peer_id) return false;
        }

        // Checked before forceManualUpdate, so a flagged change is sent even in manual mode.
        if (dirtyNetworkData) return true;
        if (forceManualUpdate) return false;
        // The global time is divided by 1000, e.g. 50 with scale 1 resets the timer to 0.05; any
        // overshoot below zero is discarded, not carried over.
        dataUpdateTimer -= t;
        if (dataUpdateTimer < 0)
        {
            dataUpdateTimer = global_update_time * dataUpdateTimerScale / 1000.0f;
            return true;
        }
        return false;
    }

    public StructuredData GetNetworkData()
    {
        // The subclass hook runs after the base fields are set, and the dirty flag is cleared only
        // once the message is built.
        StructuredData data = new StructuredData(NetworkDefs.MESSAGE_OBJECT_UPDATE_DATA);
        // Falls back to the GameObject name and keeps it, so the ID stays fixed from then on.
        if (networkID == string.Empty) networkID = name;
        if (targetTransform == null) targetTransform = transform;
        data.SetString(NetworkDefs.OBJECT_NETWORK_ID, networkID);
        data.SetVector3(NetworkDefs.OBJECT_POS, targetTransform.localPosition);
        data.SetQuaternion(NetworkDefs.OBJECT_ORI, targetTransform.localRotation);
        if (sendVelocity && body)
            data.SetVector2(NetworkDefs.OBJECT_VELOCITY, body.velocity);
        GetNetworkDataExt(data);
        dirtyNetworkData = false;
        return data;
    }

    /// <summary>
    /// Set remote network data, that is what we've received
    /// </summary>
    public void SetNetworkData(StructuredData data, float remote_time, double remote_server_time, float in_latency)
    {
        remoteServerTime = remote_server_time;

        //dont take any data from network if you are position authority
        if (ownerPeerID == 0 && positionOwnerPeerID == RemoteCtrl.localPeerId)
            return;

        // Shifts the current target into the previous slot before overwriting it, keeping the
        // two-snapshot history for extrapolation.
        lastTargetPos = targetPos;
        lastTargetOri = targetOri;
        lastTargetPosLocalTime = targetPosLocalTime;
        targetPos = data.GetVector3(NetworkDefs.OBJECT_POS);
        targetOri = data.GetQuaternion(NetworkDefs.OBJECT_ORI);
        // Target time is the caller's remote_time, not the local clock.
        targetPosLocalTime = remote_time;
        // When sendVelocity is off, velocity is left as it was.
        if (sendVelocity)
            velocity = data.GetVector2(NetworkDefs.OBJECT_VELOCITY);

        currentLatency = in_latency;

        // Subclass fields are read after the base snapshot and before it is queued.
        SetNetworkDataExt(data, remote_time, remote_server_time, in_latency);

        // During a freeze, and until the queue drains, every snapshot is also queued for
        // one-per-update replay.
        if (pendingDataList != null)
        {
            PendingData d = new PendingData();
            d.pos = (Vector3)targetPos;
            d.ori = (Quaternion)targetOri;
            d.time = remote_time;
            d.velocity = velocity;
            pendingDataList.Add(d);
        }

        // Restores only after UpdatePos has done the hiding (firstFrame is false), and skips
        // renderers destroyed in the meantime.
        if (invisibleUntilNetwork && !firstFrame && !isLocal && invisibleInitialStateRenderer != null)
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (KeyValuePair<Renderer, bool> rstate in invisibleInitialStateRenderer)
            {
                if(rstate.Key != null)
                    rstate.Key.enabled = rstate.Value;
            }
            invisibleInitialStateRenderer = null;
        }
    }

    /// <summary>
    /// Hook for subclasses to read extra fields; the base does nothing.
    /// </summary>
    public virtual void SetNetworkDataExt(StructuredData data, float remote_time, double remote_server_time, float in_latenc)
    {

    }

    /// <summary>
    /// Hook for subclasses to write extra fields; the base does nothing.
    /// </summary>
    public virtual void GetNetworkDataExt(StructuredData data)
    {

    }

    /// <summary>
    /// With useLastPos, extrapolates from the last two snapshots by time_to_elapse: target (4,0) at
    /// 2.0 s and previous (2,0) at 1.5 s with time_to_elapse 0.25 give (5,0).
    /// </summary>
    public void Freeze(bool useLastPos = false, float time_to_elapse = 0, float resume_time = 0)
    {
        if (useLastPos)
        {
            if (lastTargetPos != null)
            {
                float deltaTime = targetPosLocalTime - lastTargetPosLocalTime;
                if (deltaTime > 0.0f)
                {
                    Vector3 deltaPos = ((Vector3)targetPos - (Vector3)lastTargetPos) / deltaTime;
                    targetTransform.localPosition = (Vector3)targetPos + deltaPos * time_to_elapse;
                }
            }
            // Captured only when no timed resume is pending, so a repeat Freeze keeps the first
            // pinned position.
            if (resumePosCo == null)
            {
                frozenPosition = targetTransform.localPosition;
            }
        }
        frozenUseLastPos = useLastPos;
        frozenEnable = true;
        frozenTime = targetPosLocalTime;

        if (useLastPos)
        {
            if (body)
            {
                // Keeps the larger of the stored and current velocity, then stops the body.
                frozenVelocity = body.velocity.sqrMagnitude < frozenVelocity.sqrMagnitude ? frozenVelocity : body.velocity;
                body.velocity = Vector2.zero;
            }
            else
            {
                Vector2 v = velocity != null ? ((Vector2)velocity) : Vector2.zero;
                frozenVelocity = v.sqrMagnitude < frozenVelocity.sqrMagnitude ? frozenVelocity : v;
            }
            // Zeroing it stops UpdatePos from pushing the old velocity into the body after
            // resuming.
            velocity = Vector2.zero;
        }

        // At most one timed resume runs at a time; later calls do not extend it.
        if(resume_time > 0 && resumePosCo == null)
        {
            resumePosCo = StartCoroutine(ResumePosCoroutine(resume_time));
        }

        //stop updating position for a while
        if (pendingDataList == null)
            pendingDataList = new List<PendingData>();
    }

    public void Resume()
    {
        frozenEnable = false;
        if (frozenUseLastPos)
        {
            // Example: frozen at 3.0 s with newest target (6,0) at 3.5 s and previous (5,0) at 3.0
            // s gives a rate of (2,0)/s and a jump to (7,0).
            float timeToCompensate = targetPosLocalTime - frozenTime;
            if (lastTargetPos != null && targetPosLocalTime - lastTargetPosLocalTime > 0.0f)
            {
                targetTransform.localPosition = (Vector3)targetPos +
                    timeToCompensate * ((Vector3)targetPos - (Vector3)lastTargetPos) / (targetPosLocalTime - lastTargetPosLocalTime);
            }
            // After a useLastPos Freeze, velocity is zero rather than null, so this restores the
            // saved body velocity.
            if (body && velocity != null)
            {
                body.velocity = frozenVelocity;
                frozenVelocity = Vector2.zero;
            }
        }
        // Cancels a pending timed resume when Resume is called directly.
        if(resumePosCo != null)
        {
            StopCoroutine(resumePosCo);
            resumePosCo = null;
        }
    }

    /// <summary>
    /// Waits the given seconds of scaled game time, then resumes.
    /// </summary>
    IEnumerator ResumePosCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        Resume();
        resumePosCo = null;
    }

    /// <summary>
    /// Copy of one received snapshot, kept for replay after a freeze.
    /// </summary>
    class PendingData
    {
        public Vector3 pos;
        public Quaternion ori;
        public float time;
        public Vector2? velocity;
    }

    List<PendingData> pendingDataList = null;
    /// <summary>
    /// True from Freeze until the queue has drained after Resume.
    /// </summary>
    public bool hasQueuedMessages
    {
        get
        {
            return pendingDataList != null;
        }
    }

    /// <summary>
    /// Non-null only between hiding the renderers and restoring them.
    /// </summary>
    Dictionary<Renderer, bool> invisibleInitialStateRenderer = null;

    /// <summary>
    /// Lookup by ID goes through RemoteCtrl's registry of added objects.
    /// </summary>
    public static NetworkObject Find(string networkID)
    {
        return RemoteCtrl.GetObject(networkID);
    }
}
