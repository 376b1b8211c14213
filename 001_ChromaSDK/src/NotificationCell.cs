/*
 * Builds and animates one notification row. SetupMessage picks the background sprite and text
 * colour from the notification type and team side, fills or hides the text, and shows either a
 * single auxiliary sprite or a looping sprite animation. It hides the portrait when none is given
 * and leaves text, image and portrait fully transparent. ShowCell comes after it: it slides the
 * content back to x = 0 and then fades those elements in. The row's height is copied from
 * contentRect at the end of setup.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class NotificationCell : MonoBehaviour
{
    public RectTransform contentRect;
    public RectTransform playerPortraitContainer;
    public Image playerPortrait;
    public RectTransform chatContainer;
    public Image backgroundContainer;
    public RectTransform textContainer;
    public TextMeshProUGUI notifText;
    public RectTransform auxiliaryContainer;
    public Image auxiliaryImage;
    public SpriteAnimation auxiliaryAnimation;
    
    [Header("Assets")]
    public Sprite systemMessageSprite;

    public Sprite personalMessageSprite;
    public Sprite chatMessageSpriteTeam1;
    public Sprite chatMessageSpriteTeam2;

    public Color SystemTextColor;
    public Color team1Color;
    public Color team2Color;

    private RectTransform _rectTransf;
    /// <summary>
    /// Lazily caches the cell's own RectTransform; NotificationContainer moves and reparents cells
    /// through this property.
    /// </summary>
    public RectTransform rectTransf
    {
        get 
        {
            if(_rectTransf == null)
            {
                _rectTransf = GetComponent<RectTransform>();
            }
            return _rectTransf;
        }
    }

    /// <summary>
    /// Side 0 means team 1 and any other value means team 2; types not listed fall through to a
    /// null sprite.
    /// </summary>
    private Sprite GetSpriteForType(NotificationManager.NotificationType type, int side)
    {
        switch (type)
        {
            case NotificationManager.NotificationType.SYSTEM_MESSAGE:
                return systemMessageSprite;
            case NotificationManager.NotificationType.SYSTEM_PERSONAL:
                return personalMessageSprite;
            case NotificationManager.NotificationType.CHAT:
                return side == 0 ? chatMessageSpriteTeam1 : chatMessageSpriteTeam2;
        }

        return null;
    }

    /// <summary>
    /// This only ever hides objects or sets values and never re-enables anything, so a second call
    /// on the same cell can keep parts that the first call hid.
    /// </summary>
    public void SetupMessage(string message, int side, NotificationManager.NotificationType type, Sprite[] _auxiliaryImages = null, Sprite _playerPortrait = null, int frameRate = 30)
    {
        backgroundContainer.sprite = GetSpriteForType(type, side);
        switch (type)
        {
            case NotificationManager.NotificationType.SYSTEM_MESSAGE:
                // System messages get fixed left padding, a minimum text width and a flexible
                // background width; the other types keep the prefab's layout values.
                backgroundContainer.GetComponent<HorizontalLayoutGroup>().padding.left = 21;
                notifText.GetComponent<LayoutElement>().minWidth = 112;
                backgroundContainer.GetComponent<LayoutElement>().flexibleWidth = 1;
                notifText.color = SystemTextColor;
                break;
            case NotificationManager.NotificationType.CHAT:
                notifText.color = side == 0 ? team1Color : team2Color;
                break;
            case NotificationManager.NotificationType.SYSTEM_PERSONAL:
            default:
                notifText.color = SystemTextColor;
                break;
        }

        // An empty message hides the text, and that steers the image-only branch below, because
        // that branch checks whether the text is still active.
        if(message != string.Empty)
        {
            notifText.text = message;
        }
        else
        {
            notifText.gameObject.SetActive(false);
            textContainer.gameObject.SetActive(false);
        }

        if(_auxiliaryImages != null)
        {
            // The first sprite's bounds size sets the auxiliary element's size in both branches,
            // so the array must hold at least one sprite.
            Vector2 size = _auxiliaryImages[0].bounds.size.xy();
            // Two or more sprites become a looping animation and the static image is hidden;
            // exactly one sprite uses the static image and hides the animation.
            if(_auxiliaryImages.Length > 1)
            {
                auxiliaryImage.gameObject.SetActive(false);

                List<Sprite> spritesList = new List<Sprite>();
                foreach(Sprite image in _auxiliaryImages)
                {
                    spritesList.Add(image);
                }

                auxiliaryAnimation.sprites = spritesList;
                auxiliaryAnimation.framesPerSecond = frameRate;
                auxiliaryAnimation.loop = true;

                auxiliaryAnimation.GetComponent<RectTransform>().sizeDelta = size;
                auxiliaryAnimation.Play();
            }
            else
            {
                auxiliaryImage.sprite = _auxiliaryImages[0];
                auxiliaryImage.GetComponent<RectTransform>().sizeDelta = size;
                auxiliaryAnimation.gameObject.SetActive(false);
                Debug.Log("Setting up single sprite");
            }

            // Without text the cell is image-only: the auxiliary container's minimum size becomes
            // the sprite size and the background bubble is turned off. With text, the chat
            // container is fixed at 110 wide.
            if(!notifText.gameObject.activeInHierarchy)
            {
                auxiliaryContainer.GetComponent<LayoutElement>().minWidth = size.x;
                auxiliaryContainer.GetComponent<LayoutElement>().minHeight = size.y;
                backgroundContainer.enabled = false;
            }
            else
            {
                chatContainer.sizeDelta = new Vector2(110, chatContainer.sizeDelta.y);
            }
        }
        else
            auxiliaryContainer.gameObject.SetActive(false);

        if(_playerPortrait != null)
        {
            playerPortrait.sprite = _playerPortrait;
        }
        else
        {
            playerPortraitContainer.gameObject.SetActive(false);
        }
        
        // Starting transparent lets ShowCell fade these in; the zero-duration DOFade sets the text
        // alpha at once.
        notifText.DOFade(0f, 0f);
        auxiliaryImage.SetOpacity(0f);
        playerPortrait.SetOpacity(0f);

        // Keeps the current width and takes the height from contentRect as it stands after setup.
        rectTransf.sizeDelta = new Vector2(rectTransf.sizeDelta.x, contentRect.sizeDelta.y);
    }

    /// <summary>
    /// Slides content to x = 0 over 0.075 s, then, starting at 0.075 s, fades image, portrait and
    /// text to full over 0.12 s, about 0.195 s in all. On completion a still-active sprite
    /// animation is played again.
    /// </summary>
    public void ShowCell()
    {
        float timeToUse = 0.075f;
        Ease easeToUse = Ease.OutCubic;

        Sequence sequence = DOTween.Sequence()
        .Append(contentRect.DOAnchorPos(new Vector2(0f, contentRect.anchoredPosition.y), timeToUse).SetEase(easeToUse))
        .Insert(timeToUse, auxiliaryImage.DOFade(1f, 0.12f).SetEase(easeToUse))
        .Insert(timeToUse, playerPortrait.DOFade(1f, 0.12f).SetEase(easeToUse))
        .Insert(timeToUse, notifText.DOFade(1f, 0.12f).SetEase(easeToUse))
        .OnComplete(() => {if(auxiliaryAnimation.gameObject.activeInHierarchy){auxiliaryAnimation.Play();}});
    }
}
