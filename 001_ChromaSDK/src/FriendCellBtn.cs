/*
 * Shows one friend entry in a grid of friends and lets the commanding player invite that friend to
 * the party. Assigning userInfo fills the name, picture and clickability; Refresh re-reads the
 * name and picture from the stored friend. An invite request is only sent when the friend is not
 * already on the party, and the spinner replaces the online-status icon while the request is
 * pending.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FriendCellBtn : FPGridCell
{
    NetworkLobby.Friend _userInfo;

    public NetworkLobby.Friend userInfo
    {
        get { return _userInfo; }
        set
        {
            // The picture is replaced only when the friend has a sprite, so a friend without one
            // keeps whatever picture the cell showed before.
            _userInfo = value;
            userNameText.text = _userInfo.displayName;
            // Friends whose canInvite is false get a non-clickable cell.
            selectable.interactable = _userInfo.canInvite;

            if (_userInfo.sprite != null)
            {
                userPic.sprite = _userInfo.sprite;
            }
        }
    }

    public Image userPic;
    public SpriteAnimation spinner;
    public TextMeshProUGUI userNameText;
    public Image onlineStatus;
    public RectTransform rectTransform;
    public Selectable selectable;

    void Awake()
    {
        // These lookups run on the cell's own GameObject and overwrite any references set in the
        // inspector.
        rectTransform = GetComponent<RectTransform>();
        selectable = GetComponent<Selectable>();
    }

    /// <summary>
    /// Unlike the userInfo setter, this does not touch selectable.interactable.
    /// </summary>
    public void Refresh()
    {
        userNameText.text = _userInfo.displayName;

        if (_userInfo.sprite != null)
        {
            userPic.sprite = _userInfo.sprite;
        }
    }

    public void ToggleSpinner(bool active)
    {
        // The spinner and the online-status icon are never shown together.
        onlineStatus.gameObject.SetActive(!active);
        spinner.gameObject.SetActive(active);
    }

    public void InviteFriendButtonPressed()
    {
        if (!NetworkLobby.isCommandingPlayer)
        {
            return;
        }

        if (NetworkLobby.PlayerIsOnParty(userInfo.userId))
        {
            return;
        }
        else
        {
            // The spinner appears only when InviteByPlayerUsername returns true.
            if (NetworkLobby.Instance.InviteByPlayerUsername(userInfo.userName, userInfo.platformId, null))
            {
                ToggleSpinner(true);
            }
            else if (NetworkLobby.GetPartyCount() >= 4)
            {
            }
        }
    }
}
