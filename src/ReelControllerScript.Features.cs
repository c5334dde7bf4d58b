/*
 * Runs the feature games of a three-reel fruit machine as a set of state handlers. Each handler
 * advances a timer or reel step counters and then writes the next state name into
 * GameControllerScript.gameState. Timers scale by Time.deltaTime, so the handlers expect one call
 * per frame while their state is current. The press-style methods TakePickAWin, PickAWinSpinAgain,
 * CashFlashStop, StopTrailStoppa and StoppaFruitStop each test gameState first, so a press outside
 * their stage does nothing. AutoWin, SpinAWin and PickAWinSpin share currentSpin1-3, spinLength1-3
 * and the hold flags, and cash results leave through addToBank and the "AddToBank" state.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class ReelControllerScript : MonoBehaviour {


    /// <summary>
    /// Settles a win-series round on reel 1 alone, after UpdateTempReelPositions refreshes the
    /// positions. A match with spinAWinReelPos stops auto-nudging on all three reels and enters
    /// "WinSeriesWinnings". A miss zeroes the step counters, so any loop that counts them up to a
    /// length starts a fresh round.
    /// </summary>
    public void WinSeriesCheck () {

		UpdateTempReelPositions ();

		if (reel1Position == spinAWinReelPos)
		{
			autoNudge1Bool = false;
			autoNudge2Bool = false;
			autoNudge3Bool = false;
			// Zeroing this timer gives WinSeriesWinnings its two-second display before any
			// counting begins.
			addtoBankStartTimer = 0;
			SoundEffectsHelper.Instance.WinCashSound();

			GameControllerScript.gameState = "WinSeriesWinnings";
		}
		else
		{
			currentSpin1 = 0;
			currentSpin2 = 0;
			currentSpin3 = 0;
		}

	}

	/// <summary>
	/// After a two-second hold, moves winSeriesToAddWinnings into winSeriesWinnings one unit at a
	/// time, with a bank sound for each unit. The counting timer grows by 30 times deltaTime, so a
	/// unit moves roughly every thirtieth of a second, depending on frame timing. When nothing is
	/// left to add, the series total decides between ending the series and playing on.
	/// </summary>
	public void WinSeriesWinnings()
	{

		if (addtoBankStartTimer < 2)
		{
			addtoBankStartTimer += Time.deltaTime;
			lcdText.text = "BLOOD LUST: £" + (winSeriesWinnings).ToString("F0");
		}
		else
		{
			
			addToBankTimer += Time.deltaTime * 30;

			if (addToBankTimer > 1)
			{
				addToBankTimer = 0;
				winSeriesToAddWinnings --;
				SoundEffectsHelper.Instance.AddToBankSound();
				winSeriesWinnings++;
				// Rounding through a double to two places keeps float drift out of the remaining
				// amount, because the test below fires only when it reaches exactly 0.
				addToBankD = winSeriesToAddWinnings;
				addToBankD = Math.Round(addToBankD, 2);
				winSeriesToAddWinnings = (float)addToBankD;
			}

			if (winSeriesToAddWinnings == 0)
			{

				if (trailController.superFeature)
				{
					//add a 50 x bet win bracket if feature active = 30 is normal

					if (winSeriesWinnings > 50)
					{
						// spinAWinTimer is zeroed here because WinSeriesWinPause reuses it for its
						// two-second wait.
						spinAWinTimer = 0;
						GameControllerScript.gameState = "WinSeriesWinPause";
						SoundEffectsHelper.Instance.CancelSound();
					}
					else
					{
						GameControllerScript.gameState = "WinSeriesStart";
					}
				}
				else
				{

					// Example without the super feature: 28 already won plus 4 counted in makes
					// 32, which is over 30, so the series pauses and banks. A total of exactly 30
					// returns to "WinSeriesStart" for another round.
					if (winSeriesWinnings > 30)
					{
						spinAWinTimer = 0;
						GameControllerScript.gameState = "WinSeriesWinPause";
						SoundEffectsHelper.Instance.CancelSound();
					}
					else
					{
						GameControllerScript.gameState = "WinSeriesStart";
					}
				}	
				
			}

		}

		// This runs on every call, during both the hold and the counting, so the display always
		// ends up showing the current winSeriesWinnings.
		lcdText.text = "BLOOD LUST: £" + winSeriesWinnings + "";

	}

	/// <summary>
	/// Waits two seconds on spinAWinTimer, then passes the series total to addToBank. It zeroes the
	/// total so a later series starts from nothing.
	/// </summary>
	public void WinSeriesWinPause()
	{
		spinAWinTimer += Time.deltaTime;

		if (spinAWinTimer > 2)
		{
            addToBank = winSeriesWinnings;

			winSeriesWinnings = 0;
			GameControllerScript.gameState = "AddToBank";

		}


	}

	/// <summary>
	/// Chooses the stop each reel must land on for an automatic win and primes the "AutoWin" state.
	/// With three holds in a row, holdingValue3 selects the set of stops. Otherwise
	/// autoWinAfterNudgesValue selects the stops for all three reels, without consulting the holds.
	/// A value with no branch leaves the previous targets unchanged.
	/// </summary>
	public void AutoWinStart() 
	{

		// For most values all three reels share one stop index. Value 9 uses 25, 22 and 18, and
		// value 100 uses 10, 2 and 3, so edits to those two entries must keep their per-reel
		// stops.
		if ( holdsInARow == 3)
		{

			//middle win line

			if ( holdingValue3 == 100)
			{
				if (!hold1)
				{
					autoWinReel1Pos = 10;
				}
				else
				{
					// A held reel takes the stop it currently shows as its target instead of the
					// table entry.
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 2;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 3;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}
			if ( holdingValue3 == 1)//harp
			{
				if (!hold1)
				{
					autoWinReel1Pos = 4;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 4;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 4;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}
			if ( holdingValue3 == 2)
			{
				if (!hold1)
				{
					autoWinReel1Pos = 1;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 1;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 1;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}
			if ( holdingValue3 == 3)	//clock
			{
				if (!hold1)
				{
					autoWinReel1Pos = 5;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 5;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 5;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}
			if ( holdingValue3 == 4)
			{
				if (!hold1)
				{
					autoWinReel1Pos = 3;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 3;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 3;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}
					
			if ( holdingValue3 == 5)
			{
				if (!hold1)
				{
					autoWinReel1Pos = 16;//bottle of red
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 16;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 16;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}
			if ( holdingValue3 == 6)
			{
				if (!hold1)
				{
					autoWinReel1Pos = 9;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 9;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 9;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}

			if ( holdingValue3 == 7) //shrunken head
			{
				if (!hold1)
				{
					autoWinReel1Pos = 0;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 0 ;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 0;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}
			if ( holdingValue3 == 8) //book
			{
				if (!hold1)
				{
					autoWinReel1Pos = 8;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 8;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 8;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}
			if ( holdingValue3 == 9)
			{
				if (!hold1)
				{
					autoWinReel1Pos = 25;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 22;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 18;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}

			if ( holdingValue3 == 10)
			{
				if (!hold1)
				{
					autoWinReel1Pos = 14;
				}
				else
				{
					autoWinReel1Pos = (int)reel1Position;
				}
				if (!hold2)
				{
					autoWinReel2Pos = 14;
				}
				else
				{
					autoWinReel2Pos = (int)reel2Position;
				}
				if (!hold3)
				{
					autoWinReel3Pos = 14;
				}
				else
				{
					autoWinReel3Pos = (int)reel3Position;
				}
			}


		}
		else //auto win after nugdes is your method of showing a win
		{
			if (autoWinAfterNudgesValue == 100)
			{
				autoWinReel1Pos = 10;
				autoWinReel2Pos = 2;
				autoWinReel3Pos = 3;
			}
			if (autoWinAfterNudgesValue == 1)
			{
				autoWinReel1Pos = 4;
				autoWinReel2Pos = 4;
				autoWinReel3Pos = 4;
			}
			if (autoWinAfterNudgesValue == 2)
			{
				autoWinReel1Pos = 1;
				autoWinReel2Pos = 1;
				autoWinReel3Pos = 1;
			}
			if (autoWinAfterNudgesValue == 3)
			{
				autoWinReel1Pos = 5;
				autoWinReel2Pos = 5;
				autoWinReel3Pos = 5;
			}
			if (autoWinAfterNudgesValue == 4)
			{
				autoWinReel1Pos = 3;
				autoWinReel2Pos = 3;
				autoWinReel3Pos = 3;
			}
			if(autoWinAfterNudgesValue == 5)
			{
				autoWinReel1Pos = 16;
				autoWinReel2Pos = 16;
				autoWinReel3Pos = 16;
			}
			if (autoWinAfterNudgesValue == 6)
			{
				autoWinReel1Pos = 9;
				autoWinReel2Pos = 9;
				autoWinReel3Pos = 9;
			}
			if (autoWinAfterNudgesValue == 7)
			{
				autoWinReel1Pos = 0;
				autoWinReel2Pos = 0;
				autoWinReel3Pos = 0;
			}
			if (autoWinAfterNudgesValue == 8)
			{
				autoWinReel1Pos = 8;
				autoWinReel2Pos = 8;
				autoWinReel3Pos = 8;
			}
			if (autoWinAfterNudgesValue == 9)
			{
				autoWinReel1Pos = 25;
				autoWinReel2Pos = 22;
				autoWinReel3Pos = 18;
			}
			if (autoWinAfterNudgesValue == 10)
			{
				autoWinReel1Pos = 14;
				autoWinReel2Pos = 14;
				autoWinReel3Pos = 14;
			}
		}
			

		// Both buttons are drawn dark for the length of the automatic spin.
		startButton.image.color = redDark;
		collectButton.image.color  = redDark;

		// Every reel gets the same autoWinSpinLength and AutoWin steps all unheld reels on each
		// call, so they finish their steps on the same call.
		spinLength1 = autoWinSpinLength;
		spinLength2 = autoWinSpinLength;
		spinLength3 = autoWinSpinLength;

		// Counters must start at 0, because AutoWin steps each unheld reel until its counter
		// equals its length.
		currentSpin1 = 0;
		currentSpin2 = 0;
		currentSpin3 = 0;

		GameControllerScript.gameState = "AutoWin";

	}

	/// <summary>
	/// Spins the reels toward the targets from AutoWinStart. On each call an unheld reel moves one
	/// stop and counts up to spinLength, while a held reel's counter jumps straight to spinLength.
	/// After that, the while loop brings the reel all the way to its target within one call, so
	/// completion normally comes on the call after the last step. When all counters are full and
	/// all three positions match, CheckWinAfterSpin runs and the reel end values and holds are
	/// cleared.
	/// </summary>
	public void AutoWin()
	{
		//stop reel 1 first

		if (currentSpin1 < spinLength1)
		{
			if (!hold1)
			{
				MoveReel1();
				currentSpin1++;
			}
			else
			{
				currentSpin1 = spinLength1;
			}
		}
		else
		{
			// This loop ends only when MoveReel1 brings the position round to the target, so the
			// target must be one of the positions MoveReel1 cycles through.
			while (reel1Position != autoWinReel1Pos)
			{
				MoveReel1();
			}
		}

		//stop reel 2 first

		if (currentSpin2 < spinLength2)
		{
			if (!hold2)
			{
				MoveReel2();
				currentSpin2++;
			}
			else
			{
				currentSpin2 = spinLength2;
			}
		}
		else
		{
			while (reel2Position != autoWinReel2Pos)
			{
				MoveReel2();
			}
		}

		//stop reel 3 first

		if (currentSpin3 < spinLength3)
		{
			if (!hold3)
			{
				MoveReel3();
				currentSpin3++;
			}
			else
			{
				currentSpin3 = spinLength3;
			}
		}
		else
		{
			while (reel3Position != autoWinReel3Pos)
			{
				MoveReel3();
			}
		}

		if (currentSpin1 == spinLength1)
		{
			if (currentSpin2 == spinLength2)
			{
				if (currentSpin3 == spinLength3)
				{
					if (reel1Position == autoWinReel1Pos)
					{
						if (reel2Position == autoWinReel2Pos)
						{
							if (reel3Position == autoWinReel3Pos)
							{
								
								CheckWinAfterSpin ();

								//clear variables here ready for next time

								reel1End = 0;
								reel2End = 0;
								reel3End = 0;

								Clear3Holds();
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Alternates the display between a random line of repeatNoText and a random line of
	/// repeatYesText. The timer grows by 10 times deltaTime, so the message flips about every tenth
	/// of a second. Random.Range(0,10) returns 0 to 9, so both arrays need at least ten entries.
	/// </summary>
	public void Repeater()
	{

		repeatTimer += Time.deltaTime * 10;

		if (repeatTimer > 1f)
		{
			repeatTimer = 0;

			if (repeatYes)
			{
				repeatYes = false;
				repeatTextRandom = UnityEngine.Random.Range(0,10);
				lcdText.text = repeatNoText[repeatTextRandom];
			}
			else
			{
				repeatYes = true;
				repeatTextRandom = UnityEngine.Random.Range(0,10);
				lcdText.text = repeatYesText[repeatTextRandom];
			}
		}


	}

	/// <summary>
	/// Uses the same step-then-settle pattern as AutoWin, but all three reels settle on the single
	/// stop spinAWinReelPos. On completion it scores through CheckWinFromFeature, sets a flash
	/// length of 2 and flags all three reels to flash.
	/// </summary>
	public void SpinAWin()
	{
		//stop reel 1 first

		if (currentSpin1 < spinLength1)
		{
			if (!hold1)
			{
				MoveReel1();
				currentSpin1++;
			}
			else
			{
				currentSpin1 = spinLength1;
			}
		}
		else
		{
			while (reel1Position != spinAWinReelPos)
			{
				MoveReel1();
			}
		}

		//stop reel 2 first

		if (currentSpin2 < spinLength2)
		{
			if (!hold2)
			{
				MoveReel2();
				currentSpin2++;
			}
			else
			{
				currentSpin2 = spinLength2;
			}
		}
		else
		{
			while (reel2Position != spinAWinReelPos)
			{
				MoveReel2();
			}
		}

		//stop reel 3 first

		if (currentSpin3 < spinLength3)
		{
			if (!hold3)
			{
				MoveReel3();
				currentSpin3++;
			}
			else
			{
				currentSpin3 = spinLength3;
			}
		}
		else
		{
			while (reel3Position != spinAWinReelPos)
			{
				MoveReel3();
			}
		}

		if (currentSpin1 == spinLength1)
		{
			if (currentSpin2 == spinLength2)
			{
				if (currentSpin3 == spinLength3)
				{
					if (reel1Position == spinAWinReelPos)
					{
						if (reel2Position == spinAWinReelPos)
						{
							if (reel3Position == spinAWinReelPos)
							{
                                
                                CheckWinFromFeature();

								//clear variables here ready for next time

								reel1End = 0;
								reel2End = 0;
								reel3End = 0;

								flashReelTimerLength = 2;
								flashFruitReel1bool = true;
								flashFruitReel2bool = true;
								flashFruitReel3bool = true;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Spin-a-win in two phases. While spinAWinStarted is set, one call winds all three reels
	/// forward to spinAWinReelPos and switches on downward auto-nudging. After that, each call
	/// nudges every enabled reel one stop in its direction and adds 5 to its counter. Counters
	/// starting from 0 therefore need nudgeLength to be a multiple of 5 for the equality test below
	/// to fire. With nudgeLength 15 a reel nudges three times (0, 5, 10, 15), and then
	/// SpinAWinCheck decides the outcome.
	/// </summary>
	public void SpinAWinv2()
	{

		if (spinAWinStarted)
		{
            //SPIN FWD
            while (reel1Position != spinAWinReelPos)
				MoveReel1();
			
			while (reel2Position != spinAWinReelPos)
				MoveReel2();

			while (reel3Position != spinAWinReelPos)
				MoveReel3();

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
		}
		else
		{

			// This adds a fixed 0.5 per call and is not scaled by deltaTime.
			spinAWinTimer += 0.5f;

            //reel 1
            if (autoNudge1Bool)
            {
                if (currentSpin1 < nudgeLength)
                {
                    if (autoNudgingDown1)
                        MoveReel1();
                    else
                        MoveReel1Up();

                    currentSpin1 += 5;
                }
            }
            else
            {
                // A reel with nudging off has its counter set to nudgeLength, so it never holds
                // back the all-reels test below.
                currentSpin1 = nudgeLength;
            }

            //reel 2

            if (autoNudge2Bool)
            {
                if (currentSpin2 < nudgeLength)
                {
                    if (autoNudgingDown2)
                        MoveReel2();
                    else
                        MoveReel2Up();

                    currentSpin2 += 5;
                }
            }
            else
            {
                currentSpin2 = nudgeLength;
            }

            //reel3

            if (autoNudge3Bool)
            {
                if (currentSpin3 < nudgeLength)
                {
                    if (autoNudgingDown3)
                        MoveReel3();
                    else
                        MoveReel3Up();


                    currentSpin3 += 5;
                }
            }
            else
            {
                currentSpin3 = nudgeLength;
            }

			if (currentSpin1 == nudgeLength)
			{
				if (currentSpin2 == nudgeLength)
				{
					if (currentSpin3 == nudgeLength)
					{
						SpinAWinCheck ();
					}
				}
			}
		}

	}

	/// <summary>
	/// Tests reel 1 alone against spinAWinReelPos after refreshing the positions. A hit turns off
	/// nudging on every reel and scores through CheckWinFromFeature. A miss zeroes the counters, so
	/// SpinAWinv2 nudges each enabled reel another nudgeLength/5 stops.
	/// </summary>
	public void SpinAWinCheck () {

		UpdateTempReelPositions ();

		if (reel1Position == spinAWinReelPos)
		{
			autoNudge1Bool = false;
			autoNudge2Bool = false;
			autoNudge3Bool = false;

            CheckWinFromFeature();
		}
		else
		{
			currentSpin1 = 0;
			currentSpin2 = 0;
			currentSpin3 = 0;
		}

	}

	/// <summary>
	/// Starts one pick-a-win spin. It draws a random amount, maps it to one stop shared by all
	/// three reels, primes the step counters and uses up one of pickAWinSpins. Each amount maps to
	/// the same stop index that AutoWinStart uses for that value, for example 5 to 16 and 7 to 0.
	/// </summary>
	public void PickAWinStart()
	{

		spinSpeed = 50;

		if (trailController.superFeature)
		{
			// Range is exclusive at the top: the super feature gives 4 to 7 and the normal feature
			// gives 1 to 6.
			pickAWinAmount = UnityEngine.Random.Range (4,8);	
		}
		else
		{
			pickAWinAmount = UnityEngine.Random.Range (1,7);	
		}


		if (pickAWinAmount == 1)
		{
			pickAWinReelPos = 4;
		}
		if (pickAWinAmount == 2)
		{
			pickAWinReelPos = 1;
		}
		if (pickAWinAmount == 3)
		{
			pickAWinReelPos = 5;
		}
		if (pickAWinAmount == 4)
		{
			pickAWinReelPos = 3;
		}
		if (pickAWinAmount == 5)
		{
		pickAWinReelPos = 16;
		}
		if (pickAWinAmount == 6)
		{
			pickAWinReelPos = 9;
		}
		if (pickAWinAmount == 7)
		{
			pickAWinReelPos = 0;
		}
		if (pickAWinAmount >= 8)
		{
			pickAWinReelPos = 8;
		}

		startButton.image.color = redDark;
		collectButton.image.color  = redDark;

		spinLength1 = autoWinSpinLength;
		spinLength2 = autoWinSpinLength;
		spinLength3 = autoWinSpinLength;

		currentSpin1 = 0;
		currentSpin2 = 0;
		currentSpin3 = 0;

		// Every start uses up a spin, restarts from PickAWinSpinAgain included. With pickAWinSpins
		// at 2, the first spin offers a choice and a second spin takes its win at once.
		pickAWinSpins --;
		GameControllerScript.gameState = "PickAWin";

	}

	/// <summary>
	/// Runs the step-then-settle spin toward pickAWinReelPos. Once all three reels rest there, it
	/// hands over to the choice stage.
	/// </summary>
	public void PickAWinSpin()
	{
		//stop reel 1 first

		if (currentSpin1 < spinLength1)
		{
			if (!hold1)
			{
				MoveReel1();
				currentSpin1++;
			}
			else
			{
				currentSpin1 = spinLength1;
			}
		}
		else
		{
			while (reel1Position != pickAWinReelPos)
			{
				MoveReel1();
			}
		}

		//stop reel 2 first

		if (currentSpin2 < spinLength2)
		{
			if (!hold2)
			{
				MoveReel2();
				currentSpin2++;
			}
			else
			{
				currentSpin2 = spinLength2;
			}
		}
		else
		{
			while (reel2Position != pickAWinReelPos)
			{
				MoveReel2();
			}
		}

		//stop reel 3 first

		if (currentSpin3 < spinLength3)
		{
			if (!hold3)
			{
				MoveReel3();
				currentSpin3++;
			}
			else
			{
				currentSpin3 = spinLength3;
			}
		}
		else
		{
			while (reel3Position != pickAWinReelPos)
			{
				MoveReel3();
			}
		}

		if (currentSpin1 == spinLength1)
		{
			if (currentSpin2 == spinLength2)
			{
				if (currentSpin3 == spinLength3)
				{
					if (reel1Position == pickAWinReelPos)
					{
						if (reel2Position == pickAWinReelPos)
						{
							if (reel3Position == pickAWinReelPos)
							{

								reel1End = 0;
								reel2End = 0;
								reel3End = 0;

								// With spins left, the player chooses between TakePickAWin and
								// PickAWinSpinAgain.
								if (pickAWinSpins > 0)
								{
									//straight to choice stage

									GameControllerScript.gameState = "PickAWinChoose";
								}
								else
								{
									// The state must be set first, because TakePickAWin acts only
									// while the state is "PickAWinChoose". Swapping these two
									// lines would skip the payout of the last spin.
									GameControllerScript.gameState = "PickAWinChoose";

									TakePickAWin();
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Pays the current result through CheckWinFromFeature, but only during the choice stage, so a
	/// press at any other time does nothing.
	/// </summary>
	public void TakePickAWin()
	{
		//when you don't want to carry on and just take the win

        if (GameControllerScript.gameState == "PickAWinChoose")
		{
			CheckWinFromFeature();
		}

	}

	/// <summary>
	/// Starts another spin from the choice stage. PickAWinStart draws a fresh amount, so the next
	/// result can be higher or lower than the one given up.
	/// </summary>
	public void PickAWinSpinAgain()
	{
		//continue with the picking a win spin
        if (GameControllerScript.gameState == "PickAWinChoose")
        {
            PickAWinStart();
        }
	}

	/// <summary>
	/// Only shows a prompt on the display and changes no state.
	/// </summary>
	public void HiddenCash()
	{
        lcdText.text = "PICK A REEL!";
	}

	/// <summary>
	/// Shuffles three cash amounts once a second, each from 1 to 3 because the integer upper bound
	/// of Random.Range is exclusive, and redraws them on every call. Each shuffle spends one of
	/// trailController.featurePickerAmount, and at zero the method stops itself through
	/// CashFlashStop. With 5 picks left, the shuffle runs about five more seconds.
	/// </summary>
	public void cashFlash()
	{

        //CALLED EVERY FRAME, WITH CONTROLS FOR THE CORRECT TIME ELAPSED

        cashFlashTimer += Time.deltaTime;

		if (cashFlashTimer > 1f)
		{
			cashFlash1 = UnityEngine.Random.Range (1, 4);
			cashFlash2 = UnityEngine.Random.Range (1, 4);
			cashFlash3 = UnityEngine.Random.Range (1, 4);
			cashFlashTimer = 0f;
			SoundEffectsHelper.Instance.PickSound();
			trailController.featurePickerAmount--;
			if (trailController.featurePickerAmount <= 0)
			{
				CashFlashStop();
			}

		}
		lcdText.text = "£" + cashFlash1 + "  £" + cashFlash2 + "  £" + cashFlash3;
	}

	/// <summary>
	/// Banks the sum of the three shown amounts; after a shuffle this is 3 to 9, so 2, 3 and 1 bank
	/// 6. The state test keeps a player press and the automatic stop from both banking, since the
	/// first of them leaves "CashFlash".
	/// </summary>
	public void CashFlashStop()
	{
        if (GameControllerScript.gameState != "CashFlash")
            return;

        int total = cashFlash1 + cashFlash2 + cashFlash3 ;
        SoundEffectsHelper.Instance.WinCashSound();
        addToBank = total;

        GameControllerScript.gameState = "AddToBank";

		

	}

	/// <summary>
	/// Runs a lamp chase along the feature trail about every tenth of a second, because the timer
	/// grows by 10 times deltaTime. At trail1 of 10 or more, the pick is fixed at 9 and lamp index
	/// 8 blinks.
	/// </summary>
	public void TrailStoppa()
	{
        trailStoppaTimer += Time.deltaTime * 10;

		if (trailStoppaTimer > 1f)
		{

			if (GameControllerScript.trail1 < 10)
			{
				trailStoppaTimer = 0;
				// The pick lies from trail1 + 1 to 11. For trail1 = 4 that is 5 to 11, which
				// lights lamp index 4 to 10 over the current trail.
				trailStoppaRandom = UnityEngine.Random.Range (GameControllerScript.trail1 + 1, 12);
				SoundEffectsHelper.Instance.PickSound();
				CheckTrailLights();
				featureTrail [trailStoppaRandom - 1].color = redLight;
			}
			else
			{
				trailStoppaTimer = 0;
				trailStoppaRandom = 9;
				
				if (trailStoppaFlashBool)
				{
					featureTrail [8].color = redLight;
					trailStoppaFlashBool = false;
				}
				else
				{
					featureTrail [8].color = redDark;
					trailStoppaFlashBool = true;
				}
				
				SoundEffectsHelper.Instance.PickSound();
			}
		}
	}

	/// <summary>
	/// Locks in the current pick as the number of steps still to add; trail1 4 with a pick of 7
	/// gives 3. Zeroing addingToTrailTimer makes the first step wait a full interval.
	/// </summary>
	public void StopTrailStoppa()
	{
        if (GameControllerScript.gameState != "TrailStoppa")
            return;

		addToTrail1 = trailStoppaRandom - GameControllerScript.trail1;
		addingToTrailTimer = 0;
		GameControllerScript.gameState = "AddToTrailStoppa";

	}

	/// <summary>
	/// Climbs the trail one step about every fifth of a second, because the timer grows by 5 times
	/// deltaTime. It plays a blip for each step and relights the lamps on every tick.
	/// </summary>
	public void AddToTrailStoppa()
	{
        addingToTrailTimer += Time.deltaTime * 5;

		if (addingToTrailTimer > 1)
		{
			if (addToTrail1 > 0)
			{
				SoundEffectsHelper.Instance.BlipSound();
			}
			
			if (addToTrail1 > 0)
			{
				GameControllerScript.trail1++;
				addToTrail1--;
			}

			addingToTrailTimer = 0;

			CheckTrailLightsFromStoppa();

			// The trail-active check runs once every step has been added, or at once when the fixed
			// pick of 9 lies behind a trail already at 10 or 11 and the gap is negative.
			if (addToTrail1 <= 0)
			{
				CheckIfTrailActive();
			}
		}
	}

	/// <summary>
	/// Lights the first trail1 of the 11 lamps, darkens the rest, and then keeps the picked lamp
	/// lit on top. With trail1 at 6 and a pick of 9, lamps 0 to 5 and lamp 8 are lit. The pick must
	/// be from 1 to 11 for the index to hold, which both TrailStoppa branches keep.
	/// </summary>
	public void CheckTrailLightsFromStoppa()
	{
		for (int x = 0; x < 11	;x++)
		{
			if (GameControllerScript.trail1 > x)
			{
				featureTrail [x].color = redLight;
			}
			else
			{
				featureTrail [x].color = redDark;
			}
		}
		featureTrail [trailStoppaRandom - 1].color = redLight;
	}

	/// <summary>
	/// Picks one of nine visible stops at random and lights it while darkening everything else. On
	/// every call the nine stops are recomputed from the current reel positions. Entries 3 to 5 are
	/// the positions themselves, 0 to 2 are one index higher and 6 to 8 are one index lower,
	/// wrapping across a 26-stop reel.
	/// </summary>
	public void StoppaFruit()
	{

        stoppaPos3 = (int)reel1Position;
		stoppaPos4 = (int)reel2Position;
		stoppaPos5 = (int)reel3Position;

		stoppaPos0 = (int) reel1Position;
		stoppaPos1 = (int) reel2Position;
		stoppaPos2 = (int) reel3Position;

		// Wrap example: a reel at 25 gives 0 here and 24 below, and a reel at 0 gives 1 here and
		// 25 below.
		stoppaPos0 += 1;
		stoppaPos1 += 1;
		stoppaPos2 += 1;

		if (stoppaPos0 > 25)
		{
			stoppaPos0 = 0;
		}

		if (stoppaPos1 > 25)
		{
			stoppaPos1 = 0;
		}

		if (stoppaPos2 > 25)
		{
			stoppaPos2 = 0;
		}


		stoppaPos6 = (int) reel1Position;
		stoppaPos7 = (int) reel2Position;
		stoppaPos8 = (int) reel3Position;

		stoppaPos6 -= 1;
		stoppaPos7 -= 1;
		stoppaPos8 -= 1;

		if (stoppaPos6 < 0)
		{
			stoppaPos6 = 25;
		}
		if (stoppaPos7 < 0)
		{
			stoppaPos7 = 25;
		}

		if (stoppaPos8 < 0)
		{
			stoppaPos8 = 25;
		}



        // The timer grows by 15 times deltaTime, so the highlight moves about fifteen times a
        // second.
        reelHighlightTimer += Time.deltaTime * 15;

        if (reelHighlightTimer > 1f)
        {
            reelHighlightTimer = 0;

            // The value's remainder by 3 names the reel (0 is reel 1, 1 is reel 2, 2 is reel 3).
            // The value divided by 3 picks the higher, current or lower stop set. StoppaFruitStop
            // relies on this same layout.
            reelHighlightValue = UnityEngine.Random.Range (0, 9);

			// Every fruit, icon and the camera background are darkened first, so after each tick
			// only the one chosen stop stays white.
			for (int i = 0; i < 26; i++)
			{
					reel1Fruits [i].color = dark;
					reel2Fruits [i].color = dark;
					reel3Fruits [i].color = dark;
			}
			for (int i = 0; i < 26; i++)
			{
				reel1Icon [i].color = dark;
				reel2Icon [i].color = dark;
				reel3Icon [i].color = dark;
			}

			cameraObject.backgroundColor = dark;

			if (reelHighlightValue == 0)
			{
				reel1Fruits [stoppaPos0].color = white;
				reel1Icon [stoppaPos0].color = white;
			}
				
			if (reelHighlightValue == 1)
			{
				reel2Fruits [stoppaPos1].color = white;
				reel2Icon [stoppaPos1].color = white;
			}
				
			if (reelHighlightValue == 2)
			{
				reel3Fruits [stoppaPos2].color = white;
				reel3Icon [stoppaPos2].color = white;
			}

            //top, mid, bottom - MID 3, 4 ,5
			if (reelHighlightValue == 3)
			{
				reel1Fruits [stoppaPos3].color = white;
				reel1Icon [stoppaPos3].color = white;
			}

            //top, mid, bottom - MID 3, 4 ,5
			if (reelHighlightValue == 4)
			{
				reel2Fruits [stoppaPos4].color = white;
				reel2Icon [stoppaPos4].color = white;
			}

            //top, mid, bottom - MID 3, 4 ,5
			if (reelHighlightValue == 5)
			{
				reel3Fruits [stoppaPos5].color = white;
				reel3Icon [stoppaPos5].color = white;
			}

			if (reelHighlightValue == 6)
			{
				reel1Fruits [stoppaPos6].color = white;
				reel1Icon [stoppaPos6].color = white;
			}

			if (reelHighlightValue == 7)
			{
				reel2Fruits [stoppaPos7].color = white;
				reel2Icon [stoppaPos7].color = white;
			}

			if (reelHighlightValue == 8)
			{
				reel3Fruits [stoppaPos8].color = white;
				reel3Icon [stoppaPos8].color = white;
			}

			SoundEffectsHelper.Instance.PickSound();

        }
	}

	/// <summary>
	/// Scores the stop that was highlighted when the chase stopped. stoppaFruitCheck is that stop's
	/// index, and a value from 1 to 10 in the matching reel's array at [index, 0] selects winValue1
	/// to winValue10. Any other value leaves stoppaFruitCashWin as it was.
	/// </summary>
	public void StoppaFruitStop()
	{
        if (GameControllerScript.gameState != "StoppaFruit")
            return;

        if (reelHighlightValue == 0)
		{
			stoppaFruitCheck = stoppaPos0;
		}

		if (reelHighlightValue == 3)
		{
			stoppaFruitCheck = stoppaPos3;
		}
		if (reelHighlightValue == 6)
		{
			stoppaFruitCheck = stoppaPos6;
		}



		if (reelHighlightValue == 1)
		{
			stoppaFruitCheck = stoppaPos1;
		}

		if (reelHighlightValue == 4)
		{
			stoppaFruitCheck = stoppaPos4;
		}
		if (reelHighlightValue == 7)
		{
			stoppaFruitCheck = stoppaPos7;
		}

		if (reelHighlightValue == 2)
		{
			stoppaFruitCheck = stoppaPos2;
		}
		if (reelHighlightValue == 5)
		{
			stoppaFruitCheck = stoppaPos5;
		}
		if (reelHighlightValue == 8)
		{
			stoppaFruitCheck = stoppaPos8;
		}


		if (reelHighlightValue == 0 || reelHighlightValue == 3 || reelHighlightValue == 6)
		{
			if (reel1Array[stoppaFruitCheck,0] == 1)
			{
				stoppaFruitCashWin = winValue1;
			}
			
			if (reel1Array[stoppaFruitCheck,0] == 2)
			{
				stoppaFruitCashWin = winValue2;

			}
			
			if (reel1Array[stoppaFruitCheck,0] == 3)
			{
				stoppaFruitCashWin = winValue3;
			}
			
			if (reel1Array[stoppaFruitCheck,0] == 4)
			{
				stoppaFruitCashWin = winValue4;

			}
			
			if (reel1Array[stoppaFruitCheck,0] == 5)
			{
				stoppaFruitCashWin = winValue5;

			}
			
			if (reel1Array[stoppaFruitCheck,0] == 6)
			{
				stoppaFruitCashWin = winValue6;

			}
			
			if (reel1Array[stoppaFruitCheck,0] == 7)
			{
				stoppaFruitCashWin = winValue7;

			}
			
			if (reel1Array[stoppaFruitCheck,0] == 8)
			{
				stoppaFruitCashWin = winValue8;

			}
			
			if (reel1Array[stoppaFruitCheck,0] == 9)
			{
				stoppaFruitCashWin = winValue9;

			}
			
			if (reel1Array[stoppaFruitCheck,0] == 10)
			{
				stoppaFruitCashWin = winValue10;
			}
		}

		if (reelHighlightValue == 1 || reelHighlightValue == 4 || reelHighlightValue == 7)
		{
			if (reel2Array[stoppaFruitCheck,0] == 1)
			{
				stoppaFruitCashWin = winValue1;
			}
			
			if (reel2Array[stoppaFruitCheck,0] == 2)
			{
				stoppaFruitCashWin = winValue2;

			}
			
			if (reel2Array[stoppaFruitCheck,0] == 3)
			{
				stoppaFruitCashWin = winValue3;
			}
			
			if (reel2Array[stoppaFruitCheck,0] == 4)
			{
				stoppaFruitCashWin = winValue4;

			}
			
			if (reel2Array[stoppaFruitCheck,0] == 5)
			{
				stoppaFruitCashWin = winValue5;

			}
			
			if (reel2Array[stoppaFruitCheck,0] == 6)
			{
				stoppaFruitCashWin = winValue6;

			}
			
			if (reel2Array[stoppaFruitCheck,0] == 7)
			{
				stoppaFruitCashWin = winValue7;

			}
			
			if (reel2Array[stoppaFruitCheck,0] == 8)
			{
				stoppaFruitCashWin = winValue8;

			}
			
			if (reel2Array[stoppaFruitCheck,0] == 9)
			{
				stoppaFruitCashWin = winValue9;

			}
			
			if (reel2Array[stoppaFruitCheck,0] == 10)
			{
				stoppaFruitCashWin = winValue10;
			}
		}

		if (reelHighlightValue == 2 || reelHighlightValue == 5 || reelHighlightValue == 8)
		{
			if (reel3Array[stoppaFruitCheck,0] == 1)
			{
				stoppaFruitCashWin = winValue1;
			}
			
			if (reel3Array[stoppaFruitCheck,0] == 2)
			{
				stoppaFruitCashWin = winValue2;

			}
			
			if (reel3Array[stoppaFruitCheck,0] == 3)
			{
				stoppaFruitCashWin = winValue3;
			}
			
			if (reel3Array[stoppaFruitCheck,0] == 4)
			{
				stoppaFruitCashWin = winValue4;

			}
			
			if (reel3Array[stoppaFruitCheck,0] == 5)
			{
				stoppaFruitCashWin = winValue5;

			}
			
			if (reel3Array[stoppaFruitCheck,0] == 6)
			{
				stoppaFruitCashWin = winValue6;

			}
			
			if (reel3Array[stoppaFruitCheck,0] == 7)
			{
				stoppaFruitCashWin = winValue7;
			}
			
			if (reel3Array[stoppaFruitCheck,0] == 8)
			{
				stoppaFruitCashWin = winValue8;

			}
			
			if (reel3Array[stoppaFruitCheck,0] == 9)
			{
				stoppaFruitCashWin = winValue9;

			}
			
			if (reel3Array[stoppaFruitCheck,0] == 10)
			{
				stoppaFruitCashWin = winValue10;
			}
		}
		// Only when cashBankWon is false is the trail reset to 0, the lamps redrawn and the win
		// banked. Otherwise this method leaves the state unchanged.
		if (!cashBankWon)
		{
			GameControllerScript.trail1 = 0;
			CheckTrailLights();
			addToBank = stoppaFruitCashWin;
			SoundEffectsHelper.Instance.WinCashSound();
			GameControllerScript.gameState = "AddToBank";
		}
	}
		
	/// <summary>
	/// Sets each reel's nudge count and direction for auto-nudging. With nudgingUpAndDown on, each
	/// reel takes the shorter way and ties go down, so 3 down against 2 up gives 2 nudges up. With
	/// it off, every reel nudges down whatever the up count. SpinAWinv2 reads these autoNudgingDown
	/// flags to choose between MoveReelN and MoveReelNUp.
	/// </summary>
	public void CheckNudgeUpOrDown()
	{
		if (nudgingUpAndDown)
		{
			if (nudgesDownToWin_1 <= nudgesUpToWin_1)
			{
				nudgesToWin_1 = nudgesDownToWin_1;
				autoNudgingDown1 = true;
			}
			else
			{
				nudgesToWin_1 = nudgesUpToWin_1;
				autoNudgingDown1 = false;
			}
			if (nudgesDownToWin_2 <= nudgesUpToWin_2)
			{
				nudgesToWin_2 = nudgesDownToWin_2;
				autoNudgingDown2 = true;
			}
			else
			{
				nudgesToWin_2 = nudgesUpToWin_2;
				autoNudgingDown2 = false;
			}
			if (nudgesDownToWin_3 <= nudgesUpToWin_3)
			{
				nudgesToWin_3 = nudgesDownToWin_3;
				autoNudgingDown3 = true;
			}
			else
			{
				nudgesToWin_3 = nudgesUpToWin_3;
				autoNudgingDown3 = false;
			}
		}
		else
		{
			nudgesToWin_1 = nudgesDownToWin_1;
			autoNudgingDown1 = true;
			nudgesToWin_2 = nudgesDownToWin_2;
			autoNudgingDown2 = true;
			nudgesToWin_3 = nudgesDownToWin_3;
			autoNudgingDown3 = true;
		}
	}
}
