using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene as the start program builds it, from a fresh start: the game's static
/// state as at launch, no saved preferences, a fixed seed, and the printed lines kept in output.
/// </summary>
public abstract class SceneTest
{
    protected GameScene scene;
    protected ReelControllerScript reel;
    protected TrailControllerScript board;
    protected readonly StringWriter output = new StringWriter();

    /// <summary>The scripts' static fields as the game launches, taken before any test plays.</summary>
    static readonly Dictionary<FieldInfo, object> launchState = new[] { typeof(GameControllerScript), typeof(ReelControllerScript), typeof(TimerScript), typeof(SoundEffectsHelper) }
        .SelectMany(type => type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)).ToDictionary(field => field, field => field.GetValue(null));

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "FruitMachineTests.PlayerPrefs.txt");
        PlayerPrefs.DeleteAll();
        Restart();
        // The first start from the start screen gives a new game its 20 plays.
        GameControllerScript.plays = 20;
        UnityEngine.Random.InitState(1);
    }

    /// <summary>A new launch of the game on the preferences saved so far.</summary>
    protected void Restart()
    {
        foreach (KeyValuePair<FieldInfo, object> field in launchState)
        {
            field.Key.SetValue(null, field.Value);
        }
        scene = new GameScene();
        reel = scene.reelController;
        board = scene.trailController;
    }

    protected string State
    {
        get => GameControllerScript.gameState;
        set => GameControllerScript.gameState = value;
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            scene.Run(command);
        }
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds * 30 && !condition(); frame++)
        {
            PlayerLoop.Frame();
        }
        return condition();
    }

    protected bool WaitFor(string state, float seconds) => WaitUntil(() => State == state, seconds);

    protected object Private(string field) => typeof(ReelControllerScript).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reel);

    protected void SetPrivate(string field, object value) => typeof(ReelControllerScript).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reel, value);

    /// <summary>Turns the reels, a whole symbol a move, until they show these stops.</summary>
    protected void SetReels(int stop1, int stop2, int stop3)
    {
        int speed = reel.spinSpeed;
        reel.spinSpeed = 100;
        while (scene.Position(1) != stop1) reel.MoveReel1();
        while (scene.Position(2) != stop2) reel.MoveReel2();
        while (scene.Position(3) != stop3) reel.MoveReel3();
        reel.spinSpeed = speed;
    }

    /// <summary>A spin with all three reels held on these stops: the reels stay and the line is checked.</summary>
    protected void HeldSpin(int stop1, int stop2, int stop3)
    {
        SetReels(stop1, stop2, stop3);
        State = "IdleHold";
        Run("hold 1", "hold 2", "hold 3", "start", "wait 0.1");
    }

    /// <summary>Seeds the game's random numbers so that the draws made next pass the check.</summary>
    protected void SeedSoThat(Func<bool> nextDraws)
    {
        int seed = 0;
        while (true)
        {
            UnityEngine.Random.InitState(seed);
            if (nextDraws()) break;
            seed++;
        }
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>
    /// Starts the feature board the first-commit way, not invincible, and seeds the first lamp's
    /// draw so that the board lands on the lamp: the first lamp lit is a draw over the lamps in
    /// the run, then nine moves.
    /// </summary>
    protected void BoardLandsOn(int lamp, int trail1 = 9)
    {
        GameControllerScript.trail1 = trail1;
        reel.StartFeatureBoard();
        board.invincible = false;
        int lamps = trail1 >= 102 && trail1 <= 108 ? 16 : 15;
        SeedSoThat(() => UnityEngine.Random.Range(0, lamps) == (lamp - 9 + lamps) % lamps);
        Assert.True(WaitUntil(() => State != "StartFeatureAnim", 3));
    }

    /// <summary>Whether every symbol of the reel stands on the 100-unit grid, a whole symbol on the line.</summary>
    protected bool OnGrid(int reel) => Enumerable.Range(0, 26).All(i => (scene.Get<SpriteRenderer>("reel" + reel + "[" + i + "]").transform.position.y + 580) % 100 == 0);

    protected Canvas Panel(string name) => scene.Get<Canvas>(name);

    protected string Lcd => reel.lcdText.text;
}
