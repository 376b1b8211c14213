/*
 * One row of the options menu. OptionsChanged applies a left or right step to the setting chosen
 * by optionType through the game's managers, plays referenceSound if one is set, then calls
 * UpdateData, which rewrites propertyText from the manager's current value.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// A Selectable is needed because OptionsPanel finds the active cell through the EventSystem's
/// selected GameObject.
/// </summary>
[RequireComponent(typeof(Selectable))]
public class OptionsCell : MonoBehaviour
{
    public OptionsPanel.OptionType optionType;
    public TextMeshProUGUI propertyText;
    public AudioClip referenceSound;

    public void OptionsChanged(bool isLeft)
    {
        switch(optionType)
        {
            case OptionsPanel.OptionType.LANGUAGE:
                // Right passes true to ChangeLanguage, left passes false.
                GameManager.instance.localizationManager.ChangeLanguage(!isLeft);
                break;
            case OptionsPanel.OptionType.RUMBLE_ON:
                GameInputManager.instance.ToggleRumble();
                break;
            case OptionsPanel.OptionType.MASTER_VOLUME:
                // Each press moves the volume by 0.05 in the pressed direction.
                SoundManager.instance.masterVolume += isLeft ? -0.05f : 0.05f;
                break;
            case OptionsPanel.OptionType.MUSIC_VOLUME:
                SoundManager.instance.musicVolume += isLeft ? -0.05f : 0.05f;
                break;
            case OptionsPanel.OptionType.SFX_VOLUME:
                SoundManager.instance.sfxVolume += isLeft ? -0.05f : 0.05f;
                break;
        }

        if(referenceSound != null)
        {
            SoundManager.instance.PlaySingleSfx(1f, false, referenceSound, 1, 1);
        }

        UpdateData();
    }

    public void UpdateData()
    {
        switch (optionType)
        {
            case OptionsPanel.OptionType.LANGUAGE:
                // Shows the current language's name looked up by index, without localization.
                propertyText.text = GameManager.instance.localizationManager.languages[GameManager.instance.localizationManager.currentLangIndex].name;
                break;
            case OptionsPanel.OptionType.RUMBLE_ON:
                propertyText.SetLocalizedText(GameInputManager.instance.rumble ? "ON" : "OFF");
                break;
            case OptionsPanel.OptionType.MASTER_VOLUME:
                // Percentage snapped down to a multiple of 5: 0.73 gives 73, 73/5 = 14, then 70.
                // Rounding first absorbs float drift from repeated 0.05 steps, so 0.6499 still
                // shows 65.
                int volumeInt = Mathf.RoundToInt(SoundManager.instance.masterVolume * 100f);
                volumeInt = volumeInt / 5;
                volumeInt = volumeInt * 5;
                propertyText.text = volumeInt.ToString();
                break;
            case OptionsPanel.OptionType.MUSIC_VOLUME:
                int volumeInt2 = Mathf.RoundToInt(SoundManager.instance.musicVolume * 100f);
                volumeInt2 = volumeInt2 / 5;
                volumeInt2 = volumeInt2 * 5;
                propertyText.text = volumeInt2.ToString();
                break;
            case OptionsPanel.OptionType.SFX_VOLUME:
                int volumeInt3 = Mathf.RoundToInt(SoundManager.instance.sfxVolume * 100f);
                volumeInt3 = volumeInt3 / 5;
                volumeInt3 = volumeInt3 * 5;
                propertyText.text = volumeInt3.ToString();
                break;
        }
    }
}
