/*
 * Drives the Twitch login settings panel through three views: logged out, logged out with a token
 * form, and logged in. The private state property is the single place that swaps sub-panels, sets
 * the notice text, rebuilds controller navigation and scroll snapping, and fades the panel in. The
 * login and logout buttons call the shared Twitch instance and change the state from the callback
 * messages it returns. ShowErrorMessage temporarily replaces the notice with an error-coloured
 * message.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using WelneBex;


public class TwitchPanel : MonoBehaviour
{
    /// <summary>
    /// NOT_LOGGED_TOKEN is the logged-out view with the token input form shown in place of the
    /// default login sub-panel.
    /// </summary>
    private enum PanelState
    {
        NOT_LOGGED,
        NOT_LOGGED_TOKEN,
        LOGGED

    }

    private FPNavigationGroup navGroup;
    
    [Header("General")]
	public TextMeshProUGUI notifText;
    public CanvasGroup basePanel;
    [Header("Login")]
	public RectTransform loginPanel;
    public RectTransform preLoginSubPanel; //the default login panel
    public RectTransform tokenSubPanel; //a panel with a form to input a token
    public Button loginBtn;
    public RectTransform inputPanel;
    public TMP_InputField inputField;
    [Header("Logout")]
    public RectTransform logoutPanel;
    public TextMeshProUGUI userNameText;  

    public Color errorColor;
    public Color normalColor;

    //fixes the snapping
    private FPSnapScrollView snapScrollView;
    
    private PanelState _state;
    private PanelState state
    {
        get
        {
            return _state;
        }
        set
        {          
            // The panel is hidden only when the view really changes, while the fade at the end of
            // the setter runs on every assignment, so setting the same state again refreshes the
            // contents without a flash.
            if (_state != value)
            {
                //start fade in animation
                basePanel.alpha = 0;
            }
            _state = value;
            // A pending error message is stopped so it cannot later restore old notice text over
            // the new view's text.
            if(notifTextRoutine != null)
            {
                StopCoroutine(notifTextRoutine);
            }
            notifText.color = normalColor; //normal color
            switch (_state)
            {
                case PanelState.NOT_LOGGED:
                    notifText.text = LocalizationManager.Get("TWITCH_INFO_NOT_LOGGED");
                    loginPanel.gameObject.SetActive(true);
                    preLoginSubPanel.gameObject.SetActive(true);
                    tokenSubPanel.gameObject.SetActive(false);
                    logoutPanel.gameObject.SetActive(false);
                    // Navigation is rebuilt half a second after the sub-panels are switched, and
                    // snapping stays off while the login form is shown.
                    navGroup.RebuildNavigationDelayed(0.5f);
                    navGroup.Select();
                    snapScrollView.UpdateHierarchy();
                    snapScrollView.snapToEdges = false;
                    snapScrollView.shouldSnap = false;
                    // Forces the layout to recompute in this frame so the resized panel is laid
                    // out before the fade runs.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(basePanel.GetComponent<RectTransform>());
                    break;
                case PanelState.NOT_LOGGED_TOKEN:
                    notifText.text = LocalizationManager.Get("TWITCH_INFO_INSERT_TOKEN");
                    loginPanel.gameObject.SetActive(true);
                    preLoginSubPanel.gameObject.SetActive(false);
                    logoutPanel.gameObject.SetActive(false);
                    tokenSubPanel.gameObject.SetActive(true);
                    navGroup.RebuildNavigationDelayed(0.5f);
                    // Prefills the field with the lowercased localized word for token, and that
                    // text is what LoginBtnPressed checks if the user does not edit it.
                    inputField.text = LocalizationManager.Get("TOKEN").ToLower();
                    navGroup.Select();
                    snapScrollView.UpdateHierarchy();
                    snapScrollView.snapToEdges = false;
                    snapScrollView.shouldSnap = false;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(basePanel.GetComponent<RectTransform>());
                    break;
                case PanelState.LOGGED:             
                    notifText.text = LocalizationManager.Get("TWITCH_LOGGED_AS");
                    loginPanel.gameObject.SetActive(false);
                    logoutPanel.gameObject.SetActive(true);
                    navGroup.RebuildNavigationDelayed(0.5f);
                    navGroup.Select();
                    snapScrollView.UpdateHierarchy();
                    // Only the logged-in view turns scroll snapping on.
                    snapScrollView.snapToEdges = true;
                    snapScrollView.shouldSnap = true;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(basePanel.GetComponent<RectTransform>());
                    break;
            }
            basePanel.DOFade(1, 0.35f).SetEase(Ease.OutQuad).SetDelay(0.15f);
        }
    }
    void Awake()
    {
        // Both components come from parents and are used unguarded by the state setter, so the
        // panel must sit under both and state must not be assigned before Awake.
        navGroup = GetComponentInParent<FPNavigationGroup>();
        snapScrollView = GetComponentInParent<FPSnapScrollView>();
    }
    /// <summary>
    /// Only an ONLINE connection maps to the logged-in view; any other Twitch state shows the
    /// default login view without starting a login.
    /// </summary>
    public void Start()
    {
        //log in at start if the token still valid
        state = (Twitch.instance.state ==  Twitch.TwitchState.ONLINE) ? PanelState.LOGGED : PanelState.NOT_LOGGED;
        // The user name is copied here and again after each successful login.
        userNameText.text = Twitch.instance.accountDetails.userName;
    }
    void OnEnable()
    {
        // Each time the panel is shown it fades in again, and an OFFLINE connection forces the
        // default login view even if the panel last showed the logged-in one.
        basePanel.alpha = 0;
        basePanel.DOFade(1, 0.35f).SetEase(Ease.OutQuad).SetDelay(0.15f);

        if (Twitch.instance.state == Twitch.TwitchState.OFFLINE)
        {
            state = PanelState.NOT_LOGGED;
        }    
    }

    public void LoginBtnPressed()
    {
        //get access token
        if (inputPanel.gameObject.activeInHierarchy)
        {
            // While the token form is visible, the typed text must be longer than five characters.
            // For example, "abcde" shows the token error and returns without a login attempt,
            // while a longer text is stored through oAuth, which also saves it to PlayerPrefs.
            if (inputField.text.Length > 5)
            {
                Twitch.instance.accountDetails.oAuth = inputField.text;
            }
            else
            {
                notifTextRoutine = StartCoroutine(ShowErrorMessage(LocalizationManager.Get("TWITCH_INFO_ERROR_TOKEN")));
                return;
            }
        }

        // The callback reports the outcome as a string, and any message other than the three
        // checked here leaves the panel unchanged.
        Twitch.instance.TryLogin(message =>
        {                  
            Debug.Log("loginTry: " + message);
            if (message == "login")
            {
                state = PanelState.LOGGED;
                //get userName               
                userNameText.text = Twitch.instance.accountDetails.userName;
            }
            else if (message == "needToken")
            {
                // A "needToken" reply while the form is already visible changes nothing, so the
                // user stays on the form.
                if (inputPanel.gameObject.activeInHierarchy == false) //show the form to input a token
                {
                    state = PanelState.NOT_LOGGED_TOKEN;
                }
            }
            else if (message == "tokenError")
            {
                notifTextRoutine = StartCoroutine(ShowErrorMessage(LocalizationManager.Get("TWITCH_INFO_ERROR_TOKEN")));
            }
        });
    }


    public void KnowMoreAboutTwitchPressed()
	{
		Application.OpenURL("http://game.example/twitch-integration.html");
	}

    public void LogoutBtnPressed()
    {
        // Only "logout" returns to the default login view; on "error" the panel stays in the
        // logged-in view and shows the logout error for a while.
        Twitch.instance.RevokeAccessToken(message =>
        {
            Debug.Log("TwitchPANEL: " + message);
            if (message == "logout")
            {
                state = PanelState.NOT_LOGGED;
            }
            else if (message == "error")
            {
                notifTextRoutine = StartCoroutine(ShowErrorMessage(LocalizationManager.Get("TWITCH_INFO_ERROR_LOGOUT")));
            }
        });
    }

    /// <summary>
    /// Handle of the running error message, kept so the state setter can stop it; ShowErrorMessage
    /// clears it when it finishes.
    /// </summary>
    Coroutine notifTextRoutine;
    IEnumerator ShowErrorMessage(string errorMessage)
    {
        // The notice text is captured at the start and restored after four seconds counted with
        // Time.deltaTime, so the wait follows the game's time scale.
        string oldText = notifText.text;
        notifText.text = errorMessage;
        notifText.color = errorColor; //error color
        float time = 4f;
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }
        notifText.color = normalColor;
        notifText.text = oldText;
        notifTextRoutine = null;
    }
}
