/*
 * Runs the title sequence as a stack of TitlePanel screens. Update takes the highest-index active
 * screen as current, starts it, and counts time on it only while no fade runs. When
 * timeToChangeScreen passes, or Submit comes after timeToAllowScreenChange, it fades to black,
 * deactivates that screen and fades back, and the next active screen becomes current. With no
 * screens left it shows the lobby logo, and a Submit then pops colours and opens the main menu.
 */
using System.Collections;
using UnityEngine;

public class TitleMenuPanel : MenuPanel
{
    public Animator pressToStartBtn;

    // SCREENS

    float _timeInPresentationScreen = 0f;

    public TitlePanel[] screens;
    public HSLProcess colorPop;

    public CanvasGroup faderPanel;
    public float fadeTime = 0.3f;

    private TitlePanel currentPanel;
    bool canChangeScreen = false;
    /// <summary>
    /// Set by a Submit skip so the fade-out is instant instead of gradual.
    /// </summary>
    bool fromBtnPress = false;
    private Coroutine fadeCR;

    private void Start()
    {
        FireOnTopTitlesChanged(0, false, null);
        FireOnTopTitlesChanged(1, false, null);
        FireOnTopButtonsChanged(0, false, null);
        FireOnTopButtonsChanged(1, false, null);
    }

    public override void DismissScreen(Vector2 dir)
    {
        FireOnTopTitlesChanged(0, false, null);
        FireOnTopTitlesChanged(1, false, null);
        FireOnTopButtonsChanged(0, false, null);
        FireOnTopButtonsChanged(1, false, null);
        gameObject.SetActive(false);
        // Leaving calls FadeBGCoverUp(true), the reverse of the call in PresentScreen.
        LobbyManager.instance.uiManager.FadeBGCoverUp(true);
    }

    public override void PresentScreen(Vector2 dir)
    {
        gameObject.SetActive(true);
        // The cover change is skipped while no LobbyManager instance exists.
        if(LobbyManager.instance != null)
            LobbyManager.instance.uiManager.FadeBGCoverUp(false);
        
        FireOnTopTitlesChanged(0, false, null);
        FireOnTopTitlesChanged(1, false, null);
        FireOnTopButtonsChanged(0, false, null);
        FireOnTopButtonsChanged(1, false, null);
    }

    public override bool UndoPressed()
    {
        return true;
    }

    private TitlePanel GetTopMostPanel()
    {
        // Searches from the end, so a later active entry in screens wins; null means none are
        // active.
        for (int i = screens.Length - 1; i >= 0; i--)
        {
            if (screens[i].gameObject.activeInHierarchy)
            {
                return screens[i];
            }
        }

        return null;
    }

    // UPDATE
    void Update()
    {
        // After a fade clears currentPanel, the next frame picks the next active screen and starts
        // it.
        if (currentPanel == null)
        {
            currentPanel = GetTopMostPanel();
            if(currentPanel)
                currentPanel.RunOnStart();
        }

        if(Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Submit")
            || Rewired.ReInput.players.GetPlayer(0).GetButtonDown("SubmitMouse"))
            SubmitBtnPressed();

        // With no screen left, ReachedFinalScreen runs on every such frame.
        if (currentPanel == null)
        {
            //Reached the end of the title screen
            ReachedFinalScreen();
            return;
        }

        if (_timeInPresentationScreen < currentPanel.timeToChangeScreen)
        {
            // Time does not build up during a fade, so the next screen's count starts from zero.
            if(fadeCR == null)
                _timeInPresentationScreen += Time.deltaTime;
        }
        else
        {
            canChangeScreen = true;
        }

        if(canChangeScreen)
        {
            //After the time passes and you can change, change screen after fadeout
            FadeToNextScreen();
        }

    }
    
    
    private void ReachedFinalScreen()
    {
        StartCoroutine(ReachedFinalScreenCR());
    }
    private IEnumerator ReachedFinalScreenCR()
    {
        // Waits until LobbyManager exists before showing its logo animation object.
        while(LobbyManager.instance == null)
        {
            yield return null;
        }
        LobbyManager.instance.uiManager.logoAnim.gameObject.SetActive(true);
    }

    void SubmitBtnPressed()
    {
        if(currentPanel != null)
        {   
            // Skipping is allowed only after timeToAllowScreenChange, 1.5 s by default.
            if(_timeInPresentationScreen > currentPanel.timeToAllowScreenChange)
            {
                canChangeScreen = true;
                fromBtnPress = true;
            }
        }
        else
        {
            // At the end of the sequence, Submit plays both sounds and starts PopDemColors.
            SoundManager.instance.PlaySingleSfx(1f, false, "pressToStart");
            SoundManager.instance.PlaySingleSfx(1f, false, "strikersAnounce");
            StartCoroutine(PopDemColors());
        }
    }

    IEnumerator PopDemColors()
    {
        // colorPop stays on for 0.1 s, then the main menu is shown from the left and the logo gets
        // its LogoPunch trigger.
        colorPop.enabled = true;
        yield return new WaitForSeconds(0.1f);
        colorPop.enabled = false;
        LobbyManager.instance.uiManager.ShowScreen(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, Vector2.left);
        LobbyManager.instance.uiManager.logoAnim.SetTrigger("LogoPunch");
    }

    // Screen Presentation Functions
    private void FadeToNextScreen()
    {
        // Resets the timer and flag before ending the panel; a fade that is already running is not
        // restarted.
        canChangeScreen = false;
        _timeInPresentationScreen = 0f;
        currentPanel.RunOnEnd();
        if(fadeCR == null)
            fadeCR = StartCoroutine(FadeScreenCR());
    }
    private IEnumerator FadeScreenCR()
    {
        if(!fromBtnPress)
        {
            // Gradual fade-out: with fadeTime 0.3 at 60 fps each frame adds about 0.0167 / 0.3 ≈
            // 0.056, so it takes about 18 frames.
            while (faderPanel.alpha < 1.0f)
            {
                faderPanel.alpha += (Time.deltaTime / fadeTime);
                yield return null;
            }
        }
        else
        {
            faderPanel.alpha = 1.0f;
        }
        
        // The screen is hidden at full black, so GetTopMostPanel then finds the next active one.
        currentPanel.gameObject.SetActive(false);
        currentPanel = null;

        while (faderPanel.alpha > 0.0f)
        {
            faderPanel.alpha -= (Time.deltaTime / fadeTime);
            yield return null;
        }
        fromBtnPress = false;
        _timeInPresentationScreen = 0f;
        // Clearing fadeCR last lets Update's timer run again.
        fadeCR = null;
    }

}
