/*
 * Fills one player's card on the end-of-match screen. It sets the frame colour by win or loss,
 * mirrors the character portrait by facing, colours the name by team and writes five stat lines
 * from the player's match stats. GameWonUI.ShowWinPanel calls DisplayPlayerStats on each frame it
 * activates.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlayerEndGameFrame : MonoBehaviour
{
    public Image characterImage;
    public Image frame;

    public Color winnerFrame;
    public Color loserFrame; 
    public Color teamBlue;
    public Color teamRed;
    public TextMeshProUGUI playerText;
    public TextMeshProUGUI winnerText;
    public TextMeshProUGUI headshotText; //specials
    public TextMeshProUGUI blocksText;
    public TextMeshProUGUI damageText;
    public TextMeshProUGUI accuracyText; // charged/uncharged
    public TextMeshProUGUI dodgesText;   


    public void DisplayPlayerStats(PlayerInfo player, bool winner)
    {
        Color f = winner ? winnerFrame : loserFrame;

        frame.color = f;
        // The frame must sit under a GameWonUI, whose CharacterSprites is indexed by the
        // selectedCharacter value, so the sprite order must follow that enum.
        GameWonUI G = GetComponentInParent<GameWonUI>();
        characterImage.sprite = G.CharacterSprites[(int) player.selectedCharacter];
        // A facingTargetDirection of 1 keeps the x scale positive, and any other value mirrors the
        // portrait; y and z are kept.
        characterImage.transform.localScale = new Vector3( (player.charController.character.facingTargetDirection == 1 ? 1 : -1), characterImage.transform.localScale.y, characterImage.transform.localScale.z);
        // Local matches show a numbered player label; other modes show the display name in upper
        // case.
        if(GameManager.instance.gameMode == GameManager.GameMode.Local) playerText.text = string.Format(LocalizationManager.Get("PLAYERNO"), player.playerNumber);
        else playerText.text = player.userDisplayName.ToUpper();

        // Team 1 is blue, and every other team value is red.
        playerText.color = player.team == 1? teamBlue : teamRed;
        winnerText.text = winner? LocalizationManager.Get("WINNER"):LocalizationManager.Get("LOSER");
        float val;
        //headshot
        player.playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.HEADSHOT_DONE, out val);
        headshotText.text = string.Format(LocalizationManager.Get("HEADSHOTS"), (int) val);

        //blocks
        player.playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.BLOCK, out val);
        blocksText.text = string.Format(LocalizationManager.Get("BLOCKS"), (int) val);

        //damage
        player.playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.DAMAGE_DONE, out val);
        damageText.text = string.Format(LocalizationManager.Get("DAMAGE"), (int) val);

        //disparos e acuracia
        player.playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.SHOT_COUNT, out val);
        float shotCount = val;
        //simples
        player.playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.HIT_DONE, out val);
        float singleHit = val;
        //charge
        player.playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.HIT_CHARGE_DONE, out val);
        float chargeHit = val;
        //hit total e shots
        float hits = singleHit + chargeHit;
        // Charged and single hits count together, so 5 + 3 hits in 20 shots gives 40. Zero shots
        // shows 0 instead of dividing by zero, and the result is truncated, not rounded.
        int accuracy = (shotCount == 0)? 0 : (int) (hits / shotCount  * 100);
        
        accuracyText.text = string.Format(LocalizationManager.Get("ACCURACY"), accuracy);

        //nearMisses
        player.playerMatchStats.TryGetValue(PlayerInfo.PlayerStats.NEAR_MISS, out val);
        dodgesText.text = string.Format(LocalizationManager.Get("CLOSEDODGES"), (int) val);


    }
}
