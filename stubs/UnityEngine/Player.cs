// Stand-in for the Unity engine's player loop (UnityEngine.Player is the host's handle on it): written from the game's callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    /// <summary>What Unity's player does for the host: scenes by build index, the frame loop, input, file locations.</summary>
    public static class Player
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double nextFrameAt;
        static string prefsFile, resourcesFolder;

        public static bool Paced;
        public static bool QuitRequested { get; internal set; }
        public static int LoadedLevel => Application.loadedLevel;
        public static bool WebRequestPending => WWW.AnyPending;
        public static event Action<string> Logged;

        public static string PlayerPrefsFile { get => prefsFile; set { prefsFile = value; PlayerPrefs.Load(value); } }
        public static string ResourcesFolder { get => resourcesFolder; set => resourcesFolder = value; }
        public static IEnumerable<GameObject> SceneObjects => Engine.objects.Where(g => !g.destroyed).ToArray();

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>Replaces the scene now: the old objects go (except DontDestroyOnLoad ones), build() runs with messages held back, then Awake+OnEnable of each active component.</summary>
        public static void LoadScene(int buildIndex)
        {
            if (!scenes.TryGetValue(buildIndex, out var build)) throw new ArgumentException("No scene registered under build index " + buildIndex);
            Application.pendingLevel = null;
            foreach (var go in Engine.objects.Where(g => !g.destroyed && g.transform.parent == null && !g.dontDestroy).ToArray()) Engine.DestroyNow(go);
            Engine.destroyQueue.RemoveAll(d => d.obj.destroyed);
            var kept = new HashSet<GameObject>(Engine.objects);
            Application.loadedLevel = buildIndex;
            Time.levelLoadTime = Time.time;
            Engine.building = true;
            try { build(); }
            finally { Engine.building = false; }
            foreach (var go in Engine.objects.Where(g => !kept.Contains(g)).ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) if (go.activeInHierarchy) Engine.Activate(c);
            foreach (var go in kept.Where(g => !g.destroyed && g.activeInHierarchy).ToArray())
                foreach (var c in go.components.OfType<MonoBehaviour>().ToArray()) Engine.Call(c, "OnLevelWasLoaded", buildIndex, true);
        }

        /// <summary>One frame of 1/30 s: Start, FixedUpdate steps, Update, coroutines, LateUpdate, end-of-frame Destroy, a pending LoadLevel.</summary>
        public static void Frame()
        {
            if (Paced)
            {
                var wait = nextFrameAt - clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                nextFrameAt = Math.Max(nextFrameAt, clock.Elapsed.TotalSeconds - 0.1) + Time.FrameTime;
            }
            else if (WWW.AnyPending) Thread.Sleep(1);

            Time.frameCount++;
            // Each frame adds a fixed 1/30 s times timeScale to Time.time, whatever the wall-clock
            // time, unlike Unity's player loop, which advances by the measured frame time.
            Time.time += Time.FrameTime * Time.timeScale;
            foreach (var c in Live())
                if (c.awoken && !c.started && Engine.IsLive(c)) { c.started = true; Engine.Call(c, "Start"); }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedUpdate = true;
                try { Send("FixedUpdate"); }
                finally { Time.inFixedUpdate = false; }
            }
            Send("Update");
            Coroutines.ResumeAll();
            Send("LateUpdate");
            foreach (var r in Engine.FindObjects(typeof(Renderer)).Cast<Renderer>().ToArray())
                if (r.isVisible != r.wasVisible)
                {
                    r.wasVisible = r.isVisible;
                    foreach (var c in r.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Call(c, r.wasVisible ? "OnBecameVisible" : "OnBecameInvisible");
                }
            Engine.ProcessDestroyQueue();
            if (Application.pendingLevel is int level) LoadScene(level);
        }

        static MonoBehaviour[] Live() => Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        static void Send(string message)
        {
            foreach (var c in Live())
                if (c.started && Engine.IsLive(c) && Engine.HasMessage(c, message)) Engine.Call(c, message);
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void RunSeconds(float gameSeconds) => Frames((int)Math.Ceiling(gameSeconds * 30f - 1e-4f));
        public static bool RunUntil(Func<bool> done, float maxGameSeconds)
        {
            var end = Time.time + maxGameSeconds;
            while (!done() && Time.time < end - 1e-5f) Frame();
            return done();
        }

        /// <summary>Input.mousePosition = pos; GetMouseButtonDown(0) is true during the next frame only.</summary>
        public static void Tap(Vector2 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.mouseDownFrame = Time.frameCount + 1;
        }

        public static void Seed(int seed) => Random.Seed(seed);

        /// <summary>Destroys everything and resets time, input, the random seed and the quit flag; scene registrations stay.</summary>
        public static void Reset()
        {
            foreach (var go in Engine.objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray()) Engine.DestroyNow(go);
            Engine.objects.Clear();
            Engine.destroyQueue.Clear();
            Engine.building = false;
            Coroutines.all.Clear();
            Application.pendingLevel = null;
            Application.loadedLevel = -1;
            Time.time = Time.fixedTime = Time.levelLoadTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Reset();
            Random.Seed(0);
            QuitRequested = false;
            EventSystems.EventSystem.current = null;
        }

        internal static void Log(string line)
        {
            Console.WriteLine(line);
            Logged?.Invoke(line);
        }
    }
}
