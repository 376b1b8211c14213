/*
 * Drives one player's portrait slot on the score panel. The slot stays hidden until a loaded
 * player matches its teamNumber and playerNumberOnTeam; it then fetches that character's portrait
 * animator and reacts to static game events. Hit and ultimate-gain events swap the background
 * sprite and set Animator bools, death runs a revive countdown on a radial mask, and a stage
 * restart clears the death pose. In online play Update resolves the owning network peer lazily
 * through peerID and shows its latency, holding each indicator change for three seconds. Every
 * handler checks the event's player against this slot's team and player numbers before acting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CharPortraitUI : MonoBehaviour
{
    public Animator charPortrait;
    public Text notifText;
    /// <summary>
    /// teamNumber and playerNumberOnTeam pick which player this slot shows; the handlers act only
    /// when both match the event's PlayerInfo.
    /// </summary>
    public int teamNumber;
    public int playerNumberOnTeam;

    [Header("---BG---")]
    public Image charBG;
    public Sprite normalBG;
    public Sprite damageBG;
    public Sprite ultimateBG;

    [Header("---Revive---")]
    public Image reviveRadialMask;
    public Text reviveText;

    /// <summary>
    /// Set only by AssignPortrait once a portrait animator is found, so until then peerID cannot
    /// resolve a peer.
    /// </summary>
    private PlayerInfo pInfo;

    private RemoteCtrl.Peer _peerID;
    public Image dcIcon;
    public TextMeshProUGUI pingLabel;
    /// <summary>
    /// Seconds left in the hold that follows each lag-icon toggle; while positive, the ping text
    /// and the icon stay unchanged.
    /// </summary>
    private float latencyChangeTimer;
    private float randLatency = 0.3f;

    /// <summary>
    /// Looks the peer up only in online play once pInfo, its character and that character's network
    /// object all exist, and caches the result, so later reads return the cached peer; before then
    /// it returns null.
    /// </summary>
    private RemoteCtrl.Peer peerID
    {
        get
        {
            if (_peerID == null && GameManager.instance.isOnlinePlay && pInfo != null && pInfo.charController.character != null && pInfo.charController.character.networkObject != null)
            {
                _peerID = RemoteCtrl.GetPeer(pInfo.charController.character.networkObject.ownerPeerID);
            }
            return _peerID;
        }
        set
        {
            _peerID = value;
        }
    }

    private void Awake()
    {
        // Hides the background, portrait and disconnect icon so unused slots stay invisible until
        // a matching character loads.
        DeactivatePortrait();
    }

    private void Start()
    {
    }

    private void Update()
    {
        // charBG.enabled works as the "slot in use" flag set by ActivatePortrait, so empty slots
        // never show a ping.
        if (GameManager.instance.isOnlinePlay && charBG.enabled)
        {
            if (peerID != null)
            {
                if (pingLabel != null)
                {
                    pingLabel.gameObject.SetActive(true);
                }

                // A zero UDP latency falls back to the server latency; otherwise half of
                // latencyUDP is shown, e.g. a latencyUDP of 0.2 gives 0.1 s, printed as "100ms".
                if (peerID.latencyUDP == 0f)
                {
                    ToggleLattencyIndicator(RemoteCtrl.Instance.serverLatency);
                }
                else
                {
                    ToggleLattencyIndicator(peerID.latencyUDP / 2f);
                }
            }
            else if (pingLabel != null)
            {
                pingLabel.gameObject.SetActive(false);
            }
        }
        else if (pingLabel != null)
        {
            pingLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes latency in seconds and updates both the ping label and the disconnect icon.
    /// </summary>
    private void ToggleLattencyIndicator(float latency)
    {
        // Above 0.12 s (120 ms) counts as lagging for the icon, a slightly lower cut than the
        // 0.125 s where the label turns orange.
        bool isLagging = latency > 0.12f;

        if (pingLabel != null && latencyChangeTimer <= 0f)
        {
            // Truncates to whole milliseconds, e.g. 0.0937 s shows "93ms"; the label is white
            // below 85 ms, pale yellow from 85 up to 125 ms and orange from 125 ms.
            pingLabel.text = ((int)(latency * 1000f)).ToString() + "ms";
            if (latency < 0.085f)
            {
                pingLabel.color = Color.white;
            }
            else if (latency >= 0.085f && latency < 0.125f)
            {
                pingLabel.color = new Color(246f / 255, 245f / 255, 150f / 255);
            }
            else if (latency >= 0.125f)
            {
                pingLabel.color = new Color(1f, 157f / 255, 111f / 255);
            }
        }

        // The icon appears when lagging and hides when not, but every toggle restarts the 3-second
        // hold, so a latency hovering near 120 ms flips the icon at most once every three seconds.
        if (isLagging && !dcIcon.gameObject.activeInHierarchy)
        {
            if (latencyChangeTimer <= 0f)
            {
                dcIcon.gameObject.SetActive(true);
                latencyChangeTimer = 3f;
                randLatency = Random.Range(0.2f, 1.8f);
            }
        }
        else if (!isLagging && dcIcon.gameObject.activeInHierarchy && latencyChangeTimer <= 0f)
        {
            dcIcon.gameObject.SetActive(false);
            latencyChangeTimer = 3f;
            randLatency = Random.Range(0.2f, 1.8f);
        }

        // The hold only counts down while this method runs, that is, only in online play with a
        // resolved peer.
        if (latencyChangeTimer > 0f)
        {
            latencyChangeTimer -= Time.deltaTime;
        }
    }

    private void OnEnable()
    {
        // These events are static, so detaching them in OnDisable stops disabled or destroyed
        // portraits from still receiving them.
        PlayerInfo.OnCharacterLoaded += HandleOnCharacterLoaded;
        TeamInfo.OnUltimateChanged += HandleOnUltimateChanged;
        Character.OnDeath += HandleOnCharacterDeath;
        Character.OnRevive += HandleOnCharacterRevive;
        GameManager.OnStageSceneRestarted += HandleOnStageSceneRestarted;
    }

    private void OnDisable()
    {
        PlayerInfo.OnCharacterLoaded -= HandleOnCharacterLoaded;
        TeamInfo.OnUltimateChanged -= HandleOnUltimateChanged;
        Character.OnDeath -= HandleOnCharacterDeath;
        Character.OnRevive -= HandleOnCharacterRevive;
        GameManager.OnStageSceneRestarted -= HandleOnStageSceneRestarted;
    }

    private void HandleOnStageSceneRestarted()
    {
        // Passing false with zero time only clears the Death animator bool; the revive countdown
        // branch is skipped.
        StartCoroutine(DisplayCharDied(false, 0));
    }

    private void HandleOnCharacterLoaded(PlayerInfo player)
    {
        if (teamNumber == player.team && playerNumberOnTeam == player.playerNumberOnTeam)
        {
            // The slot becomes visible at once, but its animator controller is only assigned after
            // the delay in AssignPortrait.
            ActivatePortrait();
            StartCoroutine(AssignPortrait(player));
        }
    }

    IEnumerator AssignPortrait(PlayerInfo player)
    {
        //Wait for Character to be loaded into the JSON array 
        yield return new WaitForSeconds(.5f);

        // The lookup key is the character's selectedCharString; on a miss an error is logged,
        // pInfo stays unset and the portrait keeps whatever controller it had.
        if (StageManager.instance.stageUI.scorePanel.charPortraitAnimators.ContainsKey(player.selectedCharString))
        {
            pInfo = player;
            charPortrait.runtimeAnimatorController = (RuntimeAnimatorController)StageManager.instance.stageUI.scorePanel.charPortraitAnimators[player.selectedCharString];
        }
        else
        {
            Debug.LogError("Can't find portrait for player " + player.selectedCharString);
        }
    }

    private void HandleOnUltimateChanged(int currentUltimate, int maxUltimateValue, int ultimateGained, TeamInfo team, TeamInfo.UltimatePointsType type, PlayerInfo player)
    {
        if (player == null || teamNumber != player.team || playerNumberOnTeam != player.playerNumberOnTeam)
            return;

        // Getting hit, including charge hits, flashes the damage background instead; other types
        // with a positive gain show e.g. "+5" for an ultimateGained of 5 and the ultimate
        // background for 0.75 s. A gain of zero or less shows nothing.
        if (type == TeamInfo.UltimatePointsType.GET_HIT || type == TeamInfo.UltimatePointsType.GET_HIT_CHARGE)
        {
            StartCoroutine(DisplayCharHit());
        }
        else if (ultimateGained > 0)
        {
            DisplayUltimateText("+" + ultimateGained);
            StartCoroutine(ChangeBGForDuration(0.75f, ultimateBG));
        }
    }

    private void HandleOnCharacterDeath(Character character, float timeToRevive)
    {
        if (teamNumber == character.pInfo.team && playerNumberOnTeam == character.pInfo.playerNumberOnTeam)
        {
            StartCoroutine(DisplayCharDied(true, timeToRevive));
        }
    }

    private void HandleOnCharacterRevive(Character character)
    {
        if (teamNumber == character.pInfo.team && playerNumberOnTeam == character.pInfo.playerNumberOnTeam)
        {
            StartCoroutine(DisplayCharDied(false,0));
        }
    }

    void ActivatePortrait()
    {
        notifText.text = string.Empty;
        charBG.enabled = true;
        charPortrait.gameObject.SetActive(true);
    }

    void DeactivatePortrait()
    {
        notifText.text = string.Empty;
        charBG.enabled = false;
        charPortrait.gameObject.SetActive(false);
        dcIcon.gameObject.SetActive(false);
    }

    void ResetCharPortrait()
    {
        charPortrait.SetBool("Death", false);
        charPortrait.SetBool("Hit", false);
        notifText.text = string.Empty;
    }

    IEnumerator DisplayCharHit()
    {
        // The Hit bool and damage sprite last 0.75 s of frame time; if a ChangeBGForDuration
        // overlaps, whichever coroutine finishes last puts normalBG back.
        charPortrait.SetBool("Hit", true);
        charBG.sprite = damageBG;

        float timer = 0f;
        while(timer < 0.75f)
        {
            timer += Time.deltaTime;
            yield return null;
        }

        charPortrait.SetBool("Hit", false);
        charBG.sprite = normalBG;
    }

    IEnumerator DisplayCharDied(bool dead, float timeToRevive)
    {
        // Death is always set to the passed flag; the countdown only runs when dead with a
        // positive revive time.
        charPortrait.SetBool("Death", dead);

        if (dead && timeToRevive > 0)
        {
            float timer = timeToRevive;
            reviveRadialMask.fillAmount = 1;
            reviveText.text = timeToRevive.ToString();

            Color c = reviveText.color;
            c.a = 1;
            reviveText.color = c;

            while(timer > 0)
            {
                // The mask fill tracks the remaining fraction: with timeToRevive 4 and 1 s left,
                // fillAmount is 0.25.
                float device = timer / timeToRevive;
                reviveRadialMask.fillAmount = device;

                string reviveStringText = timer.ToString();
                // Keeps the first three characters, so 2.4567 shows "2.4" and 12.34 shows "12.";
                // strings of two characters or fewer are kept whole.
                reviveStringText = reviveStringText.Length > 2 ? reviveStringText.Substring(0, 3) : reviveStringText;
                reviveText.text = reviveStringText;

                timer -= Time.deltaTime;
                yield return null;
            }
            reviveText.text = "REVIVED!";

            // Alpha drops by the frame time, so "REVIVED!" fades out over about one second; the
            // assignment after the loop sets the overshoot back to exactly 0.
            while (reviveText.color.a > 0)
            {
                c = reviveText.color;
                c.a -= Time.deltaTime;
                reviveText.color = c;
                yield return null;
            }

            c = reviveText.color;
            c.a = 0;
            reviveText.color = c;
        }
    }

    void DisplayUltimateText(string text)
    {
        notifText.text = text;

        Color c = notifText.color;
        c.a = 1;
        notifText.color = c;

        // Resets the position so each gain starts its drift from the anchor.
        notifText.rectTransform.anchoredPosition = Vector2.zero;

        StartCoroutine(AnimateUltimateText());
    }

    IEnumerator ChangeBGForDuration(float duration, Sprite sprite)
    {
        charBG.sprite = sprite;

        float timer = 0f;
        while(timer < duration)
        {
            timer += Time.deltaTime;
            yield return null;
        }

        charBG.sprite = normalBG;
    }

    IEnumerator AnimateUltimateText()
    {
        // Alpha falls 0.5 per second while the text moves down 15 units per second, so a fully
        // opaque "+N" vanishes after about 2 s, ending some 30 units below where it started.
        while(notifText.color.a > 0)
        {
            Color newColor = notifText.color;
            newColor.a -= 0.5f * Time.deltaTime;
            notifText.color = newColor;

            notifText.rectTransform.anchoredPosition = new Vector2(0, notifText.rectTransform.anchoredPosition.y - 15f * Time.deltaTime);
            yield return null;
        }
    }
}
