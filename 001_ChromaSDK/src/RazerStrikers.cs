/*
 * Drives Razer Chroma lighting for game events through one instance that persists across scenes.
 * Start clones the assigned animations as children, waits for the connection manager to finish
 * connecting, then shows the idle effect. Each public Set method returns early while disconnected
 * and calls StopAll to stop the running color coroutine and tracked animations. It then starts a
 * keyboard animation, a coroutine that writes static colors every frame through SetColor, or both.
 * Static wrappers forward to the single instance and do nothing when there is none.
 */
using System.Collections;
using System.Collections.Generic;
using ChromaSDK;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RazerStrikers : MonoBehaviour
{
    private enum ChromaType
    {
        Keyboard,
        Mouse,
        Mousepad,
        Headset
    }

    [Header("Idle")]
    public ChromaSDKAnimation2D idleKeyboard;
    public ChromaSDKAnimation2D idleMouse;
    public ChromaSDKAnimation1D idleMousepad;
    public ChromaSDKAnimation1D idleHeadset;

    [Header("Hit")]
    public ChromaSDKAnimation2D hitKeyboard;
    public ChromaSDKAnimation2D hitMouse;
    public ChromaSDKAnimation1D hitMousepad;
    public ChromaSDKAnimation1D hitHeadset;

    [Header("Victory Blue")]
    public ChromaSDKAnimation2D victoryBlueKeyboard;
    public ChromaSDKAnimation2D victoryBlueMouse;
    public ChromaSDKAnimation1D victoryBlueMousepad;
    public ChromaSDKAnimation1D victoryBlueHeadset;

    [Header("Victory Red")]
    public ChromaSDKAnimation2D victoryRedKeyboard;
    public ChromaSDKAnimation2D victoryRedMouse;
    public ChromaSDKAnimation1D victoryRedMousepad;
    public ChromaSDKAnimation1D victoryRedHeadset;

    ChromaConnectionManager connectionManager;
    /// <summary>
    /// Gate read by every Set method; StartCR sets it once connecting ends and Update refreshes it
    /// each frame.
    /// </summary>
    bool connected;

    /// <summary>
    /// Animation currently playing per device, kept so StopAll and Play can stop it before another
    /// starts; null when none.
    /// </summary>
    ChromaSDKAnimation2D currentKeyboard;
    ChromaSDKAnimation2D currentMouse;
    ChromaSDKAnimation1D currentMousepad;
    ChromaSDKAnimation1D currentHeadset;

    /// <summary>
    /// Handle of the one running color coroutine, stopped by StopAll before any new effect begins.
    /// </summary>
    Coroutine colorCR;
    /// <summary>
    /// Read only when SetIdle starts the pulse, so a change shows from the next SetIdle onward.
    /// </summary>
    public Color mouseIdleColor = new Color(.45882353f, .22745098f, .84705883f, 1);
    Color startMouseIdleColor;

    /// <summary>
    /// Set in Start, so static calls made before the first Start are ignored.
    /// </summary>
    static RazerStrikers razerStriker;

    void Start()
    {
        // On unsupported platforms the object removes itself before registering, so every static
        // call becomes a no-op.
        if (!ChromaUtils.IsPlatformSupported())
        {
            //its not the correct platform.
            ChromaUtils.SetActive(gameObject, false);
            Destroy(gameObject);
            return;
        }

        // A later copy destroys itself and leaves the first registered instance in charge.
        if(razerStriker != null)
        {
            // Disabled too: Update would otherwise still run this frame without a connection manager.
            enabled = false;
            Destroy(gameObject);
            return;
        }

        razerStriker = this;
        DontDestroyOnLoad(gameObject);
        connectionManager = ChromaConnectionManager.Instance;

        // Each field is replaced by a clone parented to this persistent object, so later Play and
        // Stop calls act on the clones, not the assigned assets.
        idleKeyboard = Instantiate(idleKeyboard, transform);
        idleMouse = Instantiate(idleMouse, transform);
        idleMousepad = Instantiate(idleMousepad, transform);
        idleHeadset = Instantiate(idleHeadset, transform);

        hitKeyboard = Instantiate(hitKeyboard, transform);
        hitMouse = Instantiate(hitMouse, transform);
        hitMousepad = Instantiate(hitMousepad, transform);
        hitHeadset = Instantiate(hitHeadset, transform);

        victoryBlueKeyboard = Instantiate(victoryBlueKeyboard, transform);
        victoryBlueMouse = Instantiate(victoryBlueMouse, transform);
        victoryBlueMousepad = Instantiate(victoryBlueMousepad, transform);
        victoryBlueHeadset = Instantiate(victoryBlueHeadset, transform);

        victoryRedKeyboard = Instantiate(victoryRedKeyboard, transform);
        victoryRedMouse = Instantiate(victoryRedMouse, transform);
        victoryRedMousepad = Instantiate(victoryRedMousepad, transform);
        victoryRedHeadset = Instantiate(victoryRedHeadset, transform);

        StartCoroutine(StartCR());
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
        startMouseIdleColor = mouseIdleColor;
    }

    /// <summary>
    /// Restores the default idle color before SetIdle, so a color set with SetIdleMouseColor lasts
    /// only until the next scene change.
    /// </summary>
    private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {
        ResetMouseColor();
        SetIdle();
    }

    /// <summary>
    /// Polls once per frame until connecting ends, then records the result; if the connection
    /// failed, SetIdle returns without effect.
    /// </summary>
    IEnumerator StartCR()
    {
        connected = false;
        while (connectionManager.Connecting)
        {
            yield return null;
        }
        connected = connectionManager.Connected;
        SetIdle();
    }

    void Update()
    {
        // A reconnect in progress counts as disconnected, so Set calls made during it are dropped,
        // not queued.
        connected = !connectionManager.Connecting && connectionManager.Connected;
    }

    public void SetIdle()
    {
        if (!connected)
            return;

        StopAll();

        // Keyboard loops its idle animation forever (-1) while the other devices pulse toward
        // mouseIdleColor.
        Play(ChromaType.Keyboard, idleKeyboard, -1);
        colorCR = StartCoroutine(PulseAllButKeyboardCR(mouseIdleColor));
    }

    public void SetHit()
    {
        if (!connected)
            return;

        StopAll();
        colorCR = StartCoroutine(HitCR());
    }

    /// <summary>
    /// White for 0.15 s, then a 0.2 s fade from red to black; time advances after each yield, so
    /// the first fade frame is full red and at time 0.1 the color is (0.5, 0, 0).
    /// </summary>
    IEnumerator HitCR()
    {
        SetColor(Color.white);

        yield return new WaitForSeconds(.15f);

        float totalTime = .2f;
        float time = 0f;

        while (time < totalTime)
        {
            SetColor(Color.Lerp(Color.red, Color.black, time / totalTime));
            yield return null;
            time += Time.deltaTime;
        }

        // Cleared first so the StopAll inside SetIdle does not try to stop this coroutine, which
        // is the one still running.
        colorCR = null;
        SetIdle();
    }

    /// <summary>
    /// Sends one static color to each device whose flag is true; all default to true. Callers pass
    /// keyboard false so a keyboard animation keeps playing while the other devices change.
    /// </summary>
    void SetColor(Color color, bool keyboard = true, bool chromaLink = true, bool headset = true, bool keypad = true, bool mouse = true, bool mousepad = true)
    {
        ChromaSDK.Api.ChromaApi api = connectionManager.ApiChromaInstance;
        int bgrColor = color.ToBGR();

        if (chromaLink)
            api.PutChromaLinkStatic(bgrColor);
        if (headset)
            api.PutHeadsetStatic(bgrColor);
        if (keyboard)
            api.PutKeyboardStatic(bgrColor);
        if (keypad)
            api.PutKeypadStatic(bgrColor);
        if (mouse)
            api.PutMouseStatic(bgrColor);
        if (mousepad)
            api.PutMousepadStatic(bgrColor);
    }

    public void SetVictoryBlue()
    {
        if (!connected)
            return;

        StopAll();

        Play(ChromaType.Keyboard, victoryBlueKeyboard, -1);
        colorCR = StartCoroutine(VictoryCR(Color.cyan));
    }

    public void SetVictoryRed()
    {
        if (!connected)
            return;

        StopAll();

        Play(ChromaType.Keyboard, victoryRedKeyboard, -1);
        colorCR = StartCoroutine(VictoryCR(Color.red));
    }

    /// <summary>
    /// Repeats until StopAll: black to c over 1 s, then back over 1 s, a 2 s cycle, with the
    /// keyboard left to its animation.
    /// </summary>
    IEnumerator VictoryCR(Color c)
    {
        float totalTime = 1f;
        float time;

        while (true)
        {
            time = 0f;
            while (time < totalTime)
            {
                SetColor(Color.Lerp(Color.black, c, time / totalTime), false, true, true, true, true, true);
                yield return null;
                time += Time.deltaTime;
            }

            time = 0f;
            while (time < totalTime)
            {
                SetColor(Color.Lerp(c, Color.black, time / totalTime), false, true, true, true, true, true);
                yield return null;
                time += Time.deltaTime;
            }
        }
    }

    public void SetLookingForMatch()
    {
        if (!connected)
            return;

        StopAll();

        colorCR = StartCoroutine(ColorPulse(Color.blue, 1f));
    }

    public void SetMatchFound()
    {
        if (!connected)
            return;

        StopAll();
        // Twice the speed of the search pulse: 0.5 s each way, a 1 s cycle.
        colorCR = StartCoroutine(ColorPulse(Color.green, .5f));
    }

    /// <summary>
    /// Endless pulse on every device, fading in over pulseTime and out over pulseTime; the loop
    /// exits once time reaches pulseTime, so the last color drawn is only near the target.
    /// </summary>
    IEnumerator ColorPulse(Color color, float pulseTime)
    {
        float time;

        while (true)
        {
            time = 0f;
            while (time < pulseTime)
            {
                SetColor(Color.Lerp(Color.black, color, time / pulseTime));
                yield return null;
                time += Time.deltaTime;
            }

            time = 0f;
            while (time < pulseTime)
            {
                SetColor(Color.Lerp(color, Color.black, time / pulseTime));
                yield return null;
                time += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Same pulse as ColorPulse but without the keyboard; the default 2.5 s each way gives the idle
    /// effect a 5 s cycle.
    /// </summary>
    IEnumerator PulseAllButKeyboardCR(Color color, float pulseTime = 2.5f)
    {
        float time;

        while (true)
        {
            time = 0f;
            while (time < pulseTime)
            {
                SetColor(Color.Lerp(Color.black, color, time / pulseTime), false, true, true, true, true, true);
                yield return null;
                time += Time.deltaTime;
            }

            time = 0f;
            while (time < pulseTime)
            {
                SetColor(Color.Lerp(color, Color.black, time / pulseTime), false, true, true, true, true, true);
                yield return null;
                time += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Stops the color coroutine and all four tracked animations, clearing each handle, so no
    /// earlier effect keeps writing once the next one starts.
    /// </summary>
    void StopAll()
    {
        if (colorCR != null)
        {
            StopCoroutine(colorCR);
            colorCR = null;
        }
        StopKeyboard();
        StopMouse();
        StopMousepad();
        StopHeadset();
    }

    void StopKeyboard()
    {
        if (currentKeyboard != null)
        {
            currentKeyboard.Stop();
            currentKeyboard = null;
        }
    }

    void StopMouse()
    {
        if (currentMouse != null)
        {
            currentMouse.Stop();
            currentMouse = null;
        }
    }

    void StopMousepad()
    {
        if (currentMousepad != null)
        {
            currentMousepad.Stop();
            currentMousepad = null;
        }
    }

    void StopHeadset()
    {
        if (currentHeadset != null)
        {
            currentHeadset.Stop();
            currentHeadset = null;
        }
    }

    /// <summary>
    /// loopCount 0 plays once, and -1 re-enters Play on each completion to loop forever. A positive
    /// n plays once, then recurses with n - 1, so n = 2 gives three plays. Each re-entry stops the
    /// finished animation and registers it as current again.
    /// </summary>
    void Play(ChromaType type, ChromaSDKAnimation1D anim, int loopCount)
    {
        switch (type)
        {
            case ChromaType.Headset:
                StopHeadset();
                currentHeadset = anim;
                break;
            case ChromaType.Mousepad:
                StopMousepad();
                currentMousepad = anim;
                break;
        }

        if (loopCount == 0)
        {
            anim.Play();
        }
        else
        {
            anim.PlayWithOnComplete(a =>
            {
                if (loopCount == -1)
                    Play(type, anim, -1);
                else if (loopCount == 0)
                    return;
                else
                    Play(type, anim, loopCount - 1);
            });
        }
    }

    /// <summary>
    /// 2D counterpart with the same loop rules, tracking the Mouse and Keyboard slots.
    /// </summary>
    void Play(ChromaType type, ChromaSDKAnimation2D anim, int loopCount)
    {
        switch (type)
        {
            case ChromaType.Mouse:
                StopMouse();
                currentMouse = anim;
                break;
            case ChromaType.Keyboard:
                StopKeyboard();
                currentKeyboard = anim;
                break;
        }

        if(loopCount == 0)
        {
            anim.Play();
        }
        else
        {
            anim.PlayWithOnComplete(a =>
            {
                if (loopCount == -1)
                    Play(type, anim, -1);
                else if (loopCount == 0)
                    return;
                else
                    Play(type, anim, loopCount - 1);
            });
        }
    }

    //public static functions
    public static void Hit()
    {
        // Lets callers trigger effects without holding a reference; a no-op when no instance has
        // registered.
        if (razerStriker == null)
            return;

        razerStriker.SetHit();
    }

    public static void Idle()
    {
        if (razerStriker == null) return;
        razerStriker.SetIdle();
    }

    public static void VictoryBlue()
    {
        if (razerStriker == null) return;
        razerStriker.SetVictoryBlue();
    }

    public static void VictoryRed()
    {
        if (razerStriker == null) return;
        razerStriker.SetVictoryRed();
    }

    public static void LookingForMatch()
    {
        if (razerStriker == null) return;
        razerStriker.SetLookingForMatch();
    }

    public static void MatchFound()
    {
        if (razerStriker == null) return;
        razerStriker.SetMatchFound();
    }

    public static void ResetMouseColor()
    {
        if (razerStriker == null) return;
        razerStriker.mouseIdleColor = razerStriker.startMouseIdleColor;
    }

    /// <summary>
    /// Used by the next SetIdle; a scene change resets it.
    /// </summary>
    public static void SetIdleMouseColor(Color c)
    {
        if (razerStriker == null) return;
        razerStriker.mouseIdleColor = c;
    }
}
