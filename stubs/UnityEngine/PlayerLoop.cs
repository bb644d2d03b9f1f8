// Stand-in for Unity's engine loop (ours): runs frames and messages, delivers input; plus Time, Input, Debug, Application, Screen, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class PlayerLoop {
        /// <summary>
        /// Every frame lasts exactly this long, so Time.deltaTime and Time.time advance in fixed
        /// steps set by frame count; in Unity they follow the real time each frame took.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> _objects = new List<GameObject>(), _roots = new List<GameObject>(), _built = new List<GameObject>();
        static readonly List<Behaviour> _behaviours = new List<Behaviour>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static int _building;
        static GameObject _pressed;

        public static event Action Tick;
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static List<GameObject> Roots => _roots.Where(g => !g._destroyed).ToList();
        internal static List<GameObject> Objects => _objects.Where(g => !g._destroyed).ToList();

        public static void RunFrames(int n) { for (var i = 0; i < n; i++) RunFrame(); }
        public static void RunFrame() {
            Input.BeginFrame();
            Time.Advance();
            StartPass();
            ForEach("Update");
            StartPass();
            ForEach("LateUpdate");
            Catch(() => Tick?.Invoke());
            SceneManager.Step();
            while (_destroyQueue.Count > 0) {
                var o = _destroyQueue[0];
                _destroyQueue.RemoveAt(0);
                Catch(() => DestroyNow(o));
            }
            Input.EndFrame();
        }

        static void StartPass() {
            for (var i = 0; i < _behaviours.Count; i++) {
                var b = _behaviours[i];
                if (!b._started && b._onEnabled && b.Alive) { b._started = true; Send(b, "Start"); }
            }
        }
        static void ForEach(string message) {
            for (var i = 0; i < _behaviours.Count; i++) {
                var b = _behaviours[i];
                if (b._started && b._onEnabled && b.Alive) Send(b, message);
            }
        }

        public static void Pause(bool paused) {
            foreach (var b in _behaviours.ToList()) if (b._awoken && b.Alive && b.gameObject.activeInHierarchy) Send(b, "OnApplicationPause", paused);
        }

        public static void PressKey(KeyCode key) => Input.Press(key);

        // A press or click lands on the object's centre, or the given offset from it in screen pixels.
        public static bool Click(GameObject go, Vector2 offset = default) => Press(go, offset) | Release(go, offset);
        public static bool Press(GameObject go, Vector2 offset = default) {
            _pressed = go;
            return Deliver<IPointerDownHandler>(go, Data(go, offset), (h, e) => h.OnPointerDown(e));
        }
        public static bool Release(GameObject go, Vector2 offset = default) {
            var e = Data(go, offset);
            bool up = Deliver<IPointerUpHandler>(go, e, (h, d) => h.OnPointerUp(d));
            bool click = _pressed == go && Deliver<IPointerClickHandler>(go, e, (h, d) => h.OnPointerClick(d));
            _pressed = null;
            return up | click;
        }
        public static bool Swipe(GameObject go, Vector2 delta) {
            var e = Data(go, Vector2.zero);
            bool any = Deliver<IPointerDownHandler>(go, e, (h, d) => h.OnPointerDown(d));
            any |= Deliver<IBeginDragHandler>(go, e, (h, d) => h.OnBeginDrag(d));
            e = Data(go, delta);
            any |= Deliver<IDragHandler>(go, e, (h, d) => h.OnDrag(d));
            any |= Deliver<IPointerUpHandler>(go, e, (h, d) => h.OnPointerUp(d));
            any |= Deliver<IEndDragHandler>(go, e, (h, d) => h.OnEndDrag(d));
            return any;
        }
        static PointerEventData Data(GameObject go, Vector2 offset) {
            Input.mousePosition = (Vector2)go.transform.position + offset;
            return new PointerEventData { position = Input.mousePosition };
        }
        static bool Deliver<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call) where T : class {
            if (!go || !go.activeInHierarchy) return false;
            for (var t = go.transform; t != null; t = t.parent)
                if (!t.GetComponents<CanvasGroup>().All(g => !g.enabled || g.blocksRaycasts)) return false;
            for (var t = go.transform; t != null; t = t.parent) {
                var handlers = t.gameObject._components.Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).ToList();
                if (handlers.Count == 0) continue;
                foreach (var h in handlers) Catch(() => call(h as T, data));
                return true;
            }
            return false;
        }

        public static void Reset() {
            foreach (var go in Roots) DestroyNow(go);
            _destroyQueue.Clear();
            _built.Clear();
            _building = 0;
            _pressed = null;
            Exceptions.Clear();
            Application.OpenedURLs.Clear();
            Time.Reset();
            Input.EndFrame();
            Input.Reset();
            Screen.Reset();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
        }

        internal static void Register(GameObject go) {
            _objects.Add(go);
            _roots.Add(go);
            go._scene = SceneManager.SceneForNewObject();
            if (_building > 0) Defer(go);
        }
        internal static void AddRoot(GameObject go) { if (!go._asset) _roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => _roots.Remove(go);
        internal static int RootIndex(GameObject go) => _roots.Where(g => !g._destroyed && g.scene == go.scene).ToList().IndexOf(go);

        internal static GameObject Build(Func<GameObject> build, bool asset = false) {
            GameObject go;
            _building++;
            try {
                go = build();
                if (asset) {
                    go._active = false;
                    MarkAsset(go);
                }
            } finally {
                _building--;
            }
            if (_building == 0) {
                var built = _built.ToList();
                _built.Clear();
                foreach (var g in built) if (!g._destroyed && !g._asset) Activate(g);
            }
            return go;
        }
        static void MarkAsset(GameObject go) {
            go._asset = true;
            go._scene = default;
            _objects.Remove(go);
            _roots.Remove(go);
            _behaviours.RemoveAll(b => b.gameObject == (object)go);
            foreach (var c in go.transform._children) MarkAsset(c.gameObject);
        }

        internal static void Added(Behaviour b) {
            if (b.gameObject._asset) return;
            _behaviours.Add(b);
            if (_building > 0) Defer(b.gameObject);
            else if (b.gameObject.activeInHierarchy) Wake(b);
        }
        internal static void Activate(GameObject go) {
            if (_building > 0) Defer(go);
            if (_building > 0 || go._asset || !go.activeInHierarchy) return;
            for (var i = 0; i < go._components.Count; i++) {
                if (go._components[i] is Behaviour b && !b._destroyed) {
                    Wake(b);
                    if (!go.activeInHierarchy) return;
                }
            }
            foreach (var child in go.transform._children.ToList()) Activate(child.gameObject);
        }
        static void Defer(GameObject go) { if (!_built.Contains(go)) _built.Add(go); }
        static void Wake(Behaviour b) {
            if (!b._awoken) {
                b._awoken = true;
                Send(b, "Awake");
                if (!b.gameObject.activeInHierarchy) return;
            }
            if (b.enabled && !b._onEnabled && !b._destroyed) {
                b._onEnabled = true;
                Send(b, "OnEnable");
            }
        }
        internal static void Deactivate(GameObject go) {
            foreach (var b in go._components.OfType<Behaviour>().ToList())
                if (b._onEnabled) { b._onEnabled = false; Send(b, "OnDisable"); }
            foreach (var child in go.transform._children.ToList()) Deactivate(child.gameObject);
        }

        internal static void DeferDestroy(Object o) { if (!_destroyQueue.Contains(o)) _destroyQueue.Add(o); }
        internal static void DestroyNow(Object o) {
            if (o._destroyed) return;
            if (o is Transform) throw new InvalidOperationException("Destroying the transform component is not allowed.");
            if (o is GameObject root) {
                var all = new List<GameObject>();
                Gather(root, all);
                var behaviours = all.SelectMany(g => g._components.OfType<Behaviour>()).ToList();
                foreach (var b in behaviours) if (b._onEnabled) { b._onEnabled = false; Send(b, "OnDisable"); }
                foreach (var b in behaviours) if (b._awoken) Send(b, "OnDestroy");
                root.transform._parent?._children.Remove(root.transform);
                foreach (var g in all) {
                    g._destroyed = true;
                    foreach (var c in g._components) c._destroyed = true;
                    _objects.Remove(g);
                    _roots.Remove(g);
                }
                var set = new HashSet<Behaviour>(behaviours);
                _behaviours.RemoveAll(set.Contains);
            } else if (o is Component c) {
                if (c is Behaviour b) {
                    if (b._onEnabled) { b._onEnabled = false; Send(b, "OnDisable"); }
                    if (b._awoken) Send(b, "OnDestroy");
                    _behaviours.Remove(b);
                }
                c.gameObject._components.Remove(c);
                c._destroyed = true;
            } else {
                o._destroyed = true;
            }
        }
        static void Gather(GameObject go, List<GameObject> all) {
            all.Add(go);
            foreach (var c in go.transform._children) Gather(c.gameObject, all);
        }

        internal static void Send(Behaviour b, string name, params object[] args) {
            var type = b.GetType();
            if (!_methods.TryGetValue((type, name), out var m)) {
                for (var t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && !x.IsGenericMethod && x.GetParameters().Length == args.Length);
                _methods[(type, name)] = m;
            }
            if (m != null) Catch(() => m.Invoke(b, args));
        }
        internal static void Catch(Action action) {
            try {
                action();
            } catch (Exception e) {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Exceptions.Add(e);
                Debug.LogException(e);
            }
        }
    }

    public static class Time {
        static double _time;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)_time;
        /// <summary>
        /// This clock is the frame count divided by 60, so it ignores timeScale and moves only
        /// while frames run, unlike Unity's audio DSP clock, which runs on its own.
        /// </summary>
        internal static double UnscaledTime => frameCount / 60.0;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        internal static void Advance() {
            frameCount++;
            unscaledDeltaTime = PlayerLoop.FrameTime;
            deltaTime = unscaledDeltaTime * timeScale;
            _time += deltaTime;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = 0; _time = 0; timeScale = 1; frameCount = 0; }
    }

    public static class AudioSettings {
        public static double dspTime => Time.UnscaledTime;
    }

    public enum KeyCode {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input {
        static readonly HashSet<KeyCode> _pending = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
        internal static void Press(KeyCode key) => _pending.Add(key);
        /// <summary>
        /// A key pressed between frames reads as down for exactly the next frame; GetKeyDown is the
        /// only key query, with no held-key or key-up state as Unity has.
        /// </summary>
        internal static void BeginFrame() { _down.UnionWith(_pending); _pending.Clear(); }
        internal static void EndFrame() => _down.Clear();
        internal static void Reset() { _pending.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Debug {
        /// <summary>
        /// Debug output goes to standard output, with a text prefix for errors and exceptions,
        /// instead of Unity's console.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Application {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        public static string dataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "Data");
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
        public static string productName { get; set; } = "Game";
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>
        /// The address is only recorded and printed; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) {
            OpenedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
        /// <summary>
        /// The callback runs at once, before this returns, with tracking disabled and fixed values,
        /// and the result is always true; Unity calls back later and returns false on platforms
        /// without an advertising identifier.
        /// </summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback) {
            callback("", false, "");
            return true;
        }
    }

    public static class Screen {
        static Rect? _safeArea;
        /// <summary>
        /// Screen size and safe area can be set here and start at fixed portrait defaults; in Unity
        /// they are read-only and follow the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static Rect safeArea { get => _safeArea ?? new Rect(0, 0, width, height); set => _safeArea = value; }
        internal static void Reset() { width = 1080; height = 1920; _safeArea = null; }
    }

    public static class PlayerPrefs {
        static string _filePath, _loadedFrom;
        static Dictionary<string, JToken> _prefs;
        /// <summary>
        /// Values live in a JSON file under persistentDataPath that is read on first use and
        /// rewritten on every Set, while Unity keeps them in platform storage and writes on Save or
        /// quit; only int and string values exist here.
        /// </summary>
        public static string FilePath {
            get => _filePath ?? Path.Combine(Application.persistentDataPath, "playerprefs.json");
            set => _filePath = value;
        }
        static Dictionary<string, JToken> Prefs {
            get {
                if (_prefs == null || _loadedFrom != FilePath) {
                    _loadedFrom = FilePath;
                    _prefs = File.Exists(_loadedFrom)
                        ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(_loadedFrom)) ?? new Dictionary<string, JToken>()
                        : new Dictionary<string, JToken>();
                }
                return _prefs;
            }
        }
        internal static void Reload() => _prefs = null;
        static T Get<T>(string key, T defaultValue, JTokenType type) =>
            Prefs.TryGetValue(key, out var v) && v.Type == type ? v.ToObject<T>() : defaultValue;
        static void Set(string key, JToken value) { Prefs[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue, JTokenType.Integer);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue, JTokenType.String);
        public static void SetInt(string key, int value) => Set(key, new JValue(value));
        public static void SetString(string key, string value) => Set(key, new JValue(value));
        public static void Save() {
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
        }
    }
}
