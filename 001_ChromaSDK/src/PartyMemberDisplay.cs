/*
 * Shows or hides one party member entry: TogglePartyMember either fills leader icon, name and
 * avatar and remembers the PlayerInfo, or hides the object and turns the leader icon off, with
 * isActive tracking which.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PartyMemberDisplay : MonoBehaviour
{
    public Image leaderIcon;
    public Image avatar;

    public TextMeshProUGUI playerDisplayName;

    public PlayerInfo lastPinfo;
    [HideInInspector]
    public bool isActive;

    public void TogglePartyMember(bool active, bool isPartyLeader, PlayerInfo pinfo, string displayName = null, Sprite avatarImg = null)
    {
        if (active)
        {
            int playerRewiredId = -1;
            if (LobbyManager.instance.uiManager.onlinePanel.player2Slab == this)
            {
                playerRewiredId = 0;
            } else if (LobbyManager.instance.uiManager.onlinePanel.player3Slab == this)
            {
                playerRewiredId = 1;
            } else if (LobbyManager.instance.uiManager.onlinePanel.player4Slab == this)
            {
                playerRewiredId = 2;
            }

            gameObject.SetActive(true);
            leaderIcon.gameObject.SetActive(isPartyLeader);
            playerDisplayName.SetLocalizedText(displayName);
            avatar.sprite = avatarImg;

            // lastPinfo changes only when showing, so after hiding it still holds the previous
            // member.
            lastPinfo = pinfo;
            isActive = true;
        } else
        {
            gameObject.SetActive(false);
            // With the default arguments, hiding writes a null sprite and a null name.
            avatar.sprite = avatarImg;
            playerDisplayName.SetLocalizedText(displayName);
            leaderIcon.gameObject.SetActive(false);

            isActive = false;
        }
    }
}
