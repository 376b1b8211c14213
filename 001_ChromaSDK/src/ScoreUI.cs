/*
 * Drives the match HUD: team names, stock and round gems, and each team's ultimate bar, which
 * fills by resizing a mask's height. ResetUIValues sets the starting state, choosing 2v2 or 1v1
 * layouts and naming teams by mode. UpdateScorePointsBar and UpdateUltimateBar are pushed updates.
 * Ultimate orb events arrive only while enabled, because the handler is subscribed in OnEnable and
 * removed in OnDisable.
 */
using System.Collections.Generic;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreUI : MonoBehaviour 
{
	[Header("---Ultimate---")]
	public float ultimateMinMaskValue;
	public float ultimateMaxMaskValue;
	public Mask team1UltimateBGMask;
	public Mask team2UltimateBGMask;
	public ImageUIAnimation[] team1Sparks;
	public ImageUIAnimation[] team2Sparks;
	public ImageUIAnimation team1Burst;
	public ImageUIAnimation team2Burst;
    public Animator team1UltimateAnimator;
    public Animator team2UltimateAnimator;
    public ImageUIAnimation team1UltimateInstructions;
    public ImageUIAnimation team2UltimateInstructions;

    [Header("---Score---")]
	public TextMeshProUGUI team1Name;
	public TextMeshProUGUI team2Name;
	public Animator[] team1StockGems;
	public Animator[] team2StockGems;
	public Animator[] team1RoundGems;
	public Animator[] team2RoundGems;

	public RectTransform team1Score1v1;
	public RectTransform team2Score1v1;
	public RectTransform team1Score2v2;
	public RectTransform team2Score2v2;

	public Dictionary<string, Object> charPortraitAnimators;

	private void Start() 
	{	// grab the portrait animator as set by the player select screen
		FPDictionariesGroup fpDict = GetComponent<FPDictionariesGroup>();
		fpDict.Init();
		// Only the "Characters" dictionary is kept, and Init must run before it is read.
		charPortraitAnimators = fpDict.dictionaries["Characters"];
	}

	private void OnEnable() 
	{	// listener when an orb reaches the ultimate bar. Blinks the bar.
		UltimateBarOrb.OnPointReached += HandleOnUltimateOrbReached;
	}

	private void OnDisable() 
	{
		UltimateBarOrb.OnPointReached -= HandleOnUltimateOrbReached;
	}

	public void StartupScoreUI()
	{	// initial Score UI values
		ResetUIValues();
	}

	public void ResetUIValues()
	{
		team1UltimateBGMask.rectTransform.sizeDelta = new Vector2(team1UltimateBGMask.rectTransform.sizeDelta.x, ultimateMinMaskValue);
		team2UltimateBGMask.rectTransform.sizeDelta = new Vector2(team2UltimateBGMask.rectTransform.sizeDelta.x, ultimateMinMaskValue);

		// The 2v2 layout applies only outside campaign mode; the campaign always uses the 1v1
		// layout.
		bool ottaw = GameManager.instance.is2v2 && !StoryManager.campaignMode;

		team1Score1v1.gameObject.SetActive(!ottaw);
		team2Score1v1.gameObject.SetActive(!ottaw);

		team1Score2v2.gameObject.SetActive(ottaw);
		team2Score2v2.gameObject.SetActive(ottaw);

		if (StoryManager.campaignMode)
        {
            // Campaign names are localization keys formed by appending "Name" to the story's
            // player and opponent names.
            team1Name.SetLocalizedText(StoryManager.Instance.playerName + "Name");
            team2Name.SetLocalizedText(StoryManager.Instance.opponentName + "Name");
        }
        else if (SceneManager.GetActiveScene().name == "TutorialScene")
        {
			team1Name.SetLocalizedText(NetworkLobby.GetDisplayName());
            team2Name.SetLocalizedText("SpiritOfJustice");
		}
        else
		{
			// Two or more members are joined as "first AMPERSAND second", using the localized
			// ampersand text; any third member is ignored. A team with no members keeps its
			// previous text.
			if (GameManager.instance.team1.members.Count > 1)
			{
				string names = GetPlayerName(GameManager.instance.team1.members[0])
					+ " " + LocalizationManager.Get("AMPERSAND") + " " 
					+ GetPlayerName(GameManager.instance.team1.members[1]);
				team1Name.SetLocalizedText(names);
			}
			else if (GameManager.instance.team1.members.Count == 1)
			{
				string names = GetPlayerName(GameManager.instance.team1.members[0]);
				team1Name.SetLocalizedText(names);
			}

			if (GameManager.instance.team2.members.Count > 1)
			{
				string names = GetPlayerName(GameManager.instance.team2.members[0])
					+ " " + LocalizationManager.Get("AMPERSAND") + " " 
					+ GetPlayerName(GameManager.instance.team2.members[1]);
				team2Name.SetLocalizedText(names);
			}
			else if (GameManager.instance.team2.members.Count == 1)
			{
				string names = GetPlayerName(GameManager.instance.team2.members[0]);
				team2Name.SetLocalizedText(names);
			}
		}
	

		// Stock gems are revived and round gems switched off, skipping inactive gems and gems with
		// no controller.
		foreach (var gem in team1StockGems)
		{	// we check this to make sure the animator didn't get purged from the Dict
			if (gem.gameObject.activeInHierarchy
				&& gem.runtimeAnimatorController != null)
			{
				gem.SetBool("Alive", true);
			}
		}
		foreach (var gem in team2StockGems)
		{	// we check this to make sure the animator didn't get purged from the Dict
			if (gem.gameObject.activeInHierarchy
				&& gem.runtimeAnimatorController != null)
			{
				gem.SetBool("Alive", true);
			}
		}

		foreach (var gem in team1RoundGems)
		{	// we check this to make sure the animator didn't get purged from the Dict
			if (gem.gameObject.activeInHierarchy
				&& gem.runtimeAnimatorController != null)
			{
				gem.SetBool("On", false);
			}
		}
		foreach (var gem in team2RoundGems)
		{	// we check this to make sure the animator didn't get purged from the Dict
			if (gem.gameObject.activeInHierarchy
				&& gem.runtimeAnimatorController != null)
			{
				gem.SetBool("On", false);
			}
		}

		team1Burst.GetComponent<Image>().enabled = true;
		team2Burst.GetComponent<Image>().enabled = true;
	}

	private string GetPlayerName(PlayerInfo pinfo)
	{
		// Local play labels players by number, e.g. "P2"; other modes use the user display name.
		if (GameManager.instance.gameMode == GameManager.GameMode.PLAY_LOCAL)
		{
			return "P" + pinfo.playerNumber;
		}
		return pinfo.userDisplayName;
	}

	public void UpdateScorePointsBar(int maxPoints, TeamInfo team)
	{
		// In 2v2 outside campaign, stock gems are updated, and for team 1 the team 2 gems are the
		// ones refreshed. Counting down from the match's stockLives, a gem stays alive only while
		// its number is no greater than the other team's stockLives. Example: 3 stock lives and 1
		// remaining leaves gems 3 and 2 dead and gem 1 alive.
		if (GameManager.instance.is2v2 && !StoryManager.campaignMode)
		{
			Animator[] gems = team.teamNumber == 1 ? team2StockGems : team1StockGems;
			for (int gemNum = GameManager.instance.matchInfo.stockLives; gemNum > 0; gemNum--)
			{
				Animator gem = gems[gemNum-1];
				if (gemNum > team.GetOtherTeam().stockLives)
				{
					gem.SetBool("Alive", false);
				}
				else
				{
					gem.SetBool("Alive", true);
				}
			}
		}
		else
		{
			Animator[] gems = team.teamNumber == 1 ? team1RoundGems : team2RoundGems;
			// Turns on the first CurrentPoints round gems, e.g. 2 points lights gems[0] and
			// gems[1]. Gems are never switched off here; only ResetUIValues does that.
			for (int pointNum = 0; pointNum < team.CurrentPoints; pointNum++)
			{
				Animator gem = gems[pointNum];
				gem.SetBool("On", true);
			}
		}
	}

	public void UpdateUltimateBar(int ultimateValue, int ultimateMax, int teamNumber, TeamInfo.UltimatePointsType type)
	{
		// StartCoroutine cannot run on an inactive object, so the update is skipped entirely,
		// including the maxed effects.
		if (!this.gameObject.activeInHierarchy)
		{	// sometimes this score is getting updated while inactive
			return;
		}

		float percentOfUltimateFilled = (float)ultimateValue / (float)ultimateMax;
		float maskCoveringPercentOfUltimate = GetNormalizedUltimateMask(percentOfUltimateFilled);

		Mask ultimateMask = teamNumber == 1 ? team1UltimateBGMask : team2UltimateBGMask;

		StartCoroutine(UpdateUltimateMaskToValue(ultimateMask, maskCoveringPercentOfUltimate));

		// A PARTIAL update always clears the maxed effects. Any other type turns them on only when
		// the value equals the maximum exactly.
		if (type == TeamInfo.UltimatePointsType.PARTIAL)
			ToggleUltimateMaxedEffects(false, teamNumber);
		else if (ultimateValue == ultimateMax)
		{
			ToggleUltimateMaxedEffects(true, teamNumber);
		}
	}

	/// <summary>
	/// Linear map from fill fraction to mask height. Example: min 10, max 50 and fraction 0.5 give
	/// 10 + 40 × 0.5 = 30.
	/// </summary>
	private float GetNormalizedUltimateMask(float ultimatePercent)
	{
		float maskRange = (ultimateMaxMaskValue - ultimateMinMaskValue);
		float percentOfMask = maskRange * ultimatePercent;
		float normalizedValue = ultimateMinMaskValue + percentOfMask;

		return normalizedValue;
	}

	private void HandleOnUltimateOrbReached(int teamNumber)
	{
		GetUltimateOrb(teamNumber);
	}

	private IEnumerator UpdateUltimateMaskToValue (Mask mask, float maskY)
	{
		// Sets the target height in one step, so the loop ends on the next frame. A target lower
		// than the current height does nothing, so this never shrinks the bar.
		while (mask.rectTransform.sizeDelta.y < maskY)
		{
			mask.rectTransform.sizeDelta = new Vector2(mask.rectTransform.sizeDelta.x , maskY);
			yield return null;
		}
	}

	IEnumerator PopText (Text text)
	{
		while (text.fontSize < 36)
		{
			text.fontSize += 7;
			yield return null;
		}
		while (text.fontSize > 8)
		{
			text.fontSize -= 7;
			yield return null;
		}
		while (text.fontSize < 16)
		{
			text.fontSize += 4;
			yield return null;
		}
		text.fontSize = 16;
	}

	void GetUltimateOrb (int teamNumber)
	{
		// Team numbers other than 1 or 2 are ignored.
		if (teamNumber == 1)
		{
			team1UltimateAnimator.SetTrigger("Blink");
		}
		else if (teamNumber == 2) 
		{
			team2UltimateAnimator.SetTrigger("Blink");
		}
	}

	void ToggleUltimateMaxedEffects(bool maxed, int teamNumber)
	{
		if (maxed)
		{
			if (teamNumber == 1)
			{
				team1Burst.Play();
                team1UltimateAnimator.SetBool("Full", true);

				foreach (ImageUIAnimation spark in team1Sparks)
				{
					spark.Play();
				}

				// A maxed bar is forced to a fixed height of 51, not ultimateMaxMaskValue.
				team1UltimateBGMask.rectTransform.sizeDelta = new Vector2(team1UltimateBGMask.rectTransform.sizeDelta.x , 51f);

                // The instructions are made fully opaque before playing, because FadeInstructions
                // may have left them transparent.
                Image img = team1UltimateInstructions.GetComponent<Image>();
                Color c = img.color;
                c.a = 1f;
                img.color = c;
				team1UltimateInstructions.Play();
                StartCoroutine(FadeInstructions(team1UltimateInstructions));
            }
			else if (teamNumber == 2)
			{
				team2Burst.Play();
                team2UltimateAnimator.SetBool("Full", true);

                foreach (ImageUIAnimation spark in team2Sparks)
				{
					spark.Play();
				}

				team2UltimateBGMask.rectTransform.sizeDelta = new Vector2(team2UltimateBGMask.rectTransform.sizeDelta.x , 51f);

				Image img = team2UltimateInstructions.GetComponent<Image>();
				Color c = img.color;
				c.a = 1f;
				img.color = c;
				team2UltimateInstructions.Play();
				StartCoroutine(FadeInstructions(team2UltimateInstructions));
			}
		}
		else if (teamNumber == 1)
		{	// resetting to match animation
			team1UltimateAnimator.SetBool("Full", false);

			foreach (ImageUIAnimation spark in team1Sparks)
            {
				spark.Stop();
            }

			team1UltimateBGMask.rectTransform.sizeDelta = new Vector2(team1UltimateBGMask.rectTransform.sizeDelta.x , ultimateMinMaskValue);
		}
		else if (teamNumber == 2)
		{	// resetting to match animation
			team2UltimateAnimator.SetBool("Full", false);

			foreach (ImageUIAnimation spark in team2Sparks)
            {
            	spark.Stop();
            }

            team2UltimateBGMask.rectTransform.sizeDelta = new Vector2(team2UltimateBGMask.rectTransform.sizeDelta.x , ultimateMinMaskValue);
		}
	}

    private IEnumerator FadeInstructions(ImageUIAnimation instructions)
    {
        // Instructions stay visible for 10 s, then alpha falls by 2 per second, about half a
        // second from fully opaque. The animation stops once alpha reaches 0 or below.
        yield return new WaitForSeconds(10f);

        Image img = instructions.GetComponent<Image>();

        while (img.color.a > 0f)
        {
            Color newC = img.color;
            newC.a -= 2f * Time.deltaTime;

            img.color = newC;
            yield return null;
        }

        instructions.Stop();
    }
}
