/*
 * Drives an orthographic camera. Awake records the starting size and position and can letterbox or
 * pillarbox the view to aspectVector. Update can fit the view around every playing character and
 * recentres it in StageScene. ZoomToPos runs a coroutine that zooms toward a point, holds, then
 * zooms back to the recorded start. The screen boundary properties read the current view edges in
 * world space each time, and ClampToBounds, the gizmos and GetPointInsideCamera build on them.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles camera visual experience for the emulators.
/// 
/// Since the camera is not visible when trying to edit the UI screens,
/// it's recomended to have the camera disabled while working in these screens.
/// </summary>
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class FPCamera : MonoBehaviour
{

    private Camera _cam;
    /// <summary>
    /// Fetches the Camera on first read, so it also works in edit mode and before Awake.
    /// </summary>
    public Camera cam { get { if (_cam == null) _cam = GetComponent<Camera>(); return _cam; } private set { _cam = value; } }

    /// <summary>
    /// Captured once in Awake. ExecuteZoomToPos measures how far to zoom in from this size and
    /// returns to it, and it eases back toward this position.
    /// </summary>
    private float _camSizeAtStart;
    private Vector3 _PosAtStart;
    /// <summary>
    /// Non-null only while ExecuteZoomToPos runs. Update skips its StageScene recentring during
    /// that time, and ZoomToPos stops the running zoom before it starts another.
    /// </summary>
    private Coroutine _zoomRoutine;

    public bool drawMiddleLines = false;
    public bool forcedAspectRatio = false;
    public Vector2 aspectVector = new Vector2(16, 9);
    private float _aspectRatio = 1.7777778f;

    [SerializeField]
    public float idealWidth = 1920;
    public float safeZone = 1;
    public int pixelsToUnits = 100;



    [Header("Dynamic zoom system")]
    public bool dynamicZoom = false;
    public float marginX = 100;
    public float marginY = 100;
    public bool canMoveOnZoom = false;
    public float minSize = 180;
    public float maxSize = 220;
    [Range (0.01f, 1)]
    public float zoomSpeed = 1;

    // calculated from the screen height(not caring for black bars from forcedAspectRatio)
    [HideInInspector]
    public float screenBoundaryLeft { get { return cam.ViewportToWorldPoint(new Vector3(0, 0.5f, cam.nearClipPlane)).x; } }
    [HideInInspector]
    public float screenBoundaryRight { get { return cam.ViewportToWorldPoint(new Vector3(1, 0.5f, cam.nearClipPlane)).x; } }
    [HideInInspector]
    public float screenBoundaryTop { get { return cam.ViewportToWorldPoint(new Vector3(0.5f, 1, cam.nearClipPlane)).y; } }
    [HideInInspector]
    public float screenBoundaryBot { get { return cam.ViewportToWorldPoint(new Vector3(0.5f, 0, cam.nearClipPlane)).y; } }
    [HideInInspector]
    public float screenHeight { get { return screenBoundaryTop - screenBoundaryBot; } }
    [HideInInspector]
    public float screenWidth { get { return screenBoundaryRight - screenBoundaryLeft; } }
    [HideInInspector]
    public Vector3 screenCenter { get { return cam.transform.position; } }

    void Awake()
    {
        _PosAtStart = transform.position;
        _camSizeAtStart = cam.orthographicSize;
        // Must be set before ForceAspect, which divides the real screen ratio by this value.
        _aspectRatio = aspectVector.x / aspectVector.y;
        safeZone = 1f;
        if (forcedAspectRatio)
            ForceAspect();
    }

    private void OnEnable()
    {
        SceneManager.activeSceneChanged += HandleOnSceneChanged;
    }
    private void OnDisable()
    {
        SceneManager.activeSceneChanged -= HandleOnSceneChanged;
    }
    private void HandleOnSceneChanged(Scene arg0, Scene arg1)
    {
        
    }

    private void Update()
    {

        if (dynamicZoom)
        {
            // Both corners start at the origin, so the fitted box always contains it. For example,
            // one player at (300, 50) with margins of 100 gives min (0, -50) and max (400, 150).
            Vector3 minPos = Vector3.zero; 
            Vector3 maxPos = Vector3.zero;

            int numPlayers = 0;
            foreach (var i in GameManager.instance.PlayersPlaying)
            {
                Character c = i.charController.character;
                if(c == null)
                    continue;

                Vector3 playerPos = c.transform.position;
                minPos.x = Mathf.Min(minPos.x, playerPos.x - marginX);
                minPos.y = Mathf.Min(minPos.y, playerPos.y - marginY);
                minPos.z = Mathf.Min(minPos.z, playerPos.z);
                maxPos.x = Mathf.Max(maxPos.x, playerPos.x + marginX);
                maxPos.y = Mathf.Max(maxPos.y, playerPos.y + marginY);
                maxPos.z = Mathf.Max(maxPos.z, playerPos.z);

                numPlayers++;
            }

            // With nobody to frame, the size and position snap straight to fixed values instead of
            // easing.
            if (numPlayers == 0)
            {

                cam.orthographicSize = 180f;
                cam.transform.position = new Vector3(0, 0, -300);
            }
            else
            {
                float z = cam.transform.position.z;
                if (canMoveOnZoom)
                    cam.transform.position = new Vector3((minPos.x + maxPos.x) * 0.5f, (minPos.y + maxPos.y) * 0.5f, z);
                else
                    cam.transform.position = new Vector3(0, 0, -300);



                float cameraSizeByWidth = (maxPos.x - minPos.x) / _aspectRatio;
                float cameraSizeByHeight = (maxPos.y - minPos.y);
                // Takes the larger of the box width divided by the aspect ratio and the box
                // height, clamped to [minSize, maxSize]. With the box above, 400 / 1.778 = 225
                // beats 200, and the result clamps to 220.
                float targetSize = Mathf.Clamp(Mathf.Max(cameraSizeByWidth, cameraSizeByHeight), minSize, maxSize);
                // Closes a zoomSpeed fraction of the remaining gap each frame, so the size eases
                // and depends on frame rate. At 0.5, going from 180 toward 220, the next size is
                // 200.
                cam.orthographicSize += (targetSize - cam.orthographicSize) * zoomSpeed;
            }

        }

        // Outside a zoom, a camera in StageScene whose y is not zero is snapped to x = 0, y = 0
        // every frame. This overrides any position the dynamic zoom set there.
        if (_zoomRoutine == null)
        {
            if (cam.transform.position.y != 0)
            {
                if (SceneManager.GetActiveScene().name == "StageScene")
                {
                    cam.transform.position = new Vector3(0, 0, cam.transform.position.z);
                }
            }
        }

    }

    public void AdjustRectForSafeZone(float safeZonePercent)
    {
            StartCoroutine(AdjustRectForSafeZoneCR(safeZonePercent));
    }

    IEnumerator AdjustRectForSafeZoneCR(float safeZonePercent)
    {
        // Waits in real time, so the change still applies while Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.125f);

        safeZone = safeZonePercent;

        // Centres the shrunk viewport. A safeZone of 0.9 gives 0.05 borders and a rect of (0.05,
        // 0.05, 0.9, 0.9).
        float borders = (1f - safeZone) / 2f;
        cam.rect = new Rect(borders, borders, safeZone, safeZone);

        _aspectRatio = aspectVector.x / aspectVector.y;
        float height = cam.orthographicSize * 2;
        float width = height * _aspectRatio;
        Vector2 baseRes = new Vector2(width, height);

        var uiElems = FindObjectsOfType<UnityEngine.UI.CanvasScaler>();
        if (uiElems != null)
        {
            Vector2 referenceResolution = baseRes;
            // Only the width grows, by the inverse of the safe zone. An orthographicSize of 180
            // gives 640 by 360, and with 0.9 the reference becomes about 711 by 360.
            referenceResolution.x *= 1 / safeZonePercent;
            foreach (var i in uiElems)
            {
                i.screenMatchMode = UnityEngine.UI.CanvasScaler.ScreenMatchMode.Expand;
                i.referenceResolution = referenceResolution;
            }
        }
    }

    public void calculateOrtographicSize(float screenRatio = 16f / 9f, float adjustForWidth = 1920, int pixelsToUnits = 100)
    {
        // The defaults give 1920 / 1.778 = 1080 vertical pixels, then 1080 / 100 / 2 = 5.4 world
        // units, since orthographicSize is half the view height.
        var pixelsVertical = adjustForWidth / screenRatio;
        cam.orthographicSize = pixelsVertical / pixelsToUnits / 2;
    }

    private void ClampToBounds(Bounds bounds)
    {
        float clampSizeLeft = 0;
        float clampSizeRight = 0;
        float clampSizeBot = 0;
        float clampSizeTop = 0;

        // Each overshoot is the signed distance an edge sits past the bounds. A left edge at -350
        // against a min of -320 gives -30.
        if (screenBoundaryLeft < bounds.min.x)
        {
            clampSizeLeft = screenBoundaryLeft - bounds.min.x;
        }
        if (screenBoundaryRight > bounds.max.x)
        {
            clampSizeRight = screenBoundaryRight - bounds.max.x;
        }
        if (screenBoundaryBot < bounds.min.y)
        {
            clampSizeBot = screenBoundaryBot - bounds.min.y;
        }
        if (screenBoundaryTop > bounds.max.y)
        {
            clampSizeTop = screenBoundaryTop - bounds.max.y;
        }

        float _left = screenBoundaryLeft - clampSizeLeft;
        float _right = screenBoundaryRight - clampSizeRight;
        float _bot = screenBoundaryBot - clampSizeBot;
        float _top = screenBoundaryTop - clampSizeTop;

        if (_right - _left > bounds.size.x)
        {
            cam.orthographicSize = bounds.size.y / 2;
        }
        if (_top - _bot > bounds.size.y)
        {
            cam.orthographicSize = bounds.size.y / 2;
        }

        // Subtracting the summed overshoots moves the camera back inside: the -30 above shifts it
        // 30 units right.
        float posX = cam.transform.position.x - (clampSizeLeft + clampSizeRight);
        float posY = cam.transform.position.y - (clampSizeBot + clampSizeTop);
        cam.transform.position = new Vector3(posX, posY, cam.transform.position.z);
    }

    public void ResetForcedAspect()
    {
        ForceAspect();
    }

    /// <summary>
    /// Unity calls this when the application gains or loses focus. On regaining focus, the bars are
    /// recomputed from the current Screen size.
    /// </summary>
    public void OnApplicationFocus(bool focus)
    {
        if (focus && forcedAspectRatio)
        {
            ResetForcedAspect();
        }
    }

    private void ForceAspect()
    {
        // Compares the real ratio with the wanted one. A 4:3 screen against 16:9 gives 0.75, so
        // the view keeps full width at 0.75 height, with 0.125 bars at top and bottom.
        float wantedAspect = (float)Screen.width / (float)Screen.height;
        float scaleHeight = wantedAspect / _aspectRatio;

        if (scaleHeight < 1.0f)
        {
            Rect rect = cam.rect;

            rect.width = 1.0f;
            rect.height = scaleHeight;
            rect.x = 0;
            rect.y = (1.0f - scaleHeight) / 2.0f;

            cam.rect = rect;
        }
        else
        { // add pillarbox
            // A 21:9 screen gives 2.333 / 1.778 ≈ 1.31, so the view is about 0.76 wide with bars
            // of about 0.12 at each side.
            float scalewidth = 1.0f / scaleHeight;

            Rect rect = cam.rect;
            rect.width = scalewidth;
            rect.height = 1.0f;

            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
            cam.rect = rect;
        }
    }

    public Vector2 GetPointInsideCamera(float leftOffset, float topOffset, float rightOffset, float botOffset)
    {
        return new Vector2(Random.Range(screenBoundaryLeft + screenWidth * leftOffset, screenBoundaryRight - rightOffset),
                           Random.Range(screenBoundaryBot + botOffset, screenBoundaryTop - topOffset));
    }

    public void ZoomToPos(Vector3 pos, float duration)
    {
        // Stopping the old routine skips its final reset, so the new zoom starts from wherever the
        // camera currently is.
        if (_zoomRoutine != null)
            StopCoroutine(_zoomRoutine);

        _zoomRoutine = StartCoroutine(ExecuteZoomToPos(pos, duration));        
    }

    public enum DeviceHeights
    {
        NES240 = 240,
        SNES512 = 512,
        HD16by9_1080 = 1080
    }

    private IEnumerator ExecuteZoomToPos(Vector3 destinationPos, float duration)
    {
        float timePassed = 0;

        // The zoom-in target is the start size minus this value. The zoom is smaller when more
        // than two players are playing.
        float maxZoomValue = 24;
        int framesToReachFullZoom = 6;

        if(GameManager.instance.PlayersPlaying.Count > 2)
        {
            maxZoomValue = 16f;
            framesToReachFullZoom = 4;
        }

        float maxZoom = _camSizeAtStart - maxZoomValue;
        // The 640 by 360 clamp bounds are centred on the position at the start of this zoom, not
        // on the current position.
        Vector3 camPosAtStart = cam.transform.position;

        float animDuration = 0.075f;

        // Computed once from the first frame's delta, so every step uses the same Lerp fraction.
        // At 60 fps this is about 0.22, and Mathf.Lerp treats anything at or above 1 as 1.
        float speed = Time.unscaledDeltaTime / animDuration;
        while (cam.orthographicSize > maxZoom)
        {
            float newX = Mathf.Lerp(transform.position.x, destinationPos.x, speed);
            float newY = Mathf.Lerp(transform.position.y, destinationPos.y, speed);

            transform.position = new Vector3(newX, newY, transform.position.z);

            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, maxZoom, speed);
            // Lerp only approaches its target, so snapping within one unit lets the loop end.
            if(cam.orthographicSize - maxZoom < 1)
                cam.orthographicSize = maxZoom;

            timePassed += Time.unscaledDeltaTime;

            ClampToBounds(new Bounds(camPosAtStart, new Vector3(640f, 360f, 1f)));
            yield  return null;
        }
        // The hold lasts the requested duration minus twice the zoom-in time, which allows for a
        // zoom-out of the same length. A result of zero or less skips the hold.
        float timeRemaining = duration - (timePassed * 2f);
        while (timeRemaining > 0)
        {
            timeRemaining -= Time.unscaledDeltaTime;
            yield return null;
        }
        while (cam.orthographicSize < _camSizeAtStart)
        {
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, _camSizeAtStart, speed);

            float newX = Mathf.Lerp(transform.position.x,_PosAtStart.x, speed);
            float newY = Mathf.Lerp(transform.position.y, _PosAtStart.y, speed);

            transform.position = new Vector3(newX, newY, transform.position.z);

            if (_camSizeAtStart - cam.orthographicSize < 1)
                cam.orthographicSize = _camSizeAtStart;

            ClampToBounds(new Bounds(camPosAtStart, new Vector3(640f, 360f, 1f)));

            yield return null;
        }

        // Ends centred on the origin, then clears the handle so that Update's recentring resumes.
        cam.transform.position = new Vector3(0, 0, cam.transform.position.z);
        _zoomRoutine = null;

    }

    #region Gizmos
    void gizmoDrawCameraField(float screenRatio, float orthographicSize, Color color)
    {
        Gizmos.color = color;
        Vector3 pos = cam.transform.position;
        pos.z = pos.z + ((cam.farClipPlane - cam.nearClipPlane) / 2) + cam.nearClipPlane;

        Vector3 camSize;
        camSize = new Vector3();
        camSize.x = orthographicSize * 2 * screenRatio;
        camSize.y = orthographicSize * 2;
        camSize.z = cam.farClipPlane - cam.nearClipPlane;
        Gizmos.DrawWireCube(pos, camSize);
    }

    void DrawMiddleLines()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(new Vector3(screenBoundaryLeft, screenCenter.y, 0), new Vector3(screenBoundaryRight, screenCenter.y, 0));


        Gizmos.DrawLine(new Vector3(screenCenter.x, screenBoundaryTop, 0), new Vector3(screenCenter.x, screenBoundaryBot, 0));
    }

    private void gizmoDrawCameraForcedAspect()
    {
    }

    #endregion
}
