// Stand-in for the Unity engine, which cannot run here and is served by no registry: the frame
// loop, scenes in build order, scaled time, Invoke, coroutines and the saved prefs, as far as the
// game's scripts use them. The host example builds the scenes; nothing here renders anything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: each frame starts the scripts that have not started, runs
    /// Update on the active ones, then the due Invokes and coroutine steps, then a pending scene load.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        /// <summary>Builds the objects of each scene, by build index.</summary>
        public static Action[] Scenes;
        public static Action<string> Log = Console.WriteLine;
        public static bool Quit;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static int scene, nextScene = -1;
        static readonly List<(double due, MonoBehaviour script, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        static readonly List<(double due, MonoBehaviour script, IEnumerator routine)> routines = new List<(double, MonoBehaviour, IEnumerator)>();
        static double now;
        /// <summary>Due times within this of now count as reached, so float steps add up to whole seconds.</summary>
        const double Slack = 1e-4;

        public static void Load(int index)
        {
            Objects.Clear();
            invokes.Clear();
            routines.Clear();
            nextScene = -1;
            scene = index;
            Log("Loaded scene " + index);
            Scenes[index]();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0 && !Quit; i--)
                Frame();
        }

        public static void Frame()
        {
            now += Time.deltaTime;
            var scripts = Scripts();
            foreach (var script in scripts)
            {
                if (!script.gameObject.activeInHierarchy) continue;
                if (!script.awake) { script.awake = true; Call(script, "Awake"); }
                if (!script.started && script.enabled) { script.started = true; Call(script, "Start"); }
            }
            foreach (var script in scripts)
                if (script.started && script.isActiveAndEnabled) Call(script, "Update");
            foreach (var invoke in invokes.Where(i => i.due <= now + Slack).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(invoke);
                Call(invoke.script, invoke.method);
            }
            foreach (var routine in routines.Where(r => r.due <= now + Slack).ToList())
            {
                routines.Remove(routine);
                Resume(routine.script, routine.routine);
            }
            if (nextScene >= 0) Load(nextScene);
        }

        /// <summary>The scripts on the scene's objects, in the order the objects were made.</summary>
        public static List<MonoBehaviour> Scripts() => Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        /// <summary>The two objects start (enter) or stop touching: each side's scripts hear of the other's collider.</summary>
        public static void Touch(GameObject a, GameObject b, bool enter)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                var collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
                foreach (var script in self.GetComponents<MonoBehaviour>())
                    Call(script, enter ? "OnTriggerEnter" : "OnTriggerExit", collider);
            }
        }

        /// <summary>Calls a method of the script, private ones too; an exception is logged and the frame goes on.</summary>
        public static void Call(MonoBehaviour script, string name, params object[] args)
        {
            try
            {
                Method(script, name)?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException, script.GetType().Name + "." + name);
            }
        }

        internal static MethodInfo Method(MonoBehaviour script, string name)
        {
            return script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal static void Invoke(MonoBehaviour script, string method, float seconds)
        {
            invokes.Add((now + seconds, script, method));
        }

        internal static void Resume(MonoBehaviour script, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), script, routine));
            }
            catch (Exception e)
            {
                LogException(e, script.GetType().Name);
            }
        }

        /// <summary>As Unity's console shows an exception in a script's callback.</summary>
        static void LogException(Exception e, string where) => Log(e.GetType().Name + ": " + e.Message + " in " + where);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.Step * timeScale;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Held in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        /// <summary>The scene of that build index replaces the current one after this frame.</summary>
        public static void LoadLevel(int index) => Engine.nextScene = index;
        public static void OpenURL(string url) => Engine.Log("Opened " + url);
        public static void Quit()
        {
            Engine.Log("Quit");
            Engine.Quit = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}
