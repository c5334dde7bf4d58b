/*
 * Tests drive the fruit machine scene through the SceneTest base: Run feeds it text commands such
 * as "start", "hold 2", "wait 2" or "press Handler", State reads or forces the reel's state, and
 * SetPrivate and Private reach its private fields. Most tests jump straight to the state under
 * test, run a few commands and check the static GameControllerScript values, open panels, texts
 * and the log in output. Restart reloads the scene from what was saved in PlayerPrefs, so tests
 * that call it check what survives a save. One test runs the built program as its own process,
 * feeding commands on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/JOBS.md (the feature board's are in FeatureBoardTests).</summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// A fresh scene opens on the start screen in unlimited mode, counts its first open and shows
    /// no panel; later opens of 2, 4, 6 and 20 each show one panel.
    /// </summary>
    [Fact]
    public void Start_LoadsTheSavedGameAndCountsOpens()
    {
        Assert.Equal("StartScreen", State);
        Assert.Equal("GAME MODE: UNLIMITED", scene.Get<Text>("ModeText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("AppOpens"));
        Assert.Empty(scene.OpenPanels());

        PlayerPrefs.SetFloat("Bank", 12);
        PlayerPrefs.SetInt("Plays", 7);
        // AppOpens is set one below the wanted count because Restart counts the open again, so
        // writing 1 gives a second open that shows MoreGamesCanvas.
        foreach ((int open, string panel) in new[] { (2, "MoreGamesCanvas"), (4, "RateMyAppCanvas"), (6, "FBLikeCanvas"), (20, "MoreGamesCanvas") })
        {
            PlayerPrefs.SetInt("AppOpens", open - 1);
            Restart();
            Assert.Equal(new[] { panel }, scene.OpenPanels());
        }
        // Bank and plays were written before the first Restart and are still the loaded values
        // after the last one.
        Assert.Equal(12, GameControllerScript.bank);
        Assert.Equal(7, GameControllerScript.plays);
    }

    /// <summary>
    /// Start takes one play, and the reels stop one after another, ending with every symbol on the
    /// grid.
    /// </summary>
    [Fact]
    public void Spin_TakesAPlayStopsTheReelsInOrderAndChecksTheLine()
    {
        Run("start");
        Assert.Equal("Spinning", State);
        Assert.Equal(19, GameControllerScript.plays);

        int[] lastMove = new int[4];
        int[] before = { 0, scene.Position(1), scene.Position(2), scene.Position(3) };
        // Steps single frames until the state leaves Spinning, keeping the last frame in which
        // each reel moved; index 0 of both arrays is unused so reels are numbered from 1.
        for (int frame = 1; State == "Spinning"; frame++)
        {
            PlayerLoop.Frame();
            for (int r = 1; r <= 3; r++)
            {
                if (scene.Position(r) != before[r]) lastMove[r] = frame;
                before[r] = scene.Position(r);
            }
        }
        // A strict order of last moves shows reel 1 settled before reel 2, and reel 2 before reel
        // 3.
        Assert.True(lastMove[1] < lastMove[2] && lastMove[2] < lastMove[3]);
        Assert.NotEqual("Spinning", State);

        // The bounce ends with every symbol back on the 100-unit grid.
        Run("wait 1");
        Assert.True(OnGrid(3));
    }

    /// <summary>
    /// A line of three 5s lights the third cash trail lamp, which is step 3 of the trail.
    /// </summary>
    [Fact]
    public void LineWin_GamblesHiLoAndCollectPaysTheStep()
    {
        HeldSpin(5, 5, 5);
        Assert.Equal("CashTrailHiLo", State);
        Assert.Equal("COLLECT OR GAMBLE", Lcd);
        Assert.Equal("..#.......", scene.Lamps("CashTrail"));

        // With the number forced to 1 the gamble made by hold 2 wins and moves the trail from step
        // 3 to step 4, and start turns into EXCHANGE.
        SetPrivate("hiLoNumber", 1);
        Run("hold 2", "wait 2");
        Assert.Equal("CashTrailHiLo", State);
        Assert.Equal(4, Private("cashTrail"));
        Assert.Equal("EXCHANGE", reel.startButtonText.text);

        // Collecting at step 4 pays winValue4 into the bank and returns to Idle.
        Run("collect", "wait 4");
        Assert.Equal(reel.winValue4, GameControllerScript.bank);
        Assert.Equal("Idle", State);
    }

    [Fact]
    public void HiLo_LosesOnTheWrongGuessAndStepTenStartsTheJackpot()
    {
        HeldSpin(5, 5, 5);
        // A hi guess against a forced 12 loses, shows LOSE and clears every trail lamp.
        SetPrivate("hiLoNumber", 12);
        Run("hi", "wait 2");
        Assert.Equal("LOSE", Lcd);
        Assert.Equal("..........", scene.Lamps("CashTrail"));

        HeldSpin(25, 22, 18);
        Assert.Equal(9, Private("cashTrail"));
        SetPrivate("hiLoNumber", 12);
        // A lo guess against 12 wins from step 9, and reaching step 10 starts the jackpot
        // animation.
        Run("lo", "wait 2");
        Assert.Equal("JackpotAnim", State);
    }

    [Fact]
    public void HiLo_IsFairBelowStepFourAndMostWinsAreRerolledAwayFromStepEight()
    {
        // Indexed by the step itself, so the array needs nine slots to hold index 8.
        int[] wins = new int[9];
        foreach (int step in new[] { 3, 8 })
        {
            for (int gamble = 0; gamble < 40; gamble++)
            {
                // Each gamble resets the step, the number and the state, so one result cannot
                // carry into the next.
                SetPrivate("cashTrail", step);
                SetPrivate("hiLoNumber", 6);
                State = "CashTrailHiLo";
                Run("hi");
                // The hi reel spins until the state moves on; a win is counted when the trail went
                // up exactly one step.
                Assert.True(WaitUntil(() => State != "HiLoSpinningReel", 2));
                wins[step] += (int)Private("cashTrail") == step + 1 ? 1 : 0;
            }
        }
        // A fair hi from 6 wins 6 in 11 (a tie is drawn again); at step 8, 95 in 100 wins are rerolled.
        Assert.InRange(wins[3], 14, 30);
        // Over 40 gambles the fair step expects about 40 × 6/11 ≈ 22 wins, hence the range 14 to
        // 30; step 8 expects about 40 × 6/11 × 5/100 ≈ 1.1, hence 0 to 8.
        Assert.InRange(wins[8], 0, 8);
    }

    [Fact]
    public void Exchange_TradesTheHiLoStepForTheFeatureBoard()
    {
        // A won hi from 1 leaves the trail at step 4, and start then exchanges it: the feature
        // trail is set to 104 and the feature board follows a second later.
        HeldSpin(5, 5, 5);
        SetPrivate("hiLoNumber", 1);
        Run("hi", "wait 2", "start");
        Assert.Equal(104, GameControllerScript.trail1);
        Assert.Equal("StartFeatureAnim", State);
        Run("wait 1");
        Assert.Equal("FeatureBoard", GameControllerScript.currentCanvas);
    }

    [Fact]
    public void Jackpot_AnimatesThenPaysWinValue10AndOffersTheRepeat()
    {
        // Three 14s go straight to the jackpot, which is still animating after 9 s with 10s on the
        // line.
        HeldSpin(14, 14, 14);
        Assert.Equal("JackpotAnim", State);
        Run("wait 9");
        Assert.Equal("JackpotAnim", State);
        Assert.Equal(new[] { 10, 10, 10 }, scene.Line());

        // The payout of winValue10 is in the bank by the time the repeat offer appears, within 8
        // s.
        Assert.True(WaitFor("JackpotRepeat", 8));
        Assert.Equal(reel.winValue10, GameControllerScript.bank);
        Run("wait 1");
        // The LCD alternates between the two words, so either may be showing at the moment it is
        // read.
        Assert.Contains(Lcd.Trim(), new[] { "REPEAT", "NO" });

        // Seeds the random source so that the next draw from 1 to 100 is over 80, the case that
        // grants the repeat and goes back to the jackpot.
        SeedSoThat(() => UnityEngine.Random.Range(1, 101) > 80);
        Run("start");
        Assert.Equal("JackpotAnim", State);
    }

    [Fact]
    public void Jackpot_RefusedRepeatGoesBackToTheReelsSavesAndShowsTheSharePanel()
    {
        // Enters the jackpot from the skill cash pause rather than from a reel line, allowing up
        // to 30 s to reach the repeat offer.
        BoardLandsOn(7);
        reel.skillCashWinAmount = 9;
        State = "SkillCashWinPause";
        Assert.True(WaitFor("JackpotRepeat", 30));
        // A draw of 80 or less refuses the repeat: back to Idle on the reel canvas with only the
        // share panel open, and the jackpot win saved.
        SeedSoThat(() => UnityEngine.Random.Range(1, 101) <= 80);
        Run("start", "wait 1");
        Assert.Equal("Idle", State);
        Assert.Equal("Reel", GameControllerScript.currentCanvas);
        Assert.Equal(new[] { "FBShareJPCanvas" }, scene.OpenPanels());

        Restart();
        Assert.Equal(reel.winValue10, GameControllerScript.bank);
    }

    [Fact]
    public void Jackpot_WithNoPlaysLeftShowsTheSharePanel()
    {
        // With one play left the jackpot spin is the last, so the share panel is shown at game
        // over.
        GameControllerScript.plays = 1;
        HeldSpin(14, 14, 14);
        Assert.True(WaitFor("GameOver", 20));
        Assert.True(Panel("FBShareJPCanvas").enabled);
    }

    [Fact]
    public void Holds_HoldCancelAndKeepTheHeldReel()
    {
        // In IdleHold a hold press sets its reel's flag and collect cancels it; a held reel keeps
        // its position through the next spin.
        State = "IdleHold";
        Run("hold 1");
        Assert.True(reel.hold1);
        Run("collect");
        Assert.False(reel.hold1);

        int held = scene.Position(2);
        Run("hold 2", "start");
        Assert.True(WaitUntil(() => State != "Spinning", 4));
        Assert.Equal(held, scene.Position(2));
    }

    [Fact]
    public void ThreeHoldsInARowOnOneValue_GiveAnAutoWin()
    {
        // Faking a run of holds on value 4 makes the next two holds plus start an auto win; the
        // line then reads 4s although the reels were set to 3, 3 and 20.
        SetPrivate("holdsInARow", 3);
        SetPrivate("holdingValue1", 4);
        SetPrivate("holdingValue2", 4);
        SetReels(3, 3, 20);
        State = "IdleHold";
        Run("hold 1", "hold 2", "start");
        Assert.Equal("AutoWinStart", State);
        Assert.True(WaitFor("CashTrailHiLo", 5));
        Assert.Equal(new[] { 4, 4, 4 }, scene.Line());
    }

    [Fact]
    public void AHoldAfterNudges_GivesAnAutoWin()
    {
        // With a hold already counted and the after-nudges flag on, start alone gives an auto win
        // on the stored value 6.
        SetPrivate("holding", 1);
        SetPrivate("autoWinAfterNudgesValue", 6);
        reel.autoWinAfterNudgesBool = true;
        State = "IdleHold";
        Run("start");
        Assert.True(WaitFor("CashTrailHiLo", 5));
        Assert.Equal(new[] { 6, 6, 6 }, scene.Line());
    }

    [Fact]
    public void Nudges_NudgeAReelThenAutoNudgeToTheBestWin()
    {
        // One nudge moves reel 1 from 3 to 4, costs one of the three nudges and shows the rest on
        // the LCD.
        SetReels(3, 5, 5);
        GameControllerScript.nudges = 3;
        State = "Nudges";
        Run("hold 1", "wait 1");
        Assert.Equal(4, scene.Position(1));
        Assert.Equal(2, GameControllerScript.nudges);
        Assert.Equal("NUDGES: 2", Lcd);

        // The auto command spends the nudges itself and ends on a line of 3s.
        Run("auto");
        Assert.True(WaitFor("CashTrailHiLo", 3));
        Assert.Equal(new[] { 3, 3, 3 }, scene.Line());
    }

    [Fact]
    public void FeatureTrail_ColumnOnePointsFillTheTrailAndStartTheBoard()
    {
        // This spin puts the feature trail at 9; after 5.5 s nine of the eleven lamps are lit and
        // the feature board canvas is enabled.
        HeldSpin(1, 21, 9);
        Assert.True(WaitFor("TrailAnim", 3));
        Assert.Equal(9, GameControllerScript.trail1);
        Run("wait 5.5");
        Assert.Equal("#########..", scene.Lamps("FeatureTrail"));
        Assert.Equal("StartFeatureAnim", State);
        Assert.True(Panel("FeatureBoardCanvas").enabled);
    }

    [Fact]
    public void HeldTrail_IsKeptOverTheNextSpinAndOtherwiseCleared()
    {
        // A held trail keeps its value when the next spin starts; without the hold start resets it
        // to 0.
        GameControllerScript.trail1 = 3;
        reel.trailHeld = 1;
        State = "Idle";
        Run("start");
        Assert.Equal(3, GameControllerScript.trail1);

        Assert.True(WaitFor("Idle", 5));
        GameControllerScript.trail1 = 3;
        reel.trailHeld = 0;
        Run("start");
        Assert.Equal(0, GameControllerScript.trail1);
    }

    [Fact]
    public void TrailStoppa_StartStopsTheLampAndTheTrailCountsUpToIt()
    {
        // After half a second a random stop is stored; start makes the trail count up to it.
        GameControllerScript.trail1 = 4;
        State = "TrailStoppa";
        Run("wait 0.5");
        int picked = (int)Private("trailStoppaRandom");
        Run("start");
        Assert.Equal("AddToTrailStoppa", State);
        Assert.True(WaitUntil(() => State != "AddToTrailStoppa", 3));
        Assert.Equal(picked, GameControllerScript.trail1);

        // At 10 the fixed pick of 9 lies behind the trail: the trail stays and starts the feature.
        GameControllerScript.trail1 = 10;
        State = "TrailStoppa";
        Run("wait 0.5", "start");
        Assert.True(WaitUntil(() => State != "AddToTrailStoppa", 3));
        // Comparing a tuple checks the state and the trail in one assertion.
        Assert.Equal(("StartTrailAnim", 10), (State, GameControllerScript.trail1));
    }

    [Fact]
    public void AddPlays_MovesAPoundAPlayFromTheBankUpToTen()
    {
        // Ten plays cost 10 from the bank of 15, leaving 5, and the state returns to Idle within a
        // second.
        GameControllerScript.bank = 15;
        GameControllerScript.plays = 0;
        State = "Idle";
        Run("addplays");
        Assert.Equal("AddingPlays", State);
        Run("wait 1");
        Assert.Equal(10, GameControllerScript.plays);
        Assert.Equal(5, GameControllerScript.bank);
        Assert.Equal("Idle", State);
    }

    [Fact]
    public void GameOver_InChallengeShowsTheScoreAndKeepsTheHighScoreOverARestart()
    {
        // In challenge mode a bank of 40 at game over is the score and a new high score; after
        // Restart the mode is kept, and a lower bank of 10 shows the saved 40.
        Run("press ChangeModeToChallenge");
        GameControllerScript.bank = 40;
        GameControllerScript.plays = 0;
        State = "GoToGameOver";
        Run("wait 0.1");
        Assert.True(Panel("ChallengeGameOverCanvas").enabled);
        Assert.Equal("You scored: £40", scene.Get<Text>("GameOverBankText").text);
        Assert.Equal("New High Score! £40", scene.Get<Text>("GameOverHighScoreText").text);

        Restart();
        Assert.Equal("GAME MODE: CHALLENGE", scene.Get<Text>("ModeText").text);
        GameControllerScript.bank = 10;
        State = "GoToGameOver";
        Run("wait 0.1");
        Assert.Equal("Current High Score: £40", scene.Get<Text>("GameOverHighScoreText").text);
    }

    [Fact]
    public void GameOver_InUnlimitedOffersAddPlaysWhileTheBankHoldsMoney()
    {
        // In unlimited mode any money in the bank offers to add plays; at 0 the plain game over
        // panel shows.
        GameControllerScript.bank = 5;
        State = "GoToGameOver";
        Run("wait 0.1");
        Assert.Equal(new[] { "AddPlaysCanvas" }, scene.OpenPanels());

        Run("press HideAddPlays");
        GameControllerScript.bank = 0;
        State = "GoToGameOver";
        Run("wait 0.1");
        Assert.Equal(new[] { "UnlimitedGameOverCanvas" }, scene.OpenPanels());
    }

    [Fact]
    public void Modes_ResetPlaysAndBankAndAreSaved()
    {
        GameControllerScript.bank = 30;
        GameControllerScript.plays = 3;
        Run("press ChangeModeToChallenge");
        // Choosing challenge gives mode 1, 20 plays and an empty bank, saved as GameMode 1;
        // unlimited saves 2 and opens the add plays panel.
        Assert.Equal((1, 20, 0f), (GameControllerScript.gameModeInt, GameControllerScript.plays, GameControllerScript.bank));
        Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
        Assert.Equal("GAME MODE: CHALLENGE", scene.Get<Text>("ModeText").text);
        Assert.False(scene.Get<Image>("AddPlaysButton").enabled);

        Run("press ChangeModeToUnlimited");
        Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
        Assert.True(Panel("AddPlaysCanvas").enabled);
    }

    [Fact]
    public void Panels_OpenAndCloseByTheirHandlers()
    {
        foreach (string panel in new[] { "Credits", "Instructions", "WinTable", "MoreGames", "AddPlays", "GameOverChallenge", "GameOverUnlimited", "FBLikeCanvas", "FBShareJPCanvas", "FBShareEruptionCanvas", "FBShareHelpCanvas" })
        {
            // Handler names map to canvases: names ending in Canvas stay as they are,
            // "GameOverChallenge" drops its eight-letter prefix to give "ChallengeGameOverCanvas",
            // and "Credits" becomes "CreditsCanvas".
            string canvas = panel.EndsWith("Canvas") ? panel : panel.StartsWith("GameOver") ? panel.Substring(8) + "GameOverCanvas" : panel + "Canvas";
            Run("press Show" + panel);
            // The canvas name is the assertion message, so a failure says which panel broke.
            Assert.True(Panel(canvas).enabled, canvas);
            Run("press Hide" + panel);
            Assert.False(Panel(canvas).enabled, canvas);
        }
    }

    [Fact]
    public void SaveAndLoad_KeepEverySavedValueOverARestart()
    {
        // SaveGame, the sound command and a direct PlayerPrefs write all persist through Restart,
        // which also counts a second open; the share button shows because the help was already
        // seen.
        GameControllerScript.bank = 25;
        GameControllerScript.plays = 8;
        GameControllerScript.totalSpins = 12;
        GameControllerScript.shownFBShareHelp = 1;
        scene.gameController.showAdCounter = 44;
        scene.gameController.SaveGame();
        Run("sound off");
        PlayerPrefs.SetFloat("HighScore", 60);

        Restart();
        Assert.Equal((25f, 8, 12, 0, 1, 44f, 60f), (GameControllerScript.bank, GameControllerScript.plays, GameControllerScript.totalSpins,
            GameControllerScript.sounds, GameControllerScript.shownFBShareHelp, scene.gameController.showAdCounter, GameControllerScript.highScore));
        Assert.Equal(2, scene.gameController.appOpens);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(scene.Get<Image>("FBShareButton").enabled);
    }

    [Fact]
    public void StartProgram_PlaysASpinAndKeepsItsSaveInAFileOverARestart()
    {
        // The program sits beside the tests; deleting its save file makes the first run start from
        // nothing.
        string program = Path.Combine(AppContext.BaseDirectory, "FruitMachine.dll");
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));

        // A bad number is a typing mistake; the screen's other texts and the music show. The seed keeps
        // the spin a plain loss, ended less than 3 s before the timer starts, so idle has not hidden it yet.
        string first = RunProgram(program, "wait x\nseed\nseed 1\nstart\nwait 3\npress StartTimer\npress PlayNudgesMusic\nwait 1\nquit\n");
        Assert.Contains("Camera rect: x 0, y 0.1, width 1, height 0.8", first);
        // Splitting on the text and getting three pieces means the command list was printed
        // exactly twice.
        Assert.Equal(3, first.Split("commands: start").Length);
        Assert.Contains("[Spinning] LCD \"\" | plays 19", first);
        Assert.Contains("ModeText \"GAME MODE: UNLIMITED\"", first);
        Assert.Contains("TimerText \"7:", first);
        Assert.Contains("| music: NudgeMusic", first);

        // A second run that only quits starts from the saved file, still showing 19 plays.
        string second = RunProgram(program, "quit\n");
        Assert.Contains("[StartScreen] LCD \"\" | plays 19", second);
    }

    static string RunProgram(string program, string input)
    {
        // Runs the program through dotnet with both standard streams redirected.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + program + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process process = Process.Start(start);
        process.StandardInput.Write(input);
        // Closing input after writing the whole script gives the program end of input once its
        // commands run out.
        process.StandardInput.Close();
        // Output is read to the end before waiting for exit, so a full output buffer cannot block
        // the child while the test waits.
        string printed = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return printed;
    }

    [Fact]
    public void Sound_ToggleMuteAndTheSoundsAndMusicPlay()
    {
        // Played sounds are logged as "Sound: name"; with sound off none is logged, and MuteSound
        // flips the volume between 0 and 1.
        Run("press BlipSound");
        Assert.Contains("Sound: blipSound", output.ToString());
        Run("sound off");
        Assert.Equal((0f, 0), (AudioListener.volume, PlayerPrefs.GetInt("Sounds")));
        Run("press HoldSound");
        Assert.DoesNotContain("Sound: holdSound", output.ToString());
        Run("sound on", "press MuteSound");
        Assert.Equal(0, AudioListener.volume);
        Run("press MuteSound");
        Assert.Equal(1, AudioListener.volume);

        AudioSource nudgeMusic = GameObject.Find("NudgeMusic").GetComponent<AudioSource>();
        Run("press PlayNudgesMusic");
        Assert.True(nudgeMusic.isPlaying);
        Run("press StopNudgesMusic");
        Assert.False(nudgeMusic.isPlaying);
    }

    [Fact]
    public void Links_OpenTheirUrls()
    {
        // Each link is logged as an OpenURL line, and pressing RateMyApp also closes its panel.
        Run("press ShowRateMyAppCanvas", "press RateMyApp", "press QuabeTroLink", "press PrivacyPolicy", "press FacebookLink");
        string printed = output.ToString();
        Assert.Contains("OpenURL: market://details?id=", printed);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/dev?id=", printed);
        Assert.Contains("privacy_policy", printed);
        Assert.Contains("OpenURL: https://www.facebook.com/", printed);
        Assert.False(Panel("RateMyAppCanvas").enabled);
    }

    [Fact]
    public void Ads_ShowOnceTheCounterPassesHundredAndSpinsWaitTillThen()
    {
        // At 101 start shows the ad instead of spinning; at 100 the spin adds 4, reaching 104, and
        // once the ad shows the counter is 0 in memory and in PlayerPrefs.
        scene.gameController.showAdCounter = 101;
        Run("start");
        Assert.Equal("StartScreen", State);

        scene.gameController.showAdCounter = 100;
        Run("start");
        Assert.Equal(104, scene.gameController.showAdCounter);
        Assert.True(WaitUntil(() => output.ToString().Contains("Ad: shown"), 5));
        Assert.Equal(0, scene.gameController.showAdCounter);
        Assert.Equal(0, PlayerPrefs.GetFloat("ShowAdCounter"));

        // The spin that passes 100 may be the last play: the ad comes at game over too.
        foreach (string waiting in new[] { "GameOver", "StartScreen" })
        {
            // On the game over and start screens a counter over 100 shows the ad within 0.1 s.
            scene.gameController.showAdCounter = 101;
            State = waiting;
            Run("wait 0.1");
            Assert.Equal(0, scene.gameController.showAdCounter);
        }
    }

    [Fact]
    public void ShareHelp_ShowsTheFirstTimeTheBankPasses199AfterAPayout()
    {
        // A payout of 5 onto 195 takes the bank to 200, past 199, which opens the help panel,
        // enables the share button and stores the flag as 1.
        GameControllerScript.bank = 195;
        reel.addToBank = 5;
        State = "AddToBank";
        Assert.True(WaitFor("Idle", 4));
        Assert.True(Panel("FBShareHelpCanvas").enabled);
        Assert.True(scene.Get<Image>("FBShareButton").enabled);
        Assert.Equal(1, GameControllerScript.shownFBShareHelp);
    }

    [Fact]
    public void Facebook_LoginSharesAndInviteAreLogged()
    {
        GameControllerScript.bank = 12;
        Run("press FBlogin", "press ShareBank", "press ShareJackot", "press ShareEruption", "press Invite");
        string printed = output.ToString();
        Assert.Contains("Debug.Log: FB is logged in", printed);
        Assert.Contains("FB.API: GET /me?fields=first_name", printed);
        Assert.Contains("FB.API: GET /me/picture?type=square&height=128&width=128", printed);
        Assert.Contains("Debug.Log: no Graph API server", printed);
        Assert.Contains("FB.ShareLink: I won £12 on", printed);
        // Split gives one more piece than matches, so subtracting 1 counts three successful
        // shares.
        Assert.Equal(3, printed.Split("Debug.Log: Share success").Length - 1);
        Assert.Contains("Debug.Log: Success on Invite", printed);
    }

    [Fact]
    public void PayMenu_PaysForTheTypedProductAndLogsTheUnpaidResult()
    {
        // Paying for the typed product logs a purchase of one unit and then the unpaid error
        // response.
        Run("pay coins");
        Assert.Contains("FB.Canvas.Pay: purchaseitem 1 x coins", output.ToString());
        Assert.Contains("Debug.Log: Error Response: unpaid", output.ToString());
    }

    [Fact]
    public void Timer_CountsDownEightSecondsAndTimesOut()
    {
        // After 1 s of the 8 s timer the text starts with 7; 8 s later it has timed out and reads
        // 0:000.
        Text text = scene.Get<Text>("TimerText");
        scene.timer.ResetTimer();
        scene.timer.StartTimer();
        Run("wait 1");
        Assert.True(text.enabled);
        Assert.StartsWith("7:", text.text);
        Run("wait 8");
        Assert.True(scene.timer.timeOut);
        Assert.Equal("0:000", text.text);
    }

    [Fact]
    public void ScreenFit_LetterboxesNarrowScreensAndFitsWideOnesToThreeByFour()
    {
        Rect narrow = scene.Get<Camera>("Camera").rect;
        // Rounding to three places removes float noise from the 0.1 and 0.8 of the letterbox.
        Assert.Equal((0f, 0.1f, 1f, 0.8f), (narrow.x, (float)Math.Round(narrow.y, 3), narrow.width, (float)Math.Round(narrow.height, 3)));

        (Screen.width, Screen.height) = (1920, 1080);
        Restart();
        (Screen.width, Screen.height) = (1080, 2400);
        // The rect was fitted at Restart on a 1920 × 1080 screen: a 3:4 width of 1080 × 3/4 = 810
        // is 810/1920 ≈ 0.422 of the screen, centred at (1 − 0.422)/2 ≈ 0.289.
        Rect wide = scene.Get<Camera>("Camera").rect;
        Assert.Equal((0.289f, 0f, 0.422f, 1f), ((float)Math.Round(wide.x, 3), wide.y, (float)Math.Round(wide.width, 3), wide.height));
    }

    [Fact]
    public void CanvasFades_TakeTheReelCanvasToTheBoardAndBack()
    {
        // Two seconds fade all three feature canvases fully in and disable the reel canvas;
        // showing the reel canvas brings it back with no panel open.
        Run("press ShowFeatureBoardCanvas", "press ShowCoffinFeatureCanvas", "press ShowMoneyPickerFeatureCanvas", "wait 2");
        Assert.Equal("FeatureBoard", GameControllerScript.currentCanvas);
        Assert.False(Panel("ReelCanvas").enabled);
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { "FeatureBoardCanvasGroup", "CoffinFeatureCanvasGroup", "MoneyPickerFeatureCanvasGroup" }.Select(g => scene.Get<CanvasGroup>(g).alpha));

        Run("press ShowReelCanvas", "wait 1");
        Assert.Equal("Reel", GameControllerScript.currentCanvas);
        Assert.True(Panel("ReelCanvas").enabled);
        Assert.Empty(scene.OpenPanels());
    }
}
