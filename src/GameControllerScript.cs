/*
 * Drives the fruit machine's top-level flow and screens. Public static fields hold state that
 * other scripts share, such as the game state string, plays, bank, mode and sound setting. Private
 * fields cache UI components looked up once in Start from the assigned GameObjects. Start loads
 * saved values from PlayerPrefs, applies sound and mode, then counts app opens to decide which
 * prompts appear. Update steps the canvas fades, runs the jackpot timers and rewrites the plays
 * and bank labels each frame. The remaining public methods are button handlers that toggle
 * canvases, switch mode with a reset and save, and open external links.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour
{

    //Global Variables:
    public static string gameState = "StartScreen"; //StartScreen, RoundActive, RoundOver, GameOver, JackpotAnim, Idle, IdleHold, Feature, FeatureOver
    public static string previousGameState = "StartScreen";
    /// <summary>
    /// Changes only when a fade finishes, not when it starts; ShowReelCanvas reads it to skip a
    /// fade when the reel is already showing.
    /// </summary>
    public static string currentCanvas = "Reel"; //Reel, FeatureBoard, FreeSpins

    /// <summary>
    /// Starts at 20, but LoadGame replaces it with the saved value and either mode change resets it
    /// to 20.
    /// </summary>
    public static int plays = 20;
    public static float bank;
    public static int steps = 1;
    /// <summary>
    /// Start forces 2 before LoadGame, so a saved "GameMode" key overrides it and a first run stays
    /// on 2.
    /// </summary>
    public static int gameModeInt = 2; //0 = ComingSoon, 1 = Challenge, 2 = Unlimited
    /// <summary>
    /// CheckSounds saves this under "Sounds" as soon as the toggle changes; SaveGame does not write
    /// it.
    /// </summary>
    public static int sounds = 1; //0 = off 1 = on

    public static int trailPosition;
    public static int trail1;
    public static int trail2;
    public static int trail3;
    public static int nudges;
    public static bool featureTrailStarted;
    public static float jackpotAnimTimer;
    public static float jackpotAnimTimer2;
    public static float jackpotTimer;
    public static bool jackpotRepeat;
    public static bool shockwaveRepeat;
    public static bool thunderstormRepeat;
    public static bool winSeriesRepeat;

    //STATS:
    public static float highScore;
    public static int gamesPlayed;
    public static int totalJackpots;
    public static int totalSpins;
    /// <summary>
    /// Unlike its neighbours this is an instance field; Start increments it and writes it to
    /// PlayerPrefs straight away.
    /// </summary>
    public int appOpens;

    //Repeats:
    public static bool cashRepeat;
    public static float cashRepeatValue;

    //Assign objects:
    public GameObject PlaysText;
    private Text playsText;

    public GameObject BankText;
    private Text bankText;

    public GameObject CreditsCanvas;
    private Canvas creditsCanvas;

    public GameObject ChallengeGameOverCanvas;
    private Canvas challengeGameOverCanvas;

    public GameObject UnlimitedGameOverCanvas;
    private Canvas unlimitedGameOverCanvas;

    public GameObject AddPlaysCanvas;
    private Canvas addPlaysCanvas;

    public GameObject InstructionsCanvas;
    private Canvas instructionsCanvas;

    public GameObject WinTableCanvas;
    private Canvas wintableCanvas;

    public GameObject FBLikeCanvas;
    private Canvas fBLikeCanvas;

    public GameObject FBShareJPCanvas;
    private Canvas fBShareJPCanvas;

    public GameObject FBShareEruptionCanvas;
    private Canvas fBShareEruptionCanvas;

    public GameObject FBShareHelpCanvas;
    private Canvas fBShareHelpCanvas;

    public GameObject ModeText;
    private Text modeText;

    public GameObject FBShareButton;
    private Button fbShareButton;

    public ReelControllerScript reelController;

    public TrailControllerScript trailController;

    public GameObject MoreGamesCanvas;
    private Canvas moreGamesCanvas;

    public GameObject Camera1;
    private Camera camera1;

    public GameObject MuteToggle;
    private Toggle muteToggle;

    /// <summary>
    /// Start moves camera1 to this point once.
    /// </summary>
    private Vector3 camPosMain = new Vector3(0, 2.0f, -10);

    /// <summary>
    /// A value of 1 shows the share button at Start, and any other value hides it. It is persisted
    /// under "ShownFBHelp".
    /// </summary>
    public static int shownFBShareHelp;

    public GameObject RateMyAppCanvas;
    private Canvas rateMyAppCanvas;

    //Feature transitions:
    public GameObject ReelCanvas;
    private Canvas reelCanvas;

    public GameObject FeatureBoardCanvas;
    private Canvas featureBoardCanvas;

    public GameObject ReelCanvasGroup;
    private CanvasGroup reelCanvasGroup;

    public GameObject FeatureBoardCanvasGroup;
    private CanvasGroup featureBoardCanvasGroup;

    public GameObject CoffinFeatureCanvas;
    private Canvas coffinFeatureCanvas;

    public GameObject CoffinFeatureCanvasGroup;
    private CanvasGroup coffinFeatureCanvasGroup;

    public GameObject MoneyPickerFeatureCanvas;
    private Canvas moneyPickerFeatureCanvas;

    public GameObject MoneyPickerFeatureCanvasGroup;
    private CanvasGroup moneyPickerFeatureCanvasGroup;

    /// <summary>
    /// The four fade flags share one fadeTimer; each Show method sets its flag, and Update clears
    /// it when that fade ends.
    /// </summary>
    private bool fadeToFeatureCanvas;
    private bool fadeToReelCanvas;
    private bool fadeInCoffinFeature;
    private bool fadeInMoneyPickerFeature;
    private float fadeTimer;

    public float showAdCounter;


    // Use this for initialization
    void Start()
    {
        // The fade steps in Update count frame time, so this rate sets how many frames each step
        // spans.
        Application.targetFrameRate = 30;

        //Game Mode:
        gameModeInt = 2;

        //Assignments:
        playsText = PlaysText.GetComponent<Text>();
        bankText = BankText.GetComponent<Text>();

        creditsCanvas = CreditsCanvas.GetComponent<Canvas>();
        challengeGameOverCanvas = ChallengeGameOverCanvas.GetComponent<Canvas>();
        unlimitedGameOverCanvas = UnlimitedGameOverCanvas.GetComponent<Canvas>();
        addPlaysCanvas = AddPlaysCanvas.GetComponent<Canvas>();
        instructionsCanvas = InstructionsCanvas.GetComponent<Canvas>();
        modeText = ModeText.GetComponent<Text>();
        wintableCanvas = WinTableCanvas.GetComponent<Canvas>();
        moreGamesCanvas = MoreGamesCanvas.GetComponent<Canvas>();
        camera1 = Camera1.GetComponent<Camera>();
        muteToggle = MuteToggle.GetComponent<Toggle>();
        fBLikeCanvas = FBLikeCanvas.GetComponent<Canvas>();
        fBShareJPCanvas = FBShareJPCanvas.GetComponent<Canvas>();
        fBShareEruptionCanvas = FBShareEruptionCanvas.GetComponent<Canvas>();
        fBShareHelpCanvas = FBShareHelpCanvas.GetComponent<Canvas>();
        fbShareButton = FBShareButton.GetComponent<Button>();
        rateMyAppCanvas = RateMyAppCanvas.GetComponent<Canvas>();
        reelCanvas = ReelCanvas.GetComponent<Canvas>();
        featureBoardCanvas = FeatureBoardCanvas.GetComponent<Canvas>();
        reelCanvasGroup = ReelCanvasGroup.GetComponent<CanvasGroup>();
        featureBoardCanvasGroup = FeatureBoardCanvasGroup.GetComponent<CanvasGroup>();
        coffinFeatureCanvas = CoffinFeatureCanvas.GetComponent<Canvas>();
        coffinFeatureCanvasGroup = CoffinFeatureCanvasGroup.GetComponent<CanvasGroup>();
        moneyPickerFeatureCanvas = MoneyPickerFeatureCanvas.GetComponent<Canvas>();
        moneyPickerFeatureCanvasGroup = MoneyPickerFeatureCanvasGroup.GetComponent<CanvasGroup>();

        //Starting text values:
        LoadGame();

        //FB share button setup
        if (shownFBShareHelp == 1)
        {
            ShowFBButton();
        }

        if (shownFBShareHelp != 1)
        {
            HideFBButton();
        }

        //Sounds 
        if (sounds == 1)
        {
            AudioListener.volume = 1;
            muteToggle.isOn = true;
        }
        else
        {
            AudioListener.volume = 0;
            muteToggle.isOn = false;
        }

        //Set camera position:
        camera1.transform.position = camPosMain;

        //Show Credits canvas:
        if (gameModeInt == 0)
        {
            creditsCanvas.enabled = true;
        }

        //Mode text:
        if (gameModeInt == 1)
        {
            modeText.text = "GAME MODE: CHALLENGE";
            reelController.HideAddPlaysButton();
        }
        if (gameModeInt == 2)
        {
            modeText.text = "GAME MODE: UNLIMITED";
            reelController.ShowAddPlaysButton();
        }

        // Counted after LoadGame and saved at once, separately from SaveGame. Open 2 shows more
        // games, open 4 the rate prompt and open 6 the like prompt. Opens 20, 40 and so on show
        // more games again.
        appOpens = appOpens + 1;
        PlayerPrefs.SetInt("AppOpens", appOpens);
        if(appOpens == 6)
        {
            ShowFBLikeCanvas();
        }

        //Show ads:
        if(appOpens == 2)
        {
            ShowMoreGames();
        }
        if(appOpens == 4)
        {
            ShowRateMyAppCanvas();
        }

        if(appOpens % 20 == 0)
        {
            ShowMoreGames();
        }

    }

    // Update is called once per frame
    void Update()
    {

        //Feature Transitions:
        if (fadeToFeatureCanvas)
        {
            // Each fade adds deltaTime times 20 to fadeTimer and steps alpha by 0.1 once the timer
            // passes 1. At 30 fps deltaTime is about 0.033, which adds about 0.67 a frame. So a
            // step lands every second frame, and ten steps take about 20 frames, roughly 0.67
            // seconds.
            fadeTimer = fadeTimer + (Time.deltaTime * 20);
            if (fadeTimer > 1)
            {
                fadeTimer = 0;
                reelCanvasGroup.alpha = reelCanvasGroup.alpha - 0.1f;
                featureBoardCanvasGroup.alpha = featureBoardCanvasGroup.alpha + 0.1f;

                // At full opacity, input moves to the feature board and the reel canvas stops
                // drawing; clearing the flag stops the stepping.
                if (featureBoardCanvasGroup.alpha >= 1)
                {
                    currentCanvas = "FeatureBoard";
                    featureBoardCanvasGroup.blocksRaycasts = true;
                    reelCanvasGroup.blocksRaycasts = false;
                    reelCanvas.enabled = false;
                    fadeToFeatureCanvas = false;
                }
            }
        }

        // Returning to the reel fades out the board and both feature canvases together, so
        // whichever one was open disappears with it.
        if (fadeToReelCanvas)
        {
            fadeTimer = fadeTimer + (Time.deltaTime * 20);
            if (fadeTimer > 1)
            {
                fadeTimer = 0;
                reelCanvasGroup.alpha = reelCanvasGroup.alpha + 0.1f;
                featureBoardCanvasGroup.alpha = featureBoardCanvasGroup.alpha - 0.1f;
                coffinFeatureCanvasGroup.alpha = coffinFeatureCanvasGroup.alpha - 0.1f;
                moneyPickerFeatureCanvasGroup.alpha = moneyPickerFeatureCanvasGroup.alpha - 0.1f;

                // Only the reel's alpha ends this fade; the other three canvases are disabled at
                // that point, whatever their alpha.
                if (reelCanvasGroup.alpha >= 1)
                {
                    currentCanvas = "Reel";
                    reelCanvasGroup.blocksRaycasts = true;
                    featureBoardCanvas.enabled = false;
                    featureBoardCanvasGroup.blocksRaycasts = false;
                    coffinFeatureCanvas.enabled = false;
                    moneyPickerFeatureCanvas.enabled = false;
                    fadeToReelCanvas = false;
                }
            }
        }

        if (fadeInCoffinFeature)
        {
            // ShowCoffinFeatureCanvas already enabled this canvas; this step only raises its alpha
            // until it reaches 1.
            fadeTimer = fadeTimer + (Time.deltaTime * 20);
            if (fadeTimer > 1)
            {
                fadeTimer = 0;
                coffinFeatureCanvasGroup.alpha = coffinFeatureCanvasGroup.alpha + 0.1f;

                if (coffinFeatureCanvasGroup.alpha >= 1)
                {
                    coffinFeatureCanvas.enabled = true;
                    fadeInCoffinFeature = false;
                }
            }
        }

        if (fadeInMoneyPickerFeature)
        {
            // Uses the same stepping as the coffin fade, driven by the same shared fadeTimer.
            fadeTimer = fadeTimer + (Time.deltaTime * 20);
            if (fadeTimer > 1)
            {
                fadeTimer = 0;
                moneyPickerFeatureCanvasGroup.alpha = moneyPickerFeatureCanvasGroup.alpha + 0.1f;

                if (moneyPickerFeatureCanvasGroup.alpha >= 1)
                {
                    moneyPickerFeatureCanvas.enabled = true;
                    fadeInMoneyPickerFeature = false;
                }
            }
        }



        //Jackpot:
        if (gameState == "JackpotAnim")
        {
            // While the jackpot animation runs, two timers wrap every 0.5 s and 0.1 s, and
            // jackpotTimer counts the total time in that state. Leaving the state resets only
            // jackpotTimer.
            jackpotAnimTimer = jackpotAnimTimer + Time.deltaTime;
            if (jackpotAnimTimer > 0.5)
            {
                jackpotAnimTimer = 0;
            }

            jackpotAnimTimer2 = jackpotAnimTimer2 + Time.deltaTime;
            if (jackpotAnimTimer2 > 0.1)
            {
                jackpotAnimTimer2 = 0;
            }

            jackpotTimer = jackpotTimer + Time.deltaTime;
        }
        else
        {
            jackpotTimer = 0;
        }

        //Update Texts:
        playsText.text = "" + plays;
        // The labels are rewritten every frame from the statics, so other scripts only need to
        // change plays or bank. F0 rounds to a whole number, so 12.6 shows as £13.
        bankText.text = "£" + bank.ToString("F0");
    }

    //Save / Load
    public void SaveGame()
    {
        // Writes bank, plays, mode, spin count, the share-help flag and the ad counter. Sounds and
        // app opens are saved where they change instead.
        PlayerPrefs.SetFloat("Bank", bank);
        PlayerPrefs.SetInt("Plays", plays);
        PlayerPrefs.SetInt("GameMode", gameModeInt);

        //Stats:
        PlayerPrefs.SetInt("TotalSpins", totalSpins);

        //Facebook:
        PlayerPrefs.SetInt("ShownFBHelp", shownFBShareHelp);

        //Ads:
        PlayerPrefs.SetFloat("ShowAdCounter", showAdCounter);
    }

    public void LoadGame()
    {
        // App opens falls back to 0 when its key is absent. Mode and sounds keep their current
        // values unless their key exists.
        if (PlayerPrefs.HasKey("AppOpens"))
        {
            appOpens = PlayerPrefs.GetInt("AppOpens");
        }
        else
        {
            appOpens = 0;
        }

        //Game mode, Unlimited until one is saved:
        if (PlayerPrefs.HasKey("GameMode"))
        {
            gameModeInt = PlayerPrefs.GetInt("GameMode");
        }

        //Ad counter:
        showAdCounter = PlayerPrefs.GetFloat("ShowAdCounter");

        // PlayerPrefs returns 0 for absent keys, so a first run loads 0 plays and a bank of 0.
        plays = PlayerPrefs.GetInt("Plays");
        bank = PlayerPrefs.GetFloat("Bank");

        //Stats:
        totalSpins = PlayerPrefs.GetInt("TotalSpins");

        //Sounds & Music:
        if (PlayerPrefs.HasKey("Sounds"))
        {
            sounds = PlayerPrefs.GetInt("Sounds");
        }

        //Facebook:
        shownFBShareHelp = PlayerPrefs.GetInt("ShownFBHelp");
    }

    //Toggle Sounds:
    public void CheckSounds()
    {
        // Toggle on means sound on; the choice is written to PlayerPrefs immediately rather than
        // waiting for SaveGame.
        if (muteToggle.isOn == true)
        {
            AudioListener.volume = 1;
            sounds = 1;
        }
        if (muteToggle.isOn == false)
        {
            AudioListener.volume = 0;
            sounds = 0;
        }
        PlayerPrefs.SetInt("Sounds", sounds);
    }

    //Rate My App:
    public void RateMyApp()
    {
        // Opens the app's store listing, then hides the rate prompt through reelController.
        Application.OpenURL("market://details?id=com.quabetro.dracula");
        reelController.HideRateMyApp();
    }

    //QuabeTro Link:
    public void QuabeTroLink()
    {
        // Opens the developer's store page and closes the more-games canvas.
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
        HideMoreGames();
    }

    //Privacy Policy Link
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://quabetro.uk.tn/dracula_privacy_policy/");
    }

    //Buttons:
    public void ShowCredits()
    {
        // Credits open only from the screens between rounds. The rate prompt, both game-over
        // panels and the instructions close so they don't overlap it.
        if (gameState == "StartScreen" || gameState == "GameOver" || gameState == "Idle" || gameState == "IdleHold")
        {
            creditsCanvas.enabled = true;
            reelController.HideRateMyApp();
            HideGameOverChallenge();
            HideGameOverUnlimited();
            HideInstructions();
        }
    }

    public void HideCredits()
    {
        // Mode 0 keeps the credits canvas open permanently, matching Start, which opens it in that
        // mode.
        if (gameModeInt != 0)
        {
            creditsCanvas.enabled = false;
        }
    }

    //Game Analytics
    public void GAsendGameCompleteData()
    {

    }

    /// <summary>
    /// The Show and Hide pairs below toggle Canvas.enabled, which stops the canvas drawing without
    /// deactivating its GameObject.
    /// </summary>
    public void ShowGameOverChallenge()
    {
        challengeGameOverCanvas.enabled = true;
    }

    public void HideGameOverChallenge()
    {
        challengeGameOverCanvas.enabled = false;
    }

    public void ShowGameOverUnlimited()
    {
        unlimitedGameOverCanvas.enabled = true;
    }

    public void HideGameOverUnlimited()
    {
        unlimitedGameOverCanvas.enabled = false;
    }

    public void ShowAddPlays()
    {
        addPlaysCanvas.enabled = true;
    }

    public void HideAddPlays()
    {
        addPlaysCanvas.enabled = false;
    }

    public void ShowMoreGames()
    {
        moreGamesCanvas.enabled = true;
    }

    public void HideMoreGames()
    {
        moreGamesCanvas.enabled = false;
    }

    public void ShowInstructions()
    {
        instructionsCanvas.enabled = true;
    }

    public void HideInstructions()
    {
        instructionsCanvas.enabled = false;
    }

    public void ShowWinTable()
    {
        wintableCanvas.enabled = true;
    }

    public void HideWinTable()
    {
        wintableCanvas.enabled = false;
    }

    public void ShowFBLikeCanvas()
    {
        fBLikeCanvas.enabled = true;
    }

    public void HideFBLikeCanvas()
    {
        fBLikeCanvas.enabled = false;
    }

    public void ShowFBShareJPCanvas()
    {
        fBShareJPCanvas.enabled = true;
    }

    public void HideFBShareJPCanvas()
    {
        fBShareJPCanvas.enabled = false;
    }

    public void ShowFBShareEruptionCanvas()
    {
        fBShareEruptionCanvas.enabled = true;
    }

    public void HideFBShareEruptionCanvas()
    {
        fBShareEruptionCanvas.enabled = false;
    }

    public void ShowFBShareHelpCanvas()
    {
        fBShareHelpCanvas.enabled = true;
    }

    public void HideFBShareHelpCanvas()
    {
        fBShareHelpCanvas.enabled = false;
    }

    public void ShowFBButton()
    {
        // Disabling the image hides the button, and disabling the Button component stops it
        // reacting to clicks; both are needed to remove it fully.
        fbShareButton.image.enabled = true;
        fbShareButton.enabled = true;
    }

    public void HideFBButton()
    {
        fbShareButton.image.enabled = false;
        fbShareButton.enabled = false;
    }

    public void ShowRateMyAppCanvas()
    {
        rateMyAppCanvas.enabled = true;
    }

    //Feature transitions:
    public void ShowReelCanvas()
    {
        // The guard avoids restarting the fade when the reel is already showing. The reel starts
        // at alpha 0, and Update raises it.
        if (currentCanvas != "Reel")
        {
            fadeToReelCanvas = true;
            reelCanvas.enabled = true;
            reelCanvasGroup.alpha = 0;
        }
    }

    public void ShowFeatureBoardCanvas()
    {
        // There is no guard here: calling this again resets the board's alpha to 0 and restarts
        // its fade.
        fadeToFeatureCanvas = true;
        featureBoardCanvas.enabled = true;
        featureBoardCanvasGroup.alpha = 0;
    }

    public void ShowCoffinFeatureCanvas()
    {
        // Enabled immediately at alpha 0 so Update's fade-in is visible from its first step.
        fadeInCoffinFeature = true;
        coffinFeatureCanvas.enabled = true;
        coffinFeatureCanvasGroup.alpha = 0;
    }

    public void ShowMoneyPickerFeatureCanvas()
    {
        fadeInMoneyPickerFeature = true;
        moneyPickerFeatureCanvas.enabled = true;
        moneyPickerFeatureCanvasGroup.alpha = 0;
    }

    //Mode Changers:
    public void ChangeModeToChallenge()
    {
        // Choosing the current mode only closes credits; switching resets the round to 20 plays
        // and a bank of 0.
        if (gameModeInt == 1)
        {
            creditsCanvas.enabled = false;
        }
        else if (gameModeInt != 1)
        {
            creditsCanvas.enabled = false;
            gameModeInt = 1;
            gameState = "StartScreen";
            plays = 20;
            bank = 0;
            // Saved at once so the new mode and reset values survive a restart.
            SaveGame();
            modeText.text = "GAME MODE: CHALLENGE";
            HideAddPlays();
            reelController.HideAddPlaysButton();
        }
    }

    public void ChangeModeToUnlimited()
    {
        // Mirrors ChangeModeToChallenge, except that it opens the add-plays canvas and shows the
        // add-plays button.
        if (gameModeInt == 2)
        {
            creditsCanvas.enabled = false;
        }
        else if (gameModeInt != 2)
        {
            creditsCanvas.enabled = false;
            gameModeInt = 2;
            gameState = "StartScreen";
            plays = 20;
            bank = 0;
            SaveGame();
            modeText.text = "GAME MODE: UNLIMITED";
            ShowAddPlays();
            reelController.ShowAddPlaysButton();
        }
    }

    //Game Analytics:

    //Unlimited Mode High Score:
    public void GAsendHighScore()
    {
    }

    //Jackpot:
    public void GAsendJackpot()
    {
    }

    //Thunderstorm:
    public void GAsendThunderstorm()
    {
    }

    //Eruption:
    public void GAsendEruption()
    {
    }

    //Unlimited Mode Games Started:
    public void GAsendGameStarted()
    {
    }

    //Take Bank:
    public void GAsendTakeBank()
    {
    }

    //Blue Matrix:
    public void GAsendBlueMatrix()
    {
    }

    //Red Matrix:
    public void GAsendRedMatrix()
    {
    }

    //Social Links:
    public void FacebookLink()
    {
        //Try to open the Facebook app:
        if (checkPackageAppIsPresent("com.facebook.katana") == true)
        {
            // With the app installed, the page opens through the app's URI scheme; otherwise the
            // browser opens the web page.
            Application.OpenURL("fb://page/FACEBOOK_PAGE_ID");
        }

        else
        {
            Application.OpenURL("https://www.facebook.com/quabetro/");
        }
    }

    private bool checkPackageAppIsPresent(string package)
    {
        // Through JNI, fetches the current activity's package manager and its list of installed
        // packages, then walks that list by index.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject apps = packageManager.Call<AndroidJavaObject>(
            "getInstalledPackages", 0);
        int size = apps.Call<int>("size");

        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject appInfo = apps.Call<AndroidJavaObject>("get", i);
            string packageNew = appInfo.Get<string>("packageName");
            // Returns true on the first package name that compares equal to the argument; an empty
            // list or no match gives false.
            if (packageNew.CompareTo(package) == 0)
            {
                return true;
            }
        }

        return false;

    }
}
