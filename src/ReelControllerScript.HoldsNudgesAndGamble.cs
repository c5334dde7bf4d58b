/*
 * Runs the hold, nudge, jackpot and hi-lo gamble features of the three-reel machine, handing
 * control from step to step through the shared string GameControllerScript.gameState. Several
 * methods act only when that string holds a given state, and finish by writing the next one. Three
 * static tables give, for each of 26 stops per reel, a symbol value in column 0 and a flag in
 * column 1. The checks read these tables at tempReel1Pos, tempReel2Pos and tempReel3Pos, which
 * UpdateTempReelPositions refreshes. Auto nudges alternate between AutoNudgeCheck and AutoNudge
 * until each reel shows autoNudgeAmount. Each correct hi-lo guess raises cashTrail one rung, and
 * reaching 10 starts the jackpot, which parks every reel at position 14 and then nudges them until
 * each shows 10.
 */
using UnityEngine; 
using UnityEngine.UI; 
 
public partial class ReelControllerScript : MonoBehaviour 
{ 
    /// <summary>
    /// Each row is one stop of reel 1. Column 0 is the symbol value that is compared across reels,
    /// and column 1 is a flag that autoWinAfterNudgesCheckValue tests for 1. The table has 26 rows,
    /// so tempReel1Pos must stay within 0..25.
    /// </summary>
    public static int[,] reel1Array = new int[,] { { 7, 0}, { 2, 3 }, {1, 0}, {4,0 },{1,2},{3,0},{4,0},{7,0},
    {8,0},{6,0},{3,0},{5,1},{2,0},{6,0},{10,0},{1,2},{5,0},{8,0},{4,3},{1,0},{3,0},{2,0},{5,0},{2,0},{3,1},{9,0}}; 

    /// <summary>
    /// Same two-column layout and 26 rows as reel1Array, read at tempReel2Pos. Row 14 holds the
    /// value 10, as it does in the other two tables, and 10 is the value JackpotNudgeCheck stops a
    /// reel on.
    /// </summary>
    public static int[,] reel2Array = new int[,] {
        {7,0},{2,0},{1,1},{4,0},{1,0},{3,2},{2,0},{5,0},{8,0},
        {6,0},{4,0},{8,0},{3,2},{1,0},{10,0},{3,1},{5,0},{2,0},{7,0},
        {2,0},{5,0},{4,3},{9,0},{3,0},{6,3},{1,0}
    }; 

    /// <summary>
    /// Same layout for reel 3, read at tempReel3Pos.
    /// </summary>
    public static int[,] reel3Array = new int[,] {
        { 7,0},{2,0},{6,0},{4,0},{1,0},{3,2},{5,0},{3,0},{8,0},{6,3},{1,0},
        {5,0},{4,2},{2,0},{10,0},{1,1},{5,0},{3,0},{9,0},{3,3},{8,0},{2,0},{7,0},
        {4,0},{2,1},{1,0}
    }; 
    
    public static int bonusReel = 3; 
    public static int pickAWinSpins = 5; 
    public static int hiddenCash1 = 1; 
    public static int hiddenCash2 = 2; 
    public static int hiddenCash3 = 3; 
 
    /// <summary>
    /// Reads the temp positions without refreshing them, so UpdateTempReelPositions must run before
    /// this. The checks run in order and a later hit overwrites an earlier one, so a reel 2/reel 3
    /// pair beats the other symbol pairs. If nothing matches, autoWinAfterNudgesValue keeps its
    /// previous value. Example: stops 0, 0 and 2 show 7, 7 and 6, so the value becomes 7.
    /// </summary>
    public void autoWinAfterNudgesCheckValue() { 
        if (reel1Array[tempReel1Pos,0] == reel2Array[tempReel2Pos,0]) { 
            autoWinAfterNudgesValue = reel1Array[tempReel1Pos, 0]; 
        }        
        if (reel1Array[tempReel1Pos, 0] == reel3Array[tempReel3Pos, 0]) { 
            autoWinAfterNudgesValue = reel1Array[tempReel1Pos, 0]; 
        }        
        if (reel2Array[tempReel2Pos,0] == reel3Array[tempReel3Pos,0]) { 
            autoWinAfterNudgesValue = reel2Array[tempReel2Pos, 0]; 
        } 
         
        // These run after the symbol checks, so two reels whose column-1 flag is 1 give 100
        // whatever symbols are showing.
        if (reel1Array[tempReel1Pos, 1] == 1 && reel2Array[tempReel2Pos, 1] == 1) { 
            autoWinAfterNudgesValue = 100; 
        }         
        if (reel1Array[tempReel1Pos, 1] == 1 && reel3Array[tempReel3Pos, 1] == 1) { 
            autoWinAfterNudgesValue = 100; 
        }         
        if (reel2Array[tempReel2Pos, 1] == 1 && reel3Array[tempReel3Pos, 1] == 1) { 
            autoWinAfterNudgesValue = 100; 
        } 
    } 
 
    /// <summary>
    /// Records a symbol only when exactly two reels are held and those two show the same value.
    /// holdsInARow 1, 2 or 3 chooses which of holdingValue1..3 receives it. With one or three reels
    /// held, or holdsInARow outside 1..3, nothing changes. Example: hold1 and hold3 set,
    /// holdsInARow 2, reels 1 and 3 both on 4 gives holdingValue2 = 4.
    /// </summary>
    public void Check3HoldsValues() { 
        UpdateTempReelPositions(); 
        if (hold1 && hold2 && !hold3 && holdsInARow == 1 && reel1Array[tempReel1Pos, 0] == reel2Array[tempReel2Pos, 0]) { 
            holdingValue1 = reel1Array[tempReel1Pos, 0]; 
        } 
        if (hold1 && hold2 && !hold3 && holdsInARow == 2 && reel1Array[tempReel1Pos, 0] == reel2Array[tempReel2Pos, 0]) { 
            holdingValue2 = reel1Array[tempReel1Pos, 0]; 
        } 
        if (hold1 && hold2 && !hold3 && holdsInARow == 3 && reel1Array[tempReel1Pos, 0] == reel2Array[tempReel2Pos, 0]) { 
            holdingValue3 = reel1Array[tempReel1Pos, 0]; 
        } 
 
        if (hold1 && !hold2 && hold3 && holdsInARow == 1 && reel1Array[tempReel1Pos, 0] == reel3Array[tempReel3Pos, 0]) { 
            holdingValue1 = reel1Array[tempReel1Pos, 0]; 
        } 
        if (hold1 && !hold2 && hold3 && holdsInARow == 2 && reel1Array[tempReel1Pos, 0] == reel3Array[tempReel3Pos, 0]) { 
            holdingValue2 = reel1Array[tempReel1Pos, 0]; 
        } 
        if (hold1 && !hold2 && hold3 && holdsInARow == 3 && reel1Array[tempReel1Pos, 0] == reel3Array[tempReel3Pos, 0]) { 
            holdingValue3 = reel1Array[tempReel1Pos, 0]; 
        } 
 
        if (!hold1 && hold2 && hold3 && holdsInARow == 1 && reel2Array[tempReel2Pos, 0] == reel3Array[tempReel3Pos, 0]) { 
            holdingValue1 = reel2Array[tempReel2Pos, 0]; 
        } 
        if (!hold1 && hold2 && hold3 && holdsInARow == 2 && reel2Array[tempReel2Pos, 0] == reel3Array[tempReel3Pos, 0]) { 
            holdingValue2 = reel2Array[tempReel2Pos, 0]; 
        } 
        if (!hold1 && hold2 && hold3 && holdsInARow == 3 && reel2Array[tempReel2Pos, 0] == reel3Array[tempReel3Pos, 0]) { 
            holdingValue3 = reel2Array[tempReel2Pos, 0]; 
        } 
    } 
 
    /// <summary>
    /// Enables the button image and its label together so the two never show apart.
    /// </summary>
    public void ShowAddPlaysButton() { 
        addPlaysButton.image.enabled = true; 
        addPlaysText.enabled = true; 
    } 
 
    public void HideAddPlaysButton() { 
        addPlaysButton.image.enabled = false; 
        addPlaysText.enabled = false; 
    } 
 
    /// <summary>
    /// Only accepted from the idle, game-over and start-screen states. While AddingPlays is active
    /// a second press fails this test, so previousGameState is not overwritten with AddingPlays.
    /// </summary>
    public void AddPlays() { 
        if (GameControllerScript.gameState == "Idle" || GameControllerScript.gameState == "IdleHold" || GameControllerScript.gameState == "GameOver" 
            || GameControllerScript.gameState == "StartScreen") { 
            // Play can resume after game over only if the bank still holds money.
            if (GameControllerScript.bank > 0 && GameControllerScript.gameState == "GameOver") { 
                canStart = true; 
            } 
            // Stored before the state changes so the state that was active before adding plays is
            // kept.
            GameControllerScript.previousGameState = GameControllerScript.gameState; 
             
            addingPlaysCount = 10; 
            SoundEffectsHelper.Instance.InsertCoinSound(); 
            GameControllerScript.gameState = "AddingPlays"; 
            gameController.HideAddPlays(); 
        } 
    } 
 
    /// <summary>
    /// Resets the hold streak and the three values Check3HoldsValues fills.
    /// </summary>
    public void Clear3Holds() { 
        holdsInARow = 0; 
        holdingValue1 = 0; 
        holdingValue2 = 0; 
        holdingValue3 = 0; 
    } 
 
    /// <summary>
    /// Puts every super-hold reel back to position 1, nudging down and unheld, with the timer at
    /// zero and the pause cleared.
    /// </summary>
    public void SuperHoldResetVariables() { 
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
    } 
 
    /// <summary>
    /// Acts only in TwoWayNudgesStart: it draws the nudge prize for the gamble and moves the game
    /// on to TwoWayNudgesGamble.
    /// </summary>
    public void StopTwoWayNudges() { 
        if (GameControllerScript.gameState == "TwoWayNudgesStart") { 
            SoundEffectsHelper.Instance.PlayGambleMusic(); 
            lcdText.text = "COLLECT OR GAMBLE"; 
            // The integer Range gives 1..100 inclusive. Every threshold the draw reaches
            // overwrites the one before, so 1-4 give 1, 5-9 give 2, 10-29 give 3, 30-49 give 4,
            // 50-69 give 5, 70-89 give 6, 90-94 give 7 and 95-100 give 8. Example: a draw of 72
            // gives 6.
            twoWayNudgesRandom = UnityEngine.Random.Range(1, 101); 
            if (twoWayNudgesRandom < 5) { 
                twoWayNudgesAmount = 1; 
            } 
            if (twoWayNudgesRandom >= 5) { 
                twoWayNudgesAmount = 2; 
            } 
            if (twoWayNudgesRandom >= 10) { 
                twoWayNudgesAmount = 3; 
            } 
            if (twoWayNudgesRandom >= 30) { 
                twoWayNudgesAmount = 4; 
            } 
            if (twoWayNudgesRandom >= 50) { 
                twoWayNudgesAmount = 5; 
            } 
            if (twoWayNudgesRandom >= 70) { 
                twoWayNudgesAmount = 6; 
            } 
            if (twoWayNudgesRandom >= 90) { 
                twoWayNudgesAmount = 7; 
            } 
            if (twoWayNudgesRandom >= 95) { 
                twoWayNudgesAmount = 8; 
            } 
            GameControllerScript.gameState = "TwoWayNudgesGamble"; 
        } 
    } 
 
    /// <summary>
    /// Turns the prize level into a nudge count. Levels 0..8 give the level plus 2, level 9 gives
    /// 20, and any other level leaves nudges unchanged. Example: level 6 gives 8 nudges.
    /// </summary>
    public void SetTwoWayNudgesAmount() { 
        if (twoWayNudgesAmount == 0) { 
            GameControllerScript.nudges = 2; 
        } 
        if (twoWayNudgesAmount == 1) { 
            GameControllerScript.nudges = 3; 
        } 
        if (twoWayNudgesAmount == 2) { 
            GameControllerScript.nudges = 4; 
        } 
        if (twoWayNudgesAmount == 3) { 
            GameControllerScript.nudges = 5; 
        } 
        if (twoWayNudgesAmount == 4) { 
            GameControllerScript.nudges = 6; 
        } 
        if (twoWayNudgesAmount == 5) { 
            GameControllerScript.nudges = 7; 
        } 
        if (twoWayNudgesAmount == 6) { 
            GameControllerScript.nudges = 8; 
        } 
        if (twoWayNudgesAmount == 7) { 
            GameControllerScript.nudges = 9; 
        } 
        if (twoWayNudgesAmount == 8) { 
            GameControllerScript.nudges = 10; 
        } 
        if (twoWayNudgesAmount == 9) { 
            GameControllerScript.nudges = 20; 
        } 
    } 
 
    /// <summary>
    /// Marks all three reels as still moving and hands over to the check step. It does nothing
    /// outside Nudges, or when no target symbol is set.
    /// </summary>
    public void StartAutoNudge() { 
        if (GameControllerScript.gameState == "Nudges" && autoNudgeAmount != 0) { 
            autoNudgeButton.image.color = redDark; 
            autoNudge1Bool = true; 
            autoNudge2Bool = true; 
            autoNudge3Bool = true; 
            GameControllerScript.gameState = "AutoNudgeCheck"; 
        } 
    } 
 
    /// <summary>
    /// Stops every reel that already shows autoNudgeAmount. The flags are only ever cleared here,
    /// so a reel that has landed stays stopped for the rest of the auto nudge.
    /// </summary>
    public void AutoNudgeCheck() { 
        UpdateTempReelPositions(); 
         
        spinSpeed = 10; 
        if (autoNudgeAmount == reel1Array[tempReel1Pos, 0]) { 
            autoNudge1Bool = false; 
        } 
        if (autoNudgeAmount == reel2Array[tempReel2Pos, 0]) { 
            autoNudge2Bool = false; 
        } 
        if (autoNudgeAmount == reel3Array[tempReel3Pos, 0]) { 
            autoNudge3Bool = false; 
        } 
 
        // Once all three reels have landed, the win is scored. The feature variant is used when
        // the trail asked for a step to the nearest win, and that request is cleared so it applies
        // once.
        if (!autoNudge1Bool && !autoNudge2Bool && !autoNudge3Bool) { 
             
            if (trailController.stepToNearestWin) { 
                CheckWinFromFeature(); 
                trailController.stepToNearestWin = false; 
            } else { 
                CheckWin(); 
            } 
        } 
        else { 
            // The counters restart from zero so that AutoNudge moves each unfinished reel a full
            // nudgeLength steps.
            currentSpin1 = 0; 
            currentSpin2 = 0; 
            currentSpin3 = 0; 
            GameControllerScript.gameState = "AutoNudge"; 
        } 
 
    } 
 
    /// <summary>
    /// Steps each unfinished reel one move per call, in its autoNudgingDown direction, until that
    /// reel's counter reaches nudgeLength. One nudge therefore takes nudgeLength calls; with
    /// nudgeLength 5, a reel moves on five calls and then waits.
    /// </summary>
    public void AutoNudge() { 
 
        if (autoNudge1Bool) { 
            if (currentSpin1 < nudgeLength) { 
                if (autoNudgingDown1) { 
                    MoveReel1(); 
                } else { 
                    MoveReel1Up(); 
                } 
                currentSpin1++; 
            } 
        } else { 
            // A stopped reel is pinned at nudgeLength so it does not hold back the all-done test
            // below.
            currentSpin1 = nudgeLength; 
        } 
        if (autoNudge2Bool) { 
            if (currentSpin2 < nudgeLength) { 
                if (autoNudgingDown2) { 
                    MoveReel2(); 
                } else { 
                    MoveReel2Up(); 
                } 
                currentSpin2++; 
            } 
        } else { 
            currentSpin2 = nudgeLength; 
        } 
        if (autoNudge3Bool) { 
            if (currentSpin3 < nudgeLength) { 
                if (autoNudgingDown3) { 
                    MoveReel3(); 
                } else { 
                    MoveReel3Up(); 
                } 
                currentSpin3++; 
            } 
        } else { 
            currentSpin3 = nudgeLength; 
        } 
 
        // When every reel has finished its nudge, control goes back to the check step to test the
        // symbols again.
        if (currentSpin1 == nudgeLength && currentSpin2 == nudgeLength && currentSpin3 == nudgeLength) { 
            GameControllerScript.gameState = "AutoNudgeCheck"; 
        } 
    } 
 
    /// <summary>
    /// Works in two phases. While jackpotAnimStarted is set, each reel is moved until its position
    /// is 14, and all of this happens inside one call. After that, each call steps the reels as
    /// AutoNudge does, with reel 2 moving up and reels 1 and 3 moving down.
    /// </summary>
    public void JackpotNudgeAnimation() { 
        if (jackpotAnimStarted) { 
            // Each loop runs until the position equals 14 exactly, so MoveReel1 has to land on 14
            // for the loop to end.
            while (reel1Position != 14) { 
                MoveReel1(); 
            } 
            while (reel2Position != 14) { 
                MoveReel2(); 
            } 
            while (reel3Position != 14) { 
                MoveReel3(); 
            } 
 
            // This test always holds once the three loops above have finished, so the first phase
            // ends in the same call that parks the reels.
            if (reel1Position == 14f && reel2Position == 14f && reel3Position == 14) { 
                jackpotAnimStarted = false; 
                autoNudgingDown1 = true; 
                autoNudgingDown2 = false; 
                autoNudgingDown3 = true; 
                autoNudge1Bool = true; 
                autoNudge2Bool = true; 
                autoNudge3Bool = true; 
                spinSpeed = 10; 
            } 
        } else { 
            // Counts time spent in the nudging phase, which JackpotNudgeCheck compares against one
            // second.
            JackpotNudgeAnimationTimer += Time.deltaTime; 
 
            if (autoNudge1Bool) { 
                if (currentSpin1 < nudgeLength) { 
                    if (autoNudgingDown1) { 
                        MoveReel1(); 
                    } else { 
                        MoveReel1Up(); 
                    } 
                    currentSpin1++; 
                } 
            } else { 
                currentSpin1 = nudgeLength; 
            } 
            if (autoNudge2Bool) { 
                if (currentSpin2 < nudgeLength) { 
                    if (autoNudgingDown2) { 
                        MoveReel2(); 
                    } else { 
                        MoveReel2Up(); 
                    } 
                    currentSpin2++; 
               } 
            } else { 
                currentSpin2 = nudgeLength; 
            } 
            if (autoNudge3Bool) { 
                if (currentSpin3 < nudgeLength) { 
                    if (autoNudgingDown3) { 
                        MoveReel3(); 
                    } else { 
                        MoveReel3Up(); 
                    } 
                    currentSpin3++; 
                } 
            } else { 
                currentSpin3 = nudgeLength; 
            } 
 
            // When all reels finish a nudge, the symbols are checked and the counters are reset
            // for the next nudge.
            if (currentSpin1 == nudgeLength && currentSpin2 == nudgeLength && currentSpin3 == nudgeLength) { 
                JackpotNudgeCheck(); 
            } 
        } 
    } 
 
    /// <summary>
    /// For the first second no reel is stopped, so the reels keep nudging whatever they show. After
    /// that, each reel that shows 10 stops. The counters are reset on every call, so reels still
    /// moving begin another nudge. Once all three have stopped, each call pins their counters at
    /// nudgeLength, which brings control straight back here.
    /// </summary>
    public void JackpotNudgeCheck() { 
        UpdateTempReelPositions(); 
        if (JackpotNudgeAnimationTimer > 1f) { 
            if (reel1Array[tempReel1Pos, 0] == 10) { 
                autoNudge1Bool = false; 
            } 
            if (reel2Array[tempReel2Pos, 0] == 10) { 
                autoNudge2Bool = false; 
            } 
            if (reel3Array[tempReel3Pos, 0] == 10) { 
                autoNudge3Bool = false; 
            } 
        } 
        currentSpin1 = 0; 
        currentSpin2 = 0; 
        currentSpin3 = 0; 
    } 
 
    /// <summary>
    /// Resets cashTrail and the spin counters, counts the jackpot and sets JackpotAnim, so
    /// JackpotNudgeAnimation starts in its parking phase.
    /// </summary>
    public void StartJackpot() { 
        SoundEffectsHelper.Instance.StopFeatureMusic(); 
        currentSpin1 = 0; 
        currentSpin2 = 0; 
        currentSpin3 = 0; 
        cashTrail = 0; 
        jackpotAnimStarted = true; 
        autoNudgingDown1 = true; 
        autoNudgingDown2 = false; 
        autoNudgingDown3 = true; 
        // The parking phase ignores these flags; JackpotNudgeAnimation sets them true once all
        // reels sit at 14.
        autoNudge1Bool = false; 
        autoNudge2Bool = false; 
        autoNudge3Bool = false; 
        spinSpeed = 10; 
        GameControllerScript.gameState = "JackpotAnim"; 
        jackpotWonBool = true; 
        GameControllerScript.totalJackpots += 1; 
        SoundEffectsHelper.Instance.JackpotSound(); 
    } 
 
    /// <summary>
    /// The integer Range gives 1..12, which is then shown as text.
    /// </summary>
    public void SpinningHiLo() { 
        hiLoNumber = UnityEngine.Random.Range(1, 13); 
        hiloText.text = "" + hiLoNumber; 
    } 
 
    /// <summary>
    /// A guess wins only on a strict change, so equal numbers lose. Example: previous 5, guess Hi,
    /// new number 5 means a loss. A win raises cashTrail by one; reaching 10 starts the jackpot,
    /// and any lower rung waits in CashTrailHiLoStart with the button relabelled EXCHANGE.
    /// </summary>
    public void CheckHiLoWin() { 
        if (gambleHi) { 
            if (hiLoNumber > previousHiLoNumber) { 
                cashTrail += 1; 
                // Gamble music is stopped before StartJackpot, which stops only the feature music.
                if (cashTrail == 10) { 
                    SoundEffectsHelper.Instance.StopGambleMusic(); 
                    StartJackpot(); 
                } else { 
                    SoundEffectsHelper.Instance.WinCashTrailSound(); 
                    exchangeActive = true; 
                    startButtonText.text = "EXCHANGE"; 
                    GameControllerScript.gameState = "CashTrailHiLoStart"; 
                } 
            } else { 
                    // On a loss every rung goes dark and cashTrail drops to 0, so FruitsCashTrail
                    // then dims all fruit rows.
                    for (int i = 0; i < 10; i++) { 
                    cashTrailImage[i].color = redDark; 
                } 
                cashTrail = 0; 
                FruitsCashTrail(); 
                loseText.color = redLight; 
                SoundEffectsHelper.Instance.StopGambleMusic(); 
                SoundEffectsHelper.Instance.LoseSound(); 
                GoToIdleNoHoldNudges(); 
                // This is written after GoToIdleNoHoldNudges, so it replaces any text that call
                // puts on lcdText.
                lcdText.text = "LOSE"; 
            } 
        } 
        // This mirrors the branch above for a Lo guess, where only a strictly lower number wins.
        if (!gambleHi) { 
            if (hiLoNumber < previousHiLoNumber) { 
                cashTrail += 1; 
                if (cashTrail == 10) { 
                    SoundEffectsHelper.Instance.StopGambleMusic(); 
                    StartJackpot(); 
                } else { 
                    SoundEffectsHelper.Instance.WinCashTrailSound(); 
                    exchangeActive = true; 
                    startButtonText.text = "EXCHANGE"; 
                    GameControllerScript.gameState = "CashTrailHiLoStart"; 
                } 
            } else { 
                for (int i = 0; i < 10; i++) { 
                    cashTrailImage[i].color = redDark; 
                }
                cashTrail = 0; 
                FruitsCashTrail(); 
                loseText.color = redLight; 
                SoundEffectsHelper.Instance.StopGambleMusic(); 
                SoundEffectsHelper.Instance.LoseSound(); 
                GoToIdleNoHoldNudges(); 
                lcdText.text = "LOSE"; 
            } 
        } 
    } 
 
    /// <summary>
    /// Acts only in CashTrailHiLo. It records a Hi guess, keeps the number now showing as the one
    /// to beat, and starts the hi-lo reel spinning.
    /// </summary>
    public void GambleHi() { 
        if (GameControllerScript.gameState == "CashTrailHiLo") { 
            for (int i = 0; i < 10; i++) { 
                cashTrailImage[i].color = redDark; 
            }
            // The rung lit is cashTrail minus one, so cashTrail must be at least 1 here. Example:
            // cashTrail 3 lights image 2.
            cashTrailTemp = cashTrail; 
            cashTrailTemp = cashTrailTemp - 1; 
            cashTrailImage[cashTrailTemp].color = redLight; 
            FruitsCashTrail(); 
            loseText.color = alphaFull; 
            gambleHi = true; 
            previousHiLoNumber = hiLoNumber; 
            currentSpinHiLo = 0; 
            GameControllerScript.gameState = "HiLoSpinningReel"; 
            // The hold 2 and Hi buttons are lit to show the Hi choice; GambleLo lights hold 3 and
            // Lo instead.
            hold2Button.image.color = redLight; 
            hold3Button.image.color = redDark; 
            hiButton.image.color = redLight; 
            loButton.image.color = redDark; 
        } 
    } 
    /// <summary>
    /// Mirror of GambleHi for a Lo guess, with the opposite buttons lit.
    /// </summary>
    public void GambleLo() { 
        if (GameControllerScript.gameState == "CashTrailHiLo") { 
            for (int i = 0; i < 10; i++) { 
                cashTrailImage[i].color = redDark; 
            }
            cashTrailTemp = cashTrail; 
            cashTrailTemp = cashTrailTemp - 1; 
            cashTrailImage[cashTrailTemp].color = redLight; 
            FruitsCashTrail(); 
            loseText.color = alphaFull; 
            gambleHi = false; 
            previousHiLoNumber = hiLoNumber; 
            currentSpinHiLo = 0; 
            GameControllerScript.gameState = "HiLoSpinningReel"; 
            hold2Button.image.color = redDark; 
            hold3Button.image.color = redLight; 
            hiButton.image.color = redDark; 
            loButton.image.color = redLight; 
        } 
    } 
 
    /// <summary>
    /// Makes all thirty fruit symbols fully opaque.
    /// </summary>
    public void FruitsWhite() { 
        cherry1.SetTransparency(1f); 
        cherry2.SetTransparency(1f); 
        cherry3.SetTransparency(1f); 
        lemon1.SetTransparency(1f); 
        lemon2.SetTransparency(1f); 
        lemon3.SetTransparency(1f); 
        orange1.SetTransparency(1f); 
        orange2.SetTransparency(1f); 
        orange3.SetTransparency(1f); 
        plum1.SetTransparency(1f); 
        plum2.SetTransparency(1); 
        plum3.SetTransparency(1); 
        waterMelon1.SetTransparency(1); 
        waterMelon2.SetTransparency(1); 
        waterMelon3.SetTransparency(1); 
        clover1.SetTransparency(1); 
        clover2.SetTransparency(1); 
        clover3.SetTransparency(1); 
        bell1.SetTransparency(1); 
        bell2.SetTransparency(1); 
        bell3.SetTransparency(1); 
        bar1.SetTransparency(1); 
        bar2.SetTransparency(1); 
        bar3.SetTransparency(1); 
        seven1.SetTransparency(1); 
        seven2.SetTransparency(1); 
        seven3.SetTransparency(1); 
        diamond1.SetTransparency(1); 
        diamond2.SetTransparency(1); 
        diamond3.SetTransparency(1); 
    } 
 
    /// <summary>
    /// Dims every symbol to 0.2, then makes the row for the current cashTrail rung opaque. The
    /// order runs cherry, lemon, orange, plum, watermelon, bell, seven, clover, bar for rungs 1..9.
    /// At rung 0 or 10 no row is lit, and diamonds stay dim at every rung.
    /// </summary>
    public void FruitsCashTrail() { 
        cherry1.SetTransparency(0.2f); 
        cherry2.SetTransparency(0.2f); 
        cherry3.SetTransparency(0.2f); 
        lemon1.SetTransparency(0.2f); 
        lemon2.SetTransparency(0.2f); 
        lemon3.SetTransparency(0.2f); 
        orange1.SetTransparency(0.2f); 
        orange2.SetTransparency(0.2f); 
        orange3.SetTransparency(0.2f); 
        plum1.SetTransparency(0.2f); 
        plum2.SetTransparency(0.2f); 
        plum3.SetTransparency(0.2f); 
        waterMelon1.SetTransparency(0.2f); 
        waterMelon2.SetTransparency(0.2f); 
        waterMelon3.SetTransparency(0.2f); 
        clover1.SetTransparency(0.2f); 
        clover2.SetTransparency(0.2f); 
        clover3.SetTransparency(0.2f); 
        bell1.SetTransparency(0.2f); 
        bell2.SetTransparency(0.2f); 
        bell3.SetTransparency(0.2f); 
        bar1.SetTransparency(0.2f); 
        bar2.SetTransparency(0.2f); 
        bar3.SetTransparency(0.2f); 
        seven1.SetTransparency(0.2f); 
        seven2.SetTransparency(0.2f); 
        seven3.SetTransparency(0.2f); 
        diamond1.SetTransparency(0.2f); 
        diamond2.SetTransparency(0.2f); 
        diamond3.SetTransparency(0.2f); 
 
        if (cashTrail == 1) { 
            cherry1.SetTransparency(1f); 
            cherry2.SetTransparency(1f); 
            cherry3.SetTransparency(1f); 
        } 
        if (cashTrail == 2) { 
            lemon1.SetTransparency(1f); 
            lemon2.SetTransparency(1f); 
            lemon3.SetTransparency(1f); 
        } 
        if (cashTrail == 3) { 
            orange1.SetTransparency(1f); 
            orange2.SetTransparency(1f); 
            orange3.SetTransparency(1f); 
        } 
        if (cashTrail == 4) { 
            plum1.SetTransparency(1f); 
            plum2.SetTransparency(1); 
            plum3.SetTransparency(1); 
        } 
        if (cashTrail == 5) { 
            waterMelon1.SetTransparency(1); 
            waterMelon2.SetTransparency(1); 
            waterMelon3.SetTransparency(1); 
        } 
        if (cashTrail == 6) { 
            bell1.SetTransparency(1); 
            bell2.SetTransparency(1); 
            bell3.SetTransparency(1); 
        } 
        if (cashTrail == 7) { 
            seven1.SetTransparency(1); 
            seven2.SetTransparency(1); 
            seven3.SetTransparency(1); 
        } 
        if (cashTrail == 8) { 
            clover1.SetTransparency(1); 
            clover2.SetTransparency(1); 
            clover3.SetTransparency(1); 
        } 
        if (cashTrail == 9) { 
            bar1.SetTransparency(1); 
            bar2.SetTransparency(1); 
            bar3.SetTransparency(1); 
        } 
    } 
 
    /// <summary>
    /// Resets the trail and UI for the feature board and draws the spin-a-win target. Reels that
    /// already show three of a kind are flagged, and the invincible roll is made before the game
    /// enters StartFeatureAnim.
    /// </summary>
    public void StartFeatureBoard() { 
        for (int i = 0; i < 10; i++) { 
            cashTrailImage[i].color = redLight; 
        }        
        FruitsWhite(); 
        trailController.numberOfMoves = 0; 
        spinsWithoutFeature = 0; 
        // A two-way win gambled and exchanged arrives here still nudging both ways.
        nudgingUpAndDown = false;
        startButtonText.text = "START"; 
        SoundEffectsHelper.Instance.StopGambleMusic(); 
        gameController.ShowFeatureBoardCanvas(); 
        trailController.featureStartTimer = 0; 
        trailController.addingToTrailCounter = 10; 
 
        hold1Button.image.color = redDark; 
        hold2Button.image.color = redDark; 
        hold3Button.image.color = redDark; 
        collectButton.image.color = redDark; 
        startButton.image.color = redDark; 
 
        // The integer Range gives 1..9. Each threshold reached overwrites the one before, so the
        // draws map to reel positions 2, 6, 10, 15, 17, 19, 21, 23 and 24 in turn. Example: a draw
        // of 5 gives 17.
        spinAWinAmount = UnityEngine.Random.Range(1, 10); 
        if (spinAWinAmount == 1) { 
            spinAWinReelPos = 2; 
        } 
        if (spinAWinAmount == 2) { 
            spinAWinReelPos = 6; 
        } 
        if (spinAWinAmount >= 3) { 
            spinAWinReelPos = 10; 
        } 
        if (spinAWinAmount >= 4) { 
            spinAWinReelPos = 15; 
        } 
        if (spinAWinAmount >= 5) { 
            spinAWinReelPos = 17; 
        } 
        if (spinAWinAmount >= 6) { 
            spinAWinReelPos = 19; 
        } 
        if (spinAWinAmount >= 7) { 
            spinAWinReelPos = 21; 
        } 
        if (spinAWinAmount >= 8) { 
            spinAWinReelPos = 23; 
        } 
        if (spinAWinAmount >= 9) { 
            spinAWinReelPos = 24; 
        } 
        collectButton.image.color = redDark; 
        startButton.image.color = redDark; 
        spinLength1 = autoWinSpinLength; 
        spinLength2 = autoWinSpinLength; 
        spinLength3 = autoWinSpinLength; 
        currentSpin1 = 0; 
        currentSpin2 = 0; 
        currentSpin3 = 0; 
        spinSpeed = 50; 
        spinAWinStarted = true; 
        spinAWinTimer = 0; 
        // The temp positions are refreshed before the check below, because they can be stale after
        // the previous spin. The flag is only ever set here, never cleared.
        UpdateTempReelPositions(); 
        if (reel1Array[tempReel1Pos, 0] == reel2Array[tempReel2Pos, 0] && reel1Array[tempReel1Pos, 0] == reel3Array[tempReel3Pos, 0]) { 
            reelSpinForFeatureStart = true; 
        } 
        // Only a draw of 100 passes, which is a 1 in 100 chance, and only while trail1 is below
        // 100. Otherwise invincible is cleared explicitly.
        trailController.randomNumber = UnityEngine.Random.Range(1, 101); 
        if (trailController.randomNumber > 99 && GameControllerScript.trail1 < 100) { 
            autoNudgeButton.image.color = redLight; 
            trailController.invincible = true; 
            SoundEffectsHelper.Instance.InvincibleSound(); 
        } else { 
            trailController.invincible = false; 
            SoundEffectsHelper.Instance.FeatureStartSound(); 
        } 
        GameControllerScript.gameState = "StartFeatureAnim"; 
    } 
     
    /// <summary>
    /// Dims all eight control buttons at once.
    /// </summary>
    public void AllButtonsDark() { 
        hold1Button.image.color = redDark; 
        hold2Button.image.color = redDark; 
        hold3Button.image.color = redDark; 
        collectButton.image.color = redDark; 
        autoNudgeButton.image.color = redDark; 
        startButton.image.color = redDark; 
        hiButton.image.color = redDark; 
        loButton.image.color = redDark; 
    } 
} 
