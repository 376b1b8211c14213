/*
 * Drives the win and tie presentation used by both the round and match screens. DisplayWinEffects
 * fires an animator trigger chosen by team and by round or game. It also picks a localized winner
 * line into _textToDisplay and starts a coroutine that types that line into the panel after a
 * short delay. HideEffects undoes all of it, and DoThaSwoosh is reached from SwooshEventScript on
 * this object or a child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class EndGameAnimations : MonoBehaviour
{
    public Animator gameModeAnim;

    public ImageUIAnimation swooshAnim;

    public RectTransform playerWonPanel;
    public TextMeshProUGUI playerWonText;

    private string _textToDisplay;
    
    /// <summary>
    /// winningTeam is 1, 2 or 0 for a tie; any other value fires no trigger. The winner line is
    /// chosen by mode in this priority: 2v2, then online (first member's display name), then
    /// campaign (localized character name), then plain local.
    /// </summary>
    public void DisplayWinEffects(int winningTeam, bool isRound, int playerDC)
    {
        gameModeAnim.gameObject.SetActive(true);
        // Cleared so the typing loop, which compares the shown length with the target length,
        // starts from zero instead of stopping at once on leftover text.
        playerWonText.text = string.Empty;
        if (winningTeam == 1)
        {
            string triggerName = isRound ? "Team1WinRound" : "Team1WinGame";
            gameModeAnim.SetTrigger(triggerName);
            if (GameManager.instance.is2v2)
            {
                _textToDisplay = LocalizationManager.Get("TEAMWIN1");
            }
            else if (GameManager.instance.isOnlinePlay)
            {
                TeamInfo team = GameManager.instance.team1;
                _textToDisplay = string.Format(LocalizationManager.Get("PLAYERWIN"),team.members[0].userDisplayName.ToUpper());
            }
            else if (StoryManager.campaignMode)
            {
                _textToDisplay = string.Format(LocalizationManager.Get("PLAYERWIN"),LocalizationManager.Get(StoryManager.Instance.playerName+"Name"));
            }
            else
            {
                _textToDisplay = LocalizationManager.Get("PLAYERWIN1");
            }
            
            StartCoroutine(AnimateWingsText());

        }
        else if (winningTeam == 2)
        {
            string triggerName = isRound ? "Team2WinRound" : "Team2WinGame";
            gameModeAnim.SetTrigger(triggerName);
            if (GameManager.instance.is2v2)
            {
                _textToDisplay = LocalizationManager.Get("TEAMWIN2");
            }
            else if (GameManager.instance.isOnlinePlay)
            {
                TeamInfo team = GameManager.instance.team2;
                _textToDisplay = string.Format(LocalizationManager.Get("PLAYERWIN"),team.members[0].userDisplayName.ToUpper());
            }
            else if (StoryManager.campaignMode)
            {
                _textToDisplay = string.Format(LocalizationManager.Get("PLAYERWIN"),LocalizationManager.Get(StoryManager.Instance.opponentName+"Name"));
            }
            else
            {
                _textToDisplay = LocalizationManager.Get("PLAYERWIN2");
            }
            
            StartCoroutine(AnimateWingsText());
        }
        else if (winningTeam == 0)
        {
            // A tie starts no typing coroutine, so the winner panel stays hidden and no line is
            // typed.
            gameModeAnim.SetTrigger("Tie");
        }


        // Set after the coroutine has started yet still shown, because AnimateWingsText reads
        // _textToDisplay only after its 0.75 s wait.
        if (playerDC >= 1)
        {
            _textToDisplay = string.Format(LocalizationManager.Get("PLAYERDC"),GameManager.instance.GetPlayerByNumber(playerDC).userDisplayName.ToUpper());
        }
    }

    public void DoThaSwoosh()
    {
        swooshAnim.gameObject.SetActive(true);
        swooshAnim.Play();
    }

    public void HideEffects()
    {
        gameModeAnim.gameObject.SetActive(false);
        swooshAnim.Stop();
        swooshAnim.gameObject.SetActive(false);
        playerWonPanel.gameObject.SetActive(false);
        playerWonText.text = string.Empty;
    }

    /// <summary>
    /// Reveals one more character every 0.02 s until the label is as long as the target; a
    /// 13-character line takes 13 steps, about 0.26 s. An empty line ends the loop straight away.
    /// </summary>
    private IEnumerator AnimateWingsText()
    {
        yield return new WaitForSeconds(0.75f);
        playerWonPanel.gameObject.SetActive(true);
        
        int playerWonTextLength = _textToDisplay.Length;
        int charCounter = 0;
        while(playerWonText.text.Length < playerWonTextLength)
        {
            charCounter++;
            playerWonText.text = _textToDisplay.Substring(0, charCounter);
            yield return new WaitForSeconds(0.02f);
        }

    }
}
