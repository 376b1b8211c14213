/*
 * Shows a match's best-of badge and pops per-team gem icons as rounds are won, driving each gem
 * through a "Pop" bool on its Animator. SetBestOfMode picks which badge is visible, ShowGem maps a
 * team's gem index onto one of three gem slots using the match's rounds-to-win, and ResetGems
 * clears all six.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestOfUI : MonoBehaviour {

    public Image bestOf3;
    public Image bestOf5;

    public Image blueGem1;
    public Image blueGem2;
    public Image blueGemCenter;

    public Image orangeGem1;
    public Image orangeGem2;
    public Image orangeGemCenter;

    public void SetBestOfMode(int roundsToWin)
    {
        // Two rounds to win means best of three and three means best of five; any other value
        // leaves both badges as they were.
        if (roundsToWin == 2)
        {
            bestOf3.enabled = true;
            bestOf5.enabled = false;
        }
        else if (roundsToWin == 3)
        {
            bestOf3.enabled = false;
            bestOf5.enabled = true;
        }
    }

    public void ShowGem(int teamIndex, int gemIndex)
    {
        // The slot mapping reads the shared match info rather than anything SetBestOfMode stored,
        // so the two must agree for the badge and the gems to match.
        int gemNumber = GameManager.instance.matchInfo.roundsToWin;

        // With two rounds to win the first gem slot is skipped: gem 1 pops Gem2 and gem 2 pops the
        // center. In the three-round branch gem 3 pops the center, so in both modes the last gem
        // index lands on the center slot.
        if (gemNumber == 2)
        {
            if (teamIndex == 1) //blue
            {
                if (gemIndex == 1)
                {
                    ToggleGemActive(blueGem2, true);
                }
                else if (gemIndex == 2)
                {
                    ToggleGemActive(blueGemCenter, true);
                }
            }
            else if (teamIndex == 2) //orange
            {
                if (gemIndex == 1)
                {
                    ToggleGemActive(orangeGem2, true);
                }
                else if (gemIndex == 2)
                {
                    ToggleGemActive(orangeGemCenter, true);
                }
            }
        }
        else if (gemNumber == 3)
        {
            if (teamIndex == 1) //blue
            {
                if (gemIndex == 1)
                {
                    ToggleGemActive(blueGem1, true);
                }
                else if (gemIndex == 2)
                {
                    ToggleGemActive(blueGem2, true);
                }
                else if (gemIndex == 3)
                {
                    ToggleGemActive(blueGemCenter, true);
                }
            }
            else if (teamIndex == 2) //orange
            {
                if (gemIndex == 1)
                {
                    ToggleGemActive(orangeGem1, true);
                }
                else if (gemIndex == 2)
                {
                    ToggleGemActive(orangeGem2, true);
                }
                else if (gemIndex == 3)
                {
                    ToggleGemActive(orangeGemCenter, true);
                }
            }
        }
    }

    /// <summary>
    /// Clears every gem of both teams whatever the mode, including the first slots that the
    /// two-round mode never pops.
    /// </summary>
    public void ResetGems()
    {
        ToggleGemActive(blueGem1, false);
        ToggleGemActive(blueGem2, false);
        ToggleGemActive(blueGemCenter, false);

        ToggleGemActive(orangeGem1, false);
        ToggleGemActive(orangeGem2, false);
        ToggleGemActive(orangeGemCenter, false);
    }
    /// <summary>
    /// Each gem Image needs an Animator on its GameObject with a "Pop" bool parameter; the Image's
    /// enabled flag is never touched here.
    /// </summary>
    void ToggleGemActive(Image gem, bool active)
    {
        gem.GetComponent<Animator>().SetBool("Pop", active);      
    }

}
