/*
 * Each test sets up reels, trail and random draws through the SceneTest helpers, then lands the
 * board on a lamp index or calls StartFeatureBoard. It drives the game with console commands such
 * as start, hold, collect, hi and wait, and checks game states, LCD text, lamp strings and
 * payouts. SeedSoThat takes a condition on the coming Random.Range draws, so a test can fix which
 * lamp lights first or which way a gamble goes. WaitFor and WaitUntil are given a limit in
 * seconds, and their result is asserted, so a state not reached in time fails the test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The feature board (shared/FEATURES.md): each of its 16 features from "StartFeatureAnim" to its
/// payout or end, and the board's other duties.
/// </summary>
public class FeatureBoardTests : SceneTest
{
    /// <summary>
    /// True when all three symbols on the line match, e.g. 3 3 3.
    /// </summary>
    static bool IsLine(int[] line) => line[0] == line[1] && line[1] == line[2];

    [Fact]
    public void Board_AnInvincibleStartRunsTheLightTenMovesToASuperFeature()
    {
        // With 9, below 102, the Cash Trail lamp is left out and the run has 15 lamps.
        GameControllerScript.trail1 = 9;
        // The start draws the spin a win amount, then 100 for invincible; the first lamp lit is 8.
        SeedSoThat(() => UnityEngine.Random.Range(1, 10) > 0 && UnityEngine.Random.Range(1, 101) == 100 && UnityEngine.Random.Range(0, 15) == 8);
        reel.StartFeatureBoard();
        Assert.True(board.invincible);
        Assert.True(WaitUntil(() => board.numberOfMoves == 1, 1));
        // The lit lamp is printed as # at its index, here 8.
        Assert.Equal("........#.......", scene.Lamps("FeatureLight"));

        Assert.True(WaitUntil(() => State != "StartFeatureAnim", 3));
        Assert.Equal(10, board.numberOfMoves);
        Assert.Equal("WinSeriesStart", State);
        // Lamp 8 plus nine more moves is 17, and 17 mod 15 is 2, the Blood Lust lamp whose state
        // is WinSeriesStart.
        Assert.Equal("..#.............", scene.Lamps("FeatureLight"));
        // StartFeature copies invincible into superFeature.
        Assert.True(board.superFeature);
        Assert.True(GameObject.Find("FeatureMusic").GetComponent<AudioSource>().isPlaying);

        // The super Blood Lust banks a total past 50, the plain one past 30.
        Assert.True(WaitFor("AddToBank", 120));
        Assert.True(reel.addToBank > 50);
    }

    [Fact]
    public void Board_RunsTheCashTrailLampOnlyForAnExchangedStepThatCanStillBeGambled()
    {
        // 11 is no exchange and 109 is step 9, the top of the trail. Both fall outside 102 to 108,
        // so the run keeps 15 lamps.
        foreach (int trail1 in new[] { 11, 109 })
        {
            GameControllerScript.trail1 = trail1;
            reel.StartFeatureBoard();
            // With the Cash Trail lamp in the run, this first lamp would end on it.
            SeedSoThat(() => UnityEngine.Random.Range(0, 16) == 6);
            Assert.True(WaitUntil(() => State != "StartFeatureAnim", 3));
            Assert.NotEqual("CashTrail", State);
        }
    }

    [Fact]
    public void SpinAWin_LandsTheReelsOnAWinThatIsPaid()
    {
        BoardLandsOn(0);
        Assert.True(WaitFor("AddToBank", 4));
        Assert.True(IsLine(scene.Line()));
        Assert.True(WaitUntil(() => State != "AddToBank", 4));
        // The payout is picked by the line's symbol, so a line of 2s is expected to pay winValue2.
        Assert.Equal(new[] { reel.winValue1, reel.winValue2, reel.winValue3 }[scene.Line()[0] - 1], GameControllerScript.bank);
    }

    [Fact]
    public void PickAWin_SpinsAgainFromItsFiveSpinsAndCollectTakesTheWin()
    {
        // Cleared first so that the 5 set by StartFeature is what is counted.
        ReelControllerScript.pickAWinSpins = 0;
        BoardLandsOn(1);
        Assert.True(WaitFor("PickAWinChoose", 4));
        // StartFeature sets 5, and the feature's first spin leaves 4.
        Assert.Equal(4, ReelControllerScript.pickAWinSpins);

        // A draw of 1 stops on the line of 1s.
        SeedSoThat(() => UnityEngine.Random.Range(1, 7) == 1);
        Run("start");
        Assert.True(WaitFor("PickAWinChoose", 4));
        Assert.Equal(new[] { 1, 1, 1 }, scene.Line());

        Run("collect");
        Assert.Equal("AddToBank", State);
        Assert.Equal(reel.winValue1, reel.addToBank);
    }

    [Fact]
    public void BloodLust_RunsWinSeriesPastThirtyThenBanksTheTotal()
    {
        BoardLandsOn(2);
        Assert.True(WaitFor("AddToBank", 60));
        Assert.True(reel.addToBank > 30);
    }

    [Fact]
    public void StoppaFruit_StartPaysTheHighlightedSymbol()
    {
        BoardLandsOn(3);
        Assert.Equal("StoppaFruit", State);
        Run("wait 1", "start");
        Assert.Equal("AddToBank", State);
        Assert.True(reel.addToBank > 0);
        Assert.Equal(0, GameControllerScript.trail1);
    }

    [Fact]
    public void SuperHold_HoldsCancelsAndStartChecksTheWin()
    {
        BoardLandsOn(4);
        Assert.Equal("SuperHold", State);
        SetReels(5, 5, 5);
        Run("hold 1", "hold 2", "hold 3", "collect", "wait 2");
        Assert.NotEqual(new[] { 3, 3, 3 }, scene.Line());

        SetReels(5, 5, 5);
        Run("hold 1", "hold 2", "hold 3", "wait 1");
        Assert.Equal(new[] { 3, 3, 3 }, scene.Line());
        Run("start");
        Assert.Equal("AddToBank", State);
        Assert.Equal(reel.winValue3, reel.addToBank);
    }

    [Fact]
    public void ReelSkill_StartStopsTheReels()
    {
        BoardLandsOn(5);
        Assert.Equal("ReelSkill", State);
        Run("wait 1", "start", "wait 0.5");
        Assert.NotEqual("ReelSkill", State);
        int[] stopped = { scene.Position(1), scene.Position(2), scene.Position(3) };
        Run("wait 1");
        Assert.Equal(stopped, new[] { scene.Position(1), scene.Position(2), scene.Position(3) });
    }

    [Fact]
    public void ReelSkill2_StartStopsReelOneThenReelsTwoAndThree()
    {
        BoardLandsOn(6);
        Assert.Equal("ReelSkillv2Start", State);
        // A press between two symbols is taken once the reels stand on whole symbols.
        Assert.True(WaitUntil(() => !OnGrid(1), 1));
        Run("start");
        Assert.True(WaitFor("ReelSkillv2", 1));
        Assert.Equal("STOP THE REELS TO WIN", Lcd);
        Assert.True(OnGrid(1));
        int reel1 = scene.Position(1);
        Assert.True(WaitUntil(() => !OnGrid(2), 1));
        Run("start");
        Assert.True(WaitUntil(() => !State.Contains("ReelSkill"), 1));
        Assert.Equal(reel1, scene.Position(1));
        Assert.True(OnGrid(1) && OnGrid(2) && OnGrid(3));
    }

    [Fact]
    public void SkillCash_AStopPastEightClimbsAndALowStopPaysTheLevelReached()
    {
        // Set beforehand so the 1 asserted next proves StartFeature's reset.
        reel.skillCashWinAmount = 5;
        BoardLandsOn(7);
        Assert.Equal("SkillCash", State);
        Assert.Equal(1, reel.skillCashWinAmount);

        Assert.True(WaitUntil(() => reel.skillCashCount > 8, 12));
        Run("start");
        Assert.Equal("SkillCashWinPause", State);
        // A stop past eight climbs one level, from 1 to 2.
        Assert.Equal(2, reel.skillCashWinAmount);

        Assert.True(WaitFor("SkillCash", 2));
        Run("start");
        Assert.Equal("AddToBank", State);
        // A low stop at level 2 pays winValue2.
        Assert.Equal(reel.winValue2, reel.addToBank);
    }

    [Fact]
    public void SkillCash_ALowStopWithNothingReachedEndsTheFeatureThroughTrailToIdle()
    {
        BoardLandsOn(7);
        // These are set after the board lands, so their clearing is done by the feature's end.
        // TrailToIdle resets stepToNearestWin itself. The test expects nudgingUpAndDown to be
        // cleared by the idle path it calls.
        reel.skillCashWinAmount = 0;
        board.stepToNearestWin = true;
        reel.nudgingUpAndDown = true;
        Run("start", "wait 1");
        Assert.Equal("Idle", State);
        Assert.Equal((0, false, false), (GameControllerScript.trail1, board.stepToNearestWin, reel.nudgingUpAndDown));
        // TrailToIdle zeroes trail1 before CheckTrailLights, so all 11 trail lamps go dark.
        Assert.Equal("...........", scene.Lamps("FeatureTrail"));
        Assert.Equal("Reel", GameControllerScript.currentCanvas);
    }

    [Fact]
    public void HiddenCash_EachReelHidesOneToThreePoundsAndHoldPicksOne()
    {
        BoardLandsOn(8);
        Assert.Equal("HiddenCash", State);
        Assert.Equal("PICK A REEL!", Lcd);
        Assert.True(Panel("CoffinFeatureCanvas").enabled);
        // Random.Range(1, 4) excludes 4, so each reel holds 1, 2 or 3.
        Assert.All(new[] { ReelControllerScript.hiddenCash1, ReelControllerScript.hiddenCash2, ReelControllerScript.hiddenCash3 }, cash => Assert.InRange(cash, 1, 3));

        // Reels 1 and 3 get different amounts, so the 3 paid shows that hold 3 picked reel 3.
        ReelControllerScript.hiddenCash1 = 1;
        ReelControllerScript.hiddenCash3 = 3;
        Run("hold 3");
        Assert.Equal("AddToBank", State);
        Assert.Equal(3, reel.addToBank);
    }

    [Fact]
    public void TwoWayNudges_StartPicksTheAmountAndCollectTakesThem()
    {
        BoardLandsOn(9);
        Assert.Equal("TwoWayNudgesStart", State);
        Run("start");
        Assert.Equal("TwoWayNudgesGamble", State);
        Run("collect");
        Assert.Equal("Nudges", State);
        Assert.Equal(reel.twoWayNudgesAmount + 2, GameControllerScript.nudges);
        Assert.True(reel.nudgingUpAndDown);
        Assert.True(GameObject.Find("NudgeMusic").GetComponent<AudioSource>().isPlaying);

        // Used up, they end: a later nudge goes one way again.
        SetReels(2, 5, 8);
        GameControllerScript.nudges = 1;
        Run("hold 1", "wait 0.5");
        Assert.StartsWith("Idle", State);
        Assert.False(reel.nudgingUpAndDown);
    }

    [Fact]
    public void NearestWin_NudgesToTheNearestWinAndPaysIt()
    {
        // 3 3 3 is 2 nudges down and 1 1 1 is 30, the target of an earlier auto nudge.
        SetReels(5, 14, 16);
        SetPrivate("autoNudgeAmount", 1);
        BoardLandsOn(10);
        Assert.True(WaitFor("AddToBank", 10));
        Assert.Equal(new[] { 3, 3, 3 }, scene.Line());
        Assert.Equal(reel.winValue3, reel.addToBank);
        // The flag is expected to be cleared once the win is paid.
        Assert.False(board.stepToNearestWin);
    }

    [Fact]
    public void NearestWin_CountsOneWayThoughAnEarlierTwoWayWinWasGambledAndExchanged()
    {
        // 2 6 3 nudges down to 4 4 4; counted both ways it would go up to 2 2 2.
        SetReels(2, 6, 3);
        reel.nudgingUpAndDown = true;
        BoardLandsOn(10);
        Assert.True(WaitFor("AddToBank", 10));
        Assert.Equal(new[] { 4, 4, 4 }, scene.Line());
    }

    [Fact]
    public void NudgeTimer_GivesFiveTimedNudgesAndAWinPays()
    {
        BoardLandsOn(11);
        // Update turns NudgeTimer into Nudges on the next frame.
        Run("wait 0.1");
        Assert.Equal("Nudges", State);
        Assert.Equal(5, GameControllerScript.nudges);
        Assert.True(board.nudgeTimerBool);
        // Set by Timer.StartTimer in StartFeature.
        Assert.True(TimerScript.isRunning);
        Assert.Equal("NUDGE TIMER: ", Lcd);

        SetReels(4, 5, 5);
        Run("hold 1", "wait 0.5");
        Assert.Equal("AddToBank", State);
        Assert.Equal(reel.winValue3, reel.addToBank);
        // AddToBank is not one of nudgeTimerStates, so Update calls StopNudgeTimer.
        Assert.False(board.nudgeTimerBool);
    }

    [Fact]
    public void NudgeTimer_RunningOutEndsTheNudges()
    {
        BoardLandsOn(11);
        // Nine seconds is expected to outlast the timer, so EndNudgeTimer clears the nudges, stops
        // the nudge music and goes idle.
        Run("wait 9");
        Assert.Equal("Idle", State);
        Assert.Equal(0, GameControllerScript.nudges);
        Assert.False(board.nudgeTimerBool);
        Assert.False(GameObject.Find("NudgeMusic").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void NudgeTimer_UsedUpEndsTheTimerSoALaterNudgeIsNotTimed()
    {
        BoardLandsOn(11);
        SetReels(2, 5, 8);
        GameControllerScript.nudges = 1;
        Run("hold 1", "wait 0.5");
        // Once the last nudge takes the game out of nudgeTimerStates, Update stops and resets the
        // timer.
        Assert.False(board.nudgeTimerBool);
        Assert.False(TimerScript.isRunning);

        GameControllerScript.nudges = 2;
        State = "Nudges";
        Run("wait 0.1");
        // With the timer ended, nudges show as ordinary ones, not as NUDGE TIMER.
        Assert.Equal("NUDGES: 2", Lcd);
    }

    [Fact]
    public void MoneyPicker_FlashesCashEachSecondAndStartBanksTheThree()
    {
        BoardLandsOn(12);
        Assert.Equal("CashFlash", State);
        Assert.True(Panel("MoneyPickerFeatureCanvas").enabled);
        Run("wait 2.1");
        // The picker starts at 12 and loses one a second, so 2.1 s leaves 10.
        Assert.Equal(10, board.featurePickerAmount);
        // Each amount follows a £ sign on the LCD, e.g. "£2 £1 £3" gives 2, 1 and 3.
        int[] amounts = Lcd.Split('£').Skip(1).Select(a => int.Parse(a.Trim())).ToArray();
        Run("start");
        Assert.Equal("AddToBank", State);
        Assert.Equal(amounts.Sum(), reel.addToBank);
    }

    [Fact]
    public void MoneyPicker_RunningOutBanksTheThree()
    {
        BoardLandsOn(12);
        // Thirteen seconds covers all 12 flashes.
        Assert.True(WaitFor("AddToBank", 13));
        // Three amounts of £1 to £3 each sum to 3 to 9.
        Assert.InRange(reel.addToBank, 3, 9);
    }

    [Fact]
    public void RandomNudges_StartSetsOneToFiveNudgesThatEndWithoutRestartingTheTrail()
    {
        // StartFeature empties trail1 whatever was passed here. The Idle reached at the end shows
        // the board did not start again.
        BoardLandsOn(13, 104);
        Assert.Equal("RandomNudges", State);
        Assert.Equal("RANDOM NUDGES", Lcd);
        SetReels(2, 8, 13);
        Run("wait 1", "start");
        Assert.Equal("Nudges", State);
        Assert.InRange(GameControllerScript.nudges, 1, 5);

        while (GameControllerScript.nudges > 0)
        {
            Run("hold 1", "wait 0.5");
        }
        Run("wait 2");
        Assert.StartsWith("Idle", State);
    }

    [Fact]
    public void SkillNudges_StartTakesTheNudgesShowing()
    {
        BoardLandsOn(14);
        Assert.Equal("SkillNudges", State);
        Assert.Equal("SKILL NUDGES", Lcd);
        Run("wait 1.1");
        int showing = GameControllerScript.nudges;
        // Five nudge lamps, lit at the number showing, e.g. 3 gives "..#..".
        Assert.Equal(new string('.', showing - 1) + "#" + new string('.', 5 - showing), scene.Lamps("NudgesImage"));
        Run("start");
        Assert.Equal("Nudges", State);
        Assert.Equal(showing, GameControllerScript.nudges);
    }

    [Fact]
    public void CashTrail_FromAnExchangeGamblesOnStartAndCollectPays()
    {
        HeldSpin(5, 5, 5);
        // HeldSpin and a forced hi win are expected to exchange into a trail1 within 102 to 108.
        // That brings Cash Trail into a 16-lamp run.
        SetPrivate("hiLoNumber", 1);
        Run("hi", "wait 2", "start");
        // superFeature is copied from invincible at the feature start, so clearing it keeps the
        // Cash Trail plain.
        board.invincible = false;
        // A first lamp of 6 moves nine on to index 15, the last lamp, Cash Trail.
        SeedSoThat(() => UnityEngine.Random.Range(0, 16) == 6);
        Assert.True(WaitUntil(() => State != "StartFeatureAnim", 3));
        Assert.Equal("CashTrail", State);
        Run("wait 0.1");
        Assert.Equal("GAMBLE", reel.startButtonText.text);

        SeedSoThat(() => UnityEngine.Random.Range(1, 101) > 40);
        Run("start");
        // Read after the forced win of the gamble, the cash trail is expected to stand at step 5.
        Assert.Equal(5, Private("cashTrail"));
        Run("collect");
        Assert.Equal("AddToBank", State);
        // Collect at step 5 pays winValue5.
        Assert.Equal(reel.winValue5, reel.addToBank);
    }

    [Fact]
    public void CashRepeat_FollowsABoardWinAndStartAcceptsOrRefuses()
    {
        BoardLandsOn(8);
        ReelControllerScript.hiddenCash2 = 2;
        // Paying 2 in AddToBank on the FeatureBoard canvas, with no repeat yet set, makes Update
        // record a cash repeat of 2.
        Run("hold 2", "wait 0.1");
        Assert.True(GameControllerScript.cashRepeat);
        Assert.Equal(2, GameControllerScript.cashRepeatValue);
        Assert.True(WaitFor("CashRepeat", 4));
        Run("wait 0.5");
        Assert.Contains(Lcd.Trim(), new[] { "REPEAT", "NO" });

        SeedSoThat(() => UnityEngine.Random.Range(1, 101) > 50);
        Run("start");
        Assert.Equal("CashRepeatWinPause", State);
        Assert.True(WaitFor("CashRepeat", 5));
        // 2 from the hidden cash plus 2 from the accepted repeat.
        Assert.Equal(4, GameControllerScript.bank);
        // A repeat's own payout finds cashRepeat already set, so the value is not replaced.
        Assert.Equal(2, GameControllerScript.cashRepeatValue);

        SeedSoThat(() => UnityEngine.Random.Range(1, 101) <= 50);
        Run("start");
        Assert.Equal("Idle", State);
        Assert.False(GameControllerScript.cashRepeat);
    }

    [Fact]
    public void AddingToBank_FillsTheCashPotAndTheSpinGoesOn()
    {
        reel.cashBankBool = true;
        State = "Idle";
        Run("start", "wait 0.1");
        // One AddingToBank call adds addingToBank once, here 0.2, to a pot that started empty.
        Assert.Equal(0.2f, board.cashBank);
        Assert.Equal("Spinning", State);
        Assert.True(WaitUntil(() => State != "Spinning", 4));
    }

    [Fact]
    public void FruitLadder_DimsToTheCashTrailStepAndFollowsAHiLoWin()
    {
        HeldSpin(5, 5, 5);
        // Full alpha marks the lit ladder step and 0.2 the dimmed ones, as set through
        // SetTransparency.
        Assert.Equal(1f, scene.Get<Image>("Orange1").color.a);
        Assert.Equal(0.2f, scene.Get<Image>("Plum1").color.a);
        Assert.Equal(0.2f, scene.Get<Image>("Cherry1").color.a);

        SetPrivate("hiLoNumber", 1);
        Run("hi", "wait 2");
        // The hi win moves the lit step from orange to plum.
        Assert.Equal(1f, scene.Get<Image>("Plum1").color.a);
        Assert.Equal(0.2f, scene.Get<Image>("Orange1").color.a);
    }
}
