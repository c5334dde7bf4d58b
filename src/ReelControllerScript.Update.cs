/*
 * Runs a reel game as a per-frame state machine. Each frame, Update reads the shared string
 * GameControllerScript.gameState and runs every block whose state matches: it moves reels, counts
 * timers, lights lamps and buttons, and hands off to helper methods that change the state. The
 * blocks are separate ifs checked in a fixed order, so a state written by an earlier block is
 * acted on by a later block in the same frame. For example, StartTrailAnim switches to TrailAnim,
 * and the TrailAnim block then runs at once. Timers add Time.deltaTime scaled by a rate, while
 * reel spins and nudges are counted in frames. The shared blink timers advance near the end of the
 * method, so blinks earlier in the frame read last frame's values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using UnityEngine.Advertisements;

public partial class ReelControllerScript : MonoBehaviour {


	/// <summary>
	/// Unity calls this once per frame. Most blocks test gameState, so reordering blocks changes
	/// which states are handled in the same frame as the state change that led to them.
	/// </summary>
	void Update () {

		// Waits one second of real time, then loads the repeat win into addToBank and hands over
		// to AddToBank, whose block further down starts on this same frame.
		if (GameControllerScript.gameState == "CashRepeatWinPause") {
			pauseTimer = pauseTimer + Time.deltaTime;
			if (pauseTimer > 1f) {
				addToBank = GameControllerScript.cashRepeatValue;
				GameControllerScript.gameState = "AddToBank";
			}
		}

		// Same one-second wait, but it ends in StartJackpot instead of a bank count.
		if (GameControllerScript.gameState == "JackpotRepeatWinPause") {
			pauseTimer = pauseTimer + Time.deltaTime;
			if (pauseTimer > 1f) {
				StartJackpot ();
			}
		}

		// With no auto nudge to apply, this grants one nudge and lets CheckBestWin choose the next
		// step. Otherwise it arms all three reels for auto nudging, and the AutoNudgeCheck block
		// below runs in this same frame.
		if (GameControllerScript.gameState == "StepToNearestWinStart") {
			if (autoNudgeAmount == 0) {
				GameControllerScript.nudges++;
				CheckBestWin ();				
			} else {
				autoNudge1Bool = true;
				autoNudge2Bool = true;
				autoNudge3Bool = true;				
				GameControllerScript.gameState = "AutoNudgeCheck";
			}
		}

		if (GameControllerScript.gameState == "AutoNudgeCheck") {
			AutoNudgeCheck ();
		}

		if (GameControllerScript.gameState == "AutoNudge") {
			AutoNudge ();
		}

		// Holds the losing cash-trail display for two seconds. The timer is zeroed before leaving,
		// so the next loss waits the full two seconds again.
		if (GameControllerScript.gameState == "CashTrailLose") {
			cashTrailLoseTimer = cashTrailLoseTimer + Time.deltaTime;
			if (cashTrailLoseTimer > 2f) {
				cashTrailLoseTimer = 0;
				GoToIdleNoHoldNudges ();
			}
		}

		// The auto-nudge button blinks only while a best auto nudge exists, that is, while
		// bestAutoNudge is not 0.
		if (GameControllerScript.gameState == "Nudges") {
			if (bestAutoNudge != 0) {
				// flashTimer runs from 0 up to flashTimerMax. The lower half of that range is the
				// dark phase and the upper half the light phase, and this split recurs in every
				// blink below.
				if (flashTimer < (flashTimerMax / 2)) {
					autoNudgeButton.image.color = redDark;
				} else {					
					autoNudgeButton.image.color = redLight;
				}
			}
		}

		// Blinks the start button in each listed state whenever gameModeInt is not 0.
		if (GameControllerScript.gameState == "CashGambler" || GameControllerScript.gameState == "StartScreen" || GameControllerScript.gameState == "Idle" || GameControllerScript.gameState == "IdleHold" || GameControllerScript.gameState == "Board1Idle" ||
			GameControllerScript.gameState == "FissureVent" || GameControllerScript.gameState == "Eruption" || GameControllerScript.gameState == "Question" || GameControllerScript.gameState == "Taxi1" || GameControllerScript.gameState == "Taxi2" || GameControllerScript.gameState == "Taxi3" || GameControllerScript.gameState == "RandomNudges" || GameControllerScript.gameState == "SkillNudges" || GameControllerScript.gameState == "SkillContinue" ||
			GameControllerScript.gameState == "Magma" || GameControllerScript.gameState == "AshCloud" || GameControllerScript.gameState == "SkillShot"
			| GameControllerScript.gameState == "WinSeriesRepeat" || GameControllerScript.gameState == "ShockwaveRepeat" || GameControllerScript.gameState == "ThunderstormRepeat" || GameControllerScript.gameState == "JackpotRepeat" ||
			GameControllerScript.gameState == "CashRepeat" || GameControllerScript.gameState == "GameOver" || GameControllerScript.gameState == "CashShots" || GameControllerScript.gameState == "RandomNudges" || GameControllerScript.gameState == "SkillNudges"
			| GameControllerScript.gameState == "SuperHold"| GameControllerScript.gameState == "TrailStoppa" || GameControllerScript.gameState == "CashTrail" || GameControllerScript.gameState == "SkillCash" || GameControllerScript.gameState == "ReelSkill" || GameControllerScript.gameState == "StartFeatureBoard"
			| GameControllerScript.gameState == "Thunderstorm" || GameControllerScript.gameState == "ReelSkillv2" || GameControllerScript.gameState == "ReelSkillv2Start"	|| GameControllerScript.gameState == "CashPulse" )  {
			if (GameControllerScript.gameModeInt != 0) {
				if (flashTimer < (flashTimerMax / 2)) {
					startButton.image.color = redDark;
				} else {
					startButton.image.color = redLight;
				}
			}
		}

		// In the hi-lo gamble, the start button blinks only while an exchange is offered.
		if (GameControllerScript.gameState == "CashTrailHiLo" && exchangeActive == true) {
			if (flashTimer < (flashTimerMax / 2)) {
				startButton.image.color = redDark;
			} else {
				startButton.image.color = redLight;
			}
		}


		// Blinks the add-plays control five times over half a second, with each step lasting 0.05
		// s. The thresholds are cumulative and all are checked each frame, so the last one passed
		// decides visibility. At 0.12 s, for example, the 0.05 hide and then the 0.1 show both
		// run, and the control ends up shown.
		if (flashAddMorePlaysBool == true) {
			addMorePlaysTimer = addMorePlaysTimer + Time.deltaTime;
			if (addMorePlaysTimer > 0.05) {
				gameController.HideAddPlays ();
			}
			if (addMorePlaysTimer > 0.1) {
				gameController.ShowAddPlays ();
			}
			if (addMorePlaysTimer > 0.15) {
				gameController.HideAddPlays ();
			}
			if (addMorePlaysTimer > 0.2) {
				gameController.ShowAddPlays ();
			}
			if (addMorePlaysTimer > 0.25) {
				gameController.HideAddPlays ();
			}
			if (addMorePlaysTimer > 0.30) {
				gameController.ShowAddPlays ();
			}
			if (addMorePlaysTimer > 0.35) {
				gameController.HideAddPlays ();
			}
			if (addMorePlaysTimer > 0.40) {
				gameController.ShowAddPlays ();
			}
			if (addMorePlaysTimer > 0.45) {
				gameController.HideAddPlays ();
			}
			if (addMorePlaysTimer > 0.50) {
				gameController.ShowAddPlays ();
				// The sequence ends with the control shown, and clearing the flag stops the block.
				flashAddMorePlaysBool = false;
			}
		}


		// Flashes the icon on reel 1 at tempReel1Pos. flashReel1Timer cycles every 0.1 s, dark for
		// the first 0.05 s and white after. flashReel1Timer2 measures the whole flash, ends it
		// after flashReelTimerLength and leaves the icon white.
		if (flashIconReel1bool == true) {
			flashReel1Timer2 = flashReel1Timer2 + Time.deltaTime;
			flashReel1Timer = flashReel1Timer + Time.deltaTime;
			if (flashReel1Timer > 0.05) {
				reel1Icon [tempReel1Pos].color = white;
			} else {
				reel1Icon [tempReel1Pos].color = dark;
			}
			// The reset comes after the colour test, so a frame just past 0.1 shows white before
			// the next cycle starts dark.
			if (flashReel1Timer > 0.1) {
				flashReel1Timer = 0;
			}

			if (flashReel1Timer2 > flashReelTimerLength) {
				flashIconReel1bool = false;
				flashReel1Timer2 = 0;
				reel1Icon [tempReel1Pos].color = white;
			}
		}

		// Same flash for reel 2, using reel 2's timers and tempReel2Pos.
		if (flashIconReel2bool == true) {
			flashReel2Timer2 = flashReel2Timer2 + Time.deltaTime;
			flashReel2Timer = flashReel2Timer + Time.deltaTime;
			if (flashReel2Timer > 0.05) {
				reel2Icon [tempReel2Pos].color = white;
			} else {
				reel2Icon [tempReel2Pos].color = dark;
			}
			if (flashReel2Timer > 0.1) {
				flashReel2Timer = 0;
			}

			if (flashReel2Timer2 > flashReelTimerLength) {
				flashIconReel2bool = false;
				flashReel2Timer2 = 0;
				reel2Icon [tempReel2Pos].color = white;
			}
		}

		// Same flash for reel 3, using reel 3's timers and tempReel3Pos.
		if (flashIconReel3bool == true) {
			flashReel3Timer2 = flashReel3Timer2 + Time.deltaTime;
			flashReel3Timer = flashReel3Timer + Time.deltaTime;
			if (flashReel3Timer > 0.05) {
				reel3Icon [tempReel3Pos].color = white;
			} else {
				reel3Icon [tempReel3Pos].color = dark;
			}
			if (flashReel3Timer > 0.1) {
				flashReel3Timer = 0;
			}

			if (flashReel3Timer2 > flashReelTimerLength) {
				flashIconReel3bool = false;
				flashReel3Timer2 = 0;
				reel3Icon [tempReel3Pos].color = white;
			}
		}


		// Flashes both the fruit and the icon at the reel's position. It shares flashReel1Timer
		// and flashReel1Timer2 with the icon-only flash above. If both flags are on, each frame
		// adds deltaTime twice, and the flash ends in half the time.
		if (flashFruitReel1bool == true) {
			flashReel1Timer2 = flashReel1Timer2 + Time.deltaTime;
			flashReel1Timer = flashReel1Timer + Time.deltaTime;
			if (flashReel1Timer > 0.05) {
				reel1Fruits [tempReel1Pos].color = white;
				reel1Icon [tempReel1Pos].color = white;
			} else {
				reel1Fruits [tempReel1Pos].color = dark;
				reel1Icon [tempReel1Pos].color = dark;
			}
			if (flashReel1Timer > 0.1) {
				flashReel1Timer = 0;
			}

			if (flashReel1Timer2 > flashReelTimerLength) {
				flashFruitReel1bool = false;
				flashReel1Timer2 = 0;
				reel1Fruits [tempReel1Pos].color = white;
				reel1Icon [tempReel1Pos].color = white;
			}
		}

		// Reel 2 version of the fruit-and-icon flash. It shares reel 2's timers with the icon
		// flash in the same way.
		if (flashFruitReel2bool == true) {
			flashReel2Timer2 = flashReel2Timer2 + Time.deltaTime;
			flashReel2Timer = flashReel2Timer + Time.deltaTime;
			if (flashReel2Timer > 0.05) {
				reel2Fruits [tempReel2Pos].color = white;
				reel2Icon [tempReel2Pos].color = white;
			} else {
				reel2Fruits [tempReel2Pos].color = dark;
				reel2Icon [tempReel2Pos].color = dark;
			}
			if (flashReel2Timer > 0.1) {
				flashReel2Timer = 0;
			}

			if (flashReel2Timer2 > flashReelTimerLength) {
				flashFruitReel2bool = false;
				flashReel2Timer2 = 0;
				reel2Fruits [tempReel2Pos].color = white;
				reel2Icon [tempReel2Pos].color = white;
			}
		}

		// Reel 3 version of the fruit-and-icon flash, sharing reel 3's timers.
		if (flashFruitReel3bool == true) {
			flashReel3Timer2 = flashReel3Timer2 + Time.deltaTime;
			flashReel3Timer = flashReel3Timer + Time.deltaTime;
			if (flashReel3Timer > 0.05) {
				reel3Fruits [tempReel3Pos].color = white;
				reel3Icon [tempReel3Pos].color = white;
			} else {
				reel3Fruits [tempReel3Pos].color = dark;
				reel3Icon [tempReel3Pos].color = dark;
			}
			if (flashReel3Timer > 0.1) {
				flashReel3Timer = 0;
			}

			if (flashReel3Timer2 > flashReelTimerLength) {
				flashFruitReel3bool = false;
				flashReel3Timer2 = 0;
				reel3Fruits [tempReel3Pos].color = white;
				reel3Icon [tempReel3Pos].color = white;
			}
		}

		// Blinks the trail-held text on a 0.5 s cycle: redLight for the first 0.25 s and alphaFull
		// after. This lasts for trailHeldFlashLength seconds, then the text is left at redLight.
		if (trailHeldFlashBool == true) {
			trailHeldFlashTimer2 = trailHeldFlashTimer2 + Time.deltaTime;
			trailHeldFlashTimer = trailHeldFlashTimer + Time.deltaTime;
			if (trailHeldFlashTimer > 0.25) {
				trailheldText.color = alphaFull;
			} else {
				trailheldText.color = redLight;
			}
			if (trailHeldFlashTimer > 0.5) {
				trailHeldFlashTimer = 0;
			}

			if (trailHeldFlashTimer2 > trailHeldFlashLength) {
				trailHeldFlashBool = false;
				trailHeldFlashTimer2 = 0;
				trailheldText.color = redLight;
			}
		}
			
		// Moves money from the bank into plays at about 30 units a second. The timer rises at
		// deltaTime*30, and one transfer happens each time it passes 1.
		if (GameControllerScript.gameState == "AddingPlays") {
			addingPlaysTimer = addingPlaysTimer + (Time.deltaTime * 30);

			if (addingPlaysTimer > 1) {
				addingPlaysTimer = 0;
				// A transfer is made only while bank is positive and plays is below 999, so this
				// block never raises plays past 999.
				if (GameControllerScript.bank > 0 && GameControllerScript.plays < 999) {
					addingPlaysCount--;
					GameControllerScript.plays++;
					GameControllerScript.bank--;
				}

				// Stops when the bank is empty, the requested count is used up or plays reaches
				// 999, then returns to the state it came from. Example: bank 5 with
				// addingPlaysCount 10 stops after five ticks, with bank 0 and plays raised by 5.
				// Coming from StartScreen, the trail controller takes over instead of a direct
				// state write.
				if (GameControllerScript.bank <= 0 || addingPlaysCount <= 0 || GameControllerScript.plays >= 999) {
					if (GameControllerScript.previousGameState == "StartScreen") {
						trailController.TrailToIdle ();
					}
					if (GameControllerScript.previousGameState == "Idle" || GameControllerScript.previousGameState == "GameOver" ) {
						GameControllerScript.gameState = "Idle";
					}
					if (GameControllerScript.previousGameState == "IdleHold" ) {
						GameControllerScript.gameState = "IdleHold";
					}
				}
			}
		}

		// One-frame setup for the feature-start animation. It darkens every button and copies
		// trail1 into trail1temp, so the lamp loops below use a fixed count. It then zeroes the
		// animation timers and moves to TrailAnim, which runs in this same frame.
		if (GameControllerScript.gameState == "StartTrailAnim") {
			nudgeRate = 10f;
			lcdText.text = "STARTING FEATURE";
			hold1Button.image.color = redDark;
			hold2Button.image.color = redDark;
			hold3Button.image.color = redDark;
			collectButton.image.color = redDark;
			startButton.image.color = redDark;
			autoNudgeButton.image.color = redDark;
			trailController.featureStartTimer = 0;
			trailController.featureStartAnimCount = 37;
			trailheldText.color = alphaFull;
			trail1temp = GameControllerScript.trail1;
			trailAnimStartTimer = 0;
			trailAnimTimer = 0;
			GameControllerScript.gameState = "TrailAnim";
			SoundEffectsHelper.Instance.StartTrailAnimSound ();
			// This overwrites the text set at the top of the block, so "FEATURE START" is what
			// shows.
			lcdText.text = "FEATURE START";
		}

		// Blinks the first trail1temp lamps of the feature trail for five seconds. trailAnimTimer
		// runs at double speed and wraps at 0.6, a 0.3 s cycle. At or below 0.2 the lamps go dark,
		// above 0.4 they go light, and in between they keep their last colour.
		if (GameControllerScript.gameState == "TrailAnim") {
			trailAnimStartTimer = trailAnimStartTimer + Time.deltaTime;
			trailAnimTimer = trailAnimTimer + (Time.deltaTime * 2);
			if (trailAnimTimer <= 0.2) {
				for (int c = 0; c < trail1temp; c++) {
					featureTrail[c].color = redDark;
				}
			}
			if (trailAnimTimer > 0.4) {
				for (int c = 0; c < trail1temp; c++) {
					featureTrail[c].color = redLight;
				}
			}
			if (trailAnimTimer > 0.6) {
				trailAnimTimer = 0;
			}
			// After five seconds, all the blinking lamps are left light and StartFeatureBoard
			// takes over. StartTrailAnim zeroes trailAnimStartTimer on entry, so each run gets the
			// full five seconds.
			if (trailAnimStartTimer > 5) {
				for (int c = 0; c < trail1temp; c++) {
					featureTrail[c].color = redLight;
				}
				StartFeatureBoard ();
			}				
		}


		if (GameControllerScript.gameState == "AutoWinStart") {
			AutoWinStart ();
		}

		if (GameControllerScript.gameState == "AutoWin") {
			AutoWin ();
		}


		// Counts nudges onto the display, one tick every half second (rate deltaTime*2).
		if (GameControllerScript.gameState == "AddingNudges") {
			nudgesTitleImage.color = redLight;
			addNudgeTimer = addNudgeTimer + (Time.deltaTime * 2);
			if (addNudgeTimer > 1f) {
				addNudgeTimer = 0;

				// The first tick only plays the sound. Later ticks add one nudge each until nudges
				// equals nudgesToAdd, and the tick after that switches to Nudges. Example: nudges
				// 0 with nudgesToAdd 3 takes five ticks, about 2.5 s: sound, 1, 2, 3, then the
				// switch.
				if (firstNudgeToAdd == true) {
					SoundEffectsHelper.Instance.AddNudgeSound ();
					firstNudgeToAdd = false;
				} else if (GameControllerScript.nudges == nudgesToAdd) {
					SoundEffectsHelper.Instance.PlayNudgesMusic ();
					GameControllerScript.gameState = "Nudges";					
					hadNudges = true;
				} else {
					SoundEffectsHelper.Instance.AddNudgeSound ();
					GameControllerScript.nudges++;
				}
				// Lights one lamp per nudge held, up to five. With 3 nudges, lamps 0 to 2 are lit
				// and lamps 3 and 4 are dark.
				for (int n = 0; n < 5; n++) {
					if (GameControllerScript.nudges > n) {
						nudgesImage [n].color = redLight;
					} else {
						nudgesImage [n].color = redDark;
					
					}
				}
			}
		}

		// Shuffles the nudge count every 1/8 s. Random.Range with int arguments excludes the upper
		// bound, so the value is 1 to 5.
		if (GameControllerScript.gameState == "RandomNudges") {
			randomNudgesTimer = randomNudgesTimer + (Time.deltaTime * 8);
			if (randomNudgesTimer > 1) {
				randomNudgesTimer = 0;
				SoundEffectsHelper.Instance.BlipSound ();
				GameControllerScript.nudges = UnityEngine.Random.Range (1, 6);

			}
		}

		// Steps the nudge count 1, 2, 3, 4, 5, 1 and so on every 0.2 s, so the value is taken
		// wherever the count stands when it stops.
		if (GameControllerScript.gameState == "SkillNudges") {
			randomNudgesTimer = randomNudgesTimer + (Time.deltaTime * 5);
			if (randomNudgesTimer > 1) {
				randomNudgesTimer = 0;
				SoundEffectsHelper.Instance.BlipSound ();
				GameControllerScript.nudges++;
				if (GameControllerScript.nudges > 5){
					GameControllerScript.nudges = 1;
				}
			}
		}

		// Runs for one frame on the way to GameOver. It records a high score in mode 1, counts the
		// game in PlayerPrefs, shows the game-over panel for the mode, saves, and switches state.
		if (GameControllerScript.gameState == "GoToGameOver") {
			lcdText.text = "YOU RAN OUT OF PLAYS";

			// The high score is compared with and stored in PlayerPrefs as a float, the same type
			// as bank.
			if (GameControllerScript.bank > PlayerPrefs.GetFloat ("HighScore") && GameControllerScript.gameModeInt == 1) {
				PlayerPrefs.SetFloat ("HighScore", GameControllerScript.bank);
				GameControllerScript.highScore = GameControllerScript.bank;
			}
			// In mode 2, an empty bank ends the game, while money left over offers adding plays
			// instead.
			if (GameControllerScript.gameModeInt == 2 && GameControllerScript.bank == 0) {
				gameController.ShowGameOverUnlimited ();
			}
			if (GameControllerScript.gameModeInt == 2 && GameControllerScript.bank > 0) {
				gameController.ShowAddPlays ();
			}

			// The count is read back from PlayerPrefs before incrementing, so each game over adds
			// one to the stored value.
			GameControllerScript.gamesPlayed = PlayerPrefs.GetInt ("GamesPlayed");
			GameControllerScript.gamesPlayed++;
			PlayerPrefs.SetInt ("GamesPlayed", GameControllerScript.gamesPlayed);
			if (GameControllerScript.gameModeInt == 1) {
				gameOverBankText.text = "You scored: £" + GameControllerScript.bank;
				gameOverHighScoreText.text = "Current High Score: £" + GameControllerScript.highScore;

				// Equality covers a new record, because highScore was just set to bank. It also
				// covers a score that exactly equals the existing record.
				if (GameControllerScript.bank == GameControllerScript.highScore) {
					gameOverHighScoreText.text = "New High Score! £" + GameControllerScript.highScore;
				}
				gameController.ShowGameOverChallenge ();
			}
		
			gameController.SaveGame ();
			GameControllerScript.gameState = "GameOver";
		}

		// Counts a win into the bank in two phases. For the first two seconds it shows the full
		// amount and picks a step size. It then moves the amount across at about 30 steps a
		// second.
		if (GameControllerScript.gameState == "AddToBank") {

			if (addtoBankStartTimer < 2f) {
				addtoBankStartTimer = addtoBankStartTimer + Time.deltaTime;
				lcdText.text = "YOU WIN £" + addToBank.ToString ("F0");
				// The step-size rules run in order, and later ones override earlier ones. 80 gives
				// 5 (above 70 and a multiple of 5), 42 gives 2, 75 gives 5, and 45 gives 1 because
				// it is odd and not above 70. For a whole amount, each chosen step divides it
				// evenly, so the countdown lands exactly on 0.
				if (addToBank > 0f) {
					addToBankSpeed = 1f;
				}
				if (addToBank >= 40f && addToBank %2 == 0) {
					addToBankSpeed = 2f;
				}
				if (addToBank > 70f && addToBank %5 == 0) {
					addToBankSpeed = 5f;
				}
			} else {
				addToBankTimer = addToBankTimer + (Time.deltaTime * 30f);

				if (addToBankTimer > 1) {
					
					addToBankTimer = 0;

					// Moves one step from the win to the bank. It then rounds the remaining win to
					// two decimals through a double, so float error from repeated subtraction does
					// not keep it from reaching 0.
					addToBank = addToBank - addToBankSpeed;
					GameControllerScript.bank = GameControllerScript.bank + addToBankSpeed;
					addToBankD = addToBank;
					addToBankD = System.Math.Round(addToBankD, 2);
					addToBank = (float)addToBankD;
					
					SoundEffectsHelper.Instance.AddToBankSound ();
					// Once the win is fully paid, the bank is rounded the same way and the next
					// state is picked by priority. A cash repeat comes first, then the jackpot,
					// shockwave, thunderstorm and win-series repeats, and each of those needs
					// plays left. Every branch zeroes addtoBankStartTimer so the next win gets its
					// two-second display again.
					if (addToBank == 0) {
						addToBankD = GameControllerScript.bank;
						addToBankD = System.Math.Round(addToBankD, 2);
						GameControllerScript.bank = (float)addToBankD;
						autoWinAfterNudgesBool = false;
						if (GameControllerScript.cashRepeat == true) {
							GameControllerScript.gameState = "CashRepeat";
							SoundEffectsHelper.Instance.WinCash2Sound();
							addtoBankStartTimer = 0;
							SoundEffectsHelper.Instance.PlayGambleMusic ();

						} else if (GameControllerScript.jackpotRepeat == true && GameControllerScript.plays > 0) {
							GameControllerScript.gameState = "JackpotRepeat";
							SoundEffectsHelper.Instance.WinCash2Sound();
							addtoBankStartTimer = 0;
							SoundEffectsHelper.Instance.PlayGambleMusic ();
						} else if (GameControllerScript.shockwaveRepeat == true && GameControllerScript.plays > 0) {
							GameControllerScript.gameState = "ShockwaveRepeat";
							SoundEffectsHelper.Instance.WinCash2Sound();
							addtoBankStartTimer = 0;
							SoundEffectsHelper.Instance.PlayGambleMusic ();
						} else if (GameControllerScript.thunderstormRepeat == true && GameControllerScript.plays > 0) {
							GameControllerScript.gameState = "ThunderstormRepeat";
							SoundEffectsHelper.Instance.WinCash2Sound();
							addtoBankStartTimer = 0;
							SoundEffectsHelper.Instance.PlayGambleMusic ();
						} else if (GameControllerScript.winSeriesRepeat == true && GameControllerScript.plays > 0) {
							GameControllerScript.gameState = "WinSeriesRepeat";
							SoundEffectsHelper.Instance.WinCash2Sound();
							addtoBankStartTimer = 0;
							SoundEffectsHelper.Instance.PlayGambleMusic ();
						} else {
							GameControllerScript.jackpotRepeat = false;						
							GameControllerScript.shockwaveRepeat = false;	
							GameControllerScript.thunderstormRepeat = false;	
							GameControllerScript.winSeriesRepeat = false;	
							GameControllerScript.trail1 = 0;
							CheckTrailLights ();
							GoToIdleNoHoldNudges ();
							if (jackpotWonBool == true) {
								gameController.ShowFBShareJPCanvas ();
								jackpotWonBool = false;
							}
							if (eruptionWonBool == true) {
								gameController.ShowFBShareEruptionCanvas ();
								eruptionWonBool = false;
							}
							// The share help is shown once, the first time the bank passes 199.
							// Setting shownFBShareHelp to 1 blocks it after that.
							if (GameControllerScript.bank > 199 && GameControllerScript.shownFBShareHelp == 0) {
								gameController.ShowFBShareHelpCanvas ();
								gameController.ShowFBButton ();
								GameControllerScript.shownFBShareHelp = 1;
							}
							SoundEffectsHelper.Instance.WinCash2Sound();
							addtoBankStartTimer = 0;
						}
					}
				}
				// Refreshes the display after each step, so the remaining amount counts down on
				// screen.
				lcdText.text = "YOU WIN £" + addToBank.ToString ("F0");
			}
		}






		// Each frame, relabels the three hold buttons as nudge buttons during the nudge states and
		// the nudge timer, and back to hold in every other state.
		if (GameControllerScript.gameState == "Nudges" || GameControllerScript.gameState == "Nudging1" || GameControllerScript.gameState == "Nudging2" || GameControllerScript.gameState == "Nudging3" || GameControllerScript.gameState == "NudgeTimer") {
			hold1ButtonText.text = "NUDGE";
			hold2ButtonText.text = "NUDGE";
			hold3ButtonText.text = "NUDGE";
		} else {
			hold1ButtonText.text = "HOLD";
			hold2ButtonText.text = "HOLD";
			hold3ButtonText.text = "HOLD";
		}

		// Blinks the nudge lamps on the fast timer, a 0.2 s cycle. For the first half the lamps
		// show the nudge count, and for the second half all five are dark.
		if (GameControllerScript.gameState == "Nudges" || GameControllerScript.gameState == "Nudging1" || GameControllerScript.gameState == "Nudging2" || GameControllerScript.gameState == "Nudging3") {
			if (fastFlashTimer <= 0.5f) {
				nudgesTitleImage.color = redLight;
				for (int n = 0; n < 5; n++) {
					if (GameControllerScript.nudges > n) {
						nudgesImage [n].color = redLight;
					} else {
						nudgesImage [n].color = redDark;

					}
				}
			} else if (fastFlashTimer > 0.5f){
				nudgesTitleImage.color = redDark;
				for (int n = 0; n < 5; n++) {	
						nudgesImage [n].color = redDark;

					
				}
			}
		}

		// While the count is shuffling, only the lamp for the current value is lit, so nudges 3
		// lights lamp index 2 alone.
		if (GameControllerScript.gameState == "RandomNudges" || GameControllerScript.gameState == "SkillNudges") {
			nudgesTitleImage.color = redLight;
			for (int n = 0; n < 5; n++) {
				if (GameControllerScript.nudges == n +1) {
					nudgesImage [n].color = redLight;
				} else {
					nudgesImage [n].color = redDark;
				}
			}
		}


		// In the hold states the collect button cancels the holds, so its label changes.
		if (GameControllerScript.gameState == "IdleHold" || GameControllerScript.gameState == "SuperHold") {
			collectButtonText.text = "CANCEL";
		} else {
			collectButtonText.text = "COLLECT";
		}

		// Moves pending steps from addToTrail1 onto trail1, one every 0.2 s, with a blip for each
		// step.
		if (GameControllerScript.gameState == "AddingToTrail") {
			addingToTrailTimer = addingToTrailTimer + (Time.deltaTime * 5f);

			if (addingToTrailTimer > 1f) {
				
				if (addToTrail1 > 0) {
					SoundEffectsHelper.Instance.BlipSound ();
				}
				
				if (addToTrail1 > 0) {
					GameControllerScript.trail1++;
					addToTrail1--;
					checkedForBonus = true;
				} 

				addingToTrailTimer = 0;
				CheckTrailLights ();
			}

			// This runs every frame, not just on a tick. Once nothing is left to add, or trail1
			// reaches 11 (the number of feature-trail lamps), CheckIfTrailActive decides what
			// follows.
			if (addToTrail1 <= 0 || GameControllerScript.trail1 >= 11) {
				CheckIfTrailActive ();
			}

		}

			
		// Advances featureText through 1 to 5 every 10/3 s, whatever the state. The rate is
		// deltaTime*3 and the timer wraps at 10.
		lcdFlashTimer = lcdFlashTimer + (Time.deltaTime * 3);
		if (lcdFlashTimer > 10) {
			lcdFlashTimer = 0;
			featureText++;
			if (featureText > 5) {
				featureText = 1;
			}
		}

		// After 0.1 s, flashes the icon of the first reel with a pending bonus, checked in the
		// order 1, 2, 3. It clears that reel's flag and moves to TrailStoppa. Only one bonus
		// starts per entry, and the flags for the other reels stay set.
		if (GameControllerScript.gameState == "GoToBonus") {
			lcdText.text = "BONUS";
			bonusStartTimer = bonusStartTimer + (Time.deltaTime * 10f);
			if (bonusStartTimer > 1) {
				bonusStartTimer = 0;
				if (bonus1 == true) {
					flashIconReel1bool = true;
					bonus1 = false;
					GameControllerScript.gameState = "TrailStoppa";
				} else if (bonus2 == true) {
					flashIconReel2bool = true;
					bonus2 = false;
					GameControllerScript.gameState = "TrailStoppa";
				} else if (bonus3 == true) {
					flashIconReel3bool = true;
					bonus3 = false;
					GameControllerScript.gameState = "TrailStoppa";
				}
			}
		}


		// Runs every frame while in GameOver. Mode 1 resets bank to 0 and plays to 20 for the next
		// game. In mode 2, money left in the bank blocks starting through canStart, while an empty
		// bank resets plays to 20. All three trails are cleared and their lamps redrawn.
		if (GameControllerScript.gameState == "GameOver") {
			if (GameControllerScript.gameModeInt == 1) {
				GameControllerScript.bank = 0;
				GameControllerScript.plays = 20;
			}
			if (GameControllerScript.gameModeInt == 2 && GameControllerScript.bank > 0) {
				canStart = false;
			}
			if (GameControllerScript.gameModeInt == 2 && GameControllerScript.bank == 0) {
				GameControllerScript.bank = 0;
				GameControllerScript.plays = 20;
			}
			GameControllerScript.trail1 = 0;
			GameControllerScript.trail2 = 0;
			GameControllerScript.trail3 = 0;
			CheckTrailLights ();
		}


		// Switches the whole cabinet between dark and light on jackpotAnimTimer. At or above 0.25,
		// every button and lamp goes dark and the cash-trail fruits show; below it, everything is
		// lit and the fruits are white. The add-plays and options buttons use redDarkish in the
		// dark phase.
		if (GameControllerScript.gameState == "JackpotAnim") {
			JackpotNudgeAnimation ();
			if (GameControllerScript.jackpotAnimTimer >= 0.25) {
				hold1Button.image.color = redDark;
				hold2Button.image.color = redDark;
				hold3Button.image.color = redDark;
				collectButton.image.color = redDark;
				startButton.image.color = redDark;
				autoNudgeButton.image.color = redDark;
				addPlaysButton.image.color = redDarkish;
				optionsButton.image.color = redDarkish;
				hiButton.image.color = redDark;
				loButton.image.color = redDark;
				lcdText.text = "JACKPOT!";
				for (int n = 0; n < 5; n++) {
					nudgesImage [n].color = redDark;
				}
				// The loop bounds match the array sizes used across this method: 5 nudge lamps, 11
				// feature-trail lamps and 10 cash-trail lamps.
				for (int f = 0; f < 11; f++) {
					featureTrail [f].color = redDark;
				}
				for (int f = 0; f < 10; f++) {
					cashTrailImage [f].color = redDark;
				}
				nudgesTitleImage.color = redDark;
				trailheldText.color = alphaFull;
				FruitsCashTrail ();
			} else {
				hold1Button.image.color = redLight;
				hold2Button.image.color = redLight;
				hold3Button.image.color = redLight;
				collectButton.image.color = redLight;
				startButton.image.color = redLight;
				autoNudgeButton.image.color = redLight;
				addPlaysButton.image.color = redLight;
				optionsButton.image.color = redLight;
				hiButton.image.color = redLight;
				loButton.image.color = redLight;
				lcdText.text = "JACKPOT!           JACKPOT!";
				for (int n = 0; n < 5; n++) {
					nudgesImage [n].color = redLight;
				}
				for (int f = 0; f < 11; f++) {
					featureTrail [f].color = redLight;
				}
				for (int f = 0; f < 10; f++) {
					cashTrailImage [f].color = redLight;
				}
				nudgesTitleImage.color = redLight;
				trailheldText.color = redLight;
				FruitsWhite ();
			}
		}



		if (GameControllerScript.gameState == "SpinAWinStart") {
			SpinAWinStart ();
		}

		if (GameControllerScript.gameState == "SpinAWin") {
			SpinAWinv2 ();
		}

		// The text is set after PickAWinStart, so it replaces any text that call writes.
		if (GameControllerScript.gameState == "PickAWinStart") {
			PickAWinStart ();
			lcdText.text = "COLLECT OR SPIN AGAIN";
		}
		if (GameControllerScript.gameState == "PickAWin") {
			PickAWinSpin ();
		}
		// Start and collect blink together, because either button makes the choice here.
		if (GameControllerScript.gameState == "PickAWinChoose") {
			if (flashTimer < (flashTimerMax / 2)) {
				startButton.image.color = redDark;
				collectButton.image.color = redDark;
			} else {
				startButton.image.color = redLight;
				collectButton.image.color = redLight;
			}
		}
		if (GameControllerScript.gameState == "StoppaFruit") {
			StoppaFruit ();
			if (flashTimer < (flashTimerMax / 2)) {
				startButton.image.color = redDark;
			} else {
				startButton.image.color = redLight;
			}
		}

		if (GameControllerScript.gameState == "WinSeriesStart") {
			WinSeriesStart ();
		}
		if (GameControllerScript.gameState == "WinSeries") {
			WinSeriesv2 ();
		}

		if (GameControllerScript.gameState == "WinSeriesWinnings") {
			WinSeriesWinnings ();
		}

		if (GameControllerScript.gameState == "WinSeriesWinPause") {
			WinSeriesWinPause ();
		}

		// Both repeat states share Repeater, which runs every frame while either is active.
		if (GameControllerScript.gameState == "JackpotRepeat" || GameControllerScript.gameState == "CashRepeat") {
			Repeater ();
		}

		// Shared blink clocks. flashTimer gains 50 per second and wraps at flashTimerMax, so one
		// blink cycle lasts flashTimerMax/50 seconds. fastFlashTimer wraps every 0.2 s, and
		// slowFlashTimer counts plain seconds up to slowFlashTimerMax. They update after the
		// blocks above, which therefore see last frame's values.
		flashTimer = flashTimer + (Time.deltaTime * 50f);
		if (flashTimer >= flashTimerMax) {
			flashTimer = 0;
		}
		fastFlashTimer = fastFlashTimer + (Time.deltaTime * 5f);
		if (fastFlashTimer >= 1f) {
			fastFlashTimer = 0;
		}

		slowFlashTimer = slowFlashTimer + (Time.deltaTime);
		if (slowFlashTimer >= slowFlashTimerMax) {
			slowFlashTimer = 0;
		}

		// The trail controller does the cash-pot counting. This state is entered from the Spinning
		// block below, with addingToBank set to 0.2.
		if (GameControllerScript.gameState == "AddToCashBank") {
			trailController.AddingToBank ();
		}
				
		// With the nudge timer active, the display shows the timer. A timeout ends the feature
		// only while waiting in Nudges, so a nudge in progress finishes first. Without the timer,
		// CheckBestWin runs every frame and the display shows the nudges left.
		if (GameControllerScript.gameState == "Nudges" || GameControllerScript.gameState == "Nudging1" || GameControllerScript.gameState == "Nudging2" || GameControllerScript.gameState == "Nudging3") {
			if (trailController.nudgeTimerBool == true) {
				lcdText.text = "NUDGE TIMER: ";
				if (Timer.timeOut == true && GameControllerScript.gameState == "Nudges") {
					trailController.EndNudgeTimer ();
					SoundEffectsHelper.Instance.LoseSound ();
				}
			} else {
				CheckBestWin ();
				lcdText.text = "NUDGES: " + GameControllerScript.nudges;
			}
		}

		// SpinningHiLo is called on every frame of a spin, before the reels move.
		if (GameControllerScript.gameState == "Spinning") {

			SpinningHiLo();
			// A pending cash-pot add takes over the spin. The flag is cleared, counting starts in
			// AddToCashBank, and the reels do not move this frame.
			if (cashBankBool == true) {
				lcdText.text = "ADDING TO CASH POT";
				cashBankBool = false;
				trailController.addingToBank = 0.2f;
				GameControllerScript.gameState = "AddToCashBank";
			} else {
				// Clears all nine reel highlights on every spinning frame.
				for (int r = 0; r < 9; r++) {
					reelHighlight [r].color = alphaFull;
				}
				// Each free reel moves one step per frame until its currentSpin reaches
				// spinLength, so spin time is counted in frames. A held reel jumps straight to its
				// length and never moves.
				if (currentSpin1 < spinLength1) {
					if (!hold1) {
						MoveReel1 ();			
						currentSpin1++;
					} else {
						currentSpin1 = spinLength1;
					}
				}
				// Runs once when reel 1 stops, since any reel1End up to 1 means the stop is not
				// handled yet and 2 blocks a repeat. It records the y position of all 26 symbols
				// as nudge origins and starts the bounce. A held reel skips this, so it gets no
				// stop sound or bounce.
				if (currentSpin1 == spinLength1 && reel1End <= 1) {
					if (!hold1) {
						reel1End = 2;
						UpdateTempReelPositions ();
						SoundEffectsHelper.Instance.ReelSound ();
						for (int r = 0; r < 26; r++) {
							nudgePos1 = reel1 [r].transform.position;
							nudgeOrigPos1 [r] = nudgePos1.y;
						}					
						InitialiseBounceReel1 ();
					}
				}
				if (currentSpin2 < spinLength2) {
					if (!hold2) {
						MoveReel2 ();					
						currentSpin2++;
					} else {
						currentSpin2 = spinLength2;
					}
				}
				if (currentSpin2 == spinLength2 && reel2End <= 1) {
					if (!hold2) {
						reel2End = 2;
						UpdateTempReelPositions ();
						SoundEffectsHelper.Instance.ReelSound ();
						for (int r = 0; r < 26; r++) {
							nudgePos2 = reel2 [r].transform.position;
							nudgeOrigPos2 [r] = nudgePos2.y;
						}
						InitialiseBounceReel2 ();
					}
				}
				if (currentSpin3 < spinLength3) {
					if (!hold3) {
						MoveReel3 ();					
						currentSpin3++;
					} else {
						currentSpin3 = spinLength3;
					}
				}
				if (currentSpin3 == spinLength3 && reel3End <= 1) {
					if (!hold3) {
						reel3End = 2;
						UpdateTempReelPositions ();
						SoundEffectsHelper.Instance.ReelSound ();
						for (int r = 0; r < 26; r++) {
							nudgePos3 = reel3 [r].transform.position;
							nudgeOrigPos3 [r] = nudgePos3.y;
						}
						InitialiseBounceReel3 ();
					}
				}
				// When all three reels are done, the spin ends. The state goes to Idle and the
				// stop flags are reset for the next spin, then CheckWinAfterSpin may move to
				// another state.
				if (currentSpin1 == spinLength1 && currentSpin2 == spinLength2 && currentSpin3 == spinLength3) {			
					GameControllerScript.gameState = "Idle";
					reel1End = 0;
					reel2End = 0;
					reel3End = 0;
					CheckWinAfterSpin ();
				}
			}
		}
		// Lines the reels up for a feature start in two phases. First, with spinAWinStarted, each
		// reel is stepped in a while loop within one frame until its position equals
		// spinAWinReelPos, so each loop ends only when MoveReelN reaches that value. Then all
		// three reels are armed to nudge down.
		if (reelSpinForFeatureStart == true ) {
				if (spinAWinStarted == true) {
					while (reel1Position != spinAWinReelPos) {
						MoveReel1 ();
					}
					while (reel2Position != spinAWinReelPos) {
						MoveReel2 ();
					}
					while (reel3Position != spinAWinReelPos) {
						MoveReel3 ();
					}
					if (reel1Position == spinAWinReelPos && reel2Position == spinAWinReelPos && reel3Position == spinAWinReelPos) {
						spinAWinStarted = false;
						autoNudgingDown1 = true;
						autoNudgingDown2 = true;
						autoNudgingDown3 = true;
						autoNudge1Bool = true;
						autoNudge2Bool = true;
						autoNudge3Bool = true;
					}
			} else {
				// In the second phase, each armed reel makes one move per frame and its counter
				// rises by 5, so one symbol takes nudgeLength/5 frames. The exact equality test
				// below needs nudgeLength to be a multiple of 5.
				spinAWinTimer = spinAWinTimer + 0.5f;

				if (autoNudge1Bool == true) {
					if (currentSpin1 < nudgeLength) {						
						if (autoNudgingDown1 == true) {
							MoveReel1 ();
						} else {
							MoveReel1Up ();
						}
						currentSpin1 = currentSpin1 + 5;
					} 
				} else {
					currentSpin1 = nudgeLength;
				}
				if (autoNudge2Bool == true) {
					if (currentSpin2 < nudgeLength) {						
						if (autoNudgingDown2 == true) {
							MoveReel2 ();
						} else {
							MoveReel2Up ();
						}
						currentSpin2 = currentSpin2 + 5;
					} 
				} else {
					currentSpin2 = nudgeLength;
				}
				if (autoNudge3Bool == true) {
					if (currentSpin3 < nudgeLength) {						
						if (autoNudgingDown3 == true) {
							MoveReel3 ();
						} else {
							MoveReel3Up ();
						}
						currentSpin3 = currentSpin3 + 5;
					} 
				} else {
					currentSpin3 = nudgeLength;
				}
				// After each whole symbol, only reel 1's position is checked. If it is on
				// spinAWinReelPos the feature start ends; otherwise the counters reset and all
				// three reels move another symbol.
				if (currentSpin1 == nudgeLength && currentSpin2 == nudgeLength && currentSpin3 == nudgeLength) {
					UpdateTempReelPositions ();
					if (reel1Position == spinAWinReelPos) {
						autoNudge1Bool = false;
						autoNudge2Bool = false;
						autoNudge3Bool = false;
						reelSpinForFeatureStart = false;
					} else {
						currentSpin1 = 0;
						currentSpin2 = 0;
						currentSpin3 = 0;
					}
				}
			}

		}

		// A bounce runs for each reel whose flag is set, in any state.
		if (bounceReel1bool == true) {
			BounceReel1 ();			
		}
		if (bounceReel2bool == true) {
			BounceReel2 ();			
		}
		if (bounceReel3bool == true) {
			BounceReel3 ();			
		}

		// Moves each unheld reel back and forth between superHoldPos 3 and -1, one symbol at a
		// time, and each symbol takes nudgeLength frames. Reaching 3 turns a reel downward and
		// reaching -1 turns it upward, so the positions run 3, 2, 1, 0, -1, 0, 1 and so on.
		if (GameControllerScript.gameState == "SuperHold") {
			spinSpeed = 10;
			if (superHoldPos1 == 3) {
				superHoldNugeDown1 = true;
			}
			if (superHoldPos2 == 3) {
				superHoldNugeDown2 = true;
			}
			if (superHoldPos3 == 3) {
				superHoldNugeDown3 = true;
			}
			if (superHoldPos1 == -1) {
				superHoldNugeDown1 = false;
			}
			if (superHoldPos2 == -1) {
				superHoldNugeDown2 = false;
			}
			if (superHoldPos3 == -1) {
				superHoldNugeDown3 = false;
			}
			if (superHoldPauseBool == false) {
				if (superHoldNugeDown1 == true) {
					if (superHoldHold1 == false) {
						if (currentSpin1 < nudgeLength) {
							MoveReel1 ();			
							currentSpin1++;
						} else {
							superHoldPos1--;
							currentSpin1 = 0;
						}
					}
				}

				if (superHoldNugeDown1 == false) {
					if (superHoldHold1 == false) {
						if (currentSpin1 < nudgeLength) {
							MoveReel1Up ();			
							currentSpin1++;
						} else {
							superHoldPos1++;
							currentSpin1 = 0;
						}
					}
				}

				if (superHoldNugeDown2 == true) {
					if (superHoldHold2 == false) {
						if (currentSpin2 < nudgeLength) {
							MoveReel2 ();			
							currentSpin2++;
						} else {
							superHoldPos2--;
							currentSpin2 = 0;
						}
					}
				}
				if (superHoldNugeDown2 == false) {
					if (superHoldHold2 == false) {
						if (currentSpin2 < nudgeLength) {
							MoveReel2Up ();			
							currentSpin2++;
						} else {
							superHoldPos2++;
							currentSpin2 = 0;
						}
					}
				}

				if (superHoldNugeDown3 == true) {
					if (superHoldHold3 == false) {
						if (currentSpin3 < nudgeLength) {
							MoveReel3 ();			
							currentSpin3++;
						} else {
							superHoldPos3--;
							currentSpin3 = 0;
						}
					}
				}
				if (superHoldNugeDown3 == false) {
					if (superHoldHold3 == false) {
						if (currentSpin3 < nudgeLength) {
							MoveReel3Up ();			
							currentSpin3++;
						} else {
							superHoldPos3++;
							currentSpin3 = 0;
						}
					}
				}
			}

			// When every counter is back at 0, each moving reel has finished its symbol, and the
			// reels pause for one second. The pick sound plays on the first frame of the pause
			// unless all three reels are held. Movement resumes the frame after the timer passes
			// 1, and the next step lifts the counters off 0, so the pause does not repeat at once.
			if (currentSpin1 == 0 && currentSpin2 == 0 && currentSpin3 == 0) {
				if (superHoldPauseBool == false) {
					if (superHoldHold1 == true && superHoldHold2 == true && superHoldHold3 == true) {
					} else {
						SoundEffectsHelper.Instance.PickSound();
					}
				}
				superHoldPauseBool = true;
				superHoldTimer = superHoldTimer + Time.deltaTime;
				if (superHoldTimer > 1) {
					superHoldTimer = 0;
					superHoldPauseBool = false;
				}
			}

		}


		// Steps reel 1 alone at about 100 steps a second, counting each step in reelSkillCount
		// until the stop is taken. currentSpin1 is reset after every step, so the length test
		// always passes.
		if (GameControllerScript.gameState == "ReelSkillv2Start") {
			lcdText.text = "STOP THE FIRST REEL";
			reelSkillTimer = reelSkillTimer + (Time.deltaTime * 100);
						
			// As in ReelSkill, the stop is taken only on an even step count, with reel 1 on a
			// whole symbol.
			if (reelSkillStopped && reelSkillCount % 2 == 0) {
				reelSkillStarted = true;
				reelSkillStopped = false;
				reelSkillCount = 0;
				GameControllerScript.gameState = "ReelSkillv2";
			} else if (reelSkillTimer > 1) {
				reelSkillTimer = 0;
				if (currentSpin1 < nudgeLength) {
					MoveReel1();
					reelSkillCount++;
					currentSpin1++;
				}
				currentSpin1 = 0;
			}
		}


		// Snaps reels 2 and 3 to position 16 within one frame, then steps both about six times a
		// second. Only reel 2's moves are counted, so the even-count stop rule follows reel 2, and
		// reel 3 moves in step with it. Once the stop is taken, the state goes idle and CheckWin
		// scores the result.
		if (GameControllerScript.gameState == "ReelSkillv2") {
			lcdText.text = "STOP THE REELS TO WIN";
			if (reelSkillStarted) {
				while (reel2Position != 16) {
					MoveReel2 ();
				}
				while (reel3Position != 16) {
					MoveReel3 ();
				}
				if (reel2Position == 16 && reel3Position == 16) {
					reelSkillStarted = false;
				}
			} else {
				reelSkillTimer = reelSkillTimer + (Time.deltaTime * 6);
				if (reelSkillStopped && reelSkillCount % 2 == 0) {
					GoToIdleNoHoldNudges ();
					CheckWin ();
				} else if (reelSkillTimer > 1) {
					if (currentSpin2 < nudgeLength) {
						MoveReel2();
						reelSkillCount++;
						currentSpin2++;
					}
					currentSpin2 = 0;
					if (currentSpin3 < nudgeLength) {
						MoveReel3();
						currentSpin3++;
					}
					currentSpin3 = 0;
					reelSkillTimer = 0;
				}
			}
		}

		// Same as ReelSkillv2 but with all three reels. They snap to position 16, then step about
		// 16 times a second, and only reel 2's moves count toward the stop rule.
		if (GameControllerScript.gameState == "ReelSkill") {
			if (reelSkillStarted) {
				while (reel1Position != 16) {
					MoveReel1 ();
				}
				while (reel2Position != 16) {
					MoveReel2 ();
				}
				while (reel3Position != 16) {
					MoveReel3 ();
				}
				if (reel1Position == 16 && reel2Position == 16 && reel3Position == 16) {
					reelSkillStarted = false;
				}
			} else {
				reelSkillTimer = reelSkillTimer + (Time.deltaTime * 16);

				if (reelSkillStopped && reelSkillCount % 2 == 0) {
					GoToIdleNoHoldNudges ();
					CheckWin ();
				} else if (reelSkillTimer > 1) {
					if (currentSpin1 < nudgeLength) {
						MoveReel1();
						currentSpin1++;
					}
					currentSpin1 = 0;
					if (currentSpin2 < nudgeLength) {
						MoveReel2();
						reelSkillCount++;
						currentSpin2++;
					}
					currentSpin2 = 0;
					if (currentSpin3 < nudgeLength) {
						MoveReel3();
						currentSpin3++;
					}
					currentSpin3 = 0;
					reelSkillTimer = 0;
				}
			}
		}

		// Moves reel 1 one step per frame for nudgeLength frames, in the direction set by
		// nudgingDown. When done, the state goes idle if no nudges remain, or back to Nudges
		// otherwise. The win checks run only after that, so any state they set takes precedence.
		if (GameControllerScript.gameState == "Nudging1") {
			if (currentSpin1 < nudgeLength) {
				if (nudgingDown == true) {
					MoveReel1 ();
				} else {
					MoveReel1Up ();
				}
				currentSpin1++;
			} else {
				if (GameControllerScript.nudges <= 0) {
					GoToIdleNoHoldNudges ();
					SoundEffectsHelper.Instance.StopNudgesMusic();
				} else {
					CheckBestWin ();
					GameControllerScript.gameState = "Nudges";
				}
				// Under the nudge timer, only the feature check runs. Otherwise this reel's trail,
				// the line win, the auto-win after nudges and the best nudge are checked, in that
				// order.
				if (trailController.nudgeTimerBool == true) {
					CheckWinFromFeature ();
				} else {
					CheckTrail1 ();
					CheckWin ();
					autoWinAfterNudgesCheck ();
					CheckBestWin ();
				}

			}
		}

		// Same nudge step and checks for reel 2, using CheckTrail2.
		if (GameControllerScript.gameState == "Nudging2") {
			if (currentSpin2 < nudgeLength) {
				if (nudgingDown == true) {
					MoveReel2 ();
				} else {
					MoveReel2Up ();
				}
				currentSpin2++;
			} else {
				if (GameControllerScript.nudges <= 0) {
					GoToIdleNoHoldNudges ();
					SoundEffectsHelper.Instance.StopNudgesMusic();
				} else {
					CheckBestWin ();
					GameControllerScript.gameState = "Nudges";
				}
				if (trailController.nudgeTimerBool == true) {
					CheckWinFromFeature ();
				} else {
					CheckTrail2 ();
					CheckWin ();
					autoWinAfterNudgesCheck ();
					CheckBestWin ();
				}
			}
		}
		// Same nudge step and checks for reel 3, using CheckTrail3.
		if (GameControllerScript.gameState == "Nudging3") {
			if (currentSpin3 < nudgeLength) {
				if (nudgingDown == true) {
					MoveReel3 ();
				} else {
					MoveReel3Up ();
				}
				currentSpin3++;
			} else {
				if (GameControllerScript.nudges <= 0) {
					GoToIdleNoHoldNudges ();
					SoundEffectsHelper.Instance.StopNudgesMusic();
				} else {
					CheckBestWin ();
					GameControllerScript.gameState = "Nudges";
				}
				if (trailController.nudgeTimerBool == true) {
					CheckWinFromFeature ();
				} else {
					CheckTrail3 ();
					CheckWin ();
					autoWinAfterNudgesCheck ();
					CheckBestWin ();
				}
			}
		}

		if (GameControllerScript.gameState == "Idle" || GameControllerScript.gameState == "IdleHold" || GameControllerScript.gameState == "StartScreen" || GameControllerScript.gameState == "GameOver") {
			// An ad is shown from the states where a spin waits for it, after more than 100
			// counts. The game is saved before the ad.
			if (gameController.showAdCounter > 100) {
				gameController.showAdCounter = 0;
				gameController.SaveGame ();
				unityAdsObject.ShowAd ();

			}
			// In Idle the collect and hold buttons are dark. After three seconds in idle, the
			// timer is reset and the start prompt is shown. idleStartTimer stops counting at 3, so
			// this happens once until the timer is set below 3 again.
			if (GameControllerScript.gameState == "Idle") {
				collectButton.image.color = redDark;
				hold1Button.image.color = redDark;
				hold2Button.image.color = redDark;
				hold3Button.image.color = redDark;
				if (idleStartTimer < 3) {
					idleStartTimer = idleStartTimer + Time.deltaTime;
					if (idleStartTimer >= 3) {						
						Timer.ResetTimer ();
						lcdText.text = "PRESS START TO SPIN REELS";
					}
				}
			}

		}
		// Blinks the hold and collect buttons, then forces on the button of any reel already held.
		// The later writes win, so held reels stay lit steadily while the rest blink.
		if (GameControllerScript.gameState == "IdleHold" || GameControllerScript.gameState == "SuperHold") {
			if (flashTimer < (flashTimerMax / 2)) {
				hold1Button.image.color = redDark;
				hold2Button.image.color = redDark;
				hold3Button.image.color = redDark;
				collectButton.image.color = redDark;
			} else {
				hold1Button.image.color = redLight;
				hold2Button.image.color = redLight;
				hold3Button.image.color = redLight;
				collectButton.image.color = redLight;
			}

			if (hold1 == true || superHoldHold1 == true) {
				hold1Button.image.color = redLight;
			}
			if (hold2 == true || superHoldHold2 == true) {
				hold2Button.image.color = redLight;
			}
			if (hold3 == true || superHoldHold3 == true) {
				hold3Button.image.color = redLight;
			}
		}

		// Collect blinks in each of these states, because taking the current prize is offered in
		// all of them.
		if (GameControllerScript.gameState == "CashTrail" || GameControllerScript.gameState == "CashTrailHiLo" || GameControllerScript.gameState == "TwoWayNudgesGamble" || 
			GameControllerScript.gameState == "TakeCashOrSuperCash" || GameControllerScript.gameState == "TakeFeatureOrSuperFeature") {
			if (flashTimer < (flashTimerMax / 2)) {
				collectButton.image.color = redDark;
			} else {
				collectButton.image.color = redLight;
			}
		}

		// The hold buttons blink where they carry the player's choice.
		if (GameControllerScript.gameState == "Nudges" || GameControllerScript.gameState == "HiddenCash" || GameControllerScript.gameState == "SkillShotChoose") {
			if (flashTimer < (flashTimerMax / 2)) {
				hold1Button.image.color = redDark;
				hold2Button.image.color = redDark;
				hold3Button.image.color = redDark;
			} else {
				hold1Button.image.color = redLight;
				hold2Button.image.color = redLight;
				hold3Button.image.color = redLight;
			}
		}
		if (GameControllerScript.gameState == "TrailStoppa") {
			TrailStoppa ();
		}

		if (GameControllerScript.gameState == "AddToTrailStoppa") {
			AddToTrailStoppa ();
		}

		// Toggles the current cash-trail lamp on and off every 0.05 s, at a rate of deltaTime*20.
		// cashTrail counts from 1, so cashTrail 3 lights lamp index 2, and the value has to be 1
		// to 10 to stay inside the 10 lamps.
		if (GameControllerScript.gameState == "CashTrail") {
			startButtonText.text = "GAMBLE";
			cashTrailTimer = cashTrailTimer + (Time.deltaTime * 20f);
			if (cashTrailTimer > 1f) {
				cashTrailTimer = 0f;
				if (cashTrailWinBool == true) {
					cashTrailWinBool = false;
				} else {
					cashTrailWinBool = true;
				}
				for (int j = 0; j < 10; j++) {
					cashTrailImage [j].color = redDark;
				}
				cashTrailTemp = cashTrail;
				cashTrailTemp = cashTrailTemp - 1;
				cashTrailImage [cashTrailTemp].color = redLight;
				if (cashTrailWinBool == true) {
					cashTrailImage [cashTrailTemp].color = redLight;					
				} else {
					for (int j = 0; j < 10; j++) {
						cashTrailImage [j].color = redDark;
					}
				}
			}
		}
			
		// Runs a two-second blink cycle. After 1 s, the hi button lights (unless hiLoNumber is 12,
		// where hi is not offered), the lose text shows, the next cash lamp goes dark and the
		// current rung's fruits dim to 0.2. After 2 s, the lo button lights (unless hiLoNumber is
		// 1), the next lamp and the fruits return to full, and the cycle restarts.
		if (GameControllerScript.gameState == "CashTrailHiLo") {
			hold2ButtonText.text = "HI";
			hold3ButtonText.text = "LO";
			cashTrailTimer = cashTrailTimer + Time.deltaTime;
			if (cashTrailTimer > 1) {
				if (hiLoNumber != 12){
					hold2Button.image.color = redLight;
					hiButton.image.color = redLight;					
				} else {
					hold2Button.image.color = redDark;
					hiButton.image.color = redDark;
				}
				loButton.image.color = redDark;
				hold1Button.image.color = redDark;
				hold3Button.image.color = redDark;
				lcdText.text = "COLLECT OR GAMBLE";
				loseText.color = redLight;
				// cashTrailTemp is cashTrail - 1, so this is the lamp one rung above the current
				// one. With cashTrail 3, the lamp at index 3 blinks while index 2 stays lit.
				// cashTrail must be 9 or less to keep this index inside the 10 lamps.
				cashTrailImage [cashTrailTemp + 1].color = redDark;
				// Each rung from 1 to 9 has its own trio of fruits, dimmed here and restored in
				// the second half of the cycle.
				if (cashTrail == 1) {					
					lemon1.SetTransparency (0.2f);
					lemon2.SetTransparency (0.2f);
					lemon3.SetTransparency (0.2f);
				} 
				if (cashTrail == 2) {
					orange1.SetTransparency (0.2f);
					orange2.SetTransparency (0.2f);
					orange3.SetTransparency (0.2f);
				}
				if (cashTrail == 3) {			
					plum1.SetTransparency (0.2f);
					plum2.SetTransparency (0.2f);
					plum3.SetTransparency (0.2f);
				}
				if (cashTrail == 4) {
					waterMelon1.SetTransparency (0.2f);
					waterMelon2.SetTransparency (0.2f);
					waterMelon3.SetTransparency (0.2f);
				}
				if (cashTrail == 5) {
					bell1.SetTransparency (0.2f);
					bell2.SetTransparency (0.2f);
					bell3.SetTransparency (0.2f);
				}
				if (cashTrail == 6) {
					seven1.SetTransparency (0.2f);
					seven2.SetTransparency (0.2f);
					seven3.SetTransparency (0.2f);
				}
				if (cashTrail == 7) {
					clover1.SetTransparency (0.2f);
					clover2.SetTransparency (0.2f);
					clover3.SetTransparency (0.2f);
				}
				if (cashTrail == 8) {
					bar1.SetTransparency (0.2f);
					bar2.SetTransparency (0.2f);
					bar3.SetTransparency (0.2f);
				}
				if (cashTrail == 9) {
					diamond1.SetTransparency (0.2f);
					diamond2.SetTransparency (0.2f);
					diamond3.SetTransparency (0.2f);
				}
			}
			if (cashTrailTimer > 2) {
				if (hiLoNumber != 1){
					hold3Button.image.color = redLight;
					loButton.image.color = redLight;					
				} else {
					hold3Button.image.color = redDark;
					loButton.image.color = redDark;
				}
				hiButton.image.color = redDark;
				hold1Button.image.color = redDark;
				hold2Button.image.color = redDark;
				if (exchangeActive == true) {
					lcdText.text = "OR EXCHANGE FOR FEATURE";
				}
				cashTrailTimer = 0;
				loseText.color = alphaFull;
				cashTrailImage [cashTrailTemp + 1].color = redLight;
				if (cashTrail == 1) {					
					lemon1.SetTransparency (1.0f);
					lemon2.SetTransparency (1.0f);
					lemon3.SetTransparency (1.0f);
				} 
				if (cashTrail == 2) {
					orange1.SetTransparency (1.0f);
					orange2.SetTransparency (1.0f);
					orange3.SetTransparency (1.0f);
				}
				if (cashTrail == 3) {			
					plum1.SetTransparency (1.0f);
					plum2.SetTransparency (1.0f);
					plum3.SetTransparency (1.0f);
				}
				if (cashTrail == 4) {
					waterMelon1.SetTransparency (1.0f);
					waterMelon2.SetTransparency (1.0f);
					waterMelon3.SetTransparency (1.0f);
				}
				if (cashTrail == 5) {
					bell1.SetTransparency (1.0f);
					bell2.SetTransparency (1.0f);
					bell3.SetTransparency (1.0f);
				}
				if (cashTrail == 6) {
					seven1.SetTransparency (1.0f);
					seven2.SetTransparency (1.0f);
					seven3.SetTransparency (1.0f);
				}
				if (cashTrail == 7) {
					clover1.SetTransparency (1.0f);
					clover2.SetTransparency (1.0f);
					clover3.SetTransparency (1.0f);
				}
				if (cashTrail == 8) {
					bar1.SetTransparency (1.0f);
					bar2.SetTransparency (1.0f);
					bar3.SetTransparency (1.0f);
				}
				if (cashTrail == 9) {
					diamond1.SetTransparency (1.0f);
					diamond2.SetTransparency (1.0f);
					diamond3.SetTransparency (1.0f);
				}
			}
		}

		// One-frame setup for the gamble. It sets the hi and lo labels, lights only the current
		// rung, shows the cash-trail fruits, and enters CashTrailHiLo in the same frame.
		if (GameControllerScript.gameState == "CashTrailHiLoStart") {
			hold2ButtonText.text = "HI";
			hold3ButtonText.text = "LO";
			for (int k = 0; k < 10; k++) {
				cashTrailImage[k].color = redDark;
			}
			cashTrailTemp = cashTrail;
			cashTrailTemp = cashTrailTemp - 1;
			cashTrailImage [cashTrailTemp].color = redLight;
			FruitsCashTrail ();
			GameControllerScript.gameState = "CashTrailHiLo";
		}

		// Spins the hi-lo number with one SpinningHiLo call per frame until spinLengthHiLo, then
		// judges the result every frame until CheckHiLoWin is reached.
		if (GameControllerScript.gameState == "HiLoSpinningReel") {
			hold2ButtonText.text = "HI";
			hold3ButtonText.text = "LO";
			if (currentSpinHiLo < spinLengthHiLo) {
				SpinningHiLo ();
				currentSpinHiLo++;
			}
			// currentSpinHiLo stays at spinLengthHiLo, so after a reroll this branch runs again on
			// the next frame with a new 1..100 draw. A winning number is kept on the first frame
			// whose draw allows it. Example: with cashTrail 7 and hi, a winning number with a draw
			// of 50 is rerolled, but a later winning number with a draw of 85 goes to
			// CheckHiLoWin.
			if (currentSpinHiLo == spinLengthHiLo) {
				
				// Draws 1..100. The thresholds that follow run in ascending order, so the last one
				// that matches wins. Example: cashTrail 7 means only a draw above 80 (20 in 100)
				// leaves the gamble fair; any other draw forces a loss.
				cashTrailHiLoRandom = UnityEngine.Random.Range (1, 101);

				// cashTrail is never negative here, so this sets the default to a fair gamble.
				// Trails below 4 always have the winning-roll rerolls disabled.
				if (cashTrail >= 0) {
					cashTrailHiLoWinBool = true;
				}
				if (cashTrail >= 4) {
					if (cashTrailHiLoRandom > 60) {
						cashTrailHiLoWinBool = true;
					} else {
						cashTrailHiLoWinBool = false;
					}
				}
				if (cashTrail >= 6) {
					if (cashTrailHiLoRandom > 70) {
						cashTrailHiLoWinBool = true;
					} else {
						cashTrailHiLoWinBool = false;
					}
				}
				if (cashTrail >= 7) {
					if (cashTrailHiLoRandom > 80) {
						cashTrailHiLoWinBool = true;
					} else {
						cashTrailHiLoWinBool = false;
					}
				}
				if (cashTrail >= 8) {
					if (cashTrailHiLoRandom > 95) {
						cashTrailHiLoWinBool = true;
					} else {
						cashTrailHiLoWinBool = false;
					}
				}
				// A draw that would win is rerolled with SpinningHiLo while cashTrailHiLoWinBool
				// is false. A previous card of 1 (for hi) or 12 (for lo) cannot lose, so
				// those cases fall through to CheckHiLoWin.
				if (gambleHi == true && hiLoNumber >= previousHiLoNumber && previousHiLoNumber != 1 && cashTrailHiLoWinBool == false) {
					SpinningHiLo ();
				} else if (gambleHi == false && hiLoNumber <= previousHiLoNumber && previousHiLoNumber != 12 && cashTrailHiLoWinBool == false) {
					SpinningHiLo ();
				} else if (previousHiLoNumber == hiLoNumber) {
					SpinningHiLo ();
				} else{
					CheckHiLoWin ();
				}
			}	
		}

		// Lights the cash lamp at skillCashWinAmount and runs a bar along the feature trail that
		// bounces between 1 and 9 lamps. The count turns at the ends: going up from 9 it becomes
		// 10 and is set to 8, and going down from 1 it becomes 0 and is set to 2. Each end
		// therefore shows for one tick. Tick length is skillCashTimerMax/skillCashSpeed seconds.
		if (GameControllerScript.gameState == "SkillCash") {
			for (int j = 0; j < 10; j++) {
				cashTrailImage [j].color = redDark;
			}
			// skillCashWinAmount is used directly as an index into the 10 cash lamps, so it must
			// be 0 to 9.
			cashTrailImage [skillCashWinAmount].color = redLight;
			skillCashTimer = skillCashTimer + (Time.deltaTime * skillCashSpeed);
			if (skillCashTimer > skillCashTimerMax) {
				skillCashTimer = 0;
				if (skillCashMovingUp == true) {
					skillCashCount++;
				} else {
					skillCashCount--;
				}
				if (skillCashCount > 9) {
					skillCashCount = 8;
					skillCashMovingUp = false;
				}
				if (skillCashCount < 1) {
					skillCashCount = 2;
					skillCashMovingUp = true;
				}
				
			}
			// Lights the first skillCashCount of the 11 feature-trail lamps and darkens the rest.
			for (int j = 0; j < 11; j++) {
				if (skillCashCount > j) {
					featureTrail [j].color = redLight;
				} else {
					featureTrail [j].color = redDark;
				}
			}
		}

		// Holds a skill-cash result for one second. Index 9, the last of the 10 cash lamps, starts
		// the jackpot; any other value returns to SkillCash with the timer zeroed.
		if (GameControllerScript.gameState == "SkillCashWinPause") {
			skillCashTimer = skillCashTimer + Time.deltaTime;
			if (skillCashTimer > 1) {
				if (skillCashWinAmount == 9) {
					StartJackpot ();
				} else {
					skillCashTimer = 0;
					GameControllerScript.gameState = "SkillCash";
				}
			}
		}

	}

}
