/*
 * Builds the game's scene without the Unity editor and drives it from typed commands. The
 * constructor makes one GameObject per script, then fills every public inspector field by
 * reflection: objects are made on first use, keyed by field name in a shared dictionary, and
 * script fields point at the scripts already in the list. Only after that does it place the reel
 * symbols, set which canvases show and start the player loop, so Start sees a finished scene. Run
 * maps each command onto the handlers that button calls or advances frames, and Status reads the
 * static game state and the lamps back out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as Unity loads it from the scene file: every inspector field of
/// every script is filled with an object carrying the component that the script looks up. Run takes
/// the typed button presses and Status tells what the screen shows.
/// </summary>
public class GameScene
{
    public readonly ReelControllerScript reelController;
    public readonly GameControllerScript gameController;
    public readonly TrailControllerScript trailController;
    public readonly TimerScript timer;
    /// <summary>
    /// Kept in the order the scripts are added; Fill resolves a script-typed field to the first
    /// match in this order.
    /// </summary>
    readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    /// <summary>
    /// Keyed by inspector field name, with array elements as "Name[i]" and the shared camera under
    /// "Camera".
    /// </summary>
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Lamps compares colours exactly, so this must be the same red the scripts use for a lit lamp.
    /// </summary>
    readonly Color lit = new Color(1, 0, 0);
    /// <summary>
    /// Each gets an AudioSource at construction; Status finds them again by name to report which
    /// are playing.
    /// </summary>
    static readonly string[] music = { "NudgeMusic", "FeatureMusic", "GambleMusic" };
    /// <summary>The texts the status shows under their own headings.</summary>
    static readonly string[] shownTexts = { "LCDText", "PlaysText", "BankText", "HiLoText" };

    /// <summary>How many objects each inspector array holds; the reels and their icons hold 26.</summary>
    static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
    {
        { "NudgesImage", 5 }, { "ReelHighlight", 9 }, { "FeatureTrail", 11 }, { "CashTrail", 10 }, { "FeatureLight", 16 },
    };

    public GameScene()
    {
        PlayerLoop.Clear();
        foreach (string source in music)
        {
            new GameObject(source).AddComponent<AudioSource>();
        }
        objects["Camera"] = new GameObject("Main Camera");
        objects["Camera"].AddComponent<Camera>();
        scripts.Add(objects["Camera"].AddComponent<AspectRatioScript>());
        scripts.Add(new GameObject("SoundEffects").AddComponent<SoundEffectsHelper>());
        scripts.Add(timer = new GameObject("Timer").AddComponent<TimerScript>());
        scripts.Add(new GameObject("UnityAds").AddComponent<UnityAdsScript>());
        // The reels start before the game controller, whose Start shows or hides their add-plays
        // button.
        scripts.Add(reelController = new GameObject("ReelController").AddComponent<ReelControllerScript>());
        scripts.Add(trailController = new GameObject("FeatureBoard").AddComponent<TrailControllerScript>());
        scripts.Add(gameController = new GameObject("GameController").AddComponent<GameControllerScript>());
        scripts.Add(new GameObject("Facebook").AddComponent<FBscript>());
        scripts.Add(new GameObject("PayMenu").AddComponent<Pay>());
        foreach (MonoBehaviour script in scripts)
        {
            // Fields are filled only once every script is in the list, because a field can name a
            // script added later, such as the board's gameController.
            Fill(script);
        }

        // The reels: 26 symbols each, 100 units apart, the lowest at y = -580.
        for (int r = 1; r <= 3; r++)
        {
            for (int i = 0; i < 26; i++)
            {
                // Reel 2, for example, puts symbol 0 at (400, -580) and symbol 25 at (400, 1920).
                objects["reel" + r + "[" + i + "]"].transform.position = new Vector3(200 * r, -580 + 100 * i, 0);
            }
        }
        // Overlay canvases start hidden and the reel canvas shown.
        foreach (KeyValuePair<string, GameObject> o in objects)
        {
            if (o.Value.GetComponent<Canvas>() != null)
            {
                o.Value.GetComponent<Canvas>().enabled = o.Key == "ReelCanvas";
            }
            if (o.Value.GetComponent<CanvasGroup>() != null)
            {
                // Only "ReelCanvasGroup" is visible (alpha 1); every other group starts at alpha
                // 0.
                o.Value.GetComponent<CanvasGroup>().alpha = o.Key == "ReelCanvasGroup" ? 1 : 0;
            }
        }
        // Run's sound command sets isOn, which reaches CheckSounds through this handler.
        objects["MuteToggle"].GetComponent<Toggle>().onValueChanged = on => gameController.CheckSounds();
        PlayerLoop.Start();
    }

    void Fill(MonoBehaviour script)
    {
        // DeclaredOnly and Public keep to the fields the script itself declares; private fields,
        // such as the board's featureLight, are left for the script's own Start.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(script, SceneObject(field.Name));
            }
            else if (field.FieldType == typeof(GameObject[]))
            {
                // FeatureLight, for example, gets 16 objects named "FeatureLight[0]" to
                // "FeatureLight[15]"; a name not in the table, such as reel1, gets 26, which the
                // reel loop in the constructor relies on.
                int length = arrayLengths.TryGetValue(field.Name, out int l) ? l : 26;
                field.SetValue(script, Enumerable.Range(0, length).Select(i => SceneObject(field.Name + "[" + i + "]")).ToArray());
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(script, new AudioClip { name = field.Name });
            }
            else if (field.FieldType == typeof(GUIStyle))
            {
                field.SetValue(script, new GUIStyle());
            }
            else if (typeof(MonoBehaviour).IsAssignableFrom(field.FieldType))
            {
                // Takes the first script in add order that is of the field's type or derives from
                // it; First throws if none exists. Fields of other types stay as they are.
                field.SetValue(script, scripts.First(field.FieldType.IsInstanceOfType));
            }
        }
    }

    /// <summary>
    /// The object behind an inspector field, made on first use with the component its name tells:
    /// texts, buttons, canvases, groups, the toggle, the main camera, the reels' sprites or an
    /// image.
    /// </summary>
    GameObject SceneObject(string name)
    {
        // Every name containing "Camera" shares the one camera object made in the constructor.
        if (name.Contains("Camera"))
        {
            return objects["Camera"];
        }
        if (!objects.TryGetValue(name, out GameObject o))
        {
            objects[name] = o = new GameObject(name);
            // Suffixes are checked before the lowercase "reel" prefix, so "ReelHighlight[0]" gets
            // an Image and "reel1[0]" a SpriteRenderer.
            if (name.EndsWith("Text")) o.AddComponent<Text>();
            else if (name.EndsWith("Button")) { o.AddComponent<Button>(); o.AddComponent<Image>(); }
            else if (name.EndsWith("CanvasGroup")) o.AddComponent<CanvasGroup>();
            else if (name.EndsWith("Canvas")) o.AddComponent<Canvas>();
            else if (name.EndsWith("Toggle")) o.AddComponent<Toggle>();
            else if (name.StartsWith("reel") || name.Contains("Icon")) o.AddComponent<SpriteRenderer>();
            else o.AddComponent<Image>();
        }
        return o;
    }

    /// <summary>
    /// Throws KeyNotFoundException for a name no field or constructor step ever created.
    /// </summary>
    public T Get<T>(string name) where T : class => objects[name].GetComponent<T>();

    /// <summary>The stop reel 1, 2 or 3 shows on the win line.</summary>
    public int Position(int reel) => (int)(float)typeof(ReelControllerScript).GetField("reel" + reel + "Position", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reelController);

    /// <summary>The three symbols on the win line.</summary>
    public int[] Line() => new[] { ReelControllerScript.reel1Array[Position(1), 0], ReelControllerScript.reel2Array[Position(2), 0], ReelControllerScript.reel3Array[Position(3), 0] };

    /// <summary>Lamps of an inspector array, # lit and . dark.</summary>
    public string Lamps(string name) => string.Concat(Enumerable.Range(0, arrayLengths[name]).Select(i => Get<Image>(name + "[" + i + "]").color.Equals(lit) ? "#" : "."));

    /// <summary>
    /// ReelCanvas is left out because it is on from the start; objects without a Canvas yield null,
    /// which fails the == true test.
    /// </summary>
    public IEnumerable<string> OpenPanels() => objects.Where(o => o.Key != "ReelCanvas" && o.Value.GetComponent<Canvas>()?.enabled == true).Select(o => o.Key);

    public string Status()
    {
        // The bank prints with at most two decimals: 2.5 shows as "2.5" and 3 as "3".
        return "[" + GameControllerScript.gameState + "] LCD \"" + reelController.lcdText.text + "\" | plays " + GameControllerScript.plays
            + " | bank £" + GameControllerScript.bank.ToString("0.##", CultureInfo.InvariantCulture) + " | line " + string.Join(" ", Line())
            + " | nudges " + GameControllerScript.nudges + " | hi/lo " + Get<Text>("HiLoText").text
            + " | trail " + Lamps("FeatureTrail") + " | cash trail " + Lamps("CashTrail") + " | board " + Lamps("FeatureLight")
            + " | panels: " + string.Join(", ", OpenPanels()) + " | texts: " + string.Join(", ", Texts()) + " | music: "
            + string.Join(", ", music.Where(source => GameObject.Find(source).GetComponent<AudioSource>().isPlaying));
    }

    /// <summary>The scene's other texts that are on and not empty, by name.</summary>
    IEnumerable<string> Texts() => objects.Where(o => !shownTexts.Contains(o.Key) && o.Value.GetComponent<Text>()?.enabled == true && o.Value.GetComponent<Text>().text != "")
        .Select(o => o.Key + " \"" + o.Value.GetComponent<Text>().text + "\"");

    /// <summary>
    /// One typed command: a button press, calling what the scene wires to that button (each
    /// handler checks the game state itself), or wait, seed, sound and pay. False on quit.
    /// </summary>
    public bool Run(string command)
    {
        // Splitting into at most two parts keeps the rest of the line whole, so "pay 1 2" passes
        // "1 2" as the text.
        string[] words = command.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "start":
                // One start press reaches every handler the start button is wired to, in this
                // order.
                reelController.SpinReels();
                reelController.PickAWinSpinAgain();
                reelController.StopTrailStoppa();
                reelController.StoppaFruitStop();
                reelController.CashFlashStop();
                reelController.StopTwoWayNudges();
                reelController.StopCashTrail();
                break;
            case "collect":
                reelController.CancelHold();
                reelController.CollectCashTrail();
                reelController.TakePickAWin();
                trailController.CollectTwoWayNudges();
                break;
            case "hold" when argument == "1":
                reelController.NudgeReel1();
                break;
            case "hold" when argument == "2":
                // Hold buttons 2 and 3 also act as hi and lo during a gamble, so both handlers are
                // called.
                reelController.NudgeReel2();
                reelController.GambleHi();
                break;
            case "hold" when argument == "3":
                reelController.NudgeReel3();
                reelController.GambleLo();
                break;
            case "hi":
                reelController.GambleHi();
                break;
            case "lo":
                reelController.GambleLo();
                break;
            case "auto":
                reelController.StartAutoNudge();
                break;
            case "addplays":
                reelController.AddPlays();
                break;
            case "press":
                // Picks the first script, in add order, that has a public parameterless method
                // with that name.
                MonoBehaviour script = scripts.FirstOrDefault(s => s.GetType().GetMethod(argument, Type.EmptyTypes)?.IsPublic == true);
                if (script == null)
                {
                    Console.WriteLine("no button calls " + argument);
                    break;
                }
                script.GetType().GetMethod(argument, Type.EmptyTypes).Invoke(script, null);
                break;
            case "sound":
                // Any argument other than "on" turns the sound off.
                objects["MuteToggle"].GetComponent<Toggle>().isOn = argument == "on";
                break;
            case "pay":
                // The typed text and button press last for this one OnGUI pass and are cleared
                // after it, so later frames do not press the button again.
                GUILayout.typedText = argument;
                GUILayout.pressedButton = "Call Pay";
                PlayerLoop.OnGUI();
                GUILayout.typedText = null;
                GUILayout.pressedButton = null;
                break;
            case "wait" when double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds):
                // Frames run at 30 a second: "wait 1.5" runs 45 frames, and "wait 0.01" rounds to
                // 0 frames and runs none.
                for (int frame = (int)Math.Round(seconds * 30); frame > 0; frame--)
                {
                    PlayerLoop.Frame();
                }
                break;
            case "seed" when int.TryParse(argument, out int seed):
                // Seeding Unity's Random makes the board's first lamp and other draws repeat from
                // run to run.
                UnityEngine.Random.InitState(seed);
                break;
            case "quit":
                return false;
            default:
                // Also reached for a hold argument other than 1 to 3, or a wait or seed argument
                // that does not parse.
                Console.WriteLine("commands: start, collect, hold 1|2|3, hi, lo, auto, addplays, press NAME, sound on|off, pay TEXT, wait SECONDS, seed N, quit");
                break;
        }
        // True keeps Program's loop reading input.
        return true;
    }
}
