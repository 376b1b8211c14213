/*
 * Scripts the single-player tutorial in one long coroutine. An AI-driven player 2 acting as the
 * Spirit of Justice talks the human through moving, shooting, dodging, blocking, hitting, charged
 * shots and a special. Update creates and instantiates player 2 until two character loads have
 * been counted, and the second load starts TutorialMain. TutorialMain freezes and unfreezes single
 * abilities on both players, shows localized lines and hints, and polls tutorialStage, which
 * TutorialDamageTaken advances. It ends by fading to black and returning to the main menu.
 */
using System.Collections;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Number of character-loaded events received. Reaching 2 means both the learner and the
    /// teacher exist, and that gates both Update and the start of TutorialMain.
    /// </summary>
    int charsLoaded;
    ColorRemap colorRemap;
    Ethereal ethereal;

    private void OnEnable()
    {
        PlayerInfo.OnCharacterLoaded += HandleOnCharacterLoaded;
    }

    private void OnDisable()
    {
        PlayerInfo.OnCharacterLoaded -= HandleOnCharacterLoaded;
    }

    /// <summary>
    /// Player 2's controller is disabled on every load so the teacher doesn't act before the script
    /// configures it.
    /// </summary>
    void HandleOnCharacterLoaded(PlayerInfo pInfo)
    {
        charsLoaded++;
        var p2 = GameManager.instance.player2;
        if (p2 && p2.charController)
        {
            p2.charController.enabled = false;
        }
        if (charsLoaded < 2)
            return;
        StartCoroutine(TutorialMain());
    }


    /// <summary>
    /// Before two loads are counted, Update spawns the teacher. If player 2 doesn't exist, it is
    /// created and set to SPIRIT_OF_JUSTICE, and its character is instantiated on a later frame.
    /// After loading, the camera effects are cached on one frame and animated on every later frame.
    /// </summary>
    private void Update()
    {
        if (charsLoaded < 2)
        {
            var p2 = GameManager.instance.player2;
            if (p2)
            {
                if (!p2.GetComponentInChildren<Character>())
                {
                    p2.selectedCharacter = PlayerInfo.Strikers.SPIRIT_OF_JUSTICE;
                    p2.namedSkin = string.Empty;
                    p2.playerModifier = null;
                    p2.InstantiateCharacter(null);
                }
            }
            else
            {
                GameManager.instance.CreateLocalPlayer(2, 1);
                p2 = GameManager.instance.player2;
                p2.playerModifier = null;
                if (p2)
                {
                    p2.selectedCharacter = PlayerInfo.Strikers.SPIRIT_OF_JUSTICE;
                    p2.namedSkin = string.Empty;
                }
            }
        }
        else if (colorRemap == null)
        {
            colorRemap = Camera.main.GetComponent<ColorRemap>();
            ethereal = Camera.main.GetComponent<Ethereal>();
        }
        else
        {
            colorRemap.enabled = true;
            // Remap strength oscillates between 0.40 and 0.70 over 2π seconds. Ethereal strength
            // swings between 0.10 and 0.30 slightly faster.
            colorRemap.remapStrength = 0.55f + Mathf.Sin(Time.time) * 0.15f;
            ethereal.effectStrength = 0.2f + Mathf.Sin(Time.time * 1.1f) * 0.1f;
            colorRemap.gameObject.SetActive(true);
        }
    }

    public Transform teacherTutorialPosition4;

    public CanvasGroup infoBox;
    public TMPro.TextMeshProUGUI infoText;

    /// <summary>
    /// Step marker shared by TutorialMain, which sets and polls it, and TutorialDamageTaken, which
    /// moves 2 to 3, 7 to 8 and 9 to 10, and counts hits while it is 5.
    /// </summary>
    int tutorialStage;
    /// <summary>
    /// Stamp taken from Time.time at a stage's start, read through elapsedTime.
    /// </summary>
    float tutorialTime;
    int countHits;

    float elapsedTime { get { return (Time.time - tutorialTime); } }

    /// <summary>
    /// Pending auto-hide of a short line. It is stopped before each new Say so an older timer can't
    /// hide the newer line, and HideSayAfterTime clears it when it finishes.
    /// </summary>
    Coroutine hideSayAfterTime = null;

    /// <summary>
    /// Drops the damage subscription and unfreezes every ability of player 1 so nothing stays
    /// locked after the tutorial scene goes away.
    /// </summary>
    private void OnDestroy()
    {
        Character.OnDamageTaken -= TutorialDamageTaken;
        StopAllCoroutines();
        PlayerInfo player = GameManager.instance.player1;
        player.FreezeAim(false);
        player.FreezeCharge(false);
        player.FreezeDodge(false);
        player.FreezeMovement(false);
        player.FreezeShoot(false);
        player.FreezeBlock(false);
    }

    System.Collections.IEnumerator TutorialMain()
    {
        tutorialStage = 0;
        yield return null;

        DialogBox dialogBox = DialogBox.masterDialog;
        dialogBox.Hide();
        yield return null;

        // Player 1 becomes team 1, number 1, with every ability frozen. Later steps unfreeze
        // abilities one at a time.
        PlayerInfo player = GameManager.instance.player1;
        player.team = 1;
        player.playerNumber = 1;
        player.playerNumberOnTeam = 1;
        player.FreezeAim(true);
        player.FreezeCharge(true);
        player.FreezeDodge(true);
        player.FreezeMovement(true);
        player.FreezeShoot(true);
        player.FreezeBlock(true);
        player.charController.character.FSM.GoToState(player.charController.character.charStates.moving);
        player.charController.character.FaceTarget();

        PlayerInfo teacher = GameManager.instance.player2;
        teacher.team = 2;
        teacher.playerNumber = 2;
        teacher.playerNumberOnTeam = 1;
        // The teacher runs on AI with most actions frozen and is placed at
        // teacherTutorialPosition4, taking its position, scale and rotation.
        teacher.EnableAI(null);
        teacher.FreezeCharge(true);
        teacher.FreezeDodge(true);
        teacher.FreezeMovement(true);
        teacher.FreezeShoot(true);
        teacher.FreezeBlock(true);
        teacher.charController.character.transform.position = teacherTutorialPosition4.position;
        teacher.charController.character.transform.localScale = teacherTutorialPosition4.localScale;
        teacher.charController.character.transform.rotation = teacherTutorialPosition4.rotation;
        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.moving);
        teacher.charController.character.facingTargetDirection = 1;
        teacher.SetMoveSpeed(1);
        // The AI agent height is multiplied by the character's Y scale; for example, scale 1.5
        // turns 2 into 3.
        teacher.aiBrain.config.agentHeight *= teacher.charController.character.transform.localScale.y;
        teacher.charController.character.ToggleColorRemap(true);
        teacher.charController.character.FaceTarget();
        teacher.charController.target.MoveJoyInput(new Vector2(-1.0f, 0));

        // Aim stays free for the first 2 s, while the left joystick input is applied, and is
        // frozen afterwards.
        yield return new WaitForSeconds(2.0f);
        teacher.FreezeAim(true);


        StageManager.instance.matchState = StageManager.MatchState.ONGOING;

        yield return JusticeSays("Tutorial00");
        yield return JusticeSays("Tutorial01");
        yield return JusticeSays("Tutorial02");
        dialogBox.Hide();




        tutorialStage = 1;
        tutorialTime = Time.time;
        player.FreezeMovement(false);
        Vector3 pos = player.transform.position;
        float maxDist = 0;
        // The movement step ends once the player has been 20 or more units from the starting point
        // at any moment, or after 5 s. maxDist keeps the farthest distance reached, not the
        // current one.
        while (maxDist < 20 && elapsedTime < 5.0f)
        {
            yield return null;
            maxDist = Mathf.Max(maxDist, (player.transform.position - pos).magnitude);
        }
        yield return JusticeSays("Tutorial03");
        yield return JusticeSays("Tutorial04");
        dialogBox.Hide();

        tutorialStage = 2;
        tutorialTime = Time.time;
        player.FreezeShoot(false);
        // From here, damage events advance the tutorial. Any hit while the stage is 2 sets it to 3
        // and ends the loop below.
        Character.OnDamageTaken += TutorialDamageTaken;

        ToggleInfoBox(true, "TUTORIAL_HINT1");

        while (tutorialStage == 2)
        {
            yield return null;
        }
        ToggleInfoBox(false, string.Empty);

        yield return new WaitForSeconds(0.5f);
        // The harmless state holds the teacher still while it speaks. The moving state is restored
        // before the next exercise.
        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.harmless);

        yield return JusticeSays("Tutorial05");
        dialogBox.Hide();

        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.moving);

        teacher.FreezeDodge(false);
        // The teacher may now dodge; this waits for one whole roll, from its start to its end.
        yield return WaitDodge(teacher);

        yield return new WaitForSeconds(0.5f);
        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.harmless);

        player.FreezeShoot(true);
        yield return JusticeSays("Tutorial06");
        dialogBox.Hide();

        tutorialStage = 4;
        teacher.MoveTo(teacherTutorialPosition4.position);
        yield return JusticeSays("Tutorial07");
        dialogBox.Hide();

        ToggleInfoBox(true, "TUTORIAL_HINT2");
        player.FreezeDodge(false);
        yield return new WaitForSeconds(1.0f);

        teacher.FreezeMovement(true);
        teacher.FreezeAim(false);
        teacher.FreezeShoot(false);

        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.moving);
        hideSayAfterTime = null;
        // Needs three close-call dodges by the player. Each shows Tutorial08, 09 or 10, since 8 +
        // nDodge formatted as {0:00} gives "08", and the line hides 2 s after its speech ends.
        for (int nDodge = 0; nDodge < 3; nDodge++)
        {
            yield return WaitNearDodge(player, 120.0f);
            if (hideSayAfterTime != null)
                StopCoroutine(hideSayAfterTime);
            Say(System.String.Format("Tutorial{0:00}", 8 + nDodge));
            hideSayAfterTime = StartCoroutine(HideSayAfterTime(2.0f));
        }
        teacher.FreezeAim(false);
        teacher.FreezeShoot(true);
        teacher.FreezeDodge(true);
        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.harmless);
        if (hideSayAfterTime != null)
            StopCoroutine(hideSayAfterTime);
        ToggleInfoBox(false, string.Empty);

        yield return JusticeSays("Tutorial11");
        yield return JusticeSays("Tutorial12");
        dialogBox.Hide();
        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.moving);
        player.FreezeShoot(false);
        teacher.FreezeBlock(false);
        // Waits for any change in the teacher's block endurance, which signals that it blocked a
        // shot.
        yield return WaitSucessfullBlock(teacher);
        yield return new WaitForSeconds(0.5f);

        yield return JusticeSays("Tutorial13");
        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.harmless);
        player.FreezeShoot(true);
        player.FreezeBlock(false);
        yield return JusticeSays("Tutorial14");
        ToggleInfoBox(true, "TUTORIAL_HINT3");
        dialogBox.Hide();


        yield return new WaitForSeconds(1.0f);
        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.moving);

        teacher.FreezeShoot(false);
        // The teacher shoots until the player's block endurance has dropped to 0 or below.
        while (player.charController.character.blockEndurance > 0)
        {
            yield return null;
        }
        teacher.SetMoveSpeed(1.0f);
        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.harmless);
        teacher.FreezeShoot(true);
        player.FreezeAim(false);
        ToggleInfoBox(false, string.Empty);


        yield return JusticeSays("Tutorial15");
        ToggleInfoBox(true, "TUTORIAL_HINT4");
        yield return JusticeSays("Tutorial16");
        dialogBox.Hide();


        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.moving);
        tutorialStage = 5;
        countHits = 0;
        // The teacher roams at 0.7 speed and can't dodge or block, so the player's hits land.
        teacher.SetMoveSpeed(0.7f);
        teacher.FreezeMovement(false);
        teacher.FreezeDodge(true);
        teacher.FreezeBlock(true);
        player.FreezeShoot(false);

        // Stage 5 counts only hits on player 2's character; three are needed.
        while (countHits < 3)
        {
            yield return null;
        }
        player.FreezeShoot(true);
        teacher.FreezeMovement(true);
        teacher.SetMoveSpeed(1.0f);
        ToggleInfoBox(false, string.Empty);


        yield return JusticeSays("Tutorial17");
        yield return JusticeSays("Tutorial18");


        teacher.MoveTo(teacherTutorialPosition4.position);
        yield return JusticeSays("Tutorial19");
        dialogBox.Hide();
        tutorialStage = 6;
        teacher.FreezeMovement(true);
        teacher.FreezeBlock(true);

        player.FreezeShoot(true);
        teacher.Shoot(true);
        yield return new WaitForSeconds(4.0f);


        yield return JusticeSays("Tutorial20");
        ToggleInfoBox(true, "TUTORIAL_HINT5");
        dialogBox.Hide();



        tutorialStage = 7;
        yield return new WaitForSeconds(0.5f);
        player.FreezeShoot(false);
        player.FreezeCharge(false);
        // Stage 7 ends only on a charged hit. Uncharged hits make the damage handler show
        // Tutorial21 for 2 s.
        while (tutorialStage == 7)
        {
            yield return null;
        }
        if (hideSayAfterTime != null)
            StopCoroutine(hideSayAfterTime);
        player.FreezeShoot(true);
        player.FreezeCharge(true);
        ToggleInfoBox(false, string.Empty);

        yield return JusticeSays("Tutorial22");
        yield return JusticeSays("Tutorial23");

        yield return JusticeSays("Tutorial24");

        ToggleInfoBox(true, "TUTORIAL_HINT6");


        dialogBox.Hide();


        tutorialStage = 9;

        // For this step the teacher's harmless state stops being immune to the special. Immunity
        // is restored once stage 9 ends.
        var harmlessState = teacher.charController.character.charStates.harmless as CharHarmlessState;
        harmlessState.immuneToSpecial = false;

        teacher.charController.character.FSM.GoToState(teacher.charController.character.charStates.harmless);
        player.FreezeShoot(false);
        player.FreezeCharge(false);

        // Any damage event during stage 9 moves it to 10 and ends this wait.
        while (tutorialStage == 9)
        {
            yield return null;
        }
        harmlessState.immuneToSpecial = true;

        ToggleInfoBox(false, string.Empty);

        yield return JusticeSays("Tutorial25");
        yield return JusticeSays("Tutorial26");
        yield return JusticeSays("Tutorial27");
        dialogBox.Hide();

        // Fades to black over 1.5 s by adding deltaTime / 1.5 to the opacity each frame, about 90
        // frames at 60 fps. The opacity is then pinned at 1 before the lobby loads.
        StageManager.instance.stageUI.whiteBlink.enabled = true;
        StageManager.instance.stageUI.whiteBlink.color = Color.black;
        float alpha = 0.0f;
        while (alpha < 1.0f)
        {
            StageManager.instance.stageUI.whiteBlink.SetOpacity(alpha);
            yield return null;
            alpha += (Time.deltaTime / 1.5f);
        }
        StageManager.instance.stageUI.whiteBlink.SetOpacity(1.0f);
        yield return null;
        GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, 0.0f);

        yield break;
    }

    /// <summary>
    /// Waits for the current speech to finish and then t more seconds, hides the dialog and clears
    /// its own handle so callers know no hide is pending.
    /// </summary>
    IEnumerator HideSayAfterTime(float t)
    {
        DialogBox dialogBox = DialogBox.masterDialog;
        yield return dialogBox.WaitSpeech();
        yield return new WaitForSeconds(t);
        dialogBox.Hide();

        hideSayAfterTime = null;
    }


    /// <summary>
    /// Runs for damage to any character. The stage in effect at the time of the hit decides what
    /// advances. Every hit also starts a heal coroutine if none is running.
    /// </summary>
    void TutorialDamageTaken(Vector2 position, float damage, Character.HitType dmgType, bool isCharged, Vector2 speedAtImpact, bool isHeadshot, Character character, bool wasDefending, Weapon weapon, DamageType.Type type)
    {
        if (tutorialStage == 2)
        {
            tutorialStage = 3;
        }
        if (tutorialStage == 5)
        {
            if (character == GameManager.instance.player2.charController.character)
                countHits++;
        }

        if (tutorialStage == 7)
        {
            if (isCharged)
            {
                tutorialStage = 8;
            }
            else
            {
                if (hideSayAfterTime != null)
                    StopCoroutine(hideSayAfterTime);
                Say("Tutorial21");
                hideSayAfterTime = StartCoroutine(HideSayAfterTime(2.0f));
            }
        }
        if (tutorialStage == 9)
        {
            tutorialStage = 10;
        }

        if (healCR == null)
            healCR = StartCoroutine(HealCR());
    }

    Coroutine healCR = null;
    /// <summary>
    /// After 1 s, restores 1 HP per frame to players 1 and 2 until both are at max; 40 missing HP
    /// takes 40 frames. Clearing healCR at the end lets the next hit start a new heal.
    /// </summary>
    System.Collections.IEnumerator HealCR()
    {
        yield return new WaitForSeconds(1.0f);

        bool allHealed = false;
        while (!allHealed)
        {
            allHealed = true;
            var character = GameManager.instance.player1;
            if (character.charController.character.currentHP < character.charController.character.maxHP)
            {
                character.charController.character.currentHP = character.charController.character.currentHP + 1;
                allHealed = false;
            }
            character = GameManager.instance.player2;
            if (character.charController.character.currentHP < character.charController.character.maxHP)
            {
                character.charController.character.currentHP = character.charController.character.currentHP + 1;
                allHealed = false;
            }
            yield return null;
        }
        healCR = null;
    }

    private System.Collections.IEnumerator WaitDodge(PlayerInfo character)
    {
        // Waits for the roll to begin, then for it to end, so the wait covers one complete roll.
        while (character.charController.character.FSM.CurrentState != character.charController.character.charStates.rolling)
        {
            yield return null;
        }

        while (character.charController.character.FSM.CurrentState == character.charController.character.charStates.rolling)
        {
            yield return null;
        }
    }

    private System.Collections.IEnumerator WaitNearDodge(PlayerInfo character, float radius)
    {
        bool closeCall = false;
        while (!closeCall)
        {
            // The reference position is taken before waiting for the roll, so distances are
            // measured from where the player stood when this wait began.
            var pos = character.charController.character.transform.position;

            while (character.charController.character.FSM.CurrentState != character.charController.character.charStates.rolling)
            {
                yield return null;
            }

            while (character.charController.character.FSM.CurrentState == character.charController.character.charStates.rolling)
            {
                // During the roll, any Weapon object closer than radius to that position counts as
                // a close call.
                var weps = FindObjectsOfType<Weapon>();
                if (weps != null)
                {
                    foreach (var wep in weps)
                    {
                        var d = (wep.transform.position - pos).magnitude;
                        if (d < radius)
                        {
                            closeCall = true;
                        }
                    }
                }
                yield return null;
            }
            // A roll that ends in the getting-hit state doesn't count, even if a weapon came
            // close.
            if (character.charController.character.FSM.CurrentState == character.charController.character.charStates.gettingHit)
            {
                closeCall = false;
            }
        }
    }

    private System.Collections.IEnumerator WaitSucessfullBlock(PlayerInfo character)
    {
        // Completes on the first frame the endurance differs from its starting value, whether it
        // went up or down.
        int nBlocks = character.charController.character.blockEndurance;
        while (character.charController.character.blockEndurance == nBlocks)
        {
            yield return null;
        }
    }

    private System.Collections.IEnumerator WaitSpeechAndInputAndHide(float timeToHide)
    {

        var dialogBox = DialogBox.masterDialog;
        yield return dialogBox.WaitSpeech();

        // Polls Rewired player 0 each frame. Submit or SubmitMouse hides the box. Cancel ends the
        // wait one frame later and leaves it shown.
        while (!ReInput.players.GetPlayer(0).GetButtonDown("Submit") && !ReInput.players.GetPlayer(0).GetButtonDown("SubmitMouse"))
        {
            if (ReInput.players.GetPlayer(0).GetButtonDown("Cancel"))
            {
                yield return null;
                yield break;
            }
            yield return null;
        }
        dialogBox.Hide();
    }

    private System.Collections.IEnumerator WaitSpeechAndInputAndHideAndPause(float timeToHide, float timeToPause)
    {
        yield return WaitSpeechAndInputAndHide(timeToHide);
        yield return new WaitForSeconds(timeToPause);
    }

    void ToggleInfoBox(bool active, string messageID)
    {
        // Visibility is switched through alpha alone; the text is updated either way.
        infoBox.alpha = active ? 1 : 0;
        string str = LocalizationManager.Get(messageID);
        infoText.text = TagToTMP(str);
    }

    /// <summary>
    /// Replaces each [NAME] tag with a TextMeshPro sprite tag, adding _PC for mouse and keyboard,
    /// _XBOX for an Xbox controller, and no suffix for other input methods. With a keyboard, "Press
    /// [FIRE]" becomes "Press &lt;sprite name="FIRE_PC" tint=1&gt;". Replace swaps every copy of a
    /// tag at once, and the loop runs until no '[' remains.
    /// </summary>
    private static string TagToTMP(string str)
    {
        string newStr = str;
        int iOpen = newStr.IndexOf('[');
        while (iOpen != -1)
        {
            int iClose = newStr.IndexOf(']');
            string fullTag = newStr.Substring(iOpen, iClose - iOpen + 1);
            string partTag = fullTag.Substring(1, fullTag.Length - 2);

            if (GameInputManager.instance.lastInputMethod == GameInputManager.UIInputMethod.MOUSE_KEYBOARD)
                partTag = partTag + "_PC";
            else if (GameInputManager.instance.lastInputMethod == GameInputManager.UIInputMethod.CONTROLLER_XBOX)
                partTag = partTag + "_XBOX";

            string tmpTag = "<sprite name=\"" + partTag + "\" tint=1>";

            newStr = newStr.Replace(fullTag, tmpTag);
            iOpen = newStr.IndexOf('[');
        }
        return newStr;
    }

    /// <summary>
    /// Localizes the key, converts its tags and hands it to the master dialog under the
    /// SpiritOfJustice speaker without waiting.
    /// </summary>
    void Say(string txt)
    {
        var str = LocalizationManager.Get(txt);
        str = TagToTMP(str);
        var dialogBox = DialogBox.masterDialog;
        dialogBox.Say("SpiritOfJustice", str);
    }

    /// <summary>
    /// Says a line and waits for the speech, then for Submit, then 0.25 s, with both players'
    /// shooting frozen meanwhile and each one's earlier freeze state restored at the end. On Cancel
    /// it returns a frame later and restores only the player's shooting state.
    /// </summary>
    System.Collections.IEnumerator JusticeSays(string txt)
    {
        PlayerInfo player = GameManager.instance.player1;
        bool isFrozenShootPlayer = player.isFreezeShoot;
        player.FreezeShoot(true);

        PlayerInfo teacher = GameManager.instance.player2;
        bool isFrozenShootTeacher = teacher.isFreezeShoot;
        teacher.FreezeShoot(true);


        Say(txt);
        var dialogBox = DialogBox.masterDialog;
        yield return dialogBox.WaitSpeech();

        while (!ReInput.players.GetPlayer(0).GetButtonDown("Submit") && !ReInput.players.GetPlayer(0).GetButtonDown("SubmitMouse"))
        {
            if (ReInput.players.GetPlayer(0).GetButtonDown("Cancel"))
            {
                yield return null;
                player.FreezeShoot(isFrozenShootPlayer);
                yield break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.25f);
        player.FreezeShoot(isFrozenShootPlayer);
        teacher.FreezeShoot(isFrozenShootTeacher);
    }
}
