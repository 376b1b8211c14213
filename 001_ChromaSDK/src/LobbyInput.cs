/*
 * Maps lobby UI actions to sound effects: every method plays exactly one named clip through the
 * shared SoundManager.instance with the same fixed arguments, and the methods taking a bool choose
 * between two clip names.
 */
using UnityEngine;

public class LobbyInput : MonoBehaviour
{
	public void ButtonPressedConfirm()
	{
		SoundManager.instance.PlaySingleSfx(1f, false, "uiSelect", 1f, 1f);
	}

	/// <summary>
	/// When locked is true the lock clip plays, otherwise the ordinary character-select clip.
	/// </summary>
	public void ButtonPressedConfirmCharacterSelect(bool locked)
	{
		if (locked)
		{
			SoundManager.instance.PlaySingleSfx(1f, false, "uiLockChar", 1f, 1f);
		}
		else
		{
			SoundManager.instance.PlaySingleSfx(1f, false, "uiSelectChar", 1f, 1f);
		}
	}

	public void ButtonPressedDeny()
	{
		SoundManager.instance.PlaySingleSfx(1f, false, "uiDeny", 1f, 1f);
	}

	public void ButtonPressedCharacterJoinedIn()
	{
		SoundManager.instance.PlaySingleSfx(1f, false, "uiJoinChar", 1f, 1f);
	}

	public void ButtonPressedBack()
	{
		SoundManager.instance.PlaySingleSfx(1f, false, "uiBack", 1f, 1f);
	}

	public void ButtonPressedNavigation(bool hover)
	{
		if (hover)
		{
			SoundManager.instance.PlaySingleSfx(1f, false, "uiHover", 1f, 1f);
		}
		else
		{
			SoundManager.instance.PlaySingleSfx(1f, false, "uiSwitch", 1f, 1f);
		}
	}

	/// <summary>
	/// Works like ButtonPressedNavigation, but hover plays the character-select hover clip, while
	/// the non-hover case shares uiSwitch.
	/// </summary>
	public void ButtonPressedNavigationCharSelect(bool hover)
	{
		if (hover)
		{
			SoundManager.instance.PlaySingleSfx(1f, false, "uiHoverChar", 1f, 1f);
		}
		else
		{
			SoundManager.instance.PlaySingleSfx(1f, false, "uiSwitch", 1f, 1f);
		}
	}
}
