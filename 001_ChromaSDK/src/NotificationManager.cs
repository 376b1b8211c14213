using UnityEngine;

/// <summary>
/// Shows notification bubbles through the scene's NotificationContainer: personal notices for one
/// player (e.g. the aiming mode change) and messages received from the other online players.
/// Side 0 is team 1's side of the screen, side 1 team 2's.
/// </summary>
public class NotificationManager : MonoBehaviour
{
    public enum NotificationType
    {
        SYSTEM_MESSAGE,
        SYSTEM_PERSONAL,
        CHAT
    }

    public enum NotificationGraphic
    {
        TWIN_STICk,
        ANGULAR_STICK
    }

    public static NotificationManager instance;

    [Tooltip("Found in the loaded scene when not set.")]
    public NotificationContainer container;

    [Tooltip("Animation frames shown beside a personal notice, one set per graphic.")]
    public Sprite[] twinStickFrames;
    public Sprite[] angularStickFrames;
    public int graphicFrameRate = 30;

    [Tooltip("Portraits by PlayerInfo.Strikers value (VALKYRIE = 0 ...).")]
    public Sprite[] charPortraits;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void ShowPersonalNotification(string message, int side, PlayerInfo player, NotificationGraphic graphic)
    {
        Sprite[] frames = graphic == NotificationGraphic.TWIN_STICk ? twinStickFrames : angularStickFrames;
        if (frames != null && frames.Length == 0)
            frames = null;
        Show(message, side, NotificationType.SYSTEM_PERSONAL, frames, player);
    }

    /// <summary>
    /// A message another online player sent (RemoteCtrlSE): chat from that player, or a notice of
    /// their Twitch channel's doings.
    /// </summary>
    public void ReceiveNotificationFromNetwork(bool isTwitch, string message, PlayerInfo owner)
    {
        int side = owner != null && owner.team == 2 ? 1 : 0;
        Show(message, side, isTwitch ? NotificationType.SYSTEM_MESSAGE : NotificationType.CHAT, null, owner);
    }

    private void Show(string message, int side, NotificationType type, Sprite[] frames, PlayerInfo player)
    {
        if (container == null)
            container = FindObjectOfType<NotificationContainer>();
        if (container == null)
        {
            Debug.Log("Notification: " + message);
            return;
        }
        container.AddCellWithNotification(message, Mathf.Clamp(side, 0, 1), type, frames, GetPortrait(player), graphicFrameRate);
    }

    private Sprite GetPortrait(PlayerInfo player)
    {
        if (player == null || charPortraits == null)
            return null;
        int index = (int)player.selectedCharacter;
        return index >= 0 && index < charPortraits.Length ? charPortraits[index] : null;
    }
}
