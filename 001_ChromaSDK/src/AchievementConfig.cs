using UnityEngine;

/// <summary>The game's achievements; the enum names are the ids reported when one unlocks.</summary>
[CreateAssetMenu(menuName = "Scriptable Object/Achievement Config", order = 1000)]
public class AchievementConfig : ScriptableObject
{
	public enum Achievements
	{
		BOOM_HEADSHOT,
		MIND_BLOWN,
		CERBERUS_HUNTER,
		HYDRA_HUNTER,
		CANT_TOUCH_THIS,
		HUNDRED_YEAR_WAR,
		STRIKER,
		GOOD_JOB_KID,
		FRIENDS_WILL_BE_FRIENDS,
		FRIENDS_WILL_BE_FIENDS,
		ROADTRIP,
		NO_LONGER_A_NOOB,
		PRINCE_OF_THE_UNIVERSE,
		SUPER_STRIKER,
		REMATCH,
		CASTING_DIRECTOR,
		DONT_STOP_ME_NOW,
		CUZ_IM_HAVING_A_GOOD_TIME,
		WILL_YOU_PARRY_ME,
		IM_COUNTING_ON_YOU,
		COUNTER_STRIKER
	}
}
