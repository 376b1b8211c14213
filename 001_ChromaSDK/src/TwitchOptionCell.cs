/*
 * Runs one settings row for a Twitch user option, and the option picked in the inspector decides
 * which stored preference the row shows and edits. Start fills the titles from localization keys
 * and sets either the toggle sprite or, for the vote time, the seconds label. ButtonPressed flips
 * the chosen boolean or steps the vote time, writing straight into the shared user options, which
 * persist through PlayerPrefs.
 */
using WelneBex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TwitchOptionCell : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the sprite for an enabled option and index 1 for a disabled one, so the array
    /// needs at least two entries whenever toggleImg is set.
    /// </summary>
    public Sprite[] toggleImages;
	public Image toggleImg;

    public TextMeshProUGUI title;
    public TextMeshProUGUI subTitle;
    public TextMeshProUGUI timeLabel;
    /// <summary>
    /// Set per cell in the inspector; it is the only thing that tells the rows apart.
    /// </summary>
    public TwitchAccountDetails.TwitchUserOptionsList option;


    // Use this for initialization
    private void Start () {
		// Only the vote-time row uses timeLabel and empties its subtitle; the boolean rows set the
		// toggle sprite from the currently stored value.
		switch (option)
		{
            case TwitchAccountDetails.TwitchUserOptionsList.CROWD_SUBS_ONLY:
                ToggleImage(Twitch.instance.accountDetails.userOptions.crowdSubsOnly);
                title.SetLocalizedText("TWITCH_OPTION_SUBS_ONLY");
                subTitle.SetLocalizedText("TWITCH_OPTION_SUBS_ONLY_2");
                break;
            case TwitchAccountDetails.TwitchUserOptionsList.CROWD_WEAPONS:
                ToggleImage(Twitch.instance.accountDetails.userOptions.crowdWeapons);
                title.SetLocalizedText("TWITCH_OPTION_CROWD_WEPS");
                subTitle.SetLocalizedText("TWITCH_OPTION_CROWD_WEPS_2");
                break;
            case TwitchAccountDetails.TwitchUserOptionsList.CROWD_HELPERS:
                ToggleImage(Twitch.instance.accountDetails.userOptions.crowdHelpers);
                title.SetLocalizedText("TWITCH_OPTION_CROWD_HELPERS");
                subTitle.SetLocalizedText("TWITCH_OPTION_CROWD_HELPERS_2");
                break;
            case TwitchAccountDetails.TwitchUserOptionsList.MODIFIER_ENABLED:
                ToggleImage(Twitch.instance.accountDetails.userOptions.modifierEnabled);
                title.SetLocalizedText("TWITCH_USE_MODIFIERS");
                subTitle.SetLocalizedText("TWITCH_USE_MODIFIERS_2");
                break;
            case TwitchAccountDetails.TwitchUserOptionsList.MODIFIERS_VOTE_TIME:
                timeLabel.text = Twitch.instance.accountDetails.userOptions.modifierVoteTime.ToString();
                title.SetLocalizedText("TWITCH_MODIFIERS_TIME");
                subTitle.text = string.Empty;
                break;
        }
	}

    public void ButtonPressed()
    {
        // Holds the value before the press, so ToggleImage(!state) below shows the new value; for
        // example, crowdWeapons true becomes false and the row shows toggleImages[1].
        bool state = false;
        switch (option)
        {
            case TwitchAccountDetails.TwitchUserOptionsList.CROWD_SUBS_ONLY:
                state = Twitch.instance.accountDetails.userOptions.crowdSubsOnly;
                Twitch.instance.accountDetails.userOptions.crowdSubsOnly = !state;
                break;
            case TwitchAccountDetails.TwitchUserOptionsList.CROWD_WEAPONS:
                state = Twitch.instance.accountDetails.userOptions.crowdWeapons;
                Twitch.instance.accountDetails.userOptions.crowdWeapons = !state;
                break;
            case TwitchAccountDetails.TwitchUserOptionsList.CROWD_HELPERS:
                state = Twitch.instance.accountDetails.userOptions.crowdHelpers;
                Twitch.instance.accountDetails.userOptions.crowdHelpers = !state;
                break;
            case TwitchAccountDetails.TwitchUserOptionsList.MODIFIER_ENABLED:
                state = Twitch.instance.accountDetails.userOptions.modifierEnabled;
                Twitch.instance.accountDetails.userOptions.modifierEnabled = !state;
                break;
            case TwitchAccountDetails.TwitchUserOptionsList.MODIFIERS_VOTE_TIME:
                int time = Twitch.instance.accountDetails.userOptions.modifierVoteTime;
                // Steps through 30, 60, 90 and 120 and then back to 30; a stored value outside
                // that cycle, such as 45, is written back unchanged.
                if (time == 30)
                {
                    time = 60;
                }
                else if (time == 60)
                {
                    time = 90;
                }
                else if (time == 90)
                {
                    time = 120;
                }
                else if (time == 120)
                {
                    time = 30;
                }

                Twitch.instance.accountDetails.userOptions.modifierVoteTime = time;
                timeLabel.text = time.ToString();
                break;
        }

        // The vote-time case leaves state false, so it passes true here, which only has an effect
        // if that row has a toggleImg.
        ToggleImage(!state);
    }

    void ToggleImage(bool active)
    {
        // A missing toggleImg makes this do nothing, so rows without a toggle sprite can still use
        // this class.
        if (toggleImg != null)
        {
            toggleImg.sprite = active ? toggleImages[0] : toggleImages[1];
        }
    }
}
