// Stands in for the Unity engine, which is not rebuilt: only the members that the game's scripts call, and
// the Player that opens scenes and runs their frames. No picture and no sound: it prints one line for each
// thing a player would see or hear change. The art is missing: Resources.Load gives blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Stands in for the Unity player: the open scene's objects and coroutines, and its frames, 50 a game second.
    public static class Player
    {
        public static Action<string> layOut;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<IEnumerator> routines = new List<IEnumerator>();
        internal static int frame;
        internal static string scene, next;

        public static void Open(string name)
        {
            objects.Clear();
            routines.Clear();
            scene = name;
            next = null;
            Print("scene " + name);
            layOut(name);
            Show(false);
            Call("Start");
            Show(true);
        }

        // A frame, with a tap, if given, before the scripts' Update.
        public static void Frame(Action tap = null)
        {
            frame++;
            foreach (GameObject o in objects)
                o.GetComponent<AudioSource>()?.Run();
            tap?.Invoke();
            Call("Update");
            foreach (IEnumerator routine in routines.ToArray())
                if (!(routine.Current is WaitUntil wait && !wait.done()) && !routine.MoveNext())
                    routines.Remove(routine);
            Show(true);
            if (next != null)
                Open(next);
        }

        public static void Wait(float seconds)
        {
            for (int i = Frames(seconds); i > 0 && !quit; i--)
                Frame();
        }

        internal static int Frames(float seconds) => (int)Math.Round(seconds * 50);

        internal static void Print(string line) =>
            Console.WriteLine((frame / 50f).ToString("0.00", CultureInfo.InvariantCulture) + " " + line);

        /// <summary>
        /// Only Start and Update are called, public or not; Unity also calls Awake, OnEnable,
        /// LateUpdate and more, none of which this stub runs.
        /// </summary>
        static void Call(string method)
        {
            foreach (MonoBehaviour script in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }

        static void Show(bool print)
        {
            foreach (Component component in objects.SelectMany(o => o.components))
            {
                string state = component.State;
                if (state != component.shown)
                {
                    component.shown = state;
                    if (print)
                        Print(component.name + " " + state);
                }
            }
        }
    }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        /// <summary>
        /// Every object gets a RectTransform here, whereas Unity's constructor adds a plain
        /// Transform unless a RectTransform is among the components.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Player.objects.Add(this);
            transform = (Transform)AddComponent(typeof(RectTransform));
            foreach (Type type in components)
                AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Player.objects.Find(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal string shown;

        public Transform transform => gameObject.transform;

        // What a player sees or hears of it, printed when it changes.
        internal virtual string State => null;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Player.routines.Add(routine);
        }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> done;

        public WaitUntil(Func<bool> predicate) => done = predicate;
    }

    public class WaitForSeconds : WaitUntil
    {
        public WaitForSeconds(float seconds) : this(Player.frame + Player.Frames(seconds)) { }

        WaitForSeconds(int frame) : base(() => Player.frame >= frame) { }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Resolution
    {
        public int width, height;
    }

    // A placeholder: one second of silence.
    public class AudioClip : Object
    {
        public float length = 1;
    }

    // A placeholder: blank.
    public class Sprite : Object
    {
        public Vector2 size;
    }

    public class AudioSource : Component
    {
        AudioClip loaded;
        public float time, volume = 1;
        public bool isPlaying, loop;

        public AudioClip clip { get => loaded; set { loaded = value; time = 0; } }

        internal override string State =>
            clip == null ? null : (isPlaying ? "plays " : time > 0 ? "paused " : "stopped ") + clip.name;

        public void Play() => isPlaying = clip != null;

        public void Pause() => isPlaying = false;

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        internal void Run()
        {
            if (isPlaying && (time += .02f) >= clip.length)
            {
                if (loop)
                    time = 0;
                else
                    Stop();
            }
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            if (bools.GetValueOrDefault(name) != value)
                Player.Print(this.name + " " + name + " " + value);
            bools[name] = value;
        }

        public void SetTrigger(string name) => Player.Print(this.name + " " + name);
    }

    public class Animation : Component
    {
        public void Play(string animation) => Player.Print(name + " plays " + animation);
    }

    public static class Application
    {
        public static bool runInBackground;

        public static void LoadLevel(string name) => Player.next = name;

        /// <summary>
        /// Only sets quit and prints; Unity closes the player, and ignores the call in the editor.
        /// </summary>
        public static void Quit()
        {
            Player.quit = true;
            Player.Print("quit");
        }
    }

    public static class Screen
    {
        // The display, set by the example.
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
        public static int sleepTimeout;

        public static void SetResolution(int width, int height, bool fullscreen) =>
            Player.Print("resolution " + width + "x" + height + (fullscreen ? " fullscreen" : ""));
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the process, so values outlive a scene and a test but not the run,
        /// unlike Unity, which stores them on the device.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Never gives null: a path with no asset gets a new placeholder named by the path and
        /// cached, so the same path returns the same object; Unity returns null there.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (!loaded.TryGetValue(path, out Object asset))
                loaded[path] = asset = new T { name = path };
            return (T)asset;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;

        public RectTransform rectTransform => (RectTransform)transform;

        internal override string State =>
            (sprite == null ? "" : sprite.name + " ") + "alpha " + color.a.ToString(CultureInfo.InvariantCulture);

        public void SetNativeSize() => rectTransform.sizeDelta = sprite.size;
    }

    public class Toggle : Component
    {
        public bool isOn;

        internal override string State => isOn ? "on" : "off";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Player.scene };
    }
}
