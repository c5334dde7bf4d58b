/*
 * Handles the button-driven parts of a three-reel fruit machine: stopping the skill-cash and
 * cash-trail gambles, paying out the trail position reached, scrolling and bouncing the reels, and
 * reacting to the start button and the three reel buttons. Nearly every method branches on the
 * shared string GameControllerScript.gameState. Results are passed on by setting that string, for
 * example putting a prize in addToBank and then switching to "AddToBank". Each reel is 26 symbol
 * objects moved by spinSpeed per call and wrapped by 2600 units, with reelNPosition counting the
 * wraps. A reel bounce needs its InitialiseBounceReelN call first, then repeated BounceReelN
 * calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public partial class ReelControllerScript : MonoBehaviour
{
    /// <summary>
    /// Stops the skill-cash meter. A count above 8 climbs one level, speeds the meter up and
    /// pauses. Any lower count ends the gamble and pays the level reached so far, or returns to
    /// idle if no level was reached.
    /// </summary>
    public void StopSkillCash()
    {
        if (GameControllerScript.gameState == "SkillCash")
        {
            // Only a stop at count 9 or more succeeds. For example, a count of 9 raises
            // skillCashWinAmount from 2 to 3, while a count of 8 would pay winValue2 and end the
            // gamble.
            if (skillCashCount > 8)
            {
                skillCashWinAmount ++;
                SoundEffectsHelper.Instance.YesSound();
                skillCashMovingUp = true;
                // The count restarts at 1 and the speed rises by 5 on each success, so every
                // further level is harder to stop on.
                skillCashCount = 1;
                skillCashSpeed += 5f;
                skillCashTimer = 0f;
                GameControllerScript.gameState = "SkillCashWinPause";
            } else
            {
                SoundEffectsHelper.Instance.LoseSound();

                if (skillCashWinAmount > 0)
                {
                    // The level reached picks the matching prize, from winValue1 for one success
                    // up to winValue8 for eight.
                    if (skillCashWinAmount == 1){addToBank = winValue1;}
                    if (skillCashWinAmount == 2){addToBank = winValue2;}
                    if (skillCashWinAmount == 3){addToBank = winValue3;}
                    if (skillCashWinAmount == 4){addToBank = winValue4;}
                    if (skillCashWinAmount == 5){addToBank = winValue5;}
                    if (skillCashWinAmount == 6){addToBank = winValue6;}
                    if (skillCashWinAmount == 7){addToBank = winValue7;}
                    if (skillCashWinAmount == 8){addToBank = winValue8;}
                    GameControllerScript.gameState = "AddToBank";
                } else
                {
                    // With no successful stop there is nothing to pay, so the trail goes straight
                    // back to idle without passing through "AddToBank".
                    trailController.TrailToIdle();
                }
            }

        }
    }

    /// <summary>
    /// Resolves one step of the cash trail. A roll of 1 to 100 is compared with a threshold that
    /// rises as the trail advances. A win moves one lamp up, and a loss resets the trail to 0 and
    /// shows the loss.
    /// </summary>
    public void StopCashTrail()
    {
        if (GameControllerScript.gameState == "CashTrail")
        {
            // The upper bound of the integer Random.Range is exclusive, so the roll runs from 1 to
            // 100 inclusive.
            cashTrailRandom = UnityEngine.Random.Range(1, 101);
            // Win chances by position: 1 to 4 need more than 40 (60 in 100), 5 and 6 need more
            // than 50, 7 needs more than 60, and 8 needs more than 80 (20 in 100).
            if (cashTrail == 1 || cashTrail == 2 || cashTrail == 3 || cashTrail == 4)
            {
                if (cashTrailRandom > 40)
                {
                    cashTrailWinBool = true;
                } else {
                    cashTrailWinBool = false;
                }
            }
            
            if (cashTrail == 5 || cashTrail == 6)
            {
                if (cashTrailRandom > 50)
                {
                    cashTrailWinBool = true;
                } else {
                    cashTrailWinBool = false;
                }
            }
            
            if (cashTrail == 7)
            {
                if (cashTrailRandom > 60)
                {
                    cashTrailWinBool = true;
                } else {
                    cashTrailWinBool = false;
                }
            }
            
            if (cashTrail == 8)
            {
                if (cashTrailRandom > 80)
                {
                    cashTrailWinBool = true;
                } else {
                    cashTrailWinBool = false;
                }
            }
            
            if (cashTrailWinBool)
            {
                cashTrailTimer = 0f;
                // The flag is cleared after use so the next stop starts from a fresh result.
                cashTrailWinBool = false;
                cashTrail ++;
                SoundEffectsHelper.Instance.WinCashTrailSound();
            } else
            {
                // A loss sets the trail to 0 before CashTrailWin runs, so it takes its lose branch
                // rather than paying.
                cashTrail = 0;
                CashTrailWin();
                SoundEffectsHelper.Instance.StopGambleMusic();
            }

            // Position 9 is the end of this gamble and pays at once. For example, from position 8
            // a roll of 85 wins, cashTrail becomes 9, and winValue9 is paid.
            if (cashTrail == 9)
            {
                CashTrailWin();
                SoundEffectsHelper.Instance.StopGambleMusic();
            }
        }

    }

    /// <summary>
    /// Collect during the hi/lo stage or the Cash Trail feature pays the current trail value through
    /// CashTrailWin.
    /// </summary>
    public void CollectCashTrail()
    {
        // The button does nothing outside these two states, so a stray press cannot pay the trail.
        if (GameControllerScript.gameState == "CashTrailHiLo" || GameControllerScript.gameState == "CashTrail")
        {
            FruitsCashTrail();
            SoundEffectsHelper.Instance.StopGambleMusic();
            CashTrailWin();
        }
    }

    /// <summary>
    /// Lights the lamp for the current trail position and turns that position into a result.
    /// Position 0 is a loss, positions 1 to 9 pay winValue1 to winValue9 through "AddToBank", and
    /// position 10 starts the jackpot.
    /// </summary>
    public void CashTrailWin()
    {
        // cashTrailImage needs at least 10 entries, because lamp index 0 to 9 maps to positions 1
        // to 10.
        for (int c=0; c<10; c++)
        {
            cashTrailImage[c].color = redDark;
        }
        
        // The lamp index is one less than the position. For example, position 4 lights
        // cashTrailImage[3], and position 0 gives -1 so no lamp is lit.
        cashTrailTemp = cashTrail;
        cashTrailTemp = cashTrailTemp - 1;
        if (cashTrailTemp >= 0)
        {
            cashTrailImage[cashTrailTemp].color = redLight;
        }

        if (cashTrail == 0)
        {
            for (int c=0; c<10; c++)
            {
                cashTrailImage[c].color = redDark;
            }
            FruitsWhite();

            SoundEffectsHelper.Instance.LoseSound();
            lcdText.text = "LOSE";
            // The lose timer is restarted here for "CashTrailLose", the state set just after it.
            cashTrailLoseTimer = 0f;
            GameControllerScript.gameState = "CashTrailLose";
        }
        
        if (cashTrail == 1)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue1;
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (cashTrail == 2)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue2;
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (cashTrail == 3)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue3;
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (cashTrail == 4)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue4;
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (cashTrail == 5)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue5;
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (cashTrail == 6)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue6;
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (cashTrail == 7)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue7;
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (cashTrail == 8)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue8;
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (cashTrail == 9)
        {
            SoundEffectsHelper.Instance.WinCashSound();
            addToBank = winValue9;
            GameControllerScript.gameState = "AddToBank";
        }
        
        // Position 10 sets no addToBank and no state here; StartJackpot takes over.
        if (cashTrail == 10)
        {
            StartJackpot();
        }
    }

    /// <summary>
    /// Restarts the LCD flash timer and sets featureText to 3.
    /// </summary>
    public void SetBestNudgeWinText()
    {
        lcdFlashTimer = 0f;
        featureText = 3;
    }

    /// <summary>
    /// Scrolls reel 1 down by spinSpeed. Each of its 26 symbols that drops below belowReel.y jumps
    /// 2600 units back up, and each jump advances reel1Position by one, wrapping from 25 back to 0.
    /// </summary>
    public void MoveReel1()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos1 = reel1[c].transform.position;
            nudgePos1.y -= spinSpeed;
            reel1[c].transform.position = nudgePos1;
            nudgePos1 = reel1[c].transform.position;
            if (nudgePos1.y < belowReel.y)
            {
                // The jump of 2600 spans the whole 26-symbol strip, so a symbol leaving the bottom
                // reappears at the top and the reel acts as a continuous loop.
                nudgePos1.y += 2600f;
                reel1[c].transform.position = nudgePos1;
                reel1Position ++;
                // reel1Position stays within 0 to 25. For example, a jump while at 25 raises it to
                // 26, which is then wrapped to 0.
                if (reel1Position > 25f) {reel1Position = 0f;}
            }
        }
    }

    /// <summary>
    /// Same downward scroll and wrap as MoveReel1, applied to reel 2 with nudgePos2 and
    /// reel2Position.
    /// </summary>
    public void MoveReel2()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos2 = reel2[c].transform.position;
            nudgePos2.y -= spinSpeed;
            reel2[c].transform.position = nudgePos2;
            nudgePos2 = reel2[c].transform.position;
            if (nudgePos2.y < belowReel.y)
            {
                nudgePos2.y += 2600f;
                reel2[c].transform.position = nudgePos2;
                reel2Position ++;
                if (reel2Position > 25f) {reel2Position = 0f;}
            }
        }
    }

    /// <summary>
    /// Same downward scroll and wrap as MoveReel1, applied to reel 3 with nudgePos3 and
    /// reel3Position.
    /// </summary>
    public void MoveReel3()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos3 = reel3[c].transform.position;
            nudgePos3.y -= spinSpeed;
            reel3[c].transform.position = nudgePos3;
            nudgePos3 = reel3[c].transform.position;
            if (nudgePos3.y < belowReel.y)
            {
                nudgePos3.y += 2600f;
                reel3[c].transform.position = nudgePos3;
                reel3Position ++;
                if (reel3Position > 25f) {reel3Position = 0f;}
            }
        }
    }

    /// <summary>
    /// Reverse of MoveReel1. Symbols rise by spinSpeed, and any above aboveReel.y drop 2600 units
    /// to the bottom. Each drop steps reel1Position back by one, wrapping from 0 to 25.
    /// </summary>
    public void MoveReel1Up()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos1 = reel1[c].transform.position;
            nudgePos1.y += spinSpeed;
            reel1[c].transform.position = nudgePos1;
            nudgePos1 = reel1[c].transform.position;
            if (nudgePos1.y > aboveReel.y)
            {
                nudgePos1.y -= 2600f;
                reel1[c].transform.position = nudgePos1;
                reel1Position --;
                if (reel1Position < 0f) {reel1Position = 25f;}
            }
        }
    }

    /// <summary>
    /// Upward scroll of reel 2, mirroring MoveReel1Up.
    /// </summary>
    public void MoveReel2Up()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos2 = reel2[c].transform.position;
            nudgePos2.y += spinSpeed;
            reel2[c].transform.position = nudgePos2;
            nudgePos2 = reel2[c].transform.position;
            if (nudgePos2.y > aboveReel.y)
            {
                nudgePos2.y -= 2600f;
                reel2[c].transform.position = nudgePos2;
                reel2Position --;
                if (reel2Position < 0f) {reel2Position = 25f;}
            }
        }
    }

    /// <summary>
    /// Upward scroll of reel 3, mirroring MoveReel1Up.
    /// </summary>
    public void MoveReel3Up()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos3 = reel3[c].transform.position;
            nudgePos3.y += spinSpeed;
            reel3[c].transform.position = nudgePos3;
            nudgePos3 = reel3[c].transform.position;
            if (nudgePos3.y > aboveReel.y)
            {
                nudgePos3.y -= 2600f;
                reel3[c].transform.position = nudgePos3;
                reel3Position --;
                if (reel3Position < 0f) {reel3Position = 25f;}
            }
        }
    }

    /// <summary>
    /// Arms a bounce of reel 1 before the BounceReel1 calls. It sets bounceAmount direction
    /// changes, starts at zero offset moving up, and marks the bounce as running.
    /// </summary>
    public void InitialiseBounceReel1()
    {
        bounceReel1Timer = 0f;
        bounces1 = bounceAmount;
        bounceUpDownCounter1 = 0;
        bounceRee1Up = true;
        bounceReel1bool = true;
    }

    /// <summary>
    /// Arms a bounce of reel 2, as InitialiseBounceReel1 does for reel 1.
    /// </summary>
    public void InitialiseBounceReel2()
    {
        bounceReel2Timer = 0f;
        bounces2 = bounceAmount;
        bounceUpDownCounter2 = 0;
        bounceRee2Up = true;
        bounceReel2bool = true;
    }

    /// <summary>
    /// Arms a bounce of reel 3, as InitialiseBounceReel1 does for reel 1.
    /// </summary>
    public void InitialiseBounceReel3()
    {
        bounceReel3Timer = 0f;
        bounces3 = bounceAmount;
        bounceUpDownCounter3 = 0;
        bounceRee3Up = true;
        bounceReel3bool = true;
    }

    /// <summary>
    /// One frame of the reel 1 bounce. All 26 symbols move by bounceStrength in the current
    /// direction, and bounceUpDownCounter1 tracks the net offset. The direction flips when the
    /// offset passes bounceUpMax or bounceDownMax, and each flip uses up one bounce.
    /// </summary>
    public void BounceReel1()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos1 = reel1[c].transform.position;
            // Both branches move the symbols the same way. Only the branch with no bounces left
            // also checks whether the reel has come back to rest.
            if (bounces1 > 0)
            {
                if (bounceRee1Up)
                {
                    nudgePos1.y += bounceStrength;
                } else {
                    nudgePos1.y -= bounceStrength;
                }
            } else {
                if (bounceRee1Up)
                {
                    nudgePos1.y += bounceStrength;
                } else {
                    nudgePos1.y -= bounceStrength;
                }
                
                // The stop needs the offset to be exactly zero at the start of this call. The
                // counter is only updated after the loop, so the test sees the offset from the
                // previous frame.
                if (bounceUpDownCounter1 == 0)
                {
                    bounceReel1bool = false;
                }
            }
            // Once the bounce ends, every symbol, including the one whose check ended it, is
            // snapped to its stored y in nudgeOrigPos1. This removes any drift left by the
            // stepping.
            if (!bounceReel1bool)
            {
                nudgePos1.y = nudgeOrigPos1[c];
            }
            reel1[c].transform.position = nudgePos1;
            nudgePos1 = reel1[c].transform.position;
        }

        // The counter moves in the same direction as the symbols did this frame.
        if (bounceRee1Up)
        {
            bounceUpDownCounter1 += bounceStrength;
        } else {
            bounceUpDownCounter1 -= bounceStrength;
        }

        // Example with bounceStrength 2 and bounceUpMax 6: the counter goes 2, 4, 6, 8. At 8 it is
        // past the limit, so the direction turns down and bounces1 drops by one.
        if (bounceRee1Up && bounceUpDownCounter1 > bounceUpMax)
        {
            bounceRee1Up = false;
            bounces1 --;
        }

        if (!bounceRee1Up && bounceUpDownCounter1 < bounceDownMax)
        {
            bounceRee1Up = true;
            bounces1 --;
        }
    }

    /// <summary>
    /// One frame of the reel 2 bounce, following the same rules as BounceReel1 with the reel 2
    /// counter, flags and nudgeOrigPos2.
    /// </summary>
    public void BounceReel2()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos2 = reel2[c].transform.position;
            if (bounces2 > 0)
            {
                if (bounceRee2Up)
                {
                    nudgePos2.y += bounceStrength;
                } else {
                    nudgePos2.y -= bounceStrength;
                }
            } else {
                if (bounceRee2Up)
                {
                    nudgePos2.y += bounceStrength;
                } else {
                    nudgePos2.y -= bounceStrength;
                }
                
                if (bounceUpDownCounter2 == 0)
                {
                    bounceReel2bool = false;
                }
            }
            if (!bounceReel2bool)
            {
                nudgePos2.y = nudgeOrigPos2[c];
            }
            reel2[c].transform.position = nudgePos2;
            nudgePos2 = reel2[c].transform.position;
        }

        if (bounceRee2Up)
        {
            bounceUpDownCounter2 += bounceStrength;
        } else {
            bounceUpDownCounter2 -= bounceStrength;
        }

        if (bounceRee2Up && bounceUpDownCounter2 > bounceUpMax)
        {
            bounceRee2Up = false;
            bounces2 --;
        }

        if (!bounceRee2Up && bounceUpDownCounter2 < bounceDownMax)
        {
            bounceRee2Up = true;
            bounces2 --;
        }
    }

    /// <summary>
    /// One frame of the reel 3 bounce, following the same rules as BounceReel1 with the reel 3
    /// counter, flags and nudgeOrigPos3.
    /// </summary>
    public void BounceReel3()
    {
        for (int c=0; c<26; c++)
        {
            nudgePos3 = reel3[c].transform.position;
            if (bounces3 > 0)
            {
                if (bounceRee3Up)
                {
                    nudgePos3.y += bounceStrength;
                } else {
                    nudgePos3.y -= bounceStrength;
                }
            } else {
                if (bounceRee3Up)
                {
                    nudgePos3.y += bounceStrength;
                } else {
                    nudgePos3.y -= bounceStrength;
                }
                
                if (bounceUpDownCounter3 == 0)
                {
                    bounceReel3bool = false;
                }
            }
            if (!bounceReel3bool)
            {
                nudgePos3.y = nudgeOrigPos3[c];
            }
            reel3[c].transform.position = nudgePos3;
            nudgePos3 = reel3[c].transform.position;
        }

        if (bounceRee3Up)
        {
            bounceUpDownCounter3 += bounceStrength;
        } else {
            bounceUpDownCounter3 -= bounceStrength;
        }

        if (bounceRee3Up && bounceUpDownCounter3 > bounceUpMax)
        {
            bounceRee3Up = false;
            bounces3 --;
        }

        if (!bounceRee3Up && bounceUpDownCounter3 < bounceDownMax)
        {
            bounceRee3Up = true;
            bounces3 --;
        }
    }

    /// <summary>
    /// Start-button handler. The state checks below are separate ifs run in order, so a state set
    /// by an early block can be picked up by a later block in the same press. The start screen and
    /// game over fall through to the spin block, so one press leaves the start screen and spins.
    /// The "Nudges" check comes before the blocks that switch to "Nudges", so those switches do not
    /// also set nudgingDown in the same press.
    /// </summary>
    public void SpinReels()
    {
        if (GameControllerScript.gameState == "CashTrailHiLo" && exchangeActive)
        {
            // While exchanging on the hi/lo stage, trail position 2 to 9 sets trail1 to 100 plus
            // the position before the feature board starts. For example, position 5 gives 105.
            // Position 0 or 1 leaves trail1 as it was.
            if (cashTrail == 2)
            {
                GameControllerScript.trail1 = 102;
            }
            
            if (cashTrail == 3)
            {
                GameControllerScript.trail1 = 103;
            }
            
            if (cashTrail == 4)
            {
                GameControllerScript.trail1 = 104;
            }
            
            if (cashTrail == 5)
            {
                GameControllerScript.trail1 = 105;
            }
            
            if (cashTrail == 6)
            {
                GameControllerScript.trail1 = 106;
            }
            
            if (cashTrail == 7)
            {
                GameControllerScript.trail1 = 107;
            }
            
            if (cashTrail == 8)
            {
                GameControllerScript.trail1 = 108;
            }
            
            if (cashTrail == 9)
            {
                GameControllerScript.trail1 = 109;
            }

            StartFeatureBoard();
        }

        if (GameControllerScript.gameState == "Nudges")
        {
            nudgingDown = true;
            startButton.image.color = redLight;
            collectButton.image.color = redDark;
        }

        if (GameControllerScript.gameState == "StartScreen" || GameControllerScript.gameState == "GameOver")
        {
            // In game mode 0 the overlay panels are left as they are, and only the rate prompt is
            // hidden.
            if (GameControllerScript.gameModeInt != 0)
            {
                gameController.HideCredits();
                gameController.HideGameOverChallenge();
                gameController.HideAddPlays();
                gameController.HideGameOverUnlimited();
                gameController.HideInstructions();
                gameController.HideWinTable();
            }

            HideRateMyApp();
        }

        if (GameControllerScript.gameState == "StartScreen" || GameControllerScript.gameState == "GameOver")
        {
            // Mode 1 always restarts with an empty bank and 20 plays. Mode 2 does this only when
            // its bank is already empty.
            if (GameControllerScript.gameModeInt == 1)
            {
                GameControllerScript.bank = 0f;
                GameControllerScript.plays = 20;
            }

            if (GameControllerScript.gameModeInt == 2 && GameControllerScript.bank == 0f)
            {
                GameControllerScript.bank = 0f;
                GameControllerScript.plays = 20;
            }
        }

        if (GameControllerScript.gameState == "Idle" || GameControllerScript.gameState == "IdleHold" || GameControllerScript.gameState == "StartScreen" || GameControllerScript.gameState == "GameOver")
        {
            // Spinning is refused in mode 0 or once showAdCounter is above 100. Each spin adds 4
            // to it, so starting from 0 the 26th spin takes it to 104 and blocks the next press.
            if (GameControllerScript.gameModeInt != 0 && gameController.showAdCounter <= 100f)
            {
                FruitsWhite();
                loseText.color = alphaFull;
                checkedForTrailHeld = false;
                for (int c=0; c<10; c++)
                {
                    cashTrailImage[c].color = redLight;
                }
                for (int c=0; c<26; c++)
                {
                    reel1Fruits[c].color = white;
                    reel2Fruits[c].color = white;
                    reel3Fruits[c].color = white;
                }
                for (int c=0; c<26; c++)
                {
                    reel1Icon[c].color = white;
                    reel2Icon[c].color = white;
                    reel3Icon[c].color = white;
                }
                cameraObject.backgroundColor = white;
                spinSpeed = 50;
                gameController.HideFBShareHelpCanvas();
                // The nudge rate rises with the run of spins since the last feature. The count is
                // raised first, so spins 1 to 5 give 10, spins 6 to 9 give 20, and spin 10 onward
                // gives 50.
                spinsWithoutFeature ++;
                if (spinsWithoutFeature > 9)
                {
                    nudgeRate = 50f;
                } else if (spinsWithoutFeature > 5)
                {
                    nudgeRate = 20f;
                } else
                {
                    nudgeRate = 10f;
                }
                justHadNudges = false;
                // Colours, lamps and text are reset before the plays check below, so they are
                // reset even when the press only brings up the add-plays prompt.
                lcdText.text = string.Empty;

                // In mode 2 with no plays left but a positive bank, the press offers more plays
                // instead of spinning, and no play is deducted.
                if (GameControllerScript.gameModeInt == 2 && GameControllerScript.plays == 0 && GameControllerScript.bank > 0f)
                {
                    gameController.ShowAddPlays();
                    flashAddMorePlaysBool = true;
                    addMorePlaysTimer = 0f;
                    SoundEffectsHelper.Instance.CancelSound();
                } else
                {
                    // A pending win after nudges is paid when exactly one hold was in use and no
                    // reel is held now. It goes to "AutoWinStart" without spinning or spending a
                    // play.
                    if (holding == 1 && autoWinAfterNudgesBool && !hold1 && !hold2 && !hold3)
                    {
                        GameControllerScript.gameState = "AutoWinStart";
                        autoWinAfterNudgesBool = false;
                        holding = 0;
                        SoundEffectsHelper.Instance.WolfWhistleSound();
                    } else
                    {
                        // Check3HoldsValues runs before the test below, which reads holdsInARow
                        // and holdingValue1 to 3.
                        Check3HoldsValues();
                        
                        // Three held reels showing the same positive value also win straight away,
                        // with no spin and no play spent.
                        if (holdsInARow == 3 && holdingValue1 == holdingValue2 && holdingValue2 == holdingValue3 && holdingValue1 > 0)
                        {
                            GameControllerScript.gameState = "AutoWinStart";
                            SoundEffectsHelper.Instance.WolfWhistleSound();
                        } else
                        {
                            autoWinAfterNudgesBool = false;
                            holding = 0;
                            checkedForBonus = false;

                            // A respin keeps the nudge history and the held trail. A normal spin
                            // clears them, and it clears trail1 too when no trail is held.
                            // isRespin lasts for one spin only.
                            if (!isRespin)
                            {
                                hadNudges = false;
                                checkedForTrailHeld = false;
                            }
                            if (trailHeld == 0 && !isRespin)
                            {
                                GameControllerScript.trail1 = 0;
                                CheckTrailLights();
                            }
                            if (trailHeld == 3 && !isRespin)
                            {
                                trailHeld = 4;
                            }
                            if (isRespin)
                            {
                                isRespin = false;
                            }

                            // Timer.ResetTimer is called here, on this path only.
                            Timer.ResetTimer();

                            // Held reels keep their lit hold buttons. Only the unheld ones are
                            // dimmed.
                            if (!hold1)
                            {
                                hold1Button.image.color = redDark;
                            }

                            if (!hold2)
                            {
                                hold2Button.image.color = redDark;
                            }

                            if (!hold3)
                            {
                                hold3Button.image.color = redDark;
                            }

                            collectButton.image.color = redDark;
                            startButton.image.color = redDark;

                            // The integer Random.Range excludes its upper bound, so the spin
                            // lengths are even numbers: 12 to 22 for reel 1, 32 to 42 for reel 2
                            // and 52 to 62 for reel 3. The ranges never overlap, so reel 1 always
                            // has the shortest length and reel 3 the longest.
                            spinLength1Random = UnityEngine.Random.Range(6, 12) * 2;
                            spinLength1 = spinLength1Random;
                            spinLength2Random = UnityEngine.Random.Range(16, 22) * 2;
                            spinLength2 = spinLength2Random;
                            spinLength3Random = UnityEngine.Random.Range(26, 32) * 2;
                            spinLength3 = spinLength3Random;

                            currentSpin1 = 0f;
                            currentSpin2 = 0f;
                            currentSpin3 = 0f;
                            // A play is spent only on this path, the one that actually starts a
                            // spin.
                            GameControllerScript.plays --;
                            GameControllerScript.gameState = "Spinning";
                            autoWinAfterNudgesValue = 0;
                            GameControllerScript.totalSpins ++;

                            gameController.showAdCounter += 4f;
                        }
                    }
                    // holding is cleared whichever branch ran, including both auto-win paths.
                    holding = 0;
                }                
            }
        }

        // During super hold the start button ends the feature. The machine goes idle, any feature
        // win is checked, and the super-hold variables are reset, in that order.
        if (GameControllerScript.gameState == "SuperHold")
        {
            GoToIdleNoHoldNudges();
            CheckWinFromFeature();
            SuperHoldResetVariables();
        }

        if (GameControllerScript.gameState == "ReelSkill" || GameControllerScript.gameState == "ReelSkillv2" || GameControllerScript.gameState == "ReelSkillv2Start")
        {
            // In the reel-skill states the press only sets reelSkillStopped.
            reelSkillStopped = true;
        }

        if (GameControllerScript.gameState == "SkillShot")
        {
            GameControllerScript.gameState = "TakeAWin";
            lcdText.text = "PICK A WIN";

        }

        if (GameControllerScript.gameState == "WinSeriesRepeat")
        {
            SoundEffectsHelper.Instance.StopFeatureMusic();

            // repeatYes is not set in this block, so its current value decides whether the win
            // series runs again. A repeat costs one play.
            if (repeatYes)
            {
                GameControllerScript.gameState = "WinSeriesStart";
                GameControllerScript.plays --;
            } else if (!repeatYes)
            {
                GameControllerScript.winSeriesRepeat = false;
                SoundEffectsHelper.Instance.LoseSound();
                GoToIdleNoHoldNudges();
            }
        }
        
        if (GameControllerScript.gameState == "ShockwaveRepeat")
        {
            SoundEffectsHelper.Instance.StopFeatureMusic();

            if (repeatYes)
            {
                // The feature picker is set back to 12 before the shockwave restarts, and the
                // repeat costs one play.
                trailController.featurePickerAmount = 12;
                GameControllerScript.gameState = "Shockwave";
                GameControllerScript.plays --;
            } else if (!repeatYes)
            {
                GameControllerScript.shockwaveRepeat = false;
                SoundEffectsHelper.Instance.LoseSound();
                trailController.TrailToIdle();
            }
        }
        
        if (GameControllerScript.gameState == "ThunderstormRepeat")
        {
            SoundEffectsHelper.Instance.StopFeatureMusic();

            if (repeatYes)
            {
                // The feature picker is set back to 12 before the thunderstorm restarts, and the
                // repeat costs one play.
                trailController.featurePickerAmount = 12;
                GameControllerScript.gameState = "Thunderstorm";
                GameControllerScript.plays --;
            } else if (!repeatYes)
            {
                GameControllerScript.thunderstormRepeat = false;
                SoundEffectsHelper.Instance.LoseSound();
                trailController.TrailToIdle();
            }
        }

        if (GameControllerScript.gameState == "JackpotRepeat")
        {
            SoundEffectsHelper.Instance.StopFeatureMusic();
            SoundEffectsHelper.Instance.StopGambleMusic();
            // A jackpot repeats on a roll of 81 to 100 (20 in 100). Once repeatWins is above zero,
            // no further repeat is granted.
            repeatChance = UnityEngine.Random.Range(1, 101);

            if (repeatChance > 80)
            {
                repeatYes = true;
            } else {
                repeatYes = false;
            }

            if (repeatWins > 0)
            {
                repeatYes = false;
            }

            if (repeatYes)
            {
                // The integer range 0 to 9 means repeatYesText and repeatNoText each need at least
                // 10 entries.
                repeatTextRandom = UnityEngine.Random.Range(0, 10);
                lcdText.text = repeatYesText[repeatTextRandom];
                repeatWins ++;
                StartJackpot();
            } else if (!repeatYes)
            {
                repeatTextRandom = UnityEngine.Random.Range(0, 10);
                lcdText.text = repeatNoText[repeatTextRandom];
                GameControllerScript.jackpotRepeat = false;
                SoundEffectsHelper.Instance.LoseSound();
                GoToIdleNoHoldNudges();
                // The jackpot share panel is shown once, when the jackpot sequence ends, and then
                // the flag is cleared.
                if (jackpotWonBool == true) {
                    gameController.ShowFBShareJPCanvas ();
                    jackpotWonBool = false;
                }
            }
        }

        if (GameControllerScript.gameState == "CashRepeat")
        {
            SoundEffectsHelper.Instance.StopFeatureMusic();
            repeatChance = UnityEngine.Random.Range(1, 101);
            // The tiers are checked in rising order, and each match overwrites repeatYes, so the
            // highest matching tier decides. Above 0 needs a roll over 50, above 5 needs over 70,
            // above 20 needs over 80, and 30 or more needs over 90. For example, a value of 25
            // matches the first three tiers and ends with a 20 in 100 chance.
            if (GameControllerScript.cashRepeatValue > 0f)
            {
                if (repeatChance > 50)
                {
                    repeatYes = true;
                } else {
                    repeatYes = false;
                }
            }
            
            if (GameControllerScript.cashRepeatValue > 5f)
            {
                if (repeatChance > 70)
                {
                    repeatYes = true;
                } else {
                    repeatYes = false;
                }
            }
            
            if (GameControllerScript.cashRepeatValue > 20f)
            {
                if (repeatChance > 80)
                {
                    repeatYes = true;
                } else {
                    repeatYes = false;
                }
            }
            
            if (GameControllerScript.cashRepeatValue >= 30f)
            {
                if (repeatChance > 90)
                {
                    repeatYes = true;
                } else {
                    repeatYes = false;
                }
            }
            
            // repeatWins values of 0, 1 and 2 still allow a repeat. Each granted repeat increments
            // it, so from 0 no more than three repeats are granted.
            if (repeatWins > 2)
            {
                repeatYes = false;
            }
            
            if (repeatYes)
            {
                repeatTextRandom = UnityEngine.Random.Range(0, 10);
                lcdText.text = repeatYesText[repeatTextRandom];
                repeatWins ++;
                SoundEffectsHelper.Instance.WinCashTrailSound();
                pauseTimer = 0f;
                GameControllerScript.gameState = "CashRepeatWinPause";
            } else if (!repeatYes)
            {
                repeatTextRandom = UnityEngine.Random.Range(0, 10);
                lcdText.text = repeatNoText[repeatTextRandom];
                SoundEffectsHelper.Instance.StopGambleMusic();
                GameControllerScript.cashRepeat = false;
                SoundEffectsHelper.Instance.LoseSound();
                // When the cash repeat ends, the trail is cleared and its lights refreshed before
                // the machine goes idle.
                GameControllerScript.trail1 = 0;
                CheckTrailLights();
                GoToIdleNoHoldNudges();
            }
        }

        if (GameControllerScript.gameState == "SkillNudges")
        {
            GameControllerScript.gameState = "Nudges";
            SoundEffectsHelper.Instance.PlayNudgesMusic();
        }

        if (GameControllerScript.gameState == "RandomNudges")
        {
            // The roll runs from 1 to 99, so the bands give 1 nudge for 39 values, 2 nudges for 30
            // values, and 3, 4 or 5 nudges for 10 values each.
            randomNudges = UnityEngine.Random.Range(1, 100);
            if (randomNudges < 40){GameControllerScript.nudges = 1;}
            else if (randomNudges < 70){GameControllerScript.nudges = 2;}
            else if (randomNudges < 80){GameControllerScript.nudges = 3;}
            else if (randomNudges < 90){GameControllerScript.nudges = 4;}
            else if (randomNudges < 100){GameControllerScript.nudges = 5;}
            GameControllerScript.gameState = "Nudges";
            SoundEffectsHelper.Instance.PlayNudgesMusic();
        }

        if (GameControllerScript.gameState == "SkillCash")
        {
            // In skill cash the start button acts as the stop button.
            StopSkillCash();
        }
    }

    /// <summary>
    /// Reel 1 button, with its action chosen by state. It can nudge the reel, hold it, reveal
    /// hidden cash 1, mark it in super hold, or pick trail 1 on the skill-shot choice.
    /// </summary>
    public void NudgeReel1()
    {
        if (GameControllerScript.gameState == "Nudges")
        {
            // A nudge moves the reel at speed 10 instead of the spin speed of 50, and uses up one
            // nudge.
            spinSpeed = 10;
            currentSpin1 = 0f;
            GameControllerScript.gameState = "Nudging1";
            GameControllerScript.nudges --;
        }

        if (GameControllerScript.gameState == "IdleHold")
        {
            hold1 = true;
            SoundEffectsHelper.Instance.HoldSound();
        }
        
        // In the bonus state the reel is held without the hold sound.
        if (GameControllerScript.gameState == "Bonus")
        {
            hold1 = true;
        }
        
        if (GameControllerScript.gameState == "HiddenCash")
        {
            addToBank = hiddenCash1;
            SoundEffectsHelper.Instance.WinCashSound();
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (GameControllerScript.gameState == "SuperHold")
        {
            superHoldHold1 = true;
        }
        
        if (GameControllerScript.gameState == "SkillShotChoose")
        {
            // Choosing trail 1 clears the other two trails and starts the feature trail at
            // position 1 with one step.
            GameControllerScript.trail2 = 0;
            GameControllerScript.trail3 = 0;
            GameControllerScript.gameState = "Trail1";
            GameControllerScript.featureTrailStarted = true;
            GameControllerScript.trailPosition = 1;
            GameControllerScript.steps = 1;
        }
    }

    /// <summary>
    /// Reel 2 button, with the same state-by-state actions as NudgeReel1, applied to reel 2,
    /// hiddenCash2 and trail 2.
    /// </summary>
    public void NudgeReel2()
    {
        if (GameControllerScript.gameState == "Nudges")
        {
            spinSpeed = 10;
            currentSpin2 = 0f;
            GameControllerScript.gameState = "Nudging2";
            GameControllerScript.nudges --;
        }

        if (GameControllerScript.gameState == "IdleHold")
        {
            hold2 = true;
            SoundEffectsHelper.Instance.HoldSound();
        }
        
        if (GameControllerScript.gameState == "Bonus")
        {
            hold2 = true;
        }
        
        if (GameControllerScript.gameState == "HiddenCash")
        {
            addToBank = hiddenCash2;
            SoundEffectsHelper.Instance.WinCashSound();
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (GameControllerScript.gameState == "SuperHold")
        {
            superHoldHold2 = true;
        }
        
        if (GameControllerScript.gameState == "SkillShotChoose")
        {
            GameControllerScript.trail1 = 0;
            GameControllerScript.trail3 = 0;
            GameControllerScript.gameState = "Trail2";
            GameControllerScript.featureTrailStarted = true;
            GameControllerScript.trailPosition = 2;
            GameControllerScript.steps = 1;
        }
    }

    /// <summary>
    /// Reel 3 button, with the same state-by-state actions as NudgeReel1, applied to reel 3,
    /// hiddenCash3 and trail 3.
    /// </summary>
    public void NudgeReel3()
    {
        if (GameControllerScript.gameState == "Nudges")
        {
            spinSpeed = 10;
            currentSpin3 = 0f;
            GameControllerScript.gameState = "Nudging3";
            GameControllerScript.nudges --;
        }

        if (GameControllerScript.gameState == "IdleHold")
        {
            hold3 = true;
            SoundEffectsHelper.Instance.HoldSound();
        }
        
        if (GameControllerScript.gameState == "Bonus")
        {
            hold3 = true;
        }
        
        if (GameControllerScript.gameState == "HiddenCash")
        {
            addToBank = hiddenCash3;
            SoundEffectsHelper.Instance.WinCashSound();
            GameControllerScript.gameState = "AddToBank";
        }
        
        if (GameControllerScript.gameState == "SuperHold")
        {
            superHoldHold3 = true;
        }
        
        if (GameControllerScript.gameState == "SkillShotChoose")
        {
            GameControllerScript.trail1 = 0;
            GameControllerScript.trail2 = 0;
            GameControllerScript.gameState = "Trail3";
            GameControllerScript.featureTrailStarted = true;
            GameControllerScript.trailPosition = 3;
            GameControllerScript.steps = 1;
        }
    }
}
