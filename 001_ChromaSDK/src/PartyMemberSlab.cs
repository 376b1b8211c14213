/*
 * One party slot that stays visible whether filled or empty. TogglePartyMember sets name, avatar,
 * leader icon and the Button's interactability, and both it and UpdateAvatar announce the change
 * through a static event.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PartyMemberSlab : MonoBehaviour
{
    public RectTransform slab;
    public Image leaderIcon;
    public TextMeshProUGUI playerDisplayName;
    public Image avatar;

    private Button btn;

    [HideInInspector]
    public bool isActive;

    /// <summary>
    /// Static, so one listener hears changes from every slab and receives the slab as an argument.
    /// </summary>
    public delegate void PartyMemberSlabStatusChanged(PartyMemberSlab slab, bool active);
    public static event PartyMemberSlabStatusChanged OnPartyMemberSlabStatusChanged;

    public Sprite defaultAvatar;

    [HideInInspector]
    public PlayerInfo pInfo;

    private void Awake()
    {
        btn = GetComponent<Button>();
    }

    public void ToggleLeaderOptions(bool active)
    {

    }

    public void TogglePartyMember(bool active, bool isPartyLeader, string displayName = null, Sprite avatarSprite = null)
    {
        if(active)
        {
            playerDisplayName.SetLocalizedText(displayName);
            if (avatar != null)
            {
                // A missing sprite falls back to defaultAvatar; the avatar null check covers this
                // branch only.
                avatar.sprite = avatarSprite != null ? avatarSprite : defaultAvatar;
            }
            isActive = true;
        } else
        {
            playerDisplayName.SetLocalizedText("EMPTY");
            avatar.sprite = defaultAvatar;
            isActive = false;
        }

        leaderIcon.gameObject.SetActive(isPartyLeader);
        // Only filled slots can be clicked, since interactable follows isActive.
        GetComponent<Button>().interactable = isActive;
        if (OnPartyMemberSlabStatusChanged != null)
        {
            OnPartyMemberSlabStatusChanged(this, active);
        }
    }

    public void UpdateAvatar(Sprite avatarSprite)
    {
        // Re-raises the event with the current isActive so listeners refresh the picture.
        avatar.sprite = avatarSprite;
        if (OnPartyMemberSlabStatusChanged != null)
        {
            OnPartyMemberSlabStatusChanged(this, isActive);
        }
    }
}
