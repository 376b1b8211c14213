/*
 * Shows the controller or keyboard glyph for one UI action, chosen from GameInputManager's button
 * asset sets by the latest input method and by btnType. The sprite is set on enable, swapped in
 * Update when the input method changes and autoChange is on, and can be forced with
 * SetButtonToPlatform. ButtonPressed briefly shows the pressed glyph for 0.1 s of real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlatformContextButton : MonoBehaviour
{
    public enum ButtonType
    {
        CONFIRM = 0,
        CANCEL,
        ONLINE,
        DETAIL,
        NAV_LEFT,
        NAV_RIGHT,
    }

    public ButtonType btnType;
    public Image buttonImage;
    public TextMeshProUGUI buttonText;

    /// <summary>
    /// Input method seen on the previous frame; a mismatch means the player switched devices.
    /// </summary>
    private GameInputManager.UIInputMethod _lastInputMethod;

    public bool autoChange = true;

    private Coroutine buttonPressedRoutine;

    private void OnEnable()
    {
        buttonImage.sprite = GetButtonSpriteForType(GameInputManager.instance.lastInputMethod);
    }

    private void Update()
    {
        // _lastInputMethod is refreshed every frame even with autoChange off, so turning
        // autoChange back on does not redraw for a switch that already happened.
        if(_lastInputMethod != GameInputManager.instance.lastInputMethod && autoChange)
        {
            buttonImage.sprite = GetButtonSpriteForType(GameInputManager.instance.lastInputMethod);
            Debug.Log("lastInput: " + GameInputManager.instance.lastInputMethod);
        }

        _lastInputMethod = GameInputManager.instance.lastInputMethod;
    }

    public void SetButtonToPlatform(GameInputManager.UIInputMethod inputType)
    {
        buttonImage.sprite = GetButtonSpriteForType(inputType);
    }

    public void SetButtonProperties(bool active, string text = "")
    {
        this.gameObject.SetActive(active);

        // An empty text leaves the current label in place.
        if(text != string.Empty)
        {
            buttonText.SetLocalizedText(text);
        }

        var lastInput = GameInputManager.instance.lastInputMethod;
        var sprite = GetButtonSpriteForType(lastInput);
    }

    public void ButtonPressed()
    {
        // Stopping the old routine restarts the 0.1 s window on repeated presses, so the normal
        // sprite is not restored early.
        if (buttonPressedRoutine != null)
        {
            StopCoroutine(buttonPressedRoutine);
        }
        buttonPressedRoutine = StartCoroutine(ButtonPressCR());
    }

    private IEnumerator ButtonPressCR()
    {
        buttonImage.sprite = GetButtonSpriteForType(GameInputManager.instance.lastInputMethod, true);
        // Real-time wait, so it still ends while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(0.1f);
        buttonImage.sprite = GetButtonSpriteForType(GameInputManager.instance.lastInputMethod);
        buttonPressedRoutine = null;
    }

    private Sprite GetButtonSpriteForType(GameInputManager.UIInputMethod inputType, bool pressed = false)
    {
        // PlayStation glyphs are the fallback for any input method not matched below.
        var buttonDataType = GameInputManager.instance.buttonAssets.playstationButtons;
        switch (inputType)
        {
            case GameInputManager.UIInputMethod.CONTROLLER_PLAYSTATION:
                buttonDataType = GameInputManager.instance.buttonAssets.playstationButtons;
                break;
            case GameInputManager.UIInputMethod.CONTROLLER_XBOX:
                buttonDataType = GameInputManager.instance.buttonAssets.xboxButtons;
                break;
            case GameInputManager.UIInputMethod.MOUSE:
                buttonDataType = GameInputManager.instance.buttonAssets.pcButtons;
                break;
        }

        switch (btnType)
        {
            case ButtonType.CONFIRM:
                return buttonDataType.confirmButton;
            case ButtonType.CANCEL:
                return buttonDataType.cancelButton;
            case ButtonType.ONLINE:
                return buttonDataType.onlineButton;
            case ButtonType.DETAIL:
                return buttonDataType.detailsButton;
            case ButtonType.NAV_LEFT:
                // Only the navigation buttons have pressed sprites; the other types ignore
                // pressed, and an unlisted btnType yields null.
                return pressed ? buttonDataType.navLefPressed : buttonDataType.navLeftButton;
            case ButtonType.NAV_RIGHT:
                return pressed ? buttonDataType.navRightPressed : buttonDataType.navRightButton;
            default:
                return null;
        }
    }
}
