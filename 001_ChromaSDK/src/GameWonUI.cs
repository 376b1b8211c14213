/*
 * Builds the end-of-match screen. ShowWinPanel shows the winner effects through EndGameAnimations,
 * fills one PlayerEndGameFrame per team member, wires button navigation and schedules
 * ComputeBalanceBar 1.5 s later. ComputeBalanceBar sums each team's match stats into the shared
 * arrays, then CalculateMatchBalanceAndPresent turns them, together with teamWon, into a slider
 * position and a localized verdict. ShowCampaignOptions is a lighter path that shows only the
 * option buttons, and HideWinPanel resets the panel, the effects and the slider.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;

using LobbyScreens = LobbyUI.MenuScreens;
using UnityEngine.UI;
using SimpleJSON;
using System.Collections;
using TMPro;

public class GameWonUI : MonoBehaviour
{
    public Animator anim;

    [Header("Background")] public Image bg1v1;
    public Image bg2v2;
    [Header("Win Elements")]
    public EndGameAnimations endGameAnimations;
    /// <summary>
    /// Order matters: SetupButtons addresses indices 0 to 3 directly, so at least four buttons are
    /// needed.
    /// </summary>
    public Button[] groupButton;
    [Header("Player Panels")]
    public PlayerEndGameFrame[] playerFramesTeam1;
    public PlayerEndGameFrame[] playerFramesTeam2;

    public Sprite[] CharacterSprites;
    [Header("Match Balance")]
    public RectTransform matchBalanceContainer;
    public Image balanceSlider;
    public TextMeshProUGUI matchBalanceText;
    [Header("End Game Options")]
    public Button firstOptionsBtnOffline;
    public Button firstOptionsBtnOnline;
    public Button firstOptionsBtnCampaign;
    [HideInInspector]
    public bool continueOrRetry;
    
    private int teamWon;
    
    //balance bar weights
    public float headshotWeight = 0f;
    public float blockWeight = 0f;
    public float accuracyWeight = 0f;
    public float dodgeWeight = 0f;

    /// <summary>
    /// ratioCurve reshapes the ratio used to pick the verdict text; barCurve reshapes the one used
    /// for the slider position.
    /// </summary>
    public AnimationCurve ratioCurve;
    public AnimationCurve barCurve;

    [Header("Balance Bar Weights")]
    public float victoryWeight = 25f;
    public float damageWeight = 10f;
    /// <summary>
    /// Checked in order, and the first entry whose highLimit is at least the ratio wins, so the
    /// limits must rise along the array.
    /// </summary>
    public BalanceBarLimits[] balanceBarLimits = new BalanceBarLimits[]
    {   new BalanceBarLimits(){name = "BALANCEBAR_EVEN_DUEL", highLimit = 0.55f},
        new BalanceBarLimits(){name = "BALANCEBAR_CLOSE_BATTLE", highLimit = 0.62f},
        new BalanceBarLimits(){name = "BALANCEBAR_FAIRFIGHT", highLimit = 0.69f},
        new BalanceBarLimits(){name = "BALANCEBAR_LANDSLIDE_WIN", highLimit = 0.75f},
        new BalanceBarLimits(){name = "BALANCEBAR_TOTAL_DOMINATION", highLimit = 1.5f}
    };


    /// <summary>
    /// Per-team totals, index 0 for team 1 and index 1 for team 2, rebuilt by ComputeBalanceBar on
    /// each call.
    /// </summary>
    [Header("Stats session")]
    public int[] health = new int[2];
    public int[] damage  = new int[2];
    public int[] headshots = new int[2];
    public int[] blocks = new int[2];
    public int[] accuracy = new int[2];
    public int[] dodges = new int[2];
    public int[] heal = new int[2];

    [System.Serializable]
    public struct BalanceBarLimits
    {
        public string name;
        public float highLimit;
    }
    
    /// <summary>
    /// Always passes false for the round flag, so the game-win triggers play. Each frame array must
    /// hold at least as many frames as its team has members; frames beyond the member count stay
    /// hidden.
    /// </summary>
    public void ShowWinPanel(int winningTeam, bool isTeam, int playerDC)
    {
        Cursor.visible = true;
        gameObject.SetActive(true);
        anim.SetBool("Show", true);
        anim.SetBool("ShowJustOptions", false);
        endGameAnimations.DisplayWinEffects(winningTeam, false, playerDC);
        bg1v1.gameObject.SetActive(!GameManager.instance.is2v2);
        bg2v2.gameObject.SetActive(GameManager.instance.is2v2);
        foreach (PlayerEndGameFrame panel in playerFramesTeam1)
        {
            panel.gameObject.SetActive(false);
        }
        foreach (PlayerEndGameFrame panel in playerFramesTeam2)
        {
            panel.gameObject.SetActive(false);
        }

        for (int i = 0; i < GameManager.instance.team1.members.Count; i++)
        {
            playerFramesTeam1[i].gameObject.SetActive(true);
            playerFramesTeam1[i].DisplayPlayerStats(GameManager.instance.team1.members[i], winningTeam == 1);
        }

        for (int i = 0; i < GameManager.instance.team2.members.Count; i++)
        {
            playerFramesTeam2[i].gameObject.SetActive(true);
            playerFramesTeam2[i].DisplayPlayerStats(GameManager.instance.team2.members[i], winningTeam == 2);
        }
        matchBalanceContainer.gameObject.SetActive(true);

        SetupButtons();
        // Stored before the delayed call because CalculateMatchBalanceAndPresent reads teamWon for
        // the victory bonus and the slider direction.
        teamWon = winningTeam;
        // Invoke looks the method up by name, so renaming ComputeBalanceBar breaks this call
        // without a compile error.
        Invoke("ComputeBalanceBar", 1.5f);
    }

    /// <summary>
    /// Shows only the option buttons and relabels the campaign button as continue or retry, keeping
    /// the outcome in continueOrRetry.
    /// </summary>
    public void ShowCampaignOptions(bool won)
    {
        gameObject.SetActive(true);
        SetupButtons();
        anim.SetBool("Show", false);
        anim.SetBool("ShowJustOptions", true);

        continueOrRetry = won;
        TextMeshProUGUI btnText = firstOptionsBtnCampaign.GetComponentInChildren<TextMeshProUGUI>();
        if (won)
        {
            btnText.text = LocalizationManager.Get("CONTINUE");
        }
        else
        {
            btnText.text = LocalizationManager.Get("RETRY");
        }
        
        Invoke(nameof(EndGameOptionsFocus), 0.25f);
    }

    /// <summary>
    /// Shows the buttons for the current mode, then links each visible button up and down to the
    /// nearest visible neighbour, wrapping around the ends.
    /// </summary>
    public void SetupButtons()
    {
        for (int i = 0; i < groupButton.Length; i++)
        {
            groupButton[i].gameObject.SetActive(false);
        }

        if (StoryManager.campaignMode)
        {
            groupButton[0].gameObject.SetActive(true);
            groupButton[3].gameObject.SetActive(true);
        }
        else if (GameManager.instance.isOnlinePlay)
        {
            groupButton[3].gameObject.SetActive(true);
        }
        else
        {
            groupButton[1].gameObject.SetActive(true);
            groupButton[2].gameObject.SetActive(true);
            groupButton[3].gameObject.SetActive(true);
        }

        for (int i = 0; i < groupButton.Length; i++)
        {
            Navigation nav = groupButton[i].navigation;
            nav.selectOnDown = null;
            nav.selectOnUp = null;

            if (groupButton[i].gameObject.activeSelf)
            {
                // Searches backwards with wraparound. Offline, with buttons 1, 2 and 3 shown out
                // of four: button 1 skips hidden 0 and lands on 3, and button 3 goes down past
                // hidden 0 to 1.
                int up = i == 0 ? groupButton.Length - 1 : i - 1;
                while (i != up)
                {
                    if (groupButton[up].gameObject.activeSelf)
                    {
                        nav.selectOnUp = groupButton[up];
                        break;
                    }

                    up = up == 0 ? groupButton.Length - 1 : up - 1;
                }

                int down = (i + 1) % groupButton.Length;
                // If no other button is visible, as online where only button 3 shows, both
                // searches come back to i and the links stay null.
                while (i != down)
                {
                    if (groupButton[down].gameObject.activeSelf)
                    {
                        nav.selectOnDown = groupButton[down];
                        break;
                    }

                    down = (down + 1) % groupButton.Length;
                }
            }
            // Written back for every button, so hidden buttons lose any earlier links.
            groupButton[i].navigation = nav;
        }
    }
    
    
    /// <summary>
    /// Fresh arrays on each call, so a second match does not add onto the first match's totals.
    /// </summary>
    private void ComputeBalanceBar()
    {
        health = new int[2];
        damage = new int[2];
        headshots = new int[2];
        blocks = new int[2];
        accuracy = new int[2];
        dodges = new int[2];
        heal = new int[2];

        for(int i = 0; i < 2; i++)
        {
            List<PlayerInfo> players = i == 0? GameManager.instance.team1.members : GameManager.instance.team2.members;

            for(int j = 0; j < players.Count; j++)
            {
                float val = 0;

                health[i] += players[j].charController.character.maxHP;
                players[j].playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.DAMAGE_DONE,       out val); damage[i]   += (int)val;
                players[j].playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.HEAL_RECEIVED,     out val); heal[i]     += (int)val;
                players[j].playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.HEADSHOT_DONE,     out val); headshots[i] += (int)val;
                players[j].playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.BLOCK,             out val); blocks[i]   += (int)val;
                //disparos e acuracia
                players[j].playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.SHOT_COUNT,        out val);
                // Team accuracy is the sum of truncated per-player percentages: 3 hits in 7 shots
                // gives 42, and two players at 42 and 30 give 72. Players with no shots add
                // nothing.
                float shotCount = val;
                //simples
                players[j].playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.HIT_DONE,          out val);
                float singleHit = val;
                //charge
                players[j].playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.HIT_CHARGE_DONE,   out val);
                float chargeHit = val;
                //hit total e shots
                if(shotCount > 0)
                    accuracy[i] += (int)(100* ((singleHit + chargeHit) / shotCount));

                players[j].playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.NEAR_MISS,       out val); dodges[i]   += (int)val;
            }
        }

        CalculateMatchBalanceAndPresent();
    }

    /// <summary>
    /// Each team scores victoryWeight if it won, plus, for each stat with a non-zero total, that
    /// stat's weight times the team's share. teamWeight adds the same weights for both teams, since
    /// its conditions ignore i, so teamWeight[0] is the shared maximum.
    /// </summary>
    public void CalculateMatchBalanceAndPresent()
    {
        float[] teamBalance = new float[2];
        float[] teamWeight = new float[] {victoryWeight, victoryWeight};

        for(int i = 0; i < 2; i ++)
        {
            // victory
            if((i+1) == teamWon)
                teamBalance[i] += victoryWeight;
            
            // damage
            if((damage[0] + damage[1])>0)
            {
                // Example with the default weights (victory 25, damage 10, others 0): team 1 wins
                // with 300 damage to 100, so its balance is 25 + 10 × 0.75 = 32.5 out of a weight
                // of 35.
                teamBalance[i] += damageWeight * ((float)damage[i] / (damage[0] + damage[1]));
                teamWeight[i] += damageWeight;
            }
            // headshots
            if((headshots[0] + headshots[1])>0)
            {
                teamBalance[i] += headshotWeight * ( (float) headshots[i] / (headshots[0] + headshots[1]));
                teamWeight[i] += headshotWeight;
            }
            
            // blocks
            if((blocks[0] + blocks[1])>0)
            {
                teamBalance[i] += blockWeight * ( (float) blocks[i] / (blocks[0] + blocks[1]));
                teamWeight[i] += blockWeight;
            }

            // accuracy
            if((accuracy[0] + accuracy[1])>0)
            {
                teamBalance[i] += accuracyWeight * ( (float) accuracy[i] / (accuracy[0] + accuracy[1]));
                teamWeight[i] += accuracyWeight;
            }
            
            // dodges
            if((dodges[0] + dodges[1])>0)
            {
                teamBalance[i] += dodgeWeight * ( (float) dodges[i] / (dodges[0] + dodges[1]));
                teamWeight[i] += dodgeWeight;
            }
        }

        //ratios calc
        int direction = 0;
        int teamIndex = -1;

        float relativeBalance = 0;
        // A team 2 win moves the slider right (+1) and a team 1 win moves it left (-1). Any other
        // teamWon leaves direction and ratio at 0, so the slider stays centred and the first
        // verdict applies.
        if(teamWon == 2)
        {
            direction = 1; teamIndex = 1; relativeBalance = teamBalance[1];   
        }
        else if(teamWon == 1)
        {
            direction = -1; teamIndex = 0; relativeBalance = teamBalance[0];
        }

        float ratio = 0f;
        float barRatio = 0;

        if(teamIndex != -1)
        {
            // Maps the winner's share above an even split onto 0..1: 32.5 / 35 ≈ 0.929 gives 2 ×
            // 0.429 ≈ 0.857. A share under half clamps to 0.
            ratio = 2*(relativeBalance / teamWeight[0]- 0.5f);
            if(ratio < 0)
                ratio = 0;
            barRatio = barCurve != null ? barCurve.Evaluate(ratio): ratio;
            if(ratioCurve != null)
                ratio = ratioCurve.Evaluate(ratio);
        }

        // Half the container width less an 8-unit margin; a 400-wide container gives a range of
        // ±192.
        float barLimit = matchBalanceContainer.sizeDelta.x / 2 - 8f;
        float barPos = Mathf.Clamp01(barRatio) * barLimit * direction;

        StartCoroutine(AnimateSliderToPos(barPos, .75f));

        // With the default limits, 0.857 passes the first four entries and lands on the last. A
        // ratio above every limit leaves the previous text in place.
        for(int i = 0; i < balanceBarLimits.Length; i++)
        {
            if(ratio <= balanceBarLimits[i].highLimit)
            {
                matchBalanceText.text = LocalizationManager.Get(balanceBarLimits[i].name);
                break;
            }
        }
        // Overrides the verdict when the losing team dealt no damage; (teamIndex + 1) % 2 picks
        // the other team.
        if(teamIndex != -1 && damage[(teamIndex + 1) % 2] == 0)
        {
            matchBalanceText.text = LocalizationManager.Get("TITLE_UNTOUCHABLE");
        }

    }

    /// <summary>
    /// Eases from the slider's current x to endPos over the given seconds. Mathf.SmoothStep clamps
    /// t, so the last frame lands exactly on endPos, and y is pinned to 0.
    /// </summary>
    private IEnumerator AnimateSliderToPos(float endPos, float seconds)
    {
        float t = 0f;
        float startPos = balanceSlider.rectTransform.anchoredPosition.x;
        while(t < 1f)
        {
            t += Time.deltaTime / seconds;
            balanceSlider.rectTransform.anchoredPosition = new Vector2(Mathf.Lerp(startPos, endPos, Mathf.SmoothStep(0f, 1f, t)), 0f);
            yield return null;
        }
    }

    public void HideWinPanel()
    {
        Cursor.visible = false;
        gameObject.SetActive(false);
        endGameAnimations.HideEffects();
        anim.SetBool("Show", false);
        anim.SetBool("ShowJustOptions", false);
        // Recentres the slider because the next animation starts from wherever the slider is.
        balanceSlider.rectTransform.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Follows the same mode priority as SetupButtons: campaign, then online, then offline.
    /// </summary>
    public void EndGameOptionsFocus()
    {
        if (StoryManager.campaignMode)
        {
            firstOptionsBtnCampaign.Select();
        }
        else if (GameManager.instance.isOnlinePlay)
        {
            firstOptionsBtnOnline.Select();
        }
        else
        {
            firstOptionsBtnOffline.Select();
        }

    }


}
