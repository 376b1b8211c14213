using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharSlotIcon : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
{
	//This index value determines at which place this icon is within the sequence of children that are part of the same parent (CharSelectPanel) 
	//with slot icons being laid out in a grid. It starts counting from zero, so the top left is zero etc.
	public int index;

	//Reference to the CharSelectPanel parent for easy access to its properties and methods
	private CharSelectPanel charPanel;
	private Button btn;

	/// <summary>
	/// Gets references to the panel component and button component.
	/// </summary>
	void Start()
	{
		charPanel = GetComponentInParent<CharSelectPanel>();
		btn = GetComponent<Button>();
	}

	/// <summary>
	/// We need this update method to keep an eye on the button interactive state, because of this series
	/// of events leading to a UI bug:
	/// Using the mouse to hover over a character slot will set the parent panel to infoBox view. In this
	/// view, all char slot buttons except the player's selected one is disabled. So the game won't accept
	/// this char slot btn being selected anymore. But Unity's button selection mechanic sees no reason to
	/// do so anyway, since the mouse still hovers over the thumbnail. In its eyes, the button remains
	/// hovered. When going back to character selection view after an info box view, this btn should still
	/// be selected and since it is already in its 'hover' state, it won't ever receive a proper deselect
	/// command. Instead, the active hover state will cause the btn to look 'Selected'. Nonetheless, the
	/// UI nav system is informed that it is deselected. When then using the gamepad to go to a char slot again,
	/// it will take two presses to select a different char slot than the player's previous choice.
	/// </summary>
	void Update()
	{
		// Every link in this chain is checked because without a mouse player or info panel there
		// is nothing to lock, and all slots stay clickable.
		if (charPanel != null && charPanel.playerWithMouse != null && charPanel.playerWithMouse.menuPlayer != null
			&& charPanel.playerWithMouse.menuPlayer.charSelectInfoPanel != null)
		{
			// Only the mouse player's own selected slot stays interactable while info mode is
			// active, so the stale hover state can't leave a second slot looking selected.
			if (!ShouldBtnsBeInteractable() && charPanel.playerWithMouse.menuPlayer.selectedIndex != index)
            {
				btn.interactable = false;
            }
            else
            {
				btn.interactable = true;
            }
        }
		else
		{
			btn.interactable = true;
		}
	}

	/// <summary>
	/// Returns true if CharSlotIcons can be pressed right now. False when a player has gone to info mode.
	/// </summary>
	/// <returns></returns>
	private bool ShouldBtnsBeInteractable()
    {
		//If we are in a team mode, players need to be allowed to see the other character infoboxes.
		if (GameManager.instance.gameModeHasTeamSelect)
        {
			// In team modes only the team-select view locks the slots, so players can still open
			// other characters' info boxes.
			if (charPanel.playerWithMouse.menuPlayer.charSelectInfoPanel.isTeamSelectActive)
            {
				return false;
            }
		}
		//If we are in 1v1, only the selected char info is locked in.
		else if (charPanel.playerWithMouse.menuPlayer.charSelectInfoPanel.isCharLocked)
        {
			return false;
        }
		return true;
    }

	public void OnPointerClick(PointerEventData eventData)
	{
        // GetButtonTimeUnpressed(0) is how long the left button has been up; a click counts only
        // if the release was under 0.3 seconds ago.
        float mousePressedTime = ReInput.controllers.Mouse.GetButtonTimeUnpressed(0);
		//Only allow a mouse click if the button was unpressed less than 0.3 seconds beforehand.
		if (mousePressedTime < 0.3f)
        {
			charPanel.CharSlotClicked(index, true);
        }
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Hovering calls the same handler with false, so the highlight moves without committing a
		// selection.
		charPanel.CharSlotClicked(index, false);
		Debug.Log("HOvering character: " + index);
	}
}
