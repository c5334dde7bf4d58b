// Stand-in for the Unity engine (UnityEngine), which can't be had here and is not rebuilt: only the
// members the game's scripts and the start program call, written from those callers, so that the
// scripts build and run in a console program. The start program does the engine's part with
// PlayerLoop below.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name);
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
            }
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.repeats.Add(new PlayerLoop.Repeat { behaviour = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    /// <summary>
    /// The engine's player loop: Awake on every script, then Start, then frames of Update at 30 a
    /// second, serving InvokeRepeating after each frame's Updates. Scripts run in the order they were
    /// added to the scene.
    /// </summary>
    public static class PlayerLoop
    {
        public class Repeat
        {
            public MonoBehaviour behaviour;
            public string method;
            public float next;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();

        /// <summary>Empties the scene, as loading a new one does.</summary>
        public static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            repeats.Clear();
        }

        public static void Start()
        {
            CallAll("Awake");
            CallAll("Start");
        }

        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 30f;
            Time.time += Time.deltaTime;
            CallAll("Update");
            foreach (Repeat repeat in repeats.ToList())
            {
                while (Time.time >= repeat.next)
                {
                    repeat.next += repeat.rate;
                    Call(repeat.behaviour, repeat.method);
                }
            }
        }

        /// <summary>One immediate-mode GUI pass: OnGUI on every script that has one.</summary>
        public static void OnGUI()
        {
            CallAll("OnGUI");
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                Call(behaviour, method);
            }
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.DoNotWrapExceptions;
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo message = type.GetMethod(method, flags, Type.EmptyTypes);
                if (message != null)
                {
                    message.Invoke(behaviour, flags, null, null, null);
                    return;
                }
            }
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public CameraClearFlags clearFlags;
        public Color backgroundColor;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        float groupAlpha = 1;
        public bool blocksRaycasts = true;

        /// <summary>Kept within 0..1, as Unity keeps it.</summary>
        public float alpha
        {
            get => groupAlpha;
            set => groupAlpha = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Texture2D
    {
    }

    public class GUIStyle
    {
    }

    /// <summary>
    /// Immediate-mode layout that draws nothing: the host types into the text fields and presses a
    /// button by its label for one OnGUI pass.
    /// </summary>
    public static class GUILayout
    {
        public static string typedText;
        public static string pressedButton;

        public static void Space(float pixels)
        {
        }

        public static void Label(string text)
        {
        }

        public static string TextField(string text) => typedText ?? text;

        public static bool Button(string text) => text == pressedButton;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 2400;
    }

    public static class Time
    {
        public static float deltaTime = 1 / 30f;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("Debug.Log: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Debug.LogError: " + message);
        }
    }

    /// <summary>
    /// Kept in a plain text file beside the program, a line a key: name, type and value. A key keeps
    /// the type it was set with; reading it as the other type gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    foreach (string[] line in File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')) : new string[0][])
                    {
                        prefs[line[0]] = line[1] == "int" ? (object)int.Parse(line[2]) : float.Parse(line[2], CultureInfo.InvariantCulture);
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key) => Prefs.TryGetValue(key, out object value) && value is int i ? i : 0;

        public static float GetFloat(string key) => Prefs.TryGetValue(key, out object value) && value is float f ? f : 0f;

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetFloat(string key, float value) => Set(key, value);

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(path, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public class AudioClip
    {
        public string name;
    }

    /// <summary>
    /// Playing sound here is printing it: a clip is printed as it plays while the listener is
    /// audible, and a music source keeps whether it is playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (AudioListener.volume > 0)
            {
                Console.WriteLine("Sound: " + clip.name);
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>
    /// The Android device: a phone with no packages installed, reached through the Java calls the
    /// game makes on its package manager.
    /// </summary>
    public class AndroidJavaObject
    {
        static readonly List<string> installedPackages = new List<string>();
        readonly object value;

        public AndroidJavaObject(object value)
        {
            this.value = value;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object result = methodName switch
            {
                "getPackageManager" => new AndroidJavaObject(null),
                "getInstalledPackages" => new AndroidJavaObject(installedPackages),
                "size" => installedPackages.Count,
                "get" => new AndroidJavaObject(installedPackages[(int)args[0]]),
                _ => throw new NotSupportedException(methodName),
            };
            return (T)result;
        }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(null);

        public T Get<T>(string fieldName) => (T)value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Networking
{
}
