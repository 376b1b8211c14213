using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using DG.Tweening;
using WelneBex;
using Random = UnityEngine.Random;

public class TwitchModsPanel : MonoBehaviour
{
	//The camera is needed to be able to calculate random points in space of where the name + chat letter will be spawned.
	//This is not a ScreenSpaceUI element, but a flying text message in the world space.
	private FPCamera cam;

	[Space]
	[Header("Elements")]
    public GameObject messagePrefab;
    public GameObject modCellPrefab;
    public TextMeshProUGUI timerLabel;
    public RectTransform grid;

    [HideInInspector]
    public List<TwitchModifierCell> modCells;

    private bool isVoting;

    //Voting time in seconds. It is overwritten by the user's vote time option when the panel is enabled.
    public float screenTimer = 90;

    private void OnEnable()
    {
        cam = Camera.main.GetComponent<FPCamera>();
        Twitch.OnChatRecieved += HandleOnTwitchChatMessage;
        TwitchInteraction.OnModifierVote += HandleOnModifierVote;
        // Votes are reset before the cells read modifier data so every cell starts at zero.
        Twitch.instance.twitchInteraction.ResetModifierVotes();
        screenTimer = Twitch.instance.accountDetails.userOptions.modifierVoteTime;

        //We only have 8 modifier cells so 8 iterations only.
        for (int i = 0; i < 8; i++)
        {
            //The first 4 cells should be in a line. This is just to help space them evenly.
            Vector2 pos = i < 4 ? new Vector2(i * 100, 0) : new Vector2((i - 4) * 100, -110);
            // Exactly 8 cells are made from modifiersData indexes 0 to 7, in two rows of four, 100
            // apart across and 110 down.
            var clone = Instantiate(modCellPrefab, grid.transform);
            TwitchModifierCell cell = clone.GetComponent<TwitchModifierCell>();
            cell.SetModifier(Twitch.instance.twitchInteraction.twitchMods.modifiersData[i]);
            modCells.Add(cell);
            clone.GetComponent<RectTransform>().anchoredPosition = pos;
        }
        // Voting begins only after every cell exists, so Update can't end a vote with fewer than 8
        // cells.
        isVoting = true;
    }

    private void OnDisable()
    {
        // Handlers are removed and cells destroyed on disable, so re-enabling rebuilds 8 fresh
        // cells instead of adding 8 more.
        Twitch.OnChatRecieved -= HandleOnTwitchChatMessage;
        TwitchInteraction.OnModifierVote -= HandleOnModifierVote;
        foreach (TwitchModifierCell cell in modCells)
        {
            Destroy(cell.gameObject);
        }
        modCells.Clear();
    }

    private void Update()
    {
        if (!isVoting)
        {
            return;
        }
        screenTimer -= Time.deltaTime;
        //Kick off the modifier activated sequence!
        if (screenTimer <= 0)
        {
            // isVoting turns false inside, so this fires once and the timer is held at 0.
            EndVotingEffects();			
			screenTimer = 0;
        }
		//Visually the timer is shown cut off to whole seconds.
		int timeTotal = (int)screenTimer;
		//I currently refuse to get into string formatting modi like label.SetText("{0.0}", etc. because there is too many options. I just try to be brutal and primitve.
		string timeDigits = timeTotal.ToString();
		// Values under 10 get a leading zero, e.g. 7.6 seconds shows as "07".
		timerLabel.text = screenTimer < 10 ? "0" + timeDigits : timeDigits;
    }

    //When the vote timer has run out, the two highest counted cells will move to the panel bottom and honour their voted mods.
    private void EndVotingEffects()
    {
        //We no longer need votes to be stored in the modifiers script, as we use modCells instead now (to support mods being activated during match and ui elems being spawned).
        Twitch.instance.twitchInteraction.modifiersChosen = true;
        isVoting = false;
        //We pick 2 random cells first and then look which cell really has more votes.
        int randomNumA = Random.Range(0, 8);
        // Two different random cells are the starting picks, so ties and zero-vote rounds end with
        // random modifiers.
        int randomNumB = FPMath.RandomRangeExcept(0, 8, randomNumA);
        TwitchModifierCell[] modCellPicks = new TwitchModifierCell[] { modCells[randomNumA], modCells[randomNumB] };

        //The following for loop determines the 2 cells with most votes by looking at all 8 cells. If the current modCell is bigger than the stored one in the array, it will be swapped.
        //Still, in doubt the function wont be able to decide for a single cell if there is an equal amount of highest votes amounts. In that case it simply defaults to cell A and B.
        foreach (TwitchModifierCell mods in modCells)
        {
            //The first if statement is for cell A.
            if (mods.votes > modCellPicks[0].votes && mods != modCellPicks[1])
            {
                //Keep the replaced cell A as cell B if it still has more votes than cell B.
                if (modCellPicks[0].votes > modCellPicks[1].votes)
                {
                    // The old top pick drops to second only if it beat the second pick, so the two
                    // highest are kept.
                    modCellPicks[1] = modCellPicks[0];
                }
                modCellPicks[0] = mods;
            }
            //If statement B must also exclude cell A from its choices so there wont be two cells selected at once.
            else if (mods.votes > modCellPicks[1].votes && mods != modCellPicks[0])
            {
                modCellPicks[1] = mods;
            }
        }


        //Now all cells become invisible...
        foreach (TwitchModifierCell mods in modCells)
        {
            // The two winners stay visible and all other cells fade.
            if (mods != modCellPicks[0] && mods != modCellPicks[1])
            {
                mods.FadeCell();
            }
        }
        modCellPicks[0].ActivateModifier();
        modCellPicks[1].ActivateModifier();

        modCellPicks[0].GetComponent<RectTransform>().DOAnchorPos(new Vector2(100, -55), 0.9f).SetEase(Ease.OutQuad);
        // The queue-up starts only when the second winner's move finishes.
        modCellPicks[1].GetComponent<RectTransform>().DOAnchorPos(new Vector2(200, -55), 0.9f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            StartCoroutine(WaitAndQueueUp());
        });
    }

    private IEnumerator WaitAndQueueUp()
    {
        //Some time is reserved to let the player see the Picked Modifiers before going to 1v1Random is initiated.
        yield return new WaitForSeconds(5);
        //After waiting and lazing around, we can queque up to get ourselves a player to play with!
        if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.CHAR_SELECT)
        {
			LobbyManager.instance.uiManager.charSelectPanel.FightBtnPressed();
        }
        else if (LobbyManager.instance.uiManager.currentSelectionMenuOpen == LobbyUI.SelectionPanels.STAGE_SELECT)
        {
            LobbyManager.instance.uiManager.stageSelectPanel.StageButtonPressed();
		}
	}

    /// <summary>
    /// Chat recieving uses the Floater messages.
    /// </summary>
    /// <param name="chatMessage"></param>
    private void HandleOnTwitchChatMessage(TwitchChatter.TwitchChatMessage chatMessage)
    {
        string theMessage = chatMessage.chatMessagePlainText;
        //Ignore too long messages. its not a chat zone anyway. just want to show off some stuff.
        if (theMessage.Length < 50)
        {
            int randomValue = UnityEngine.Random.Range(0, 100);
            //For every random message that gets through, there is a 30% chance it will be spawned as a floater message.
            //This probability should be adjusted in accordance to the number of players currently in the lobby.
            if (randomValue < 30)
            {
                var clone = Instantiate(messagePrefab);
                TwitchFloaterMessage floater = clone.GetComponent<TwitchFloaterMessage>();
                floater.SetupMessage(theMessage);
                //Temporary testing values used as 4 arguments. Its a scene view screen of 16:9 at the moment, so Vertical+/- 0.2f looks balanced if required.
                floater.transform.position = cam.GetPointInsideCamera(0.2f, 0.2f, 0.2f, 0.2f);
            }
        }
    }

    /// <summary>
    /// Called from TwitchInteraction's ChangeModifierVotes(), which runs this event.
    /// </summary>
    /// <param name="modData"></param>
    private void HandleOnModifierVote(TwitchInteraction.ModifierData modData)
    {
        foreach (TwitchModifierCell cell in modCells)
        {
            // Updates every cell whose modifier matches, and ignores votes for modifiers with no
            // cell.
            if (modData.modifierType == cell.modifier)
            {
                //Updates the vote label and the cell's stored vote counter.
                cell.ChangeVoteCount(modData.votes);
            }
        }
    }
}
