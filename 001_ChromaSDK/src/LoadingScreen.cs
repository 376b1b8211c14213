/*
 * Shows a persistent loading overlay whose progress bar follows the scene-load events raised by
 * GameManager. Awake keeps a single instance and subscribes to those events. Load start shows the
 * overlay and locks input, updates store progress, and Update eases the bar toward it. Once the
 * bar is full, Update subscribes a one-shot handler for the scene being loaded and calls
 * FinishLoadScene. That handler either redirects to the main menu, if ForceMainMenu was requested
 * during the load, or calls WrapUpLoader, which hides the overlay behind a transition.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoadingScreen : MonoBehaviour
{
    public Image loadingScreenImage;

    public Image progressBar;

    public float maxSpeedInPercentage;

    public TextMeshProUGUI text;

    public bool customMessage;


    private string sceneLoading = null;
    private Vector2 targetPos;

    public static LoadingScreen s_loadingScreen = null;

    private float percentage = 0;

    /// <summary>
    /// True when no load is waiting to finish; load start sets it false, so Update finishes each
    /// load once.
    /// </summary>
    private bool alreadyDone = true;
    /// <summary>
    /// Latest progress reported by GameManager; set to 1 when the load ends.
    /// </summary>
    private float actualPercentage;

    /// <summary>
    /// Set when a return to the main menu is requested mid-load; the stage or story started handler
    /// consumes it, and the lobby handler clears it.
    /// </summary>
    private bool forceMainMenu;
    private float forceMainMenuTime;

    private void Awake()
    {
        // Only instantiate once
        // We use this call DontDestroyOnLoad but this check makes sure its not stacking up. Also we have the reference for posterior deletion at the game ends
        if (s_loadingScreen != null)
        {
            Destroy(gameObject);
            return;
        }

        // Subscribe and make it persistent
        GameManager.OnSceneLoadStart += HandleOnSceneLoadStart;
        GameManager.OnSceneLoadUpdate += HandleOnSceneLoadUpdate;
        GameManager.OnSceneLoadEnd += HandleOnSceneLoadEnd;
        DontDestroyOnLoad(gameObject);

        s_loadingScreen = this;
    }

    void OnEnable()
    {
        // Bobs the text 5 units up and back indefinitely, 0.3 s each way.
        text.rectTransform.DOAnchorPos(new Vector2(text.rectTransform.anchoredPosition.x, text.rectTransform.anchoredPosition.y + 5), 0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutBack);
    }

    void Update()
    {
        if (loadingScreenImage.gameObject.activeInHierarchy)
        {
            // The bar's target is reported progress scaled so that 0.9 counts as full, and the bar
            // may advance at most maxSpeedInPercentage per second. For example, progress 0.45
            // targets 0.5, and with a speed of 0.5 and a 0.02 s frame the bar gains at most 0.01.
            percentage = Mathf.Min(1, Mathf.Min(actualPercentage / 0.9f, percentage + maxSpeedInPercentage * Time.deltaTime));
            progressBar.fillAmount = percentage;
            if (percentage >= 1 && !alreadyDone)
            {
                if (customMessage == false)
                    text.text = LocalizationManager.Get("LoadingReady");


                // The handler is subscribed before FinishLoadScene so the started event is not
                // missed; TutorialScene reuses the stage event. Any other scene name gets no
                // handler, and the overlay then stays up unless WrapUpLoader is called directly.
                if (sceneLoading == "StageScene")
                {
                    GameManager.OnStageSceneStarted += HandleOnStageSceneStarted;
                }
                else if (sceneLoading == "StoryScene")
                {
                    GameManager.OnStorySceneStarted += HandleOnStorySceneStarted;
                }
                else if (sceneLoading == "LobbyScene")
                {
                    GameManager.OnLobbySceneStarted += HandleOnLobbySceneStarted;
                }
                else if (sceneLoading == "TutorialScene")
                {
                    GameManager.OnStageSceneStarted += HandleOnStageSceneStarted;
                }

                GameManager.instance.FinishLoadScene();
                alreadyDone = true;
            }
        }
    }

    /// <summary>
    /// Resets state for a new load: it clears the UI selection, disables the input module and
    /// player input, and drops any custom message, so SetMessage only sticks if it is called after
    /// this.
    /// </summary>
    void HandleOnSceneLoadStart(string inSceneLoading)
    {
        if (inSceneLoading == "LobbyScene")
        {
            SoundManager.instance.StopMusic();
        }
        sceneLoading = inSceneLoading;
        loadingScreenImage.gameObject.SetActive(true);
        FPInputModule input = EventSystem.current.currentInputModule as FPInputModule;
        EventSystem.current.SetSelectedGameObject(null);

        input.inputEnabled = false;
        percentage = 0;
        alreadyDone = false;
        customMessage = false;

        text.text = LocalizationManager.Get("Loading");
        GameInputManager.instance.lockPlayersInput = true;
    }
    void HandleOnStageSceneStarted()
    {
        // Each started handler removes itself, so it fires once per load.
        GameManager.OnStageSceneStarted -= HandleOnStageSceneStarted;
        if (forceMainMenu)
        {
            forceMainMenu = false;
            GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, forceMainMenuTime);
            return;
        }
        // Remote play keeps the overlay up with a connecting message instead of wrapping up here.
        if (RemoteCtrl.remotePlay == false)
            WrapUpLoader();
        else
            text.text = LocalizationManager.Get("LoadingConnecting");
    }
    void HandleOnStorySceneStarted()
    {
        GameManager.OnStorySceneStarted -= HandleOnStorySceneStarted;
        if (forceMainMenu)
        {
            forceMainMenu = false;
            GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, forceMainMenuTime);
            return;
        }
        WrapUpLoader();
    }
    void HandleOnLobbySceneStarted()
    {
        GameManager.OnLobbySceneStarted -= HandleOnLobbySceneStarted;
        forceMainMenu = false;
        WrapUpLoader();
    }

    public void WrapUpLoader()
    {
        // After the fade-out, the overlay is hidden and input is re-enabled. The fade-in then
        // starts the countdown, a cutscene or nothing, depending on the scene and mode; remote
        // play is checked before campaign mode.
        Transition.TransitionOut(0.5f, 0.1f, true, () =>
        {
            if (loadingScreenImage)
                loadingScreenImage.gameObject.SetActive(false);

            GameInputManager.instance.lockPlayersInput = false;

            FPInputModule input = EventSystem.current.currentInputModule as FPInputModule;

            if (input)
                input.inputEnabled = true;

            if (sceneLoading == "LobbyScene")
            {
                Transition.TransitionIn(0.5f, 0.0f, true, null);
                forceMainMenu = false;
            }
            else
            {
                if (RemoteCtrl.remotePlay == true)
                {
                    // If it's a remote game start inmediatly!
                    Transition.TransitionIn(0.5f, 0.5f, true, () =>
                    {
                        StageManager.instance.stageUI.StartCountDown();
                    });
                }
                else if (StoryManager.campaignMode == true && sceneLoading == "StageScene")
                {
                    Transition.TransitionIn(0.5f, 0.5f, true, () =>
                     {
                         StoryManager.Instance.StartCutscene();
                     });
                }
                else if (sceneLoading == "StoryScene")
                {
                    Transition.TransitionIn(0.5f, 0.5f, true);
                }
                else if (sceneLoading == "TutorialScene")
                {
                    Transition.TransitionIn(0.5f, 0.5f, true, () =>
                    {
                    });

                }
                else
                {
                    Transition.TransitionIn(0.5f, 0.5f, true, () =>
                     {
                         StageManager.instance.stageUI.StartCountDown();
                     });

                }
            }
        });
    }

    void HandleOnSceneLoadUpdate(float progress)
    {
        actualPercentage = progress;
    }

    void HandleOnSceneLoadEnd()
    {
        actualPercentage = 1;
    }

    void OnDestroy()
    {
        // Unsubscribe
        GameManager.OnSceneLoadStart -= HandleOnSceneLoadStart;
        GameManager.OnSceneLoadUpdate -= HandleOnSceneLoadUpdate;
        GameManager.OnSceneLoadEnd -= HandleOnSceneLoadEnd;
    }

    public bool isLoading()
    {
        return loadingScreenImage.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Ignored while the lobby is loading. With no load showing it goes to the lobby at once;
    /// otherwise the request waits for the stage or story started handler.
    /// </summary>
    private void _ForceMainMenu(float time)
    {
        if (sceneLoading != "LobbyScene")
        {
            if (!loadingScreenImage.gameObject.activeInHierarchy)
            {
                GameManager.instance.GoToLobby(LobbyUI.MenuScreens.MAIN_MENU_SCREEN, time);
            }
            else
            {
                forceMainMenu = true;
                forceMainMenuTime = time;
            }
        }
    }
    /// <summary>
    /// Both static helpers go through the instance set in Awake and need one to exist.
    /// </summary>
    public static void ForceMainMenu(float time)
    {
        s_loadingScreen._ForceMainMenu(time);
    }
    public static void SetMessage(string msg)
    {
        s_loadingScreen.text.text = msg;
        s_loadingScreen.customMessage = true;
    }
}
