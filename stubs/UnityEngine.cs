// Stand-in for the Unity engine, which these machines lack: only the members that src/ calls, plus
// what a scene's loader and the engine's frame loop do (Engine), so that the scripts can run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Adding a behaviour to an active object calls only OnEnable here; Unity calls Awake
            // before it, and this stub never calls Awake.
            if (component is MonoBehaviour behaviour)
            {
                Engine.Register(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool wasActive = activeSelf;
            activeSelf = value;
            if (value && !wasActive)
            {
                components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call("OnEnable"));
            }
            if (!value && wasActive)
            {
                components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call("OnDisable"));
                Engine.Stop(c => c.owner == this);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private Transform parent;
        private readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public int GetSiblingIndex() => parent?.children.IndexOf(this) ?? 0;

        public void SetAsLastSibling() => SetParent(parent);

        public void SetAsFirstSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Insert(0, this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine, owner = gameObject };
            Engine.Advance(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => Engine.Stop(c => c == coroutine);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal GameObject owner;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Engine
    {
        private static readonly List<MonoBehaviour> notStarted = new List<MonoBehaviour>();
        private static readonly Dictionary<Coroutine, double> wakeTimes = new Dictionary<Coroutine, double>();
        public static double Now { get; private set; }

        // What the loader does with a scene's [SerializeField] values.
        public static void SetSerializedField(Component target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            notStarted.Add(behaviour);
            if (behaviour.gameObject.activeSelf)
            {
                behaviour.Call("OnEnable");
            }
        }

        // Runs a routine up to its next yield; a WaitForSeconds puts its next step that far ahead.
        internal static void Advance(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                // A yield of null, or of anything but WaitForSeconds, wakes at the current time,
                // so Run can resume it at the same simulated instant, where Unity waits for the
                // next frame.
                wakeTimes[coroutine] = Now + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
            }
            else
            {
                wakeTimes.Remove(coroutine);
            }
        }

        internal static void Stop(Func<Coroutine, bool> which) => wakeTimes.Keys.Where(which).ToList().ForEach(c => wakeTimes.Remove(c));

        // Runs a frame now, then one every hundredth of a second of simulated time until seconds have passed.
        public static void Run(float seconds)
        {
            double end = Now + seconds;
            while (true)
            {
                foreach (MonoBehaviour behaviour in notStarted.Where(b => b.gameObject.activeSelf).ToList())
                {
                    notStarted.Remove(behaviour);
                    behaviour.Call("Start");
                }
                foreach (Coroutine coroutine in wakeTimes.Where(w => w.Value <= Now + 1e-6).Select(w => w.Key).ToList().Where(wakeTimes.ContainsKey))
                {
                    Advance(coroutine);
                }
                if (Now >= end)
                {
                    return;
                }
                Now = Math.Min(Now + 0.01, end);
            }
        }
    }

    public class Sprite
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Prints as #RRGGBBAA in hex, so opaque white is #FFFFFFFF; Unity's Color prints as
        /// RGBA(...) with decimals instead.
        /// </summary>
        public override string ToString() => "#" + string.Concat(new[] { r, g, b, a }.Select(c => ((int)Math.Round(c * 255)).ToString("X2")));
    }

    public static class ColorUtility
    {
        // Reads "#RRGGBB", opaque.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default;
            // Unity also reads #RGB, #RGBA, #RRGGBBAA and color names; here each of those gives
            // false.
            if (htmlString?.Length != 7 || htmlString[0] != '#' || !uint.TryParse(htmlString.Substring(1), NumberStyles.AllowHexSpecifier, null, out uint rgb))
            {
                return false;
            }
            color = new Color((rgb >> 16) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
            return true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Log10(float f) => (float)Math.Log10(f);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for as long as the process runs, unlike Unity, which keeps
        /// them between sessions.
        /// </summary>
        private static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue = 0f) => values.GetValueOrDefault(key, defaultValue);

        public static void SetFloat(string key, float value) => values[key] = value;
    }

    // No player to close and no browser here: each request is recorded and printed.
    public static class Application
    {
        public static bool QuitRequested { get; private set; }
        public static string OpenedURL { get; private set; }

        public static void Quit()
        {
            QuitRequested = true;
            Console.WriteLine("Quit requested");
        }

        public static void OpenURL(string url)
        {
            OpenedURL = url;
            Console.WriteLine("Opened " + url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Scenes are not part of this project: the one asked for is recorded and printed.
    public static class SceneManager
    {
        public static string LoadedScene { get; private set; }

        public static void LoadScene(string sceneName)
        {
            LoadedScene = sceneName;
            Console.WriteLine("Loaded scene " + sceneName);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => parameters[name] = value;

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        /// <summary>
        /// This is a plain field: nothing clamps it to a range or raises a change event, unlike
        /// Unity's Slider.
        /// </summary>
        public float value;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
        public UnityEngine.Color color;
    }
}
