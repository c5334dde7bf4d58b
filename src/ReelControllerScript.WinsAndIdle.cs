/*
 * Decides what the three-reel fruit machine does after the reels stop. It reads the symbol under
 * each reel's temp position: three matching symbols pay, start a gamble stage or start the
 * jackpot, and otherwise the spin adds trail values and bonus flags. Every outcome is passed on by
 * writing a string into GameControllerScript.gameState, with sound, LCD text and button colours
 * set to match. GoToIdle ends a play, saves, and may award random nudges, offer reel holds or mark
 * the trail as held, using counters such as hadNudges, justHadNudges and holdsInARow that persist
 * from play to play. SpinAWinStart and WinSeriesStart pick a target reel position and reset the
 * spin counters that WinSeriesv2 then uses call by call.
 */
using UnityEngine;



using UnityEngine.UI;

using UnityEngine.Networking;


using System;


using Facebook.Unity;
using UnityEngine.Advertisements;

public partial class ReelControllerScript : MonoBehaviour {




    /// <summary>
    /// Checks the win row for three of a kind, using column 0 of each reel array as the symbol. On
    /// a match it stops the nudge timer and nudge music and zeroes nudges. Symbols 1 to 9 flash all
    /// three reels, store the symbol in cashTrail and switch to "CashTrailHiLoStart" with gamble
    /// music. Symbol 10 flashes the reels and calls StartJackpot instead. For example, reels
    /// showing 4, 4, 4 set cashTrail to 4. A match on any other symbol value only stops the timer
    /// and music, and a non-match does nothing here.
    /// </summary>
    public void CheckWin () 
    {
		// Runs first so that tempReel1Pos to tempReel3Pos index the rows read below, rather than
		// positions left from an earlier check.
		UpdateTempReelPositions();

		// Reel 1's symbol is compared with each of the other two, so all three must be equal.
		if (reel1Array[tempReel1Pos,0] == reel2Array[tempReel2Pos,0] && reel1Array[tempReel1Pos,0] == reel3Array[tempReel3Pos,0])
		{
			Timer.StopTimer();
			Timer.ResetTimer();
			SoundEffectsHelper.Instance.StopNudgesMusic();
			trailController.nudgeTimerBool = false;	
            GameControllerScript.nudges = 0;
            exchangeActive = false;

     
			if (reel1Array[tempReel1Pos,0] == 1)
			{
                
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
				SoundEffectsHelper.Instance.WinCashSound();
                // The gamble stage starts with cashTrailTimer at zero and cashTrailWinBool false,
                // and cashTrail carries the winning symbol into it.
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 1;
				GameControllerScript.gameState = "CashTrailHiLoStart";
				SoundEffectsHelper.Instance.PlayGambleMusic();
				lcdText.text = "COLLECT OR GAMBLE";
			}

			if (reel1Array[tempReel1Pos,0] == 2 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 2;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }



			if (reel1Array[tempReel1Pos,0] == 3 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 3;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

			if (reel1Array[tempReel1Pos,0] == 4 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 4;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

            if (reel1Array[tempReel1Pos,0] == 5 )
            {
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 5;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }



			if (reel1Array[tempReel1Pos,0] == 6 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 6;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

			if (reel1Array[tempReel1Pos,0] == 7)
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 7;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

			if (reel1Array[tempReel1Pos,0] == 8 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 8;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

			if (reel1Array[tempReel1Pos,0] == 9 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 9;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

			if (reel1Array[tempReel1Pos,0] == 10 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                // Symbol 10 skips the cash-trail setup, including the win sound, and hands over to
                // StartJackpot.
                StartJackpot();
            }  
        }
    }



    /// <summary>
    /// Handles a match the same way as CheckWin, with one difference: when the three symbols
    /// differ, it falls through to CheckTrails so that a losing spin still adds its trail values.
    /// CheckWin never reaches that trail step.
    /// </summary>
    public void CheckWinAfterSpin () 
    {
		UpdateTempReelPositions();

		if (reel1Array[tempReel1Pos,0] == reel2Array[tempReel2Pos,0] && reel1Array[tempReel1Pos,0] == reel3Array[tempReel3Pos,0])
		{
			Timer.StopTimer();
			Timer.ResetTimer();
			SoundEffectsHelper.Instance.StopNudgesMusic();
			trailController.nudgeTimerBool = false;	
            GameControllerScript.nudges = 0;
            // This text is set before the symbol tests, so it is written even when symbol 10 goes
            // to the jackpot.
            lcdText.text = "COLLECT OR GAMBLE";
            exchangeActive = false;

     
			if (reel1Array[tempReel1Pos,0] == 1)
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;

				SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 1;
				GameControllerScript.gameState = "CashTrailHiLoStart";
				SoundEffectsHelper.Instance.PlayGambleMusic();
				lcdText.text = "COLLECT OR GAMBLE";
			}


			if (reel1Array[tempReel1Pos,0] == 2 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;

                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 2;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }


			if (reel1Array[tempReel1Pos,0] == 3 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;

                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 3;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }


			if (reel1Array[tempReel1Pos,0] == 4 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;

                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 4;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }


            if (reel1Array[tempReel1Pos,0] == 5 )
            {
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;

                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 5;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }


			if (reel1Array[tempReel1Pos,0] == 6 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 6;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }



			if (reel1Array[tempReel1Pos,0] == 7)
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;

                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 7;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

			if (reel1Array[tempReel1Pos,0] == 8 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;

                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 8;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

			if (reel1Array[tempReel1Pos,0] == 9 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;

                SoundEffectsHelper.Instance.WinCashSound();
                cashTrailTimer = 0;
                cashTrailWinBool = false;
                cashTrail = 9;
                GameControllerScript.gameState = "CashTrailHiLoStart";
                SoundEffectsHelper.Instance.PlayGambleMusic();
                lcdText.text = "COLLECT OR GAMBLE";
            }

			if (reel1Array[tempReel1Pos,0] == 10 )
			{
                flashReelTimerLength = 2;
        		flashFruitReel1bool = true;
        		flashFruitReel2bool = true;
        		flashFruitReel3bool = true;
                StartJackpot();
            }   

        } else {

            // Only a non-matching result reaches this call, so trail values are never added on the
            // same spin as a line win.
            CheckTrails();

        } 
    }




    /// <summary>
    /// Win check used when returning from a feature: a match pays at once instead of offering a
    /// gamble. Symbols 1 to 9 load the matching winValue1 to winValue9 into addToBank and switch to
    /// "AddToBank". Symbol 10 stops the feature music and starts the jackpot. Unlike the other two
    /// checks, it does not flash the reels, clear exchangeActive or fall back to the trails. For
    /// example, three 6s set addToBank to winValue6.
    /// </summary>
    public void CheckWinFromFeature () 
    {
        UpdateTempReelPositions();

		if (reel1Array[tempReel1Pos,0] == reel2Array[tempReel2Pos,0] && reel1Array[tempReel1Pos,0] == reel3Array[tempReel3Pos,0])
		{
			Timer.StopTimer();
			Timer.ResetTimer();
			SoundEffectsHelper.Instance.StopNudgesMusic();
			trailController.nudgeTimerBool = false;	
            GameControllerScript.nudges = 0;

            if (reel1Array[tempReel1Pos,0] == 1)
			{
				SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue1;
                GameControllerScript.gameState = "AddToBank";
			}

			if (reel1Array[tempReel1Pos,0] == 2 )
			{
                SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue2;
                GameControllerScript.gameState = "AddToBank";
            }

			if (reel1Array[tempReel1Pos,0] == 3 )
			{
                SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue3;
                GameControllerScript.gameState = "AddToBank";
            }

			if (reel1Array[tempReel1Pos,0] == 4 )
			{
                SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue4;
                GameControllerScript.gameState = "AddToBank";
            }

            if (reel1Array[tempReel1Pos,0] == 5 )
            {
                SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue5;
                GameControllerScript.gameState = "AddToBank";
            }

			if (reel1Array[tempReel1Pos,0] == 6 )
			{
                SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue6;
                GameControllerScript.gameState = "AddToBank";
            }

			if (reel1Array[tempReel1Pos,0] == 7)
			{
                SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue7;
                GameControllerScript.gameState = "AddToBank";
            }

			if (reel1Array[tempReel1Pos,0] == 8 )
			{
                SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue8;
                GameControllerScript.gameState = "AddToBank";
            }

			if (reel1Array[tempReel1Pos,0] == 9 )
			{
                SoundEffectsHelper.Instance.WinCashSound();
                addToBank = winValue9;
                GameControllerScript.gameState = "AddToBank";
            }

			if (reel1Array[tempReel1Pos,0] == 10 )
			{
                SoundEffectsHelper.Instance.StopFeatureMusic();
                StartJackpot();
            }    
        }
    }









    /// <summary>
    /// Reads each reel's trail value from column 1 and moves to "AddingToTrail". A value below 8 is
    /// added to addToTrail1, and a 9 sets that reel's bonus flag. An 8, or any value of 10 or more,
    /// adds nothing. For example, trail values 3, 9 and 5 add 8 to addToTrail1 and set bonus2. The
    /// total builds up over calls until CheckIfTrailActive zeroes it when a trail starts. Nothing
    /// happens while gameState is "Trail2".
    /// </summary>
    public void CheckTrails () 
    {

        if (GameControllerScript.gameState != "Trail2")
        {

            UpdateTempReelPositions();

            if (reel1Array[tempReel1Pos,1] <8)
    		{
	    		addToTrail1 += reel1Array[tempReel1Pos,1];
			}

            if (reel2Array[tempReel2Pos,1] <8)
    		{
            		addToTrail1 += reel2Array[tempReel2Pos,1];
			}

            if (reel3Array[tempReel3Pos,1] <8)
    		{
	    		addToTrail1 += reel3Array[tempReel3Pos,1];
			}

            if (reel1Array[tempReel1Pos,1] == 9)
    		{
	    		bonus1 = true;
			}

            if (reel2Array[tempReel2Pos,1] == 9)
    		{
	    		bonus2 = true;
			}

            if (reel3Array[tempReel3Pos,1] == 9)
    		{
	    		bonus3 = true;
			}

            GameControllerScript.gameState = "AddingToTrail";

        }
    }


    /// <summary>
    /// Single-reel form of CheckTrails for reel 1. It adds the reel's value when it is below 8 but
    /// never sets a bonus flag. Like CheckTrails, it is skipped in the "Trail2" state.
    /// </summary>
    public void CheckTrail1 () 
    {

        if (GameControllerScript.gameState != "Trail2")
        {

            UpdateTempReelPositions();

            if (reel1Array[tempReel1Pos,1] <8)
    		{
	    		addToTrail1 += reel1Array[tempReel1Pos,1];
			}


            GameControllerScript.gameState = "AddingToTrail";

        }

    }


    /// <summary>
    /// Reel 2 form. Its value goes into addToTrail1, the one total that all three reels share.
    /// </summary>
    public void CheckTrail2 () 
    {

        if (GameControllerScript.gameState != "Trail2")
        {

            UpdateTempReelPositions();

            if (reel2Array[tempReel2Pos,1] <8)
    		{
	    		addToTrail1 += reel2Array[tempReel2Pos,1];
			}


            GameControllerScript.gameState = "AddingToTrail";

        }
    }


    /// <summary>
    /// Reel 3 form, with the same below-8 rule and the same shared addToTrail1 total.
    /// </summary>
    public void CheckTrail3 () 
    {

        if (GameControllerScript.gameState != "Trail2")
        {

            UpdateTempReelPositions();

            if (reel3Array[tempReel3Pos,1] <8)
    		{
	    		addToTrail1 += reel3Array[tempReel3Pos,1];
			}


            GameControllerScript.gameState = "AddingToTrail";

        }
    }





    /// <summary>
    /// Sets the bonus flag and switches to "GoToBonus" for each reel whose trail value is 9. It
    /// does not call UpdateTempReelPositions, so it reads whatever temp positions the last refresh
    /// left. Several reels on 9 set several flags, but the resulting state is the same.
    /// </summary>
    public void CheckForBonus () 
    {



        if (reel1Array[tempReel1Pos,1] == 9)
		{
	    	bonus1 = true;
            GameControllerScript.gameState = "GoToBonus";
		}

        if (reel2Array[tempReel2Pos,1] == 9)
		{
	    	bonus2 = true;
            GameControllerScript.gameState = "GoToBonus";
		}

        if (reel3Array[tempReel3Pos,1] == 9)
		{
	    	bonus3 = true;
            GameControllerScript.gameState = "GoToBonus";
		}
	

    }




    /// <summary>
    /// Chooses the next stage once trail values are in. A trail1 above 7 starts the feature trail
    /// at position 1 and clears the bonus flags and addToTrail1. Otherwise, any bonus flag leads to
    /// "GoToBonus", and with neither the play ends through GoToIdle. For example, a trail1 of 12
    /// starts the trail and sets trail1tempMax to 12.
    /// </summary>
    public void CheckIfTrailActive () 
    {
        // Because this test comes first, bonus flags raised on the same spin are cleared rather
        // than taken when the trail starts.
        if (GameControllerScript.trail1 > 7)
        {

            GameControllerScript.featureTrailStarted = true;
            GameControllerScript.trailPosition = 1;
            bonus1 = false;
            bonus2 = false;
            bonus3 = false;
            addToTrail1 = 0;            
            SoundEffectsHelper.Instance.StopNudgesMusic();
    
            // trail1tempMax is only updated below 20. A trail1 of 25 starts the trail but leaves
            // trail1tempMax as it was.
            if (GameControllerScript.trail1 < 20)
            {
                trail1tempMax = GameControllerScript.trail1;
            }

            GameControllerScript.gameState = "StartTrailAnim";


        } else if (bonus1 || bonus2 || bonus3)
        {

            flashReelTimerLength = 2;
            GameControllerScript.gameState ="GoToBonus";

        } else {

            GoToIdle();

        }

    }

            
 






    public void CheckBonus()
    {
    }





    /// <summary>
    /// Returns the machine to idle after a play. It resets lamps, buttons and holds, saves, rolls
    /// for random nudges, decides whether to offer holds, checks for game over and finally rolls
    /// for a held trail. Later steps overwrite gameState set by earlier ones, so a game over
    /// replaces any hold offer.
    /// </summary>
    public void GoToIdle()
    {
        
        // Leaves the feature board first so that idle is shown on the reel canvas.
        if (GameControllerScript.currentCanvas == "FeatureBoard")
        {
            gameController.ShowReelCanvas();
        }

        
        autoNudgeButton.image.color = redDark;
        startButtonText.text = "START";
        trailController.ClearFeatureLights();
        idleStartTimer = 0;

        // Saves before any random draw below, so the save holds the finished play and not the
        // nudges or holds decided after it.
        gameController.SaveGame();

        nudgesTitleImage.color = redDark;

		// Indexes 0 to 4 are set, so nudgesImage must hold at least five lamps.
		for (int x = 0; x < 5; x ++)
		{
			nudgesImage[x].color = redDark;
		}

        SoundEffectsHelper.Instance.StopFeatureMusic();

        hold1Button.image.color = redDark;
        hold2Button.image.color = redDark;
        hold3Button.image.color = redDark;

        // Holds from the last play are dropped, so the hold offer below starts with no reel held.
        hold1 = false;
        hold2 = false;
        hold3 = false;

        // With int bounds the upper bound is excluded, so randomNudges is 1 to 100. With a
        // nudgeRate of 20, values 1 to 19 qualify, a 19 percent chance.
        randomNudges = UnityEngine.Random.Range(1,101);

        // Random nudges come at most once while hadNudges stays true, and only while plays remain.
        if (randomNudges < nudgeRate && hadNudges == false && GameControllerScript.plays >0)
        {

            // justHadNudges sends a later hold decision to the after-nudges table below.
            Clear3Holds();
            justHadNudges = true;

            // nudgeType is fixed at 1, so the adding-nudges path below runs.
            nudgeType = 1;

            if (nudgeType == 1)
            {
                // nudgesToAdd is 1 to 5. It is put into nudges only for CheckWinForNudges to test.
                // Then nudges is set to 1 and the "AddingNudges" state begins from the first
                // nudge, while nudgesToAdd still holds the drawn amount.
                nudgesToAdd = UnityEngine.Random.Range (1,6);
                GameControllerScript.nudges = nudgesToAdd;

                CheckWinForNudges();

                GameControllerScript.nudges = 1;
                firstNudgeToAdd = true;
                lcdText.text = "ADDING NUDGES";
                nudgesTitleImage.color = redLight;
                SoundEffectsHelper.Instance.StartToAddNudgesSound();
                GameControllerScript.gameState = "AddingNudges";
                hadNudges = true;
            }

            if (nudgeType == 2)
            {
                GameControllerScript.gameState = "RandomNudges";
                lcdText.text = "RANDOM NUDGES";
                GameControllerScript.nudges = 1;
                hadNudges = true;
            }

            if (nudgeType == 3)
            {
                GameControllerScript.gameState = "SkillNudges";
                lcdText.text = "SKILL NUDGES";
                GameControllerScript.nudges = 1;
                hadNudges = true;
            }

        } else {

            // Without the draw, hadNudges is still set. Nudges left over from earlier send the
            // play to "Nudges".
            hadNudges = true;

            if (GameControllerScript.nudges > 0)
            {
                GameControllerScript.gameState = "Nudges";
            }

        }



        // Holds are only considered once no nudges remain. After the draw above, nudges is 1, so
        // neither hold block runs on that call.
        if (hadNudges && GameControllerScript.nudges < 1 && justHadNudges)
        {
            // holding chance after nudges were just used up
            holdingRandom = UnityEngine.Random.Range(1,100);
            // Zeroed before autoWinAfterNudgesCheckValue so that a value from an earlier play is
            // not reused.
            autoWinAfterNudgesValue = 0;

            autoWinAfterNudgesCheckValue();

            // holdingRandom is 1 to 99, and the hold chance shrinks as the value rises. A value of
            // 100 or of 4 and under needs a roll above 50 (49 of 99). A value up to 7 needs above
            // 70, up to 9 above 85, and up to 10 above 95. A value of 11 to 99 matches no branch
            // and leaves gameState as set earlier. The 100 case is tested first because it would
            // fail every later test.
            if (autoWinAfterNudgesValue == 100)
            {
                if (holdingRandom > 50)
                {
                    GameControllerScript.gameState = "IdleHold";
                    lcdText.text = "HOLD ANY REEL";
                    holding = 1;

                } else {                    

                    GameControllerScript.gameState = "Idle";

                }

            } else if (autoWinAfterNudgesValue <= 4) {

                if (holdingRandom > 50)
                {
                    GameControllerScript.gameState = "IdleHold";
                    lcdText.text = "HOLD ANY REEL";
                    holding = 1;

                } else {

                    GameControllerScript.gameState = "Idle";

                }

            } else if (autoWinAfterNudgesValue <= 7){

                if (holdingRandom > 70)
                {
                    GameControllerScript.gameState = "IdleHold";
                    lcdText.text = "HOLD ANY REEL";
                    holding = 1;

                } else {
            
                    GameControllerScript.gameState = "Idle";

                }

            } else if (autoWinAfterNudgesValue <= 9) {

                if (holdingRandom > 85)
                {
                    GameControllerScript.gameState = "IdleHold";
                    lcdText.text = "HOLD ANY REEL";
                    holding = 1;

                } else {

                    GameControllerScript.gameState = "Idle";

                }

            } else if (autoWinAfterNudgesValue <= 10) {

                if (holdingRandom > 95)
                {
                    GameControllerScript.gameState = "IdleHold";
                    lcdText.text = "HOLD ANY REEL";
                    holding = 1;

                } else {

                    GameControllerScript.gameState = "Idle";

                }
            }


        } else if (hadNudges && GameControllerScript.nudges < 1 && justHadNudges == false)
        {
            // normal Idle holding
            holdsInARow ++;
            // holdsInARow grows by one on each idle without fresh nudges. The first such idle
            // offers a hold on a roll above 70 (29 of 99), and the second on a roll above 50. The
            // third depends on holdingValue2, and the fourth never offers one. A count past 4
            // matches none of these tests.
            holdingRandom = UnityEngine.Random.Range(1,100);

            if (holdsInARow == 1)
            {
                if (holdingRandom > 70)
                {
                    GameControllerScript.gameState = "IdleHold";
                    lcdText.text = "HOLD ANY REEL";
                    holding = 1;

                } else {
            
                    // When no hold is offered, this path clears the holds with Clear3Holds, which
                    // the after-nudges table does not do.
                    Clear3Holds();
                    GameControllerScript.gameState = "Idle";

                }
            }

            if (holdsInARow == 2)
            {
                if (holdingRandom > 50)
                {
                    GameControllerScript.gameState = "IdleHold";
                    lcdText.text = "HOLD ANY REEL";
                    holding = 1;

                } else {
            
                    Clear3Holds();
                    GameControllerScript.gameState = "Idle";

                }
            }

            if (holdsInARow == 3)
            {

                // On the third idle, a holdingValue2 of 4 or less needs a roll above 30. Up to 7
                // needs above 50, up to 9 above 80, and up to 10 above 90. A value above 10 leaves
                // gameState unchanged.
                if (holdingValue2 <= 4)
                {
                    if (holdingRandom > 30)
                    {
                        GameControllerScript.gameState = "IdleHold";
                        lcdText.text = "HOLD ANY REEL";
                        holding = 1;

                    } else {

                        Clear3Holds();
                        GameControllerScript.gameState = "Idle";

                    }

                } else if (holdingValue2 <= 7){

                    if (holdingRandom > 50)
                    {
                        GameControllerScript.gameState = "IdleHold";
                        lcdText.text = "HOLD ANY REEL";
                        holding = 1;

                    } else {
            
                        Clear3Holds();
                        GameControllerScript.gameState = "Idle";

                    }

                } else if (holdingValue2 <= 9) {

                    if (holdingRandom > 80)
                    {
                        GameControllerScript.gameState = "IdleHold";
                        lcdText.text = "HOLD ANY REEL";
                        holding = 1;

                    } else {
            
                        Clear3Holds();
                        GameControllerScript.gameState = "Idle";

                    }

                } else if (holdingValue2 <= 10) {

                    if (holdingRandom > 90)
                    {
                        GameControllerScript.gameState = "IdleHold";
                        lcdText.text = "HOLD ANY REEL";
                        holding = 1;

                    } else {
            
                        Clear3Holds();
                        GameControllerScript.gameState = "Idle";

                    }

                }

            }

            // The fourth idle in a row always clears the holds and goes to "Idle".
            if (holdsInARow == 4)
            {
                Clear3Holds();
                GameControllerScript.gameState = "Idle";
            }

        }

        // Comes after the hold choice, so running out of plays overrides any "IdleHold" or "Idle"
        // set above.
        if (GameControllerScript.plays <=0)
    	{
            GameControllerScript.gameState = "GoToGameOver";
        }


        // The held-trail roll runs once while checkedForTrailHeld is false. It needs a trail of 1
        // to 8, plays left, and no nudges pending.
        if (!checkedForTrailHeld && GameControllerScript.trail1 > 0 && GameControllerScript.trail1 < 9 && GameControllerScript.plays > 0 && hadNudges && GameControllerScript.nudges < 1)
        {        
            checkedForTrailHeld = true;
            trailHeldRandom = UnityEngine.Random.Range(1,101);

            // trailHeldRandom is 1 to 100, so each step is a 50 percent chance. trailHeld climbs
            // 0, 1, 2, 3 on hits and falls to 0 on a miss. The checks run from 2 down to 0 so that
            // a value moves at most one step per call; checked upward, a 0 could reach 3 in one
            // roll. A value of 3 matches no test and stays at 3, and a 4 is reset to 0.
            if (trailHeld == 2)
            {
                if (trailHeldRandom > 50)
                {
                    trailHeld = 3;             
                } else {
                    trailHeld = 0;
                }
            }


            if (trailHeld == 1)
            {
                if (trailHeldRandom > 50)
                {
                    trailHeld = 2;              
                } else {
                    trailHeld = 0;
                }
            }

            if (trailHeld == 0)
            {
                if (trailHeldRandom > 50)
                {
                    trailHeld = 1;              
                } else {
                    trailHeld = 0;
                }
            }


            if (trailHeld == 4)
            {
                trailHeld = 0;
            }       

            // Any held step from 1 to 3 lights the trail-held text, starts its flashing and plays
            // the held sound. At 0 the text takes alphaFull and CheckTrailLights runs.
            if (trailHeld > 0)
            {                    
                trailheldText.color = redLight;
                trailHeldFlashBool = true;
                SoundEffectsHelper.Instance.TrailHeldSound();

            } else {
                
                trailheldText.color = alphaFull;
                CheckTrailLights();
                
            }                
        }
    }




    /// <summary>
    /// Idle return that skips random nudges, hold offers and the held-trail roll. It resets lamps,
    /// buttons and holds as GoToIdle does, sets hadNudges and saves. It then goes straight to
    /// "Idle", or to "GoToGameOver" when plays are used up.
    /// </summary>
    public void GoToIdleNoHoldNudges()
    {

        if (GameControllerScript.currentCanvas == "FeatureBoard")
        {
            gameController.ShowReelCanvas();
        }


        autoNudgeButton.image.color = redDark;
        startButtonText.text = "START";
        trailController.ClearFeatureLights();
        // The two-way nudges end here, or at the next board when their win is gambled and exchanged.
        nudgingUpAndDown = false;
        idleStartTimer = 0;
        hadNudges = true;

        gameController.SaveGame();

        // The test is an exact match, so ShowMoreGames runs only on a call where totalSpins equals
        // 50.
        if (GameControllerScript.totalSpins == 50)
		{
			gameController.ShowMoreGames();
		}

        nudgesTitleImage.color = redDark;

		for (int x = 0; x < 5; x ++)
		{
			nudgesImage[x].color = redDark;
		}

        SoundEffectsHelper.Instance.StopFeatureMusic();

        hold1Button.image.color = redDark;
        hold2Button.image.color = redDark;
        hold3Button.image.color = redDark;

        hold1 = false;
        hold2 = false;
        hold3 = false;

        GameControllerScript.gameState = "Idle";

        if (GameControllerScript.plays <=0)
    	{
            GameControllerScript.gameState = "GoToGameOver";
        }
    }




    /// <summary>
    /// Clears the hold flags that belong to the current state: the three hold flags in "IdleHold",
    /// or the three super-hold flags in "SuperHold". In any other state nothing changes and no
    /// sound plays.
    /// </summary>
    public void CancelHold()
    {
        if (GameControllerScript.gameState == "IdleHold")
        {
            hold1 = false; 
            hold2 = false;
            hold3 = false;
            SoundEffectsHelper.Instance.CancelSound();
        }

        if (GameControllerScript.gameState == "SuperHold")
        {
            superHoldHold1 = false;
            superHoldHold2 = false;
            superHoldHold3 = false;
            SoundEffectsHelper.Instance.CancelSound();
        }
    }





    /// <summary>
    /// Sets up an automatic winning spin. spinAWinAmount is drawn from 2 to 4 in the super feature
    /// and from 1 to 3 otherwise. It is mapped to the reel position where all three reels will
    /// stop.
    /// </summary>
    public void SpinAWinStart()
    {
        if (trailController.superFeature)
        {
            spinAWinAmount = UnityEngine.Random.Range(2,5);  // different random winning series for the super feature
        } else {
            spinAWinAmount = UnityEngine.Random.Range(1,4); // random winning series
        }


		// The two >= tests chain: a 3 gives position 5, and a 4 is set to 5 and then to 3. For
		// example, a normal draw of 2 gives position 1.
		if (spinAWinAmount == 1)
        {
            spinAWinReelPos = 4;
        }

		if (spinAWinAmount == 2)
        {
            spinAWinReelPos = 1;
        }

        if (spinAWinAmount >= 3)
        {
            spinAWinReelPos = 5;
        }

        if (spinAWinAmount >= 4)
        {
            spinAWinReelPos = 3;
        }

         
        collectButton.image.color = redDark;
        startButton.image.color = redDark;

        // Every reel gets the same autoWinSpinLength, with spin counters at zero and speed 50,
        // before "SpinAWin" takes over.
        spinLength1 = autoWinSpinLength;
        spinLength2 = autoWinSpinLength;
        spinLength3 = autoWinSpinLength;

        currentSpin1 = 0;
        currentSpin2 = 0;
        currentSpin3 = 0;
        spinSpeed = 50;

        spinAWinStarted = true;
        spinAWinTimer = 0;

        GameControllerScript.gameState = "SpinAWin";

    }



     /// <summary>
     /// Sets up a win series in the same way as SpinAWinStart, but also chooses the amount to add.
     /// The LCD shows winSeriesWinnings as it stands before this round. winSeriesAmount is drawn
     /// from 3 to 8 and picks both a reel position and the matching winValue. For example, a 6
     /// gives position 9 and winValue6.
     /// </summary>
     public void WinSeriesStart()
    {
        lcdText.text = "BLOOD LUST: £" + winSeriesWinnings;

		winSeriesAmount = UnityEngine.Random.Range(3,9);

		if (winSeriesAmount == 1)
        {
            spinAWinReelPos = 4;
            winSeriesToAddWinnings = winValue1;
        }

		if (winSeriesAmount == 2)
        {
            spinAWinReelPos = 1;
            winSeriesToAddWinnings = winValue2;
        }

        if (winSeriesAmount == 3)
        {
            spinAWinReelPos = 5;
            winSeriesToAddWinnings = winValue3;
        }

        if (winSeriesAmount == 4)
        {
            spinAWinReelPos = 3;
            winSeriesToAddWinnings = winValue4;
        }

        if (winSeriesAmount == 5)
        {
            spinAWinReelPos = 16;
            winSeriesToAddWinnings = winValue5;
        }

        if (winSeriesAmount == 6)
        {
            spinAWinReelPos = 9;
            winSeriesToAddWinnings = winValue6;
        }

        if (winSeriesAmount == 7)
        {
            spinAWinReelPos = 0;
            winSeriesToAddWinnings = winValue7;
        }

        if (winSeriesAmount == 8)
        {
            spinAWinReelPos = 8;
            winSeriesToAddWinnings = winValue8;
        }

         
        collectButton.image.color = redDark;
        startButton.image.color = redDark;

        // The counters and spinAWinStarted set here are read by WinSeriesv2, which starts with the
        // reel-positioning phase.
        spinLength1 = autoWinSpinLength;
        spinLength2 = autoWinSpinLength;
        spinLength3 = autoWinSpinLength;

        currentSpin1 = 0;
        currentSpin2 = 0;
        currentSpin3 = 0;
        spinSpeed = 50;

        spinAWinStarted = true;
        spinAWinTimer = 0;

        GameControllerScript.gameState = "WinSeries";

    }







    /// <summary>
    /// Runs the win series over repeated calls in two phases. In the first call, each reel is
    /// stepped until it sits at spinAWinReelPos, and downward auto-nudges are armed on all three
    /// reels. In each later call, spinAWinTimer grows by 0.5, and each armed reel moves one step
    /// down or up, following its autoNudgingDown flag. Each move adds 5 to that reel's counter
    /// until the counter reaches nudgeLength. For example, with a nudgeLength of 20, each reel
    /// moves four times and WinSeriesCheck runs in the fourth nudge call.
    /// </summary>
    public void WinSeriesv2()
    {
        if (spinAWinStarted) // move all reels to position
        {
            while (reel1Position != spinAWinReelPos) 
            {
                MoveReel1();
            }

            while (reel2Position != spinAWinReelPos) 
            {
                MoveReel2();
            }

            while (reel3Position != spinAWinReelPos) 
            {
                MoveReel3();
            }

            // After the three loops this test holds, so the nudge phase begins on the next call.
            if (reel1Position == spinAWinReelPos && reel2Position == spinAWinReelPos && reel3Position == spinAWinReelPos)
            {

                spinAWinStarted = false;
                autoNudgingDown1 = true;
                autoNudgingDown2 = true;
                autoNudgingDown3 = true;

                autoNudge1Bool = true;
                autoNudge2Bool = true;
                autoNudge3Bool = true;

            }

            


        } else {

            spinAWinTimer += 0.5f;

            if (autoNudge1Bool)
            {
                if (currentSpin1 < nudgeLength)
                {                
                    if (autoNudgingDown1)
                    {
                        MoveReel1();
                    } else {
                        MoveReel1Up();
                    }

                    currentSpin1 += 5;
                    
                }

            } else {
                // A reel that is not auto-nudging is counted as finished, so it does not hold back
                // the final test.
                currentSpin1 = nudgeLength;
            }

            if (autoNudge2Bool)
            {
                if (currentSpin2 < nudgeLength)
                {                
                    if (autoNudgingDown2)
                    {
                        MoveReel2();
                    } else {
                        MoveReel2Up();
                    }

                    currentSpin2 += 5;
                   
                }
            } else {
                currentSpin2 = nudgeLength;
            }

            if (autoNudge3Bool)
            {
                if (currentSpin3 < nudgeLength)
                {                
                    if (autoNudgingDown3)
                    {
                        MoveReel3();
                    } else {
                        MoveReel3Up();
                    }

                    currentSpin3 += 5;
                    
                }
                
            } else {
                currentSpin3 = nudgeLength;
            }


            // WinSeriesCheck runs in the same call as the last move, once all three counters equal
            // nudgeLength.
            if (currentSpin1 == nudgeLength && currentSpin2 == nudgeLength && currentSpin3 == nudgeLength)
            {
                WinSeriesCheck();
            }


        }
    }
}
