using Rewired;
using UnityEngine;

/// <summary>
/// Base of the components that drive a PlayerInfo's character (human, AI or network). It owns the
/// player's Rewired input player and the device settings.
/// </summary>
public class CharController : MonoBehaviour
{
    [HideInInspector] public Character character;
    [HideInInspector] public Target target;
    [HideInInspector] public MenuPlayer menuPlayer;
    public bool rumbleEnable = true;
    /// <summary>Vibration the game asks of the player's device now (0 = none); see Character.RumbleController.</summary>
    [HideInInspector] public float rumble;

    public Player playerInput { get; private set; }

    protected PlayerInfo pInfo;
    /// <summary>Keyboard/mouse and a joystick together: the one last used decides the aiming mode.</summary>
    protected bool keyboardAndJoy;

    protected virtual void Awake()
    {
        pInfo = GetComponent<PlayerInfo>();
        if (pInfo && pInfo.rewiredPlayerID >= 0)
            SetRewiredPlayer(pInfo.rewiredPlayerID);
    }

    public void SetRewiredPlayer(int rewiredPlayerId)
    {
        playerInput = ReInput.players.GetPlayer(rewiredPlayerId);
    }

    /// <summary>Keyboard and mouse only (true) or joystick only (false).</summary>
    public void ToggleKeyboardInput(bool enabled)
    {
        keyboardAndJoy = false;
        if (pInfo)
            pInfo.useKeyboard = enabled;
    }

    public void ToggleInputForKeyboardAndJoy()
    {
        keyboardAndJoy = true;
    }
}
