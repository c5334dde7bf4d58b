using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The feature board. ReelControllerScript.StartFeatureBoard shows it and sets "StartFeatureAnim";
/// the board then runs a light along its feature lamps and starts the feature it lands on. It also
/// ends the nudge timer, pays the jackpot once its animation has played, fills the cash pot and
/// offers the cash repeat.
/// </summary>
public class TrailControllerScript : MonoBehaviour
{

    public ReelControllerScript reelController;

    public GameControllerScript gameController;

    /// <summary>
    /// One lamp per feature, in the order of featureStates. Lit is red light and unlit red dark, as
    /// the reel lamps.
    /// </summary>
    public GameObject[] FeatureLight;
    private Image[] featureLight;

    //Set by ReelControllerScript as the board starts:
    public float featureStartTimer;
    public int featureStartAnimCount;
    public int numberOfMoves;
    public int addingToTrailCounter;
    public int randomNumber;
    public bool invincible;

    //Features:
    public bool superFeature;
    public bool nudgeTimerBool;
    public bool stepToNearestWin;
    public int featurePickerAmount;

    //Cash pot, paid by a line of 9s:
    public float addingToBank;
    public float cashBank;

    /// <summary>
    /// The state each lamp's feature starts in: Spin a Win, Pick a Win, Blood Lust, Stoppa Fruit,
    /// Super Hold, Reel Skill, Reel Skill 2, Skill Cash, Hidden Cash, Two Way Nudges, Nearest Win,
    /// Nudge Timer, Money Picker, Random Nudges, Skill Nudges and, last, Cash Trail.
    /// </summary>
    private string[] featureStates = { "SpinAWinStart", "PickAWinStart", "WinSeriesStart", "StoppaFruit", "SuperHold", "ReelSkill", "ReelSkillv2Start", "SkillCash",
        "HiddenCash", "TwoWayNudgesStart", "StepToNearestWinStart", "NudgeTimer", "CashFlash", "RandomNudges", "SkillNudges", "CashTrail" };

    private string[] nudgeTimerStates = { "NudgeTimer", "Nudges", "Nudging1", "Nudging2", "Nudging3" };

    private int litFeature;

    /// <summary>
    /// Seconds between two moves of the board light. The ten moves take 2 s, longer than the reels
    /// take to spin round for a feature start.
    /// </summary>
    private float boardMoveTime = 0.2f;

    /// <summary>
    /// The jackpot nudge animation brings each reel round to symbol 10 in under 9 s; the jackpot is
    /// paid once it has run this long.
    /// </summary>
    private float jackpotAnimLength = 10f;

    private Color redDark = new Color(0.5f, 0, 0);
    private Color redLight = new Color(1, 0, 0);

    void Start()
    {
        featureLight = new Image[FeatureLight.Length];
        for (int i = 0; i < FeatureLight.Length; i++)
        {
            featureLight[i] = FeatureLight[i].GetComponent<Image>();
        }
        ClearFeatureLights();
    }

    void Update()
    {
        if (GameControllerScript.gameState == "StartFeatureAnim")
        {
            featureStartTimer = featureStartTimer + Time.deltaTime;
            if (featureStartTimer > boardMoveTime)
            {
                featureStartTimer = 0;
                // Only an exchange (trail1 of 100 or more) keeps its hi/lo step in the cash trail,
                // so only then is the last lamp, Cash Trail, in the run: for steps 2 to 8, which
                // can still be gambled (step 9 tops the trail).
                int lamps = featureLight.Length;
                if (GameControllerScript.trail1 < 102 || GameControllerScript.trail1 > 108)
                {
                    lamps = lamps - 1;
                }
                // randomNumber decides the invincible start alone; the first lamp has its own draw.
                if (numberOfMoves == 0)
                {
                    litFeature = Random.Range(0, lamps);
                }
                else
                {
                    litFeature = (litFeature + 1) % lamps;
                }
                ClearFeatureLights();
                featureLight[litFeature].color = redLight;
                SoundEffectsHelper.Instance.BoardMoveSound();
                numberOfMoves++;
                addingToTrailCounter--;
                if (addingToTrailCounter <= 0)
                {
                    StartFeature();
                }
            }
        }

        if (GameControllerScript.gameState == "NudgeTimer")
        {
            GameControllerScript.gameState = "Nudges";
        }

        if (GameControllerScript.gameState == "CashFlash")
        {
            reelController.cashFlash();
        }

        // The timer's nudges are used up and the game has gone to idle on its own, so the timer
        // ends too; a later ordinary nudge is then not taken for a timed one.
        if (nudgeTimerBool && System.Array.IndexOf(nudgeTimerStates, GameControllerScript.gameState) < 0)
        {
            StopNudgeTimer();
        }

        if (GameControllerScript.gameState == "JackpotAnim" && GameControllerScript.jackpotTimer > jackpotAnimLength)
        {
            reelController.addToBank = reelController.winValue10;
            GameControllerScript.jackpotRepeat = true;
            GameControllerScript.gameState = "AddToBank";
        }

        // The first cash win of a board feature may be repeated. The jackpot has its own repeat,
        // and a repeat's own payout starts no other.
        if (GameControllerScript.gameState == "AddToBank" && GameControllerScript.currentCanvas == "FeatureBoard" && !GameControllerScript.cashRepeat && !GameControllerScript.jackpotRepeat)
        {
            GameControllerScript.cashRepeat = true;
            GameControllerScript.cashRepeatValue = reelController.addToBank;
        }
    }

    /// <summary>
    /// Starts the feature on the lit lamp, which stays lit. The rare invincible board start gives
    /// the super version of the features that have one.
    /// </summary>
    void StartFeature()
    {
        superFeature = invincible;
        SoundEffectsHelper.Instance.PlayFeatureMusic();
        // The trail is spent on the board, so a nudge feature's trail check cannot start it again.
        GameControllerScript.trail1 = 0;
        reelController.CheckTrailLights();

        switch (featureStates[litFeature])
        {
            case "PickAWinStart":
                ReelControllerScript.pickAWinSpins = 5;
                break;
            case "ReelSkill":
                reelController.reelSkillStarted = true;
                reelController.reelSkillStopped = false;
                reelController.reelSkillCount = 0;
                break;
            case "ReelSkillv2Start":
                reelController.reelSkillStopped = false;
                reelController.reelSkillCount = 0;
                break;
            case "SkillCash":
                reelController.skillCashWinAmount = 1;
                reelController.skillCashCount = 0;
                reelController.skillCashSpeed = 1;
                reelController.skillCashTimer = 0;
                reelController.skillCashMovingUp = true;
                break;
            case "HiddenCash":
                // Each reel hides £1 to £3.
                ReelControllerScript.hiddenCash1 = Random.Range(1, 4);
                ReelControllerScript.hiddenCash2 = Random.Range(1, 4);
                ReelControllerScript.hiddenCash3 = Random.Range(1, 4);
                reelController.HiddenCash();
                gameController.ShowCoffinFeatureCanvas();
                break;
            case "StepToNearestWinStart":
                stepToNearestWin = true;
                GameControllerScript.nudges = 0;
                // The last auto nudge's target is stale: the best win is worked out afresh.
                reelController.CheckBestWin();
                break;
            case "NudgeTimer":
                nudgeTimerBool = true;
                GameControllerScript.nudges = 5;
                reelController.Timer.StartTimer();
                SoundEffectsHelper.Instance.PlayNudgesMusic();
                break;
            case "CashFlash":
                featurePickerAmount = 12;
                gameController.ShowMoneyPickerFeatureCanvas();
                break;
            case "RandomNudges":
                GameControllerScript.nudges = 1;
                reelController.lcdText.text = "RANDOM NUDGES";
                break;
            case "SkillNudges":
                GameControllerScript.nudges = 1;
                reelController.lcdText.text = "SKILL NUDGES";
                break;
        }

        GameControllerScript.gameState = featureStates[litFeature];
    }

    /// <summary>
    /// Collect while gambling the two-way nudges takes them: nudges that go up or down, whichever
    /// is nearer a win.
    /// </summary>
    public void CollectTwoWayNudges()
    {
        if (GameControllerScript.gameState == "TwoWayNudgesGamble")
        {
            reelController.SetTwoWayNudgesAmount();
            reelController.nudgingUpAndDown = true;
            SoundEffectsHelper.Instance.StopGambleMusic();
            SoundEffectsHelper.Instance.PlayNudgesMusic();
            GameControllerScript.gameState = "Nudges";
        }
    }

    public void ClearFeatureLights()
    {
        for (int i = 0; i < featureLight.Length; i++)
        {
            featureLight[i].color = redDark;
        }
    }

    /// <summary>
    /// Ends a feature that pays nothing: the trail is emptied and the game goes back to idle.
    /// </summary>
    public void TrailToIdle()
    {
        GameControllerScript.trail1 = 0;
        reelController.CheckTrailLights();
        nudgeTimerBool = false;
        stepToNearestWin = false;
        reelController.GoToIdleNoHoldNudges();
    }

    /// <summary>
    /// The nudge timer ran out: the nudges left are lost and the game goes back to idle.
    /// </summary>
    public void EndNudgeTimer()
    {
        StopNudgeTimer();
        reelController.clearNudges();
        SoundEffectsHelper.Instance.StopNudgesMusic();
        reelController.GoToIdleNoHoldNudges();
    }

    private void StopNudgeTimer()
    {
        nudgeTimerBool = false;
        reelController.Timer.StopTimer();
        reelController.Timer.ResetTimer();
    }

    /// <summary>
    /// Called each frame in "AddToCashBank": adds addingToBank to the cash pot, then the spin goes
    /// on.
    /// </summary>
    public void AddingToBank()
    {
        cashBank = cashBank + addingToBank;
        GameControllerScript.gameState = "Spinning";
    }
}
