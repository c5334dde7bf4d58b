/*
 * Holds all the state for a three-reel fruit machine screen: scene references, timers, counters
 * and flags for spins, nudges, holds, gambles and feature trails. Start runs once and sets things
 * up in a fixed order. It caches the Image, Text, Button, Canvas, Camera and SpriteRenderer
 * components of the assigned GameObjects into the matching private fields, which stay null until
 * then. It also gives every lamp, icon and button its first colour and loads the saved high score
 * and jackpot count into GameControllerScript's static fields. Start resets only some fields, so
 * the others keep their field-initializer values when play begins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public partial class ReelControllerScript : MonoBehaviour {

    public bool exchangeActive = false;
    public bool nudgingUpAndDown = false;

    /// <summary>
    /// Each symbol has three public GameObjects, each paired with a private Image. Start
    /// dereferences every one of these objects, so all thirty must be assigned in the Inspector, or
    /// Start throws before finishing its setup.
    /// </summary>
    public GameObject Cherry1;
    Image cherry1;
    public GameObject Cherry2;
    Image cherry2;
    public GameObject Cherry3;
    Image cherry3;
    public GameObject Lemon1;
    Image lemon1;
    public GameObject Lemon2;
    Image lemon2;
    public GameObject Lemon3;
    Image lemon3;
    public GameObject Orange1;
    Image orange1;
    public GameObject Orange2;
    Image orange2;
    public GameObject Orange3;
    Image orange3;
    public GameObject Plum1;
    Image plum1;
    public GameObject Plum2;
    Image plum2;
    public GameObject Plum3;
    Image plum3;
    public GameObject WaterMelon1;
    Image waterMelon1;
    public GameObject WaterMelon2;
    Image waterMelon2;
    public GameObject WaterMelon3;
    Image waterMelon3;
    public GameObject Bell1;
    Image bell1;
    public GameObject Bell2;
    Image bell2;
    public GameObject Bell3;
    Image bell3;
    public GameObject Seven1;
    Image seven1;
    public GameObject Seven2;
    Image seven2;
    public GameObject Seven3;
    Image seven3;
    public GameObject Clover1;
    Image clover1;
    public GameObject Clover2;
    Image clover2;
    public GameObject Clover3;
    Image clover3;
    public GameObject Bar1;
    Image bar1;
    public GameObject Bar2;
    Image bar2;
    public GameObject Bar3;
    Image bar3;
    public GameObject Diamond1;
    Image diamond1;
    public GameObject Diamond2;
    Image diamond2;
    public GameObject Diamond3;
    Image diamond3;

    /// <summary>
    /// None of these fields is touched in Start, so the game begins with these initializer values:
    /// 6, 35, 0, 0 and true.
    /// </summary>
    int hiLoNumber = 6;
    int spinLengthHiLo = 35;
    int previousHiLoNumber = 0;
    int currentSpinHiLo = 0;
    bool gambleHi = true;

    public GameObject HiLoText;
    Text hiloText;

    public UnityAdsScript unityAdsObject;

    public TimerScript Timer;

    public GameObject AddPlaysButton;
    Button addPlaysButton;

    public GameObject OptionsButton;
    Button optionsButton;

    public GameObject AddPlaysText;
    Text addPlaysText;

    public GameObject RateMyAppCanvas;
    Canvas rateMyAppCanvas;

    public TrailControllerScript trailController;

    public GameControllerScript gameController;

    /// <summary>
    /// Neither flashTimerMax (1.0) nor slowFlashTimerMax (2.0) is changed in Start. flashTimerMax
    /// and fastFlashTimer are public, so Inspector values replace these defaults.
    /// </summary>
    float flashTimer = 0f;
    public float flashTimerMax = 1.0f;
    public float fastFlashTimer = 0f;
    float slowFlashTimer = 0f;
    float slowFlashTimerMax = 2.0f;

    public GUIStyle style;

    float reel1Position;
    /// <summary>
    /// These are fixed vectors: zero x, and y of -650 below and 2000 above. Start never reassigns
    /// them.
    /// </summary>
    Vector2 belowReel = new Vector2(0, -650);
    Vector2 aboveReel = new Vector2(0, 2000);
    float reel2Position;
    float reel3Position;

    int tempReel1Pos;
    int tempReel2Pos;
    int tempReel3Pos;

    // Making new number ids here for positioning with nudging
    int reel1NIV;
    int reel2NIV;
    int reel3NIV;

    /// <summary>
    /// These are the Above and Below companions of the per-reel NIV ids, one set for each of the
    /// three reels. They start at zero because Start does not set them.
    /// </summary>
    int reel1NIVAbove;
    int reel2NIVAbove;
    int reel3NIVAbove;

    int reel1NIVBelow;
    int reel2NIVBelow;
    int reel3NIVBelow;

    /// <summary>
    /// Start reads indices 0 to 25 of reel1, reel2 and reel3, so each assigned array needs at least
    /// 26 elements. The SpriteRenderer arrays are allocated with exactly 26, and any extra
    /// GameObjects beyond index 25 get no cached renderer.
    /// </summary>
    public GameObject[] reel1;
    SpriteRenderer[] reel1Fruits;
    public GameObject[] reel2;
    SpriteRenderer[] reel2Fruits;
    public GameObject[] reel3;
    SpriteRenderer[] reel3Fruits;

    public bool reelsSpinning;

    public int spinSpeed = 50;

    float currentSpin1;
    float currentSpin2;
    float currentSpin3;

    /// <summary>
    /// These are per-reel defaults of 50, 70 and 90, plus 10 for nudgeLength. Start does not reset
    /// them, so they hold whatever other code last assigned.
    /// </summary>
    float spinLength1 = 50;
    float spinLength2 = 70;
    float spinLength3 = 90;
    float nudgeLength = 10;

    public bool hold1;
    public bool hold2;
    public bool hold3;
    int holding = 0;

    /// <summary>
    /// alphaFull is white with zero alpha, so assigning it hides a graphic. Start uses it to hide
    /// the lose text, the trail-held text and all nine reel highlights. white, with alpha 1, shows
    /// a sprite in its own colours.
    /// </summary>
    Color redDark = new Color(0.5f, 0, 0);
    Color redDarkish = new Color(0.8f, 0, 0);
    Color redLight = new Color(1, 0, 0);
    Color alphaFull = new Color(1, 1, 1, 0);
    Color white = new Color(1, 1, 1, 1);
    Color dark = new Color(0.2f, 0.2f, 0.2f, 1);

    public GameObject AutoNudgeButton;
    Button autoNudgeButton;
    public GameObject StartButton;
    Button startButton;
    public GameObject Hold1Button;
    Button hold1Button;
    public GameObject LoseText;
    Text loseText;
    public GameObject Hold1ButtonText;
    Text hold1ButtonText;
    public GameObject Hold2Button;
    Button hold2Button;
    public GameObject Hold2ButtonText;
    Text hold2ButtonText;
    public GameObject Hold3Button;
    Button hold3Button;
    public GameObject Hold3ButtonText;
    Text hold3ButtonText;
    public GameObject CollectButton;
    Button collectButton;
    public GameObject HiButton;
    Button hiButton;
    public GameObject LoButton;
    Button loButton;
    public GameObject CollectButtonText;
    Text collectButtonText;
    public GameObject StartButtonText;
    /// <summary>
    /// startButtonText is public, but Start overwrites it with the Text component found on
    /// StartButtonText. Any reference set in the Inspector is therefore replaced.
    /// </summary>
    public Text startButtonText;

    public GameObject NudgesTitleImage;
    Image nudgesTitleImage;
    public GameObject[] NudgesImage;
    Image[] nudgesImage;

    public GameObject TrailHeldText;
    Text trailheldText;

    public GameObject GameOverBankText;
    Text gameOverBankText;
    public GameObject GameOverHighScoreText;
    Text gameOverHighScoreText;

    int reel1End;
    int reel2End;
    int reel3End;

    public GameObject LCDText;
    public Text lcdText;

    int bonusType;
    /// <summary>
    /// bonusArray has seven entries, so any index into it must be in the range 0 to 6.
    /// </summary>
    string[] bonusArray = { "BOOST", "SUPER BOOST", "NUMBERS IN VIEW", "DOUBLE TRAIL", "BIG SHOT", "RESPIN", "STEPPER" };

    bool bonus1 = false;
    bool bonus2 = false;
    bool bonus3 = false;

    int spinAWinAmount = 0;
    int spinAWinReelPos = 0;
    bool spinAWinStarted = false;
    float spinAWinTimer = 0f;
    int pickAWinAmount = 0;
    int pickAWinReelPos = 0;

    float cashFlashTimer = 0;
    /// <summary>
    /// These three values start at 1, 2 and 3, so each counter starts out different from the
    /// others.
    /// </summary>
    int cashFlash1 = 1;
    int cashFlash2 = 2;
    int cashFlash3 = 3;

    public GameObject[] ReelHighlight;
    Image[] reelHighlight;

    public GameObject[] FeatureTrail;
    Image[] featureTrail;

    int reelHighlightValue = 0;
    float reelHighlightTimer = 0;

    /// <summary>
    /// There are nine position fields, numbered 0 to 8, plus a separate check value. All of them
    /// start at zero.
    /// </summary>
    int stoppaFruitCheck = 0;
    int stoppaPos0 = 0;
    int stoppaPos1 = 0;
    int stoppaPos2 = 0;
    int stoppaPos3 = 0;
    int stoppaPos4 = 0;
    int stoppaPos5 = 0;
    int stoppaPos6 = 0;
    int stoppaPos7 = 0;
    int stoppaPos8 = 0;

    float stoppaFruitCashWin = 0;

    float superHoldTimer = 0;

    int superHoldPos1 = 1;
    int superHoldPos2 = 1;
    int superHoldPos3 = 1;

    bool superHoldNugeDown1 = true;
    bool superHoldNugeDown2 = true;
    bool superHoldNugeDown3 = true;

    bool superHoldHold1 = false;
    bool superHoldHold2 = false;
    bool superHoldHold3 = false;

    bool superHoldPauseBool = false;

    public bool reelSkillStarted = true;
    public bool reelSkillStopped = false;
    float reelSkillTimer = 0;
    public int reelSkillCount;

    int winSeriesAmount;
    int winSeriesReel1Pos;
    int winSeriesReel2Pos;
    int winSeriesReel3Pos;
    float winSeriesWinnings;
    float winSeriesToAddWinnings;

    float repeatTimer;
    bool repeatYes = true;
    /// <summary>
    /// Both arrays hold 11 entries: the bare word, then copies padded on one side or the other with
    /// growing runs of spaces. An index into either array must stay within 0 to 10.
    /// </summary>
    string[] repeatYesText = { "REPEAT", "     REPEAT", "REPEAT     ", "          REPEAT", "REPEAT          ", "               REPEAT", "REPEAT               ", "                    REPEAT", "REPEAT                    ", "                         REPEAT", "REPEAT                         ", };
    string[] repeatNoText = { "NO", "     NO", "NO     ", "          NO", "NO          ", "               NO", "NO               ", "                    NO", "NO                    ", "                                 NO", "NO                          ", };

    float addNudgeTimer;

    int nudgesToAdd = 0;
    /// <summary>
    /// maxNudges is 5, and Start caches exactly 5 nudge lamp Images into nudgesImage.
    /// </summary>
    int maxNudges = 5;
    bool firstNudgeToAdd = false;

    float bestAutoNudge;
    int nudgesto10_1;
    int nudgesto10_2;
    int nudgesto10_3;
    int nudgesTotalToTarget;
    int autoNudgeAmount = 0;
    bool autoNudge1Bool = false;
    bool autoNudge2Bool = false;
    bool autoNudge3Bool = false;
    bool autoNudgingDown1 = true;
    bool autoNudgingDown2 = true;
    bool autoNudgingDown3 = true;
    int nudgesToWin_1;
    int nudgesToWin_2;
    int nudgesToWin_3;
    int nudgesDownToWin_1;
    int nudgesDownToWin_2;
    int nudgesDownToWin_3;
    int nudgesUpToWin_1;
    int nudgesUpToWin_2;
    int nudgesUpToWin_3;
    int nudgesToWin_1_2;
    int nudgesToWin_2_2;
    int nudgesToWin_3_2;
    int nudgesToWin_1_3;
    int nudgesToWin_2_3;
    int nudgesToWin_3_3;
    int nudgesToWin_1_4;
    int nudgesToWin_2_4;
    int nudgesToWin_3_4;
    bool nudgingDown = true;

    int tempReel1PosBestWin = 0;
    int tempReel2PosBestWin = 0;
    int tempReel3PosBestWin = 0;

    float lcdFlashTimer;
    float bonusStartTimer;

    public int addToTrail1;
    int addToTrail2;
    int addToTrail3;
    float addingToTrailTimer;
    bool checkedForBonus;

    public float addToBank;
    double addToBankD;
    float addToBankSpeed = 1;
    float addToBankTimer;
    float addtoBankStartTimer;

    float bigShotTimer;
    bool bigShotCountingUp = true;
    public int bigShotCounter = 1;

    int randomNudges;
    bool hadNudges = false;
    bool justHadNudges = false;
    int nudgeType = 1;
    int nudgeTypeRandom = 1;
    float randomNudgesTimer = 2;

    public int trailHeld;
    int trailHeldRandom;
    bool checkedForTrailHeld;
    bool trailHeldFlashBool;
    float trailHeldFlashTimer;
    float trailHeldFlashLength = 1;
    float trailHeldFlashTimer2;

    bool isRespin = false;

    int autoWinAfterNudgesValue;
    public bool autoWinAfterNudgesBool;
    int autoWinReel1Pos;
    int autoWinReel2Pos;
    int autoWinReel3Pos;
    int autoWinType;

    int trail1temp = 1;
    int trail1tempMax = 9;

    float trailAnimTimer;
    float trailAnimStartTimer;

    float featureStartTimer;

    float addingPlaysTimer;
    int addingPlaysCount = 10;

    float idleStartTimer;

    bool canStart = true;
    float flashReelTimerLength = 0.6f;

    bool flashIconReel1bool = false;
    bool flashIconReel2bool = false;
    bool flashIconReel3bool = false;
    float flashReel1Timer = 0;
    float flashReel2Timer = 0;
    float flashReel3Timer = 0;
    float flashReel1Timer2 = 0;
    float flashReel2Timer2 = 0;
    float flashReel3Timer2 = 0;

    public GameObject[] Reel1Icon;
    SpriteRenderer[] reel1Icon;
    public GameObject[] Reel2Icon;
    SpriteRenderer[] reel2Icon;
    public GameObject[] Reel3Icon;
    SpriteRenderer[] reel3Icon;

    int holdingRandom;
    int holdsInARow = 0;

    int holdingValue1;
    int holdingValue2;
    int holdingValue3;

    float nudgeRate = 10;

    int spinsWithoutFeature;

    bool flashAddMorePlaysBool;
    float addMorePlaysTimer;

    bool jackpotWonBool;
    public bool eruptionWonBool;

    int spinLength1Random;
    int spinLength2Random;
    int spinLength3Random;

    int autoWinSpinLength;

    /// <summary>
    /// Each reel gets 26 floats, one slot for each of the 26 objects in the matching reel array.
    /// </summary>
    float[] nudgeOrigPos1 = new float[26];
    float[] nudgeOrigPos2 = new float[26];
    float[] nudgeOrigPos3 = new float[26];

    Vector2 nudgePos1;
    Vector2 nudgePos2;
    Vector2 nudgePos3;

    bool bounceReel1bool = false;
    bool bounceRee1Up = true;
    bool bounceReel2bool = false;
    bool bounceRee2Up = true;
    bool bounceReel3bool = false;
    bool bounceRee3Up = true;
    float bounceReel1Timer = 0;
    float bounceReel2Timer = 0;
    float bounceReel3Timer = 0;
    int bounces1 = 0;
    int bounces2 = 0;
    int bounces3 = 0;

    /// <summary>
    /// The two limits are symmetric at +20 and -20. bounceStrength and bounceAmount are separate
    /// defaults of 10 and 2.
    /// </summary>
    float bounceUpMax = 20;
    float bounceDownMax = -20;

    int bounceStrength = 10;
    int bounceAmount = 2;

    int bounceUpDownCounter1 = 0;
    int bounceUpDownCounter2 = 0;
    int bounceUpDownCounter3 = 0;

    public GameObject CameraObject;
    Camera cameraObject;

    bool flashFruitReel1bool;
    bool flashFruitReel2bool;
    bool flashFruitReel3bool;
    float trailStoppaTimer = 0;
    int trailStoppaRandom;
    int trailStoppaPos;
    bool trailStoppaFlashBool;

    public GameObject[] CashTrail;
    Image[] cashTrailImage;
    float cashTrailTimer = 0;
    int cashTrail = 0;
    int cashTrailTemp = 0;
    bool cashTrailWinBool;
    int cashTrailRandom;
    bool cashTrailHiLoWinBool = true;
    int cashTrailHiLoRandom;

    public GameObject[] FeatureImage;
    Image[] featureImage;
    int feature = 0;
    float featureTimer = 0;
    int featureText = 1;

    // Various Win Amounts
    public float winValue1 = 1;
    public float winValue2 = 2;
    public float winValue3 = 3;
    public float winValue4 = 5;
    public float winValue5 = 10;
    public float winValue6 = 15;
    public float winValue7 = 20;
    public float winValue8 = 30;
    public float winValue9 = 50;
    public float winValue10 = 100;

    // Skill Cash Bank add
    public bool skillCashMovingUp = true;
    public float skillCashSpeed = 1;
    public float skillCashTimer = 0;
    public int skillCashCount = 0;
    public int skillCashWinAmount = 1;
    public float skillCashTimerMax = 1;

    // Two way nudges
    public float twoWayNudgesTimer;
    public int twoWayNudgesAmount = 1;
    public int twoWayNudgesRandom = 1;
    public float twoWayNudgesStartTimer;

    // Cash Bank
    public bool cashBankBool;
    public float cashBankToAdd;
    public int cashBankRandom;
    public bool cashBankWon = false;

    // Jackpot Animation
    public bool jackpotAnimStarted = false;
    public float JackpotNudgeAnimationTimer = 0f;

    float cashTrailLoseTimer;

    bool reelSpinForFeatureStart;

    int repeatTextRandom;
    int repeatChance;
    int repeatWins = 0;

    float pauseTimer;

    /// <summary>
    /// Unity calls Start once per component instance, before its first Update. Every cached
    /// component field used by other code is null until this method has run.
    /// </summary>
    void Start () {
       
        // This is the only flag explicitly cleared here. Its initializer already gives false, so
        // this assignment matters only if the Inspector stored true.
        nudgingUpAndDown = false;

        cherry1 = Cherry1.GetComponent<Image>();
        cherry2 = Cherry2.GetComponent<Image>();
        cherry3 = Cherry3.GetComponent<Image>();
        lemon1 = Lemon1.GetComponent<Image>();
        lemon2 = Lemon2.GetComponent<Image>();
        lemon3 = Lemon3.GetComponent<Image>();
        orange1 = Orange1.GetComponent<Image>();
        orange2 = Orange2.GetComponent<Image>();
        orange3 = Orange3.GetComponent<Image>();
        plum1 = Plum1.GetComponent<Image>();
        plum2 = Plum2.GetComponent<Image>();
        plum3 = Plum3.GetComponent<Image>();
        waterMelon1 = WaterMelon1.GetComponent<Image>();
        waterMelon2 = WaterMelon2.GetComponent<Image>();
        waterMelon3 = WaterMelon3.GetComponent<Image>();
        clover1 = Clover1.GetComponent<Image>();
        clover2 = Clover2.GetComponent<Image>();
        clover3 = Clover3.GetComponent<Image>();
        bell1 = Bell1.GetComponent<Image>();
        bell2 = Bell2.GetComponent<Image>();
        bell3 = Bell3.GetComponent<Image>();
        bar1 = Bar1.GetComponent<Image>();
        bar2 = Bar2.GetComponent<Image>();
        bar3 = Bar3.GetComponent<Image>();
        seven1 = Seven1.GetComponent<Image>();
        seven2 = Seven2.GetComponent<Image>();
        seven3 = Seven3.GetComponent<Image>();
        diamond1 = Diamond1.GetComponent<Image>();
        diamond2 = Diamond2.GetComponent<Image>();
        diamond3 = Diamond3.GetComponent<Image>();
        // FruitsWhite is called only after all thirty symbol Images are cached, so any of those
        // fields it uses are already assigned.
        FruitsWhite();
        // These assignments repeat the superHold initializer values: positions 1, nudge-down true,
        // holds false, timer 0 and no pause. Any value serialized for these fields is therefore
        // overridden.
        superHoldPos1 = 1;
        superHoldPos2 = 1;
        superHoldPos3 = 1;
        superHoldTimer = 0;
        superHoldNugeDown1 = true;
        superHoldNugeDown2 = true;
        superHoldNugeDown3 = true;
        superHoldHold1 = false;
        superHoldHold2 = false;
        superHoldHold3 = false;
        superHoldPauseBool = false;
        // autoWinSpinLength has no initializer, so it is 0 until this line sets it to 80.
        autoWinSpinLength = 80;
        trailheldText = TrailHeldText.GetComponent<Text>();
        autoNudgeButton = AutoNudgeButton.GetComponent<Button>();
        startButton = StartButton.GetComponent<Button>();
        hold1Button = Hold1Button.GetComponent<Button>();
        hold1ButtonText = Hold1ButtonText.GetComponent<Text>();
        hold2Button = Hold2Button.GetComponent<Button>();
        hold2ButtonText = Hold2ButtonText.GetComponent<Text>();
        hold3Button = Hold3Button.GetComponent<Button>();
        hold3ButtonText = Hold3ButtonText.GetComponent<Text>();
        collectButton = CollectButton.GetComponent<Button>();
        collectButtonText = CollectButtonText.GetComponent<Text>();
        startButtonText = StartButtonText.GetComponent<Text>();
        optionsButton = OptionsButton.GetComponent<Button>();

        hiButton = HiButton.GetComponent<Button>();
        loButton = LoButton.GetComponent<Button>();

        // lcdText is public and is replaced here by LCDText's Text component, in the same way as
        // startButtonText.
        lcdText = LCDText.GetComponent<Text>();
        loseText = LoseText.GetComponent<Text>();
        // Because alphaFull has zero alpha, the lose text starts invisible while keeping its
        // content.
        loseText.color = alphaFull;

        rateMyAppCanvas = RateMyAppCanvas.GetComponent<Canvas>();

        addPlaysButton = AddPlaysButton.GetComponent<Button>();
        addPlaysText = AddPlaysText.GetComponent<Text>();

        gameOverBankText = GameOverBankText.GetComponent<Text>();
        gameOverHighScoreText = GameOverHighScoreText.GetComponent<Text>();

        cameraObject = CameraObject.GetComponent<Camera>();
        // SolidColor makes the camera clear each frame to its background colour instead of a
        // skybox.
        cameraObject.clearFlags = CameraClearFlags.SolidColor;

        // The nine highlights start invisible. ReelHighlight needs at least 9 elements or the loop
        // throws IndexOutOfRangeException.
        reelHighlight = new Image[9];
        for (int i = 0; i < 9; i++)
        {
            reelHighlight[i] = ReelHighlight[i].GetComponent<Image>();
            reelHighlight[i].color = alphaFull;
        }

        // Five nudge lamps and the title start dim dark red, at (0.5, 0, 0). NudgesImage must hold
        // at least 5 objects.
        nudgesImage = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            nudgesImage[i] = NudgesImage[i].GetComponent<Image>();
            nudgesImage[i].color = redDark;
        }

        nudgesTitleImage = NudgesTitleImage.GetComponent<Image>();
        nudgesTitleImage.color = redDark;
        
        // PlayerPrefs.GetFloat and GetInt return 0 when the key has never been saved, so a first
        // run starts with a high score and jackpot count of zero. The values go into static
        // fields, so they are shared by every user of GameControllerScript.
        GameControllerScript.highScore = PlayerPrefs.GetFloat("HighScore");
        GameControllerScript.totalJackpots = PlayerPrefs.GetInt("TotalJackpots");

        // Each reel has 26 icon renderers, all reset to opaque white. Reel1Icon, Reel2Icon and
        // Reel3Icon each need at least 26 elements.
        reel1Icon = new SpriteRenderer[26];
        for (int i = 0; i < 26; i++)
        {
            reel1Icon[i] = Reel1Icon[i].GetComponent<SpriteRenderer>();
            reel1Icon[i].color = white;
        }

        reel2Icon = new SpriteRenderer[26];
        for (int i = 0; i < 26; i++)
        {
            reel2Icon[i] = Reel2Icon[i].GetComponent<SpriteRenderer>();
            reel2Icon[i].color = white;
        }

        reel3Icon = new SpriteRenderer[26];
        for (int i = 0; i < 26; i++)
        {
            reel3Icon[i] = Reel3Icon[i].GetComponent<SpriteRenderer>();
            reel3Icon[i].color = white;
        }

        // The symbol renderers are cached from the public reel arrays by index. Cached entry i
        // belongs to reel1[i], which keeps the two arrays aligned for index-based lookups.
        reel1Fruits = new SpriteRenderer[26];

        for (int i = 0; i < 26; i++)
        {
            reel1Fruits[i] = reel1[i].GetComponent<SpriteRenderer>();
            reel1Fruits[i].color = white;
        }

        reel2Fruits = new SpriteRenderer[26];

        for (int i = 0; i < 26; i++)
        {
            reel2Fruits[i] = reel2[i].GetComponent<SpriteRenderer>();
            reel2Fruits[i].color = white;
        }

        reel3Fruits = new SpriteRenderer[26];

        for (int i = 0; i < 26; i++)
        {
            reel3Fruits[i] = reel3[i].GetComponent<SpriteRenderer>();
            reel3Fruits[i].color = white;
        }

        // The eleven feature trail lamps start dim, matching the nudge lamps. FeatureTrail must
        // have at least 11 elements.
        featureTrail = new Image[11];
        for(int i = 0; i < 11; i++)
        {
            featureTrail[i] = FeatureTrail[i].GetComponent<Image>();
            featureTrail[i].color = redDark;

        }
        // Like the lose text, the trail-held message is hidden by zero alpha rather than disabled.
        trailheldText.color = alphaFull;


        // The ten cash trail lamps start fully lit in (1, 0, 0), unlike the feature trail and
        // nudge lamps, which start dark. CashTrail must have at least 10 elements.
        cashTrailImage = new Image[10];
        for (int i = 0; i < 10; i++)
        {
            cashTrailImage[i] = CashTrail[i].GetComponent<Image>();
            cashTrailImage[i].color = redLight;
        }

        hiloText = HiLoText.GetComponent<Text>();


        // Add plays and options buttons get the brighter redDarkish (0.8), while the hold,
        // collect, auto nudge, hi and lo buttons start at redDark (0.5). The colours are set
        // through each Button's image.
        addPlaysButton.image.color = redDarkish;
        optionsButton.image.color = redDarkish;
        hold1Button.image.color = redDark;
        hold2Button.image.color = redDark;
        hold3Button.image.color = redDark;
        collectButton.image.color = redDark;
        autoNudgeButton.image.color = redDark;
        hiButton.image.color = redDark;
        loButton.image.color = redDark;

    }
}
