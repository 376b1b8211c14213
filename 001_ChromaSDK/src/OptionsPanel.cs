/*
 * Options menu screen: it shows and hides itself through the MenuPanel overrides and refreshes
 * every cell's label on Start. Each frame it turns player 0's Left and Right input into
 * OptionsChanged calls on the cell the EventSystem has selected, acting at once on a press and
 * repeating about every 0.4 s while held.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class OptionsPanel : MenuPanel
{
    public enum OptionType
    {
        MASTER_VOLUME = 0,
        MUSIC_VOLUME,
        SFX_VOLUME,
        RUMBLE_ON,
        LANGUAGE,
    }

    /// <summary>
    /// Hold timers for auto-repeat, zeroed on each fresh press.
    /// </summary>
    private float buttonLeftTimer = 0;
    private float buttonRightTimer = 0;

    public List<OptionsCell> optionCells = new List<OptionsCell>();

    private void Start()
    {
        UpdateOptionCells();
    }

    public override void DismissScreen(Vector2 dir)
    {
        this.gameObject.SetActive(false);
    }

    public override void PresentScreen(Vector2 dir)
    {
        this.gameObject.SetActive(true);
        FireOnTopTitlesChanged(0, false, null);
        // Hides the title at index 0 and sets index 1 to OPTIONS; the top buttons follow the same
        // pattern with Back.
        FireOnTopTitlesChanged(1, true, "OPTIONS");

        FireOnTopButtonsChanged(0, false, string.Empty);
        FireOnTopButtonsChanged(1, true, "Back");
    }

    public override bool UndoPressed()
    {
        // Always true; PlayLocalPanel, by contrast, returns false when it handles back within its
        // own sub-panels.
        return true;
    }

    /// <summary>
    /// The else-if chain lets only one direction act per frame, with Left winning when both are
    /// down. A held Right fires on the press frame, then again each time its timer passes 0.4 s.
    /// </summary>
    private void Update()
    {
        if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Left"))
        {
            currentlySelectedCell.OptionsChanged(true);
            buttonLeftTimer = 0f;

        } else if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Right"))
        {
            currentlySelectedCell.OptionsChanged(false);
            buttonRightTimer = 0f;

        } else if (Rewired.ReInput.players.GetPlayer(0).GetButton("Left"))
        {
            buttonLeftTimer += Time.deltaTime;
            if(buttonLeftTimer > 0.4f)
            {
                buttonLeftTimer = 0f;
                currentlySelectedCell.OptionsChanged(true);
            }
        } else if (Rewired.ReInput.players.GetPlayer(0).GetButton("Right"))
        {
            buttonRightTimer += Time.deltaTime;
            if (buttonRightTimer > 0.4f)
            {
                buttonRightTimer = 0f;
                currentlySelectedCell.OptionsChanged(false);
            }
        }
    }

    /// <summary>
    /// Matches the EventSystem's selection against the listed cells; gives null when the selection
    /// is none of them.
    /// </summary>
    private OptionsCell currentlySelectedCell
    {
        get
        {
            foreach (OptionsCell optionsCell in optionCells)
            {
                if(EventSystem.current.currentSelectedGameObject == optionsCell.gameObject)
                {
                    return optionsCell;
                }
            }
            return null;
        }
    }

    public void UpdateOptionCells()
    {
        foreach (OptionsCell optionsCell in optionCells)
        {
            optionsCell.UpdateData();
        }
    }
}
