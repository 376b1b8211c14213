/*
 * Shows the campaign book page for player 1's current menu selection. When the selection changes,
 * it flips the book, fades the portrait out, swaps in the new portrait and fades it back in. Once
 * the fade-in ends, it pops in a badge for each difficulty that character has completed. Both
 * enabling and Start reset the remembered selection to -1, so the first UpdateUI call always flips
 * to index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CampaignBook : MonoBehaviour
{
    public Image characterImage;
    public Animator bookAnim;
    public Image easyBadge;
    public Image normalBadge;
    public Image hardBadge;

    /// <summary>
    /// Index shown on the last flip. The value -1 matches no real index, so the next UpdateUI
    /// always flips.
    /// </summary>
    private int lastSelectedIndex;
    /// <summary>
    /// The current fade-in tween, kept so that a flip arriving mid-fade can restart it rather than
    /// stack a second fade-in.
    /// </summary>
    private Tweener fadeTweener;

    private void Start()
    {
        GameManager.instance.player1.menuPlayer.selectedIndex = 0;
        lastSelectedIndex = -1;
        UpdateUI();
    }

    private void OnEnable()
    {
        GameManager.instance.player1.menuPlayer.selectedIndex = 0;
        lastSelectedIndex = -1;
        UpdateUI();
    }

    public void UpdateUI()
    {
        // Runs when the fade-in completes and reads selectedIndex at that moment, so badges match
        // the current selection even after a restarted tween. Each completed badge jumps to alpha
        // 0 at scale 4, then shrinks to 1 with OutBack. Easy starts at 0 s, normal at 0.05 s and
        // hard at 0.1 s, giving a staggered pop.
        TweenCallback onTweenComplete = () =>
            {
                if (StoryManager.Instance.HasCompleted(LobbyManager.instance.uiManager.charSelectPanel.charactersData[GameManager.instance.player1.menuPlayer.selectedIndex].charSelectionType, StoryManager.SkillLevel.EASY))
                {
                    easyBadge.enabled = true;

                    easyBadge.DOFade(0f, 0f);
                    easyBadge.rectTransform.DOScale(4f, 0f);
                    easyBadge.rectTransform.DOScale(1f, 0.15f).SetEase(Ease.OutBack);
                    easyBadge.DOFade(1f, 0.05f);
                }

                if (StoryManager.Instance.HasCompleted(LobbyManager.instance.uiManager.charSelectPanel.charactersData[GameManager.instance.player1.menuPlayer.selectedIndex].charSelectionType, StoryManager.SkillLevel.NORMAL))
                {
                    normalBadge.enabled = true;

                    normalBadge.DOFade(0f, 0f);
                    normalBadge.rectTransform.DOScale(4f, 0f);
                    normalBadge.rectTransform.DOScale(1f, 0.15f).SetEase(Ease.OutBack).SetDelay(.05f);
                    normalBadge.DOFade(1f, 0.05f).SetDelay(.05f);
                }

                if (StoryManager.Instance.HasCompleted(LobbyManager.instance.uiManager.charSelectPanel.charactersData[GameManager.instance.player1.menuPlayer.selectedIndex].charSelectionType, StoryManager.SkillLevel.HARD))
                {
                    hardBadge.enabled = true;

                    hardBadge.DOFade(0f, 0f);
                    hardBadge.rectTransform.DOScale(4f, 0f);
                    hardBadge.rectTransform.DOScale(1f, 0.15f).SetEase(Ease.OutBack).SetDelay(.1f);
                    hardBadge.DOFade(1f, 0.05f).SetDelay(.1f);
                }
            };

        // Only indices below 8 flip the book; any other selection leaves the page as it is.
        if (GameManager.instance.player1.menuPlayer.selectedIndex < 8)
        {
            if (GameManager.instance.player1.menuPlayer.selectedIndex != lastSelectedIndex)
            {
                bookAnim.SetTrigger("Flip");
                // After the 0.15 s fade-out, badges are hidden by alpha only, not disabled, and
                // the portrait is swapped while it is invisible.
                characterImage.DOFade(0f, 0.15f).OnComplete(() =>
                {
                    easyBadge.DOFade(0f, 0f);
                    normalBadge.DOFade(0f, 0f);
                    hardBadge.DOFade(0f, 0f);

                    characterImage.sprite = LobbyManager.instance.uiManager.charSelectPanel.charactersData[GameManager.instance.player1.menuPlayer.selectedIndex].charCampaignPortrait;

                });
                // If a fade-in is still running, restarting it replays its 0.4 s delay and 0.25 s
                // fade with its existing completion callback. Otherwise a new tween is made,
                // starting after the fade-out ends so the new sprite fades in.
                if (fadeTweener != null)
                {
                    if (fadeTweener.IsPlaying())
                    {
                        fadeTweener.Restart();
                    }
                    else
                    {
                        fadeTweener = characterImage.DOFade(1f, 0.25f).SetDelay(0.4f).OnComplete(onTweenComplete);
                    }
                }
                else
                {
                    fadeTweener = characterImage.DOFade(1f, 0.25f).SetDelay(0.4f).OnComplete(onTweenComplete);
                }

                lastSelectedIndex = GameManager.instance.player1.menuPlayer.selectedIndex;
            }
        }
    }
}
