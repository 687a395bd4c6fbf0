namespace VelnoLia.TunnelRush
{
    using UnityEngine;
    using SimpleTween;
    using VRStandardAssets.Utils;

// The main Game Manager for Tunnel Rush.
// Handles everything from controlling the game state (e.g. starting and ending gameplay), to setting up
// and showing Unity adverts (if IAP & Ads is enabled in this project).
// There should be just one instance of this prefab during gameplay which stays alive for the
// entire duration (see DontDestroyOnLoad). If this is omitted the game will not work as-is.
public class GameManager : MonoBehaviour
{
    // Quickfire access to the Player, LevelManager & MenuSystem from anywhere.
    // e.g. use 'GameManager.LevelManager.Reset()' to call the LevelManager Reset function from anywhere in the code
    public static PlayerControl Player { get { return instance ? instance.player : null; } }
    public static LevelManager LevelManager { get { return instance ? instance.levelManager : null; } }
    public static MenuSystem MenuSystem { get { return instance ? instance.menuSystem : null; } }

    // The current state of the game
    public enum GameState
    {
        InMenus = 0,
        Starting,
        Playing,
        Paused,
        Dead,
        Ended
    }
    public static GameState CurrentState { get { return instance.state; } set { instance.state = value; } }
    public static AdvertMode AdvertMode { get { return instance.advertMode; } }

    [Tooltip("What type of adverts to display - see TunnelRush.pdf for details on setting up adverts")]
    public AdvertMode advertMode;

    [Tooltip("How frequently should an advert be displayed - when Advert Mode is 'Simple'")]
    public int numRunsBetweenAdverts = 2;  // How frequently an advert should be displayed
    private int runCount;

    // Length of player's journey
    public static float RecordDistance
    {
        get { return PlayerPrefs.GetFloat("RecordDistance", 0f); }
        set { PlayerPrefs.SetFloat("RecordDistance", value); }
    }

    private GameState state;
    private PlayerControl player;
    private LevelManager levelManager;
    private MenuSystem menuSystem;
    private MenuScreen mainMenu;
    private MenuScreen pauseMenu;
    private MenuScreen restartMenu;
    private InfoPopup infoPopup;

    private CanvasGroup screenFade;
    private Tween fadeTween;

    private float targetDistance;   // the record distance for this session
    private bool brokenRecord;

    public static GameManager instance;

    public CanvasGroup warpScreenFade;  // Darkens the player's view while a warp jump is occuring 

    [SerializeField]
    private VRInput m_VRInput;                 // Reference to the VRInput class from VRInput.cs found in the VR Build Essentials

    void Awake()
    {
        instance = this;

        player = FindObjectOfType<PlayerControl>();
        levelManager = FindObjectOfType<LevelManager>();
    }

    void Start()
    {
        menuSystem = FindObjectOfType<MenuSystem>();
        mainMenu = menuSystem.GetScreen("MainMenu");
        pauseMenu = menuSystem.GetScreen("PauseMenu");
        restartMenu = menuSystem.GetScreen("RestartMenu");
        screenFade = GameObject.Find("ScreenFade").GetComponent<CanvasGroup>();
        infoPopup = FindObjectOfType<InfoPopup>();

        screenFade.alpha = 1f; // Make sure this starts completely black - we don't want to snap to black after showing a loading sceen

        if (!AdvertManager.AdvertsEnabled && advertMode != AdvertMode.Disabled)
        {
            Debug.LogError("Unity Adverts set up is not complete, no adverts will be shown\nSee TunnelRush.pdf for details on setting up adverts");
            advertMode = AdvertMode.Disabled;
        }

        OnEnterStateMenus();
    }

    void OnEnterStateMenus()
    {
        Invoke("ShowMainMenu", 0.5f);
        levelManager.Reset();
        menuSystem.HUD.Hide();

        state = GameState.InMenus;
        SoundManager.PlayMusic("IntroLoop");
        ScreenFaderFadeOut(1f);
    }

    void ShowMainMenu()
    {
        menuSystem.ShowScreen(mainMenu, 0.5f);
    }

    void OnEnterStateGame()
    {
        player.Reset();

        targetDistance = RecordDistance;
        brokenRecord = false;
        if (targetDistance == 0)
            brokenRecord = true;

        levelManager.StartGame();
        menuSystem.HUD.Show();

        // WARP:
        LevelManager.instance.ShowWarpTunnelEffect();   // Warp to the game tunnel
    }

    void ShowAdvert()
    {
        // check if we should show an advert
        runCount++;
        if (advertMode == AdvertMode.Simple && (runCount % Mathf.Max(1, numRunsBetweenAdverts)) == 0)
        {
            AdvertManager.ShowAd();
        }
    }

    public void ContinueWithAdvert()
    {
        // player has requested a revive on death, so show the rewarded advert to allow this

        if (advertMode != AdvertMode.WatchToContinue)
            return;

        AdvertManager.ShowRewardedAd(delegate (bool success)
        {
            if (success)
            {
                // allow player to continue
                player.Revive();
                menuSystem.ExitAll(0.5f);
                menuSystem.HUD.Show();
                SoundManager.UnpauseMusic();
                state = GameState.Playing;
            }
        });
    }

    void OnEnterStateDeath()
    {
        if (advertMode == AdvertMode.Simple)
            ShowAdvert();

        menuSystem.ShowScreen(restartMenu, 0.5f);

        Invoke("AllowRestart", 1f); // set a timer for 1 second before letting player restart the game
    }

    void AllowRestart()
    {
        state = GameState.Ended;    // the click handler listens for player input when the state is 'Ended' (player has died) 
    }

    public void OnShowMainMenu()
    {
        // player wants to go back to main menu, usually from the options menu or the restart menu screen.
        SoundManager.PlaySfx("ButtonPress");
        menuSystem.ExitAll(0.5f);
        ScreenFaderFadeIn(0.8f, OnEnterStateMenus);
    }

    public void OnStartGamePressed()
    {
        state = GameState.Starting;
        SoundManager.PlaySfx("ButtonPress");
        menuSystem.ExitAll(0.5f);
        ScreenFaderFadeIn(0.8f, delegate ()
        {
            OnEnterStateGame();
        });
        
    }

    public void GameOver()
    {
        if (levelManager.TotalDistance > RecordDistance)
            RecordDistance = levelManager.TotalDistance;

        state = GameState.Dead;
        menuSystem.HUD.Hide();
        SoundManager.PauseMusic(0.2f);
        Invoke("OnEnterStateDeath", 1.5f);
    }


    public void PauseGame()
    {
        if (state != GameState.Playing)
            return;

        state = GameState.Paused;
        SoundManager.PlaySfx("Pause");
        SoundManager.PauseMusic(0.5f);
        pauseMenu.Show(0.3f);
    }

    public void ResumeGame()
    {
        state = GameState.Playing;
        SoundManager.PlaySfx("Pause");
        SoundManager.UnpauseMusic();
        pauseMenu.Hide(0.3f, MenuScreen.TransitionDirection.Back);
    }

    public static void OnGameOver()
    {
        instance.GameOver();
    }

    public static void ShowInfo(string msg)
    {
        instance.infoPopup.ShowMessage(msg, 2f);
    }

    public void ScreenFaderFadeIn(float time, Callback onCompletedCB)
    {
        if (fadeTween != null)
            SimpleTweener.RemoveTween(fadeTween);

        screenFade.gameObject.SetActive(true);
        screenFade.alpha = 0f;

        fadeTween = SimpleTweener.AddTween(() => screenFade.alpha, x => screenFade.alpha = x, 1f, time).OnCompleted(onCompletedCB);
    }

    public void WarpScreenFaderFadeIn(float time, Callback onCompletedCB)
    {
        if (fadeTween != null)
            SimpleTweener.RemoveTween(fadeTween);

        warpScreenFade.gameObject.SetActive(true);
        warpScreenFade.alpha = 0f;

        fadeTween = SimpleTweener.AddTween(() => warpScreenFade.alpha, x => warpScreenFade.alpha = x, 1f, time).OnCompleted(onCompletedCB);
    }

    public void ScreenFaderFadeOut(float time, Callback onCompletedCB = null)
    {
        if (screenFade.gameObject.activeSelf)
        {
            if (onCompletedCB != null)
                fadeTween = SimpleTweener.AddTween(() => screenFade.alpha, x => screenFade.alpha = x, 0f, time).OnCompleted(delegate ()
                {
                    screenFade.gameObject.SetActive(false);
                    onCompletedCB();
                });
            else
                fadeTween = SimpleTweener.AddTween(() => screenFade.alpha, x => screenFade.alpha = x, 0f, time).OnCompleted(delegate ()
                {
                    screenFade.gameObject.SetActive(false);
                });
        }
    }

    public void WarpScreenFaderFadeOut(float time, Callback onCompletedCB = null)
    {
        if (warpScreenFade.gameObject.activeSelf)
        {
            if (onCompletedCB != null)
                fadeTween = SimpleTweener.AddTween(() => warpScreenFade.alpha, x => warpScreenFade.alpha = x, 0f, time).OnCompleted(delegate ()
                {
                    warpScreenFade.gameObject.SetActive(false);
                    onCompletedCB();
                });
            else
                fadeTween = SimpleTweener.AddTween(() => warpScreenFade.alpha, x => warpScreenFade.alpha = x, 0f, time).OnCompleted(delegate ()
                {
                    warpScreenFade.gameObject.SetActive(false);
                });
        }
    }

    public static void FlashScreen(float fadeTime = 0.5f)
    {
        instance.screenFade.gameObject.SetActive(true);
        instance.screenFade.alpha = 1f;
        instance.ScreenFaderFadeOut(fadeTime);
    }

    void Update()
    {
        if (state == GameState.Paused)
            return;

        if (state == GameState.Playing)
        {
            if (levelManager.TotalDistance > targetDistance)
            {
                if (!brokenRecord)
                {
                    ShowInfo("NEW RECORD!");
                    menuSystem.HUD.OnNewRecord();
                    brokenRecord = true;
                }
                RecordDistance = levelManager.TotalDistance;
            }
              
            if (Input.GetKeyUp(KeyCode.Space) && !pauseMenu.isActiveAndEnabled)
            {
                PauseGame();
            }
        }
    }

    void OnEnable()
    {
        m_VRInput.OnClick += HandleClick;
    }

    void OnDisable()
    {
        m_VRInput.OnClick -= HandleClick;
    }

    // Gameplay flow through the menus when clicking the trigger/left mouse button - basically replaces the orginal PCs keypress options (i.e. pressing a key to launch the game)
    void HandleClick()
    {
        if (state == GameState.InMenus)
        {
            OnStartGamePressed();
        }
        else if (state == GameState.Playing)
        {
                PauseGame();
        }
        else if (state == GameState.Paused)
        {
                ResumeGame();
        }
        else if (state == GameState.Ended)
        {
            OnStartGamePressed();
        }
    }
}

}
