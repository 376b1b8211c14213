/*
 * Checkbox for the fun-mode setting: the check image mirrors NetworkLobby's funMode when enabled,
 * and a pointer click or player 0's Detail button flips it, writing 1 or 0 both to Storage under
 * TWITCH_FUN_MODE_ALLOW and to funMode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FunModeCheckbox : MonoBehaviour, IPointerClickHandler
{
    public Image checkImage;

    private void OnEnable()
    {
        checkImage.gameObject.SetActive(NetworkLobby.Instance.funMode == 0 ? false : true);
    }

    private void Update()
    {
        // Polled every frame while enabled, so Detail toggles the setting whichever UI element has
        // focus.
        if(Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Detail"))
        {
            ToggleFunModeStatus();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ToggleFunModeStatus();
    }

    private void ToggleFunModeStatus()
    {
        if (!checkImage.gameObject.activeInHierarchy)
        {
            checkImage.gameObject.SetActive(true);
            Storage.SetInt("TWITCH_FUN_MODE_ALLOW", 1);
            NetworkLobby.Instance.funMode = 1;

        }
        else
        {
            checkImage.gameObject.SetActive(false);
            Storage.SetInt("TWITCH_FUN_MODE_ALLOW", 0);
            NetworkLobby.Instance.funMode = 0;
        }
    }

}
