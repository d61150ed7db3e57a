// Stand-in for the Unity engine's player loop, scene loading, Application, Time, Debug and
// Handheld, and the host-facing part (SceneHost) through which a host builds scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int pendingScene = -1;
        internal static AsyncOperation loading;
        internal static int loadedLevel;
        internal static int frameCount;
        internal static double time;

        public static bool quitRequested;
        public static readonly List<Exception> errors = new List<Exception>();

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        // The order of registration gives the build index.
        public static void Register(string name, Action build) => scenes.Add(new KeyValuePair<string, Action>(name, build));

        public static void Load(string name)
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            loading = null;
            pendingScene = -1;
            loadedLevel = scenes.FindIndex(s => s.Key == name);
            scenes[loadedLevel].Value();
        }

        internal static int Index(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) Debug.Log("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return index;
        }

        internal static string Name(int index) => scenes[index].Key;

        public static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        // One frame: Start for behaviours new to it, Update, coroutines, the async load, then a pending scene switch.
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            StartNew();
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => b.Live && b.started)) Run(() => b.Call("Update"));
            foreach (MonoBehaviour b in behaviours)
                foreach (Coroutine r in b.routines.ToList())
                    if (!b.destroyed && b.gameObject.activeInHierarchy && b.routines.Contains(r) && r.Ready) Run(r.Step);
            behaviours.ForEach(b => b.routines.RemoveAll(r => r.body == null));
            if (loading != null)
            {
                loading.progress = Math.Min(loading.progress + 0.3f, 0.9f);
                if (loading.progress == 0.9f && loading.allowSceneActivation) pendingScene = loading.scene;
            }
            if (pendingScene >= 0)
            {
                AsyncOperation done = loading;
                Load(Name(pendingScene));
                if (done != null) { done.progress = 1f; done.isDone = true; }
                // A new scene starts before anything can touch it.
                StartNew();
            }
        }

        static void StartNew()
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.Live && !b.started).ToList())
            {
                b.started = true;
                Run(() => b.Call("Start"));
            }
        }

        // An error in a script is logged and the frame goes on, as in Unity.
        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                errors.Add(e);
                Debug.Log("Error: " + e);
            }
        }
    }

    public class Coroutine
    {
        internal string name;
        internal IEnumerator body;
        object wait;
        int frame;

        internal bool Ready => body != null &&
            SceneHost.frameCount > frame && (wait is WaitForSeconds w ? SceneHost.time >= w.until
                : wait is WaitUntil u ? u.predicate() : !(wait is AsyncOperation a) || a.isDone);

        internal void Step()
        {
            if (!body.MoveNext())
            {
                body = null;
                wait = null;
                return;
            }
            wait = body.Current;
            frame = SceneHost.frameCount;
            if (wait is WaitForSeconds w) w.until = SceneHost.time + w.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        internal double until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static int loadedLevel => SceneHost.loadedLevel;

        public static void LoadLevel(string name) => LoadLevel(SceneHost.Index(name));

        public static void LoadLevel(int index)
        {
            if (index >= 0) SceneHost.pendingScene = index;
        }

        /// <summary>
        /// Only writes "open " and the URL to the console in this stub. Unity hands the URL to the
        /// system's browser or app instead.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        /// <summary>
        /// In this stub, Quit sends OnApplicationQuit only to MonoBehaviours of objects not yet
        /// destroyed, saves PlayerPrefs and sets quitRequested for the host. Unlike a Unity player,
        /// nothing closes.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in SceneHost.Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                b.Call("OnApplicationQuit");
            PlayerPrefs.Save();
            SceneHost.quitRequested = true;
        }
    }

    public enum FullScreenMovieControlMode { Hidden }

    public static class Handheld
    {
        /// <summary>
        /// This stub only prints the path. Unity plays the movie full screen over the game.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) =>
            Console.WriteLine("movie " + path);
    }

    public static class Time
    {
        /// <summary>
        /// In this stub this is a public field that SceneHost.Frame sets each frame, unlike Unity,
        /// where deltaTime is a read-only property.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    // The log goes to Player.log in the working folder, as a device build keeps it.
    public static class Debug
    {
        public static TextWriter output;

        public static void Log(object message)
        {
            output = output ?? new StreamWriter("Player.log") { AutoFlush = true };
            output.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = SceneHost.Index(sceneName);
            if (index < 0) return null;
            return SceneHost.loading = new AsyncOperation { scene = index };
        }
    }
}
