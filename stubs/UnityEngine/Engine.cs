// Stand-in for the game engine's player loop, coroutines, time, application, screen, debug log,
// PlayerPrefs and Resources. Engine is the host's side: it runs frames and reports what the game
// asked for. Not the engine: no rendering, audio output or physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string method;
        internal bool done;
        double resumeAt = -1;
        Coroutine waitFor;
        int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            method = Engine.RoutineName(routine);
        }

        internal bool Ready => !done && lastFrame != Time.frameCount &&
            (waitFor != null ? waitFor.done : resumeAt >= 0 ? Engine.now >= resumeAt - 1e-6 : true);

        internal void Step()
        {
            lastFrame = Time.frameCount;
            resumeAt = -1; waitFor = null;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e); more = false; }
            if (!more) { Stop(); return; }
            // Any yielded value not matched below (null, WaitForEndOfFrame, WaitForFixedUpdate)
            // just makes the routine ready again on the next frame; in Unity WaitForEndOfFrame
            // resumes later in the same frame.
            switch (routine.Current)
            {
                case WaitForSeconds w: resumeAt = Engine.now + w.seconds; break;
                case Coroutine c: waitFor = c; break;
                case IEnumerator e: waitFor = owner.StartCoroutine(e); break;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    /// <summary>The host's side of the stand-in: runs frames, loads levels, collects errors.</summary>
    public static class Engine
    {
        internal sealed class Invocation
        {
            internal readonly string method;
            internal double at;
            internal readonly float rate;
            internal Invocation(string method, double at, float rate) { this.method = method; this.at = at; this.rate = rate; }
        }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static double now;
        static string pendingLevel;

        /// <summary>Errors and exceptions logged by the game (the engine logs them and goes on).</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Levels asked for, in order.</summary>
        public static readonly List<string> LevelsRequested = new List<string>();
        /// <summary>Level names by build index (index 0 is the first scene).</summary>
        public static string[] Levels = { "intro", "dormitorio" };
        /// <summary>Called after a level is loaded, so that the host can build its scene.</summary>
        public static event Action<string> LevelLoaded;
        public static bool QuitRequested { get; internal set; }

        /// <summary>Clears the scene, time, input and the logs: a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (var g in scene.ToList()) g.DestroyNow();
            scene.Clear(); destroyQueue.Clear(); Errors.Clear(); LevelsRequested.Clear();
            pendingLevel = null; QuitRequested = false; LevelLoaded = null;
            now = 0; Time.frameCount = 0; Time.timeScale = 1f;
            Application.loadedLevelName = Levels[0];
            Input.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.frameCount++;
            now += Time.deltaTime;
            var scripts = Scripts();
            foreach (var b in scripts) if (!b.started && Runs(b)) { b.started = true; Guard(() => b.Call("Start")); }
            // FixedUpdate runs exactly once per frame here, right after Start and before Update;
            // in Unity it runs zero or more times a frame, once for each fixed step the elapsed
            // time holds.
            foreach (var b in scripts) if (Runs(b)) Guard(() => b.Call("FixedUpdate"));
            foreach (var b in scripts) if (Runs(b)) Guard(() => b.Call("Update"));
            foreach (var b in AllScripts())
            {
                foreach (var c in b.coroutines.ToList()) if (c.Ready && !b.destroyed) c.Step();
                foreach (var inv in b.invokes.ToList())
                {
                    if (inv.at > now + 1e-6 || b.destroyed) continue;
                    if (inv.rate < 0) b.invokes.Remove(inv); else inv.at += Math.Max(inv.rate, 1e-4);
                    Guard(() => b.Call(inv.method));
                }
            }
            foreach (var b in scripts) if (Runs(b)) Guard(() => b.Call("LateUpdate"));
            foreach (var d in destroyQueue.Where(d => d.at <= now + 1e-6).ToList())
            {
                destroyQueue.Remove(d);
                d.obj.DestroyNow();
            }
            Input.EndFrame();
            if (pendingLevel != null) LoadNow();
        }

        /// <summary>Runs frames; stops early when the game quits.</summary>
        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }
        public static void RunSeconds(float seconds) => Run((int)Math.Ceiling(seconds / (1f / 60f)));
        /// <summary>Runs frames until the condition holds; false if it never did within maxFrames.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames = 36000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                if (QuitRequested) return false;
                Step();
            }
            return done();
        }

        static void LoadNow()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (var g in scene.ToList()) if (!g.destroyed && g.transform.parent == null && !g.keep) g.DestroyNow();
            Application.loadedLevelName = level;
            LevelLoaded?.Invoke(level);
        }

        internal static void RequestLevel(string level)
        {
            LevelsRequested.Add(level);
            pendingLevel = level;
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;
        static List<MonoBehaviour> AllScripts() =>
            scene.ToList().Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        static List<MonoBehaviour> Scripts() => AllScripts().Where(Runs).ToList();

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }
        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogException(e);
        }

        internal static IEnumerable<GameObject> SceneObjects() => scene.Where(g => !g.destroyed).ToList();
        internal static void Register(GameObject g) { if (!scene.Contains(g)) scene.Add(g); }
        internal static void Unregister(GameObject g) => scene.Remove(g);
        internal static void ScheduleDestroy(Object o, double at) => destroyQueue.Add((o, at));

        internal static void Activated(GameObject root)
        {
            foreach (var g in root.transform.Tree().Where(g => g.activeInHierarchy && g.inScene).ToList())
                foreach (var c in g.components.ToList())
                {
                    if (c is not Behaviour b) continue;
                    if (!b.awoken) Awaken(b);
                    else if (b.enabled) Guard(() => b.Call("OnEnable"));
                }
        }
        internal static void Awaken(Component c)
        {
            if (c is not Behaviour b || b.awoken) return;
            b.awoken = true;
            Guard(() => b.Call("Awake"));
            if (b.enabled && !b.destroyed) Guard(() => b.Call("OnEnable"));
        }
        internal static void Deactivated(GameObject root)
        {
            foreach (var g in root.transform.Tree().Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList())
                {
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    if (c is Behaviour b && b.awoken && b.enabled) Guard(() => b.Call("OnDisable"));
                }
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name))
                .FirstOrDefault(x => x != null);
            return types[name] = t;
        }

        internal static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) { fallback ??= m; if (args.Length == 0) return m; continue; }
                    if (ps.Length != args.Length) continue;
                    if (ps.Zip(args, (p, a) => Fits(p.ParameterType, a)).All(x => x))
                    {
                        for (int i = 0; i < args.Length; i++) args[i] = Convert(ps[i].ParameterType, args[i]);
                        return m;
                    }
                }
            return fallback;
        }
        static bool Fits(Type p, object a) =>
            a == null ? !p.IsValueType : p.IsInstanceOfType(a) || (p.IsPrimitive && a.GetType().IsPrimitive);
        static object Convert(Type p, object a) =>
            a != null && p.IsPrimitive && a.GetType() != p ? System.Convert.ChangeType(a, p, CultureInfo.InvariantCulture) : a;

        internal static string RoutineName(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            int lt = n.IndexOf('<'), gt = n.IndexOf('>');
            if (lt >= 0 && gt > lt) return n.Substring(lt + 1, gt - lt - 1);
            return n;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Fixed here at 1/60 and read-only; in Unity fixedDeltaTime can be set and defaults to
        /// 0.02.
        /// </summary>
        public static float fixedDeltaTime => 1f / 60f;
        /// <summary>
        /// Every frame counts as exactly 1/60 second times timeScale, unlike Unity, where deltaTime
        /// is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
        public static float time => (float)Engine.now;
    }

    /// <summary>
    /// This stub has only these eight languages; Unity's SystemLanguage has many more, so any other
    /// system language reads as Unknown here.
    /// </summary>
    public enum SystemLanguage { Basque, English, French, German, Italian, Portuguese, Spanish, Unknown }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = Engine.Levels[0];
        public static void LoadLevel(string name) => Engine.RequestLevel(name);
        public static void LoadLevel(int index) => Engine.RequestLevel(Engine.Levels[index]);
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// The folder is taken from the PERSISTENT_DATA_PATH environment variable, or a game-data
        /// folder in the temp directory, and is created on each read; Unity gives a fixed
        /// per-platform folder built from the company and product names.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// The language comes from the first two letters of LC_ALL, LANG or the current UI culture
        /// name, where Unity asks the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LC_ALL");
                if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG");
                if (string.IsNullOrEmpty(lang)) lang = CultureInfo.CurrentUICulture.Name;
                switch (lang.Length >= 2 ? lang.Substring(0, 2).ToLowerInvariant() : "")
                {
                    case "eu": return SystemLanguage.Basque;
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain writable fields with a fixed 1024 by 768 size; in Unity width and height are
        /// read-only and report the real window.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
        public static int sleepTimeout;
        public static bool showCursor = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message)
        {
            Engine.Errors.Add(message?.ToString());
            Console.WriteLine(message);
        }
        public static void LogException(Exception e) => LogError(e.ToString());
        /// <summary>
        /// Empty body: nothing is drawn, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to, Color color) { }
    }

    /// <summary>Key/value store kept in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        internal static void Reload() { values = null; }
        static Dictionary<string, string> Values
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values == null || f != file)
                {
                    file = f;
                    values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
                }
                return values;
            }
        }
        /// <summary>
        /// Each set writes the whole JSON file at once; Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save() => File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(Values));
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        /// <summary>
        /// All values are kept as strings, so a key written with SetString whose text is an integer
        /// is read back by GetInt; Unity keeps the types apart and gives the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
    }

    /// <summary>Reads Resources/&lt;path&gt;.json beside the program: a prefab whose keys are component
    /// type names holding field values ("name", "tag" and "children" are the object's own).
    /// Missing art comes back as a blank placeholder named after the path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (File.Exists(file))
            {
                if (!prefabs.TryGetValue(file, out var prefab))
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(file));
                    prefab = prefabs[file] = Build(Path.GetFileName(path), doc.RootElement, null);
                }
                return type.IsInstanceOfType(prefab) ? prefab : prefab.GetComponent(type);
            }
            // A missing file gives a blank Sprite, Texture or AudioClip named after the path
            // instead of null as in Unity; other types still give null.
            string blank = Path.GetFileName(path);
            if (type == typeof(Sprite)) return new Sprite { name = blank };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = blank };
            if (type == typeof(AudioClip)) return new AudioClip { name = blank };
            return null;
        }

        /// <summary>Builds an object tree outside the scene from its JSON description.</summary>
        public static GameObject Build(string name, JsonElement e, Transform parent)
        {
            var g = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : name, true);
            if (parent != null) g.transform.SetParentRaw(parent);
            foreach (var p in e.EnumerateObject())
            {
                switch (p.Name)
                {
                    case "name": break;
                    case "tag": g.tag = p.Value.GetString(); break;
                    case "active": g.selfActive = p.Value.GetBoolean(); break;
                    case "children": foreach (var c in p.Value.EnumerateArray()) Build("child", c, g.transform); break;
                    default:
                        Type t = Engine.FindType(p.Name) ?? throw new InvalidDataException("No component type " + p.Name);
                        Component comp = t == typeof(Transform) ? g.transform : g.AddComponent(t);
                        foreach (var f in p.Value.EnumerateObject()) SetMember(comp, f.Name, f.Value);
                        break;
                }
            }
            return g;
        }

        static void SetMember(object target, string member, JsonElement v)
        {
            Type t = target.GetType();
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = t.GetField(member, flags);
            if (f != null) { f.SetValue(target, Value(f.FieldType, v)); return; }
            PropertyInfo p = t.GetProperty(member, flags) ?? throw new InvalidDataException(t.Name + " has no member " + member);
            p.SetValue(target, Value(p.PropertyType, v));
        }

        static object Value(Type type, JsonElement v)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                var items = v.EnumerateArray().ToList();
                Array a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(Value(type.GetElementType(), items[i]), i);
                return a;
            }
            if (typeof(Object).IsAssignableFrom(type)) return Load(v.GetString(), type);
            float[] n = v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            throw new InvalidDataException("Cannot read a " + type.Name);
        }
    }
}
