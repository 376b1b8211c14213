/*
 * Holds the Twitch account settings as a ScriptableObject asset: client ID, redirect URI, access
 * token, user name and user options. The token property falls back to the PlayerPrefs "token" key
 * when its field is empty and saves every assignment there. Each user option reads or writes its
 * own PlayerPrefs key on every access, so the options object keeps no state of its own.
 */
using UnityEngine;

namespace WelneBex
{
    public class TwitchAccountDetails : ScriptableObject
    {
        #region TWITCH ACCOUNT VARIABLES
        public string clientID;
        public string redirectURI;
        public string _oauth; //the access token

        [SerializeField]
        public string oAuth
        {
            get
            {
                // Loads the saved token lazily on a read where the field is null or empty and
                // caches it in _oauth.
                if (_oauth == null || _oauth == string.Empty)
                {
                    string savedToken = PlayerPrefs.GetString("token");
                    if (savedToken != null || savedToken != string.Empty)
                    {
                        _oauth = savedToken;
                    }
                }
                return _oauth;
            }
            set
            {
                _oauth = value;
                // Each assignment is saved at once under the "token" key, so the token is kept
                // across sessions.
                PlayerPrefs.SetString("token", _oauth);
            }
        }

        public string userName;

        public TwitchUserOptions userOptions = new TwitchUserOptions();

        /// <summary>
        /// Unity stores enum fields by their integer value, so reordering these members changes
        /// which option already configured cells point to.
        /// </summary>
        public enum TwitchUserOptionsList
        {
            CROWD_SUBS_ONLY,
            CROWD_WEAPONS,
            CROWD_HELPERS,
            MODIFIERS_VOTE_TIME,
            MODIFIER_ENABLED
        }
        /// <summary>
        /// Defaults when no key is saved: subscriber-only crowd is off, crowd weapons, helpers and
        /// modifiers are on, and the vote time is 60.
        /// </summary>
        public class TwitchUserOptions
        {
            public bool crowdSubsOnly
            {
                get
                {
                    return (PlayerPrefs.GetInt("crowdSubsOnly", 0) == 1);
                }
                set
                {
                    PlayerPrefs.SetInt("crowdSubsOnly", value ? 1 : 0);
                }
            }

            public bool crowdWeapons
            {
                get
                {
                    return (PlayerPrefs.GetInt("crowdWeapons", 1) == 1);
                }
                set
                {
                    PlayerPrefs.SetInt("crowdWeapons", value ? 1 : 0);
                }
            }

            public bool crowdHelpers
            {
                get
                {
                    return (PlayerPrefs.GetInt("crowdHelpers", 1) == 1);
                }
                set
                {
                    PlayerPrefs.SetInt("crowdHelpers", value ? 1 : 0);
                }
            }

            public bool modifierEnabled
            {
                get
                {
                    //crowd modifiers
                    return (PlayerPrefs.GetInt("modifiersEnabled", 1) == 1);
                }
                set
                {
                    // The key is "modifiersEnabled", not the property name, and changing the key
                    // string would lose saved choices.
                    PlayerPrefs.SetInt("modifiersEnabled", value ? 1 : 0);
                }
            }
            public int modifierVoteTime
            {
                get
                {
                    return (PlayerPrefs.GetInt("modifiersVoteTime", 60));
                }
                set
                {
                    PlayerPrefs.SetInt("modifiersVoteTime", value);
                }
            }
        }
        #endregion
    }

}
