// Stand-in for Unity's scene management: a build list of scene builders, sync and async loads over frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class AsyncOperation {
        internal int _buildIndex;
        internal UnityEngine.SceneManagement.LoadSceneMode _mode;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Complete() {
            progress = 1;
            isDone = true;
            PlayerLoop.Catch(() => completed?.Invoke(this));
        }
    }
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene> {
        internal SceneManager.Data _data;
        public int buildIndex => _data?.BuildIndex ?? -1;
        public string name => _data?.Name;
        public int handle => _data?.Handle ?? 0;
        public static bool operator ==(Scene a, Scene b) => a._data == b._data;
        public static bool operator !=(Scene a, Scene b) => a._data != b._data;
        public bool Equals(Scene o) => _data == o._data;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager {
        internal sealed class Data {
            public int BuildIndex, Handle;
            public string Name;
            public bool Loaded;
        }
        static int _handles;
        static readonly List<Data> _loaded = new List<Data>();
        static readonly List<AsyncOperation> _pending = new List<AsyncOperation>();
        static Data _active, _building;

        /// <summary>
        /// Each build index is a name plus a builder delegate that creates the scene's objects in
        /// code, not a scene asset.
        /// </summary>
        public static readonly List<(string name, Action build)> BuildScenes = new List<(string name, Action build)>();

        internal static Scene SceneForNewObject() {
            if (_building == null && _active == null) {
                _active = new Data { BuildIndex = -1, Name = "Untitled", Loaded = true, Handle = ++_handles };
                _loaded.Add(_active);
            }
            return new Scene { _data = _building ?? _active };
        }

        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene { _data = _loaded.FirstOrDefault(d => d.BuildIndex == buildIndex) };

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            _pending.Insert(_pending.TakeWhile(o => o.progress < 0).Count(), new AsyncOperation { _buildIndex = Check(sceneBuildIndex), _mode = mode, progress = -1 });
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(IndexOf(sceneName), mode);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) {
            var op = new AsyncOperation { _buildIndex = Check(sceneBuildIndex), _mode = mode };
            _pending.Add(op);
            return op;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(IndexOf(sceneName), mode);

        static int Check(int index) => index >= 0 && index < BuildScenes.Count ? index
            : throw new ArgumentException($"Scene with build index {index} is not in the build list ({BuildScenes.Count} scenes)");
        static int IndexOf(string name) {
            var i = BuildScenes.FindIndex(s => s.name == name);
            return i >= 0 ? i : throw new ArgumentException($"Scene '{name}' is not in the build list");
        }

        internal static void Step() {
            while (_pending.Count > 0 && _pending[0].progress < 0) {
                var op = _pending[0];
                _pending.RemoveAt(0);
                Load(op._buildIndex, op._mode);
            }
            if (_pending.Count == 0) return;
            var head = _pending[0];
            // Async progress here is not real loading: it rises 0.3 each frame up to 0.9 (0.3,
            // 0.6, 0.9), and on the next frame, if allowSceneActivation is set, the scene is built
            // and completed, so an async load takes four frames.
            if (head.progress < 0.9f) {
                head.progress = Math.Min(0.9f, head.progress + 0.3f);
            } else if (head.allowSceneActivation) {
                _pending.RemoveAt(0);
                Load(head._buildIndex, head._mode);
                head.Complete();
            }
        }

        static void Load(int index, LoadSceneMode mode) {
            if (mode == LoadSceneMode.Single) {
                foreach (var go in PlayerLoop.Roots) PlayerLoop.DestroyNow(go);
                foreach (var d in _loaded) d.Loaded = false;
                _loaded.Clear();
                _active = null;
            }
            var data = new Data { BuildIndex = index, Name = BuildScenes[index].name, Handle = ++_handles };
            _loaded.Add(data);
            if (_active == null) _active = data;
            var previous = _building;
            _building = data;
            try {
                PlayerLoop.Build(() => { BuildScenes[index].build(); return null; });
            } finally {
                _building = previous;
            }
            data.Loaded = true;
        }

        internal static void Reset() {
            _loaded.Clear();
            _pending.Clear();
            _active = _building = null;
        }
    }
}
