using Rewired;
using UnityEngine;

/// <summary>
/// A local human player: reads the Rewired actions every frame and passes them to the character.
/// Actions: MoveHorizontal/MoveVertical and AimHorizontal/AimVertical (axes), Shoot (held to
/// charge, released to throw), Block, Dodge, Special, Ultimate, ToggleAiming (cycles a pad
/// player's aiming mode), Pause, and Cancel (closes the pause). A Shoot release while shooting
/// is frozen plays the fake throw instead. In character select the same player moves its menu
/// cursor (Left/Right/Up/Down, Submit, Cancel).
/// </summary>
public class PCController : CharController
{
    [HideInInspector] public bool freezeMovement;
    [HideInInspector] public bool freezeShoot;
    [HideInInspector] public bool freezeCharge;
    [HideInInspector] public bool freezeBlock;
    [HideInInspector] public bool freezeAim;

    static readonly string[] Axes = { "MoveHorizontal", "MoveVertical", "AimHorizontal", "AimVertical" };
    bool ignoreInput;
    bool shootHeld;

    /// <summary>The next frame's input is dropped (controllers were just reassigned).</summary>
    public void IgnoreInputFor1Pump()
    {
        ignoreInput = true;
    }

    void Update()
    {
        if (playerInput == null)
            return;
        if (ignoreInput)
        {
            ignoreInput = false;
            return;
        }

        if (keyboardAndJoy && pInfo)
            UpdateInputMode();
        if (GameInputManager.instance)
            rumbleEnable = GameInputManager.instance.rumble;

        if (UpdateMenu())
            return;

        StageManager stage = StageManager.instance;
        if (stage)
        {
            if (playerInput.GetButtonDown("Pause"))
                stage.PausePressed(pInfo, false);
            else if (playerInput.GetButtonDown("Cancel"))
                stage.PausePressed(pInfo, true);
            if (stage.isPaused)
                return;
        }

        if (!character)
            return;
        if (playerInput.GetButtonDown("ToggleAiming"))
            pInfo.ToggleAimingControl();

        Vector2 move = new Vector2(playerInput.GetAxis("MoveHorizontal"), playerInput.GetAxis("MoveVertical"));
        character.MoveJoyInput(freezeMovement ? Vector2.zero : move);
        if (target && !freezeAim)
            target.MoveJoyInput(new Vector2(playerInput.GetAxis("AimHorizontal"), playerInput.GetAxis("AimVertical")));

        UpdateShoot();

        if (playerInput.GetButtonDown("Block") && !freezeBlock)
            character.PlayerInput(Character.PlayerButton.BLOCK);
        if (playerInput.GetButtonDown("Dodge"))
            character.PlayerInput(Character.PlayerButton.DODGE);
        if (playerInput.GetButtonDown("Special") && !freezeShoot)
            character.PlayerInput(Character.PlayerButton.SPECIAL);
        if (playerInput.GetButtonDown("Ultimate") && !freezeShoot)
            character.PlayerInput(Character.PlayerButton.ULTIMATE);
    }

    /// <summary>
    /// Held Shoot raises "pressed" every frame (the states count the hold time from it) unless
    /// charging is frozen; the release throws.
    /// </summary>
    void UpdateShoot()
    {
        if (playerInput.GetButton("Shoot"))
        {
            shootHeld = true;
            if (!freezeShoot && !freezeCharge)
                character.PlayerInput(Character.PlayerButton.SHOOT_PRESSED);
        }
        else if (shootHeld)
        {
            shootHeld = false;
            character.PlayerInput(freezeShoot ? Character.PlayerButton.FAKE_RELEASED : Character.PlayerButton.SHOOT_RELEASED);
        }
    }

    /// <summary>
    /// In character select the player's menu cursor takes the input: Left/Right/Up/Down move it,
    /// Submit locks the character (then the team), Cancel steps back. True while that screen is open.
    /// </summary>
    bool UpdateMenu()
    {
        LobbyManager lobby = LobbyManager.instance;
        if (menuPlayer == null || lobby == null || lobby.uiManager == null || lobby.uiManager.currentSelectionMenuOpen != LobbyUI.SelectionPanels.CHAR_SELECT)
            return false;
        if (playerInput.GetButtonDown("Right"))
            menuPlayer.MoveIndexRight();
        else if (playerInput.GetButtonDown("Left"))
            menuPlayer.MoveIndexLeft();
        else if (playerInput.GetButtonDown("Up"))
            menuPlayer.MoveIndexUp();
        else if (playerInput.GetButtonDown("Down"))
            menuPlayer.MoveIndexDown();
        if (playerInput.GetButtonDown("Submit"))
            menuPlayer.SubmitBtnPressed();
        else if (playerInput.GetButtonDown("Cancel"))
            menuPlayer.CancelBtnPressed();
        return true;
    }

    /// <summary>With both devices, the device of the axis being moved picks the aiming mode.</summary>
    void UpdateInputMode()
    {
        foreach (string axis in Axes)
        {
            if (playerInput.GetAxis(axis) != 0f)
            {
                pInfo.useKeyboard = !playerInput.IsCurrentInputSource(axis, ControllerType.Joystick);
                return;
            }
        }
    }
}
