// Stand-in for the Unity engine: the frame loop, time, input, logging, saved preferences and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame of a fixed real step: Start, triggers, Update, Invokes and coroutines,
    /// agents and animators, then any scene load asked for during the frame.
    /// </summary>
    public static class PlayerLoop
    {
        public static float step = 0.02f;
        internal static bool building;
        static int frame;

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
            public int frame;
        }
        internal static List<Pending> pending = new List<Pending>();

        internal static void Schedule(MonoBehaviour owner, string method, IEnumerator routine, float delay)
        {
            pending.Add(new Pending { owner = owner, method = method, routine = routine, due = Time.time + delay, frame = frame });
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                Schedule(owner, null, routine, routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>Start runs before a script's first Update, and before anything else calls it.</summary>
        static Behaviour[] StartAll()
        {
            while (true)
            {
                var behaviours = SceneManager.objects.SelectMany(go => go.components.OfType<Behaviour>()).ToArray();
                bool any = false;
                foreach (Behaviour b in behaviours)
                    if (b.live && !b.started)
                    {
                        b.started = any = true;
                        b.Send("Start");
                    }
                if (!any) return behaviours;
            }
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Behaviour[] behaviours = StartAll();
            Physics.Triggers();
            foreach (Behaviour b in behaviours)
                if (b.live && b.started) b.Send("Update");
            foreach (Pending p in pending.ToArray())
                if (p.frame < frame && p.due <= Time.time && pending.Remove(p))
                {
                    if (p.routine == null) p.owner.Send(p.method);
                    else Resume(p.owner, p.routine);
                }
            StartAll();
            foreach (GameObject go in SceneManager.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) c.Tick();
            SceneManager.Load();
        }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static HashSet<string> buttons = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
        /// <summary>
        /// An unknown axis or button gives 0 or false here, whereas Unity throws an
        /// ArgumentException for names not set up in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
    }

    public static class Debug
    {
        public static List<string> messages = new List<string>();

        /// <summary>
        /// A null message throws here, whereas Unity logs it as Null.
        /// </summary>
        public static void Log(object message) { messages.Add(message.ToString()); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static bool quit;

        /// <summary>
        /// Only prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Opening " + url); }
        /// <summary>
        /// Only sets quit and the program keeps running, while Unity closes the player.
        /// </summary>
        public static void Quit() { quit = true; }
    }

    /// <summary>
    /// Kept as key=value lines in PlayerPrefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
        /// <summary>
        /// Every SetInt and DeleteAll writes the file at once, whereas Unity keeps changes in
        /// memory until PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        static void Save() { File.WriteAllLines(file, Values.Select(kv => kv.Key + "=" + kv.Value)); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Scene builders by name; a builder makes the scene's objects in code.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// Passes only the scene's name, where Unity's event passes the Scene and its
        /// LoadSceneMode.
        /// </summary>
        public static event Action<string> sceneLoaded;
        static string next;

        public static void LoadScene(string sceneName) { next = sceneName; }

        internal static void Load()
        {
            if (next == null) return;
            string sceneName = next;
            next = null;
            foreach (Behaviour b in objects.SelectMany(go => go.components.OfType<Behaviour>()).Where(b => b.live).ToArray())
            {
                b.live = false;
                b.Send("OnDisable");
            }
            PlayerLoop.pending.Clear();
            objects = new List<GameObject>();
            PlayerLoop.building = true;
            scenes[sceneName]();
            PlayerLoop.building = false;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && go.activeSelf).ToArray()) go.Changed();
            sceneLoaded?.Invoke(sceneName);
        }
    }
}
