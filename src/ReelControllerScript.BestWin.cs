/*
 * Works out which symbol the three reels can be lined up on within the player's nudge allowance,
 * and keeps lamp displays in step with game counters. CheckBestWin copies the reel stops through
 * UpdateTempReelPositions, then tries symbols 1 to 10 in turn. For each symbol it measures every
 * reel's distance to it in both index directions, calls CheckNudgeUpOrDown, and adds the three
 * per-reel costs. The last symbol whose total fits GameControllerScript.nudges is left in
 * bestAutoNudge and autoNudgeAmount. CheckWinForNudges runs that search and turns a symbol-9 or
 * symbol-10 result into nudgesToAdd, while autoWinAfterNudgesCheck reads the same copied stops to
 * see whether any two reels show one symbol.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public partial class ReelControllerScript : MonoBehaviour {

    /// <summary>
    /// The result is left in bestAutoNudge, autoNudgeAmount and nudgesTotalToTarget rather than
    /// returned. Symbols are tried in ascending order and every later fit overwrites an earlier
    /// one, so the highest-numbered affordable symbol wins. For example, with nudges 4, symbol 2
    /// costing 3, symbol 5 costing 4 and symbol 8 costing 6, the method ends with autoNudgeAmount 5
    /// and bestAutoNudge winValue5.
    /// </summary>
    public void CheckBestWin()
    {
        // This must run first, because every walk below starts from tempReel1Pos to tempReel3Pos.
        // Stale copies would measure distances from old stops.
        UpdateTempReelPositions();

        // Each symbol pass zeroes all nine counters before measuring. The walks only add to the
        // down and up counts, and the sum reads the per-reel costs afterwards, so counts left over
        // from the previous symbol would carry into the next total.
        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        // The walks move these working copies, which leaves tempReel1Pos to tempReel3Pos unchanged
        // for later passes and for autoWinAfterNudgesCheck.
        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // Column 0 of a reel array at a stop is compared with the symbol number being tried. On a
        // match the reel costs nothing, and both of its direction counts stay at 0.
        if (reel1Array[tempReel1PosBestWin, 0] == 1) { nudgesToWin_1 = 0; }
        else
        {
            // This walk counts steps toward higher indices. Each walk stops only on a match, so it
            // relies on the symbol appearing somewhere in column 0 of the reel. For example, from
            // stop 24 with the symbol at stop 1, the index runs 24, 25, 0, 1, which gives 3.
            while (reel1Array[tempReel1PosBestWin, 0] != 1)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                // The wrap from 25 back to 0 treats the reel as a loop of 26 stops, numbered 0 to
                // 25, and keeps the index inside the array.
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            // The working copy is reset to the real stop so that the reverse walk measures from
            // the same place. In the same example, stepping down from 24 to 1 takes 23 steps. When
            // the symbol sits on only one stop, the two counts always add up to 26.
            tempReel1PosBestWin = tempReel1Pos;
            // This walk moves toward lower indices, and the wrap below 0 jumps to 25. The loop
            // ends with the working copy resting on the matching stop, which reel 1's result no
            // longer needs.
            while (reel1Array[tempReel1PosBestWin, 0] != 1)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        // Reel 2 is measured the same way, starting from its own working copy, which was set above
        // and is not touched by reel 1's walks.
        if (reel2Array[tempReel2PosBestWin, 0] == 1) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 1)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 1)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        // Reel 3 follows the same pattern, with the forward count in nudgesDownToWin_3 and the
        // reverse count in nudgesUpToWin_3.
        if (reel3Array[tempReel3PosBestWin, 0] == 1) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 1)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 1)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        // CheckNudgeUpOrDown is called after all three reels are measured and before the sum. This
        // method only ever sets nudgesToWin_1 to nudgesToWin_3 to 0, so any non-zero per-reel cost
        // in the sum comes from that call.
        CheckNudgeUpOrDown();

        // For example, per-reel costs of 1, 0 and 2 give a total of 3, which is accepted when
        // GameControllerScript.nudges is 3 or more.
        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        // Because the test is less-than-or-equal, a symbol that uses up every remaining nudge
        // still counts as reachable.
        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            // Symbol 1 pairs with winValue1, and autoNudgeAmount records the symbol number itself.
            bestAutoNudge = winValue1;
            autoNudgeAmount = 1;
        }

        else
        {
            // Only this first test has an else branch. It clears the choice from an earlier call,
            // so a fit found for old reel stops cannot survive. When symbol 1 fits, later symbols
            // that do not fit leave 1 in place.
            bestAutoNudge = 0;
            autoNudgeAmount = 0;
        }

        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The symbol 2 pass repeats the symbol 1 pass, with 2 as the target.
        if (reel1Array[tempReel1PosBestWin, 0] == 2) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 2)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 2)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 2) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 2)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 2)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 2) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 2)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 2)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        // From here on there is no else branch. A higher symbol that does not fit leaves the last
        // fitting symbol, or the zeroes set for symbol 1, untouched.
        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            bestAutoNudge = winValue2;
            autoNudgeAmount = 2;
        }
        
         nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The symbol 3 pass repeats the same reset-and-walk steps against the target 3.
        if (reel1Array[tempReel1PosBestWin, 0] == 3) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 3)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 3)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 3) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 3)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 3)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 3) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 3)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 3)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            // A fitting symbol 3 replaces any symbol 1 or 2 choice made above.
            bestAutoNudge = winValue3;
            autoNudgeAmount = 3;
        }

        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The symbol 4 pass uses the same three reel walks, with 4 as the target.
        if (reel1Array[tempReel1PosBestWin, 0] == 4) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 4)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 4)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 4) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 4)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 4)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 4) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 4)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 4)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            bestAutoNudge = winValue4;
            autoNudgeAmount = 4;
        }

        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The symbol 5 pass again starts from the unchanged tempReel positions.
        if (reel1Array[tempReel1PosBestWin, 0] == 5) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 5)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 5)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 5) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 5)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 5)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 5) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 5)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 5)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            bestAutoNudge = winValue5;
            autoNudgeAmount = 5;
        }

        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The symbol 6 pass follows the same steps.
        if (reel1Array[tempReel1PosBestWin, 0] == 6) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 6)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 6)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 6) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 6)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 6)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 6) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 6)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 6)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            bestAutoNudge = winValue6;
            autoNudgeAmount = 6;
        }

        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The symbol 7 pass follows the same steps.
        if (reel1Array[tempReel1PosBestWin, 0] == 7) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 7)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 7)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 7) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 7)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 7)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 7) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 7)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 7)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            bestAutoNudge = winValue7;
            autoNudgeAmount = 7;
        }

        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The symbol 8 pass follows the same steps.
        if (reel1Array[tempReel1PosBestWin, 0] == 8) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 8)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 8)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 8) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 8)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 8)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 8) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 8)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 8)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            bestAutoNudge = winValue8;
            autoNudgeAmount = 8;
        }

        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The symbol 9 pass follows the same steps. Its result is one of the two that
        // CheckWinForNudges acts on.
        if (reel1Array[tempReel1PosBestWin, 0] == 9) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 9)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 9)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 9) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 9)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 9)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 9) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 9)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 9)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;

        // This block assigns nudgesTotalToTarget unconditionally, as the earlier blocks do, so the
        // total holds symbol 9's cost whether or not it fits.
        if (nudgesTotalToTarget <= GameControllerScript.nudges)
        {
            // Symbol 9 takes its value from trailController.cashBank as it stands at the time of
            // this call, not from a winValue field.
            bestAutoNudge = trailController.cashBank;
            autoNudgeAmount = 9;
        }

        nudgesToWin_1 = 0;
        nudgesToWin_2 = 0;
        nudgesToWin_3 = 0;

        nudgesDownToWin_1 = 0;
        nudgesDownToWin_2 = 0;
        nudgesDownToWin_3 = 0;

        nudgesUpToWin_1 = 0;
        nudgesUpToWin_2 = 0;
        nudgesUpToWin_3 = 0;

        tempReel1PosBestWin = tempReel1Pos;
        tempReel2PosBestWin = tempReel2Pos;
        tempReel3PosBestWin = tempReel3Pos;

        // The final pass, for symbol 10, measures the reels the same way. Its total is tested
        // before it is stored, as the existing note below explains.
        if (reel1Array[tempReel1PosBestWin, 0] == 10) { nudgesToWin_1 = 0; }
        else
        {
            while (reel1Array[tempReel1PosBestWin, 0] != 10)
            {
                nudgesDownToWin_1 += 1;
                tempReel1PosBestWin++;
                if (tempReel1PosBestWin > 25) { tempReel1PosBestWin = 0; }
            }
            tempReel1PosBestWin = tempReel1Pos;
            while (reel1Array[tempReel1PosBestWin, 0] != 10)
            {
                nudgesUpToWin_1 += 1;
                tempReel1PosBestWin--;
                if (tempReel1PosBestWin < 0) { tempReel1PosBestWin = 25; }
            }
        }

        if (reel2Array[tempReel2PosBestWin, 0] == 10) { nudgesToWin_2 = 0; }
        else
        {
            while (reel2Array[tempReel2PosBestWin, 0] != 10)
            {
                nudgesDownToWin_2 += 1;
                tempReel2PosBestWin++;
                if (tempReel2PosBestWin > 25) { tempReel2PosBestWin = 0; }
            }
            tempReel2PosBestWin = tempReel2Pos;
            while (reel2Array[tempReel2PosBestWin, 0] != 10)
            {
                nudgesUpToWin_2 += 1;
                tempReel2PosBestWin--;
                if (tempReel2PosBestWin < 0) { tempReel2PosBestWin = 25; }
            }
        }

        if (reel3Array[tempReel3PosBestWin, 0] == 10) { nudgesToWin_3 = 0; }
        else
        {
            while (reel3Array[tempReel3PosBestWin, 0] != 10)
            {
                nudgesDownToWin_3 += 1;
                tempReel3PosBestWin++;
                if (tempReel3PosBestWin > 25) { tempReel3PosBestWin = 0; }
            }
            tempReel3PosBestWin = tempReel3Pos;
            while (reel3Array[tempReel3PosBestWin, 0] != 10)
            {
                nudgesUpToWin_3 += 1;
                tempReel3PosBestWin--;
                if (tempReel3PosBestWin < 0) { tempReel3PosBestWin = 25; }
            }
        }

        CheckNudgeUpOrDown();

        // nudgesTotalToTarget takes the symbol-10 cost only when that fits, so it keeps the
        // chosen symbol's cost for 9 or 10. CheckWinForNudges reads it as left here.
        if (nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3 <= GameControllerScript.nudges)
        {
            nudgesTotalToTarget = nudgesToWin_1 + nudgesToWin_2 + nudgesToWin_3;
            // Symbol 10 is tried last, so when it fits it overrides every earlier choice.
            bestAutoNudge = winValue10;
            autoNudgeAmount = 10;
        }

    }

    /// <summary>
    /// This runs the full search and then sets nudgesToAdd only when the chosen symbol is 9 or 10.
    /// For smaller amounts, and when no symbol fits, nudgesToAdd keeps whatever value it had before
    /// the call.
    /// </summary>
    public void CheckWinForNudges()
    {
        CheckBestWin();
        // Since autoNudgeAmount is only ever set to 0 through 10, the test passes only for 9 and
        // 10. Those are exactly the cases in which nudgesTotalToTarget holds the chosen symbol's
        // cost.
        if(autoNudgeAmount >8)
        {
            // The integer overload of UnityEngine.Random.Range excludes its upper bound, so the
            // roll lies between 1 and 100 inclusive.
            randomNudges = UnityEngine.Random.Range(1, 101);
            // Rolls from 96 to 100, 5 chances in 100, grant the full cost; any other roll grants
            // one nudge fewer. For example, a cost of 4 gives 4 at 5 percent and 3 otherwise. With
            // a cost of 0 or 1 and a roll of 95 or less, nudgesToAdd is not assigned.
            if(randomNudges > 95) { nudgesToAdd = nudgesTotalToTarget; }
            else if(nudgesTotalToTarget > 1) { nudgesToAdd = nudgesTotalToTarget - 1; }
        }
    }

    public void HideRateMyApp()
    {
        // Disabling the Canvas component stops it from drawing, but its GameObject and children
        // stay active.
        rateMyAppCanvas.enabled = false;
    }

    public void CheckTrailLights()
    {
        // The loop index doubles as the lamp index, so featureTrail needs at least 11 entries.
        for(int i=0; i<11; i++) //11 is maximum amount of lights that are possible 
        {

            // Lamps below GameControllerScript.trail1 are lit. For example, trail1 = 3 lights
            // lamps 0, 1 and 2 and darkens lamps 3 to 10. A value of 0 or less darkens every lamp,
            // and 11 or more lights all of them.
            if (GameControllerScript.trail1 > i) { featureTrail[i].color = redLight; }
            else { featureTrail[i].color = redDark; }

        }
    }

    public void ClearTrailLights()
    {
        for (int i = 0; i < 11; i++)
        {
            // This uses the same unlit colour that CheckTrailLights gives to lamps past trail1, so
            // the result matches CheckTrailLights with trail1 at 0.
            featureTrail[i].color = redDark;
        }
    }

    public void UpdateTempReelPositions()
    {
        // The reel positions are cast to int so that they can index the reel arrays. CheckBestWin
        // and autoWinAfterNudgesCheck both index column 0 with these copies.
        tempReel1Pos = (int)reel1Position;
        tempReel2Pos = (int)reel2Position;
        tempReel3Pos = (int)reel3Position;
    }

    public void clearNudges()
    {
        // After this, a call to CheckBestWin can accept only a symbol whose total cost is 0.
        GameControllerScript.nudges = 0;
        // The title lamp and the count lamps are darkened together, so the display shows no nudges
        // in line with the zeroed counter.
        nudgesTitleImage.color = redDark;

        // Only the first five entries of nudgesImage are darkened, so the array needs at least
        // five.
        for (int i = 0; i < 5; i++)
        {
            nudgesImage[i].color = redDark;
        }
    }

    /// <summary>
    /// This reads tempReel1Pos to tempReel3Pos as they were last stored and does not refresh them.
    /// The result therefore reflects the stops at the most recent UpdateTempReelPositions call,
    /// which CheckBestWin makes first.
    /// </summary>
    public void autoWinAfterNudgesCheck()
    {

        // The flag is cleared, but autoWinAfterNudgesValue is not, so when no pair matches the
        // value keeps its previous result.
        autoWinAfterNudgesBool = false;

        // The three pair tests can only overlap when all three reels show the same symbol, and
        // then they all store that symbol, so the stored value is never ambiguous. For example,
        // symbols 4, 7, 4 match only the second test and store 4, while 2, 2, 2 match all three
        // and store 2.
        if(reel1Array[tempReel1Pos,0] == reel2Array[tempReel2Pos,0])
        {
            autoWinAfterNudgesValue = reel1Array[tempReel1Pos, 0];
            autoWinAfterNudgesBool = true;
        }

        // This test compares reels 1 and 3 and catches an outer pair even when the middle reel
        // differs.
        if (reel1Array[tempReel1Pos, 0] == reel3Array[tempReel3Pos,0])
        {
            autoWinAfterNudgesValue = reel1Array[tempReel1Pos, 0];
            autoWinAfterNudgesBool = true;
        }

        // This final test compares reels 2 and 3. It takes the value from reel 2, which equals
        // reel 3 whenever the test passes.
        if (reel2Array[tempReel2Pos,0] == reel3Array[tempReel3Pos,0])
        {
            autoWinAfterNudgesValue = reel2Array[tempReel2Pos, 0];
            autoWinAfterNudgesBool = true;
        }

    }

}
