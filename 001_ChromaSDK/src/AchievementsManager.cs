using System;
using UnityEngine;

/// <summary>
/// Unlocks achievements. The game has no platform stats service to report to, so an unlock is
/// kept in PlayerPrefs ("ACH_" + the achievement name, 1 = unlocked) and logged once, the first
/// time it is earned.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
	static string Key(AchievementConfig.Achievements achievement)
	{
		return "ACH_" + achievement;
	}

	static bool IsUnlocked(AchievementConfig.Achievements achievement)
	{
		return PlayerPrefs.GetInt(Key(achievement), 0) == 1;
	}

	public static void Unlock(AchievementConfig.Achievements achievement)
	{
		if (IsUnlocked(achievement))
			return;
		PlayerPrefs.SetInt(Key(achievement), 1);
		PlayerPrefs.Save();
		Debug.Log("Achievement unlocked: " + achievement);
	}

	/// <summary>Called after the online login: logs how many achievements are unlocked.</summary>
	public void UpdateAchievements()
	{
		int unlocked = 0, total = 0;
		foreach (AchievementConfig.Achievements a in Enum.GetValues(typeof(AchievementConfig.Achievements)))
		{
			total++;
			if (IsUnlocked(a))
				unlocked++;
		}
		Debug.Log("Achievements: " + unlocked + "/" + total + " unlocked");
	}
}
