// Stand-in for Unity's object model: Object, GameObject, components, behaviours with Unity's messages, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    /// <summary>
    /// Objects are kept in PlayerLoop's lists rather than a native engine. As in Unity, a destroyed
    /// object or component compares equal to null and converts to false.
    /// </summary>
    public class Object {
        string _name = "";
        internal bool _destroyed;
        public virtual string name { get => _name; set => _name = value; }
        internal virtual bool Alive => !_destroyed;

        public static bool operator ==(Object a, Object b) {
            bool an = a is null || !a.Alive, bn = b is null || !b.Alive;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && o.Alive;
        public override bool Equals(object o) => o is Object ob ? this == ob : o is null && !Alive;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) { if (obj) PlayerLoop.DeferDestroy(obj); }
        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            var copy = Instantiate(original, null);
            var t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
        /// <summary>
        /// Unlike Unity, which copies the original's current state and accepts any Object, this
        /// rebuilds the copy by running the builder of the original or of its nearest ancestor that
        /// has one. Changes made to the original after it was built are not carried over. A
        /// ScriptableObject, or an object without a builder up its chain, throws. For a nested
        /// object the whole built hierarchy is created, the child at the recorded sibling-index
        /// path is detached, and the rest is destroyed at once.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new NotSupportedException("Instantiate supports GameObjects and components only");
            var owner = go.transform;
            var path = new List<int>();
            for (; owner.gameObject._builder == null; owner = owner.parent) {
                if (owner.parent == null) throw new InvalidOperationException($"{go.name} has no prefab builder (see Resources.RegisterPrefab)");
                path.Insert(0, owner.GetSiblingIndex());
            }
            var build = owner.gameObject._builder;
            Func<GameObject> make = path.Count == 0 ? build : () => {
                var root = build();
                var t = root.transform;
                foreach (var i in path) t = t.GetChild(i);
                t.SetParent(null, false);
                PlayerLoop.DestroyNow(root);
                return t.gameObject;
            };
            var copy = PlayerLoop.Build(() => {
                var g = make();
                g._builder = make;
                g.name = go.name + "(Clone)";
                if (parent) g.transform.SetParent(parent, false);
                return g;
            });
            if (original is GameObject) return (T)(Object)copy;
            var index = Array.IndexOf(GameObject.ComponentsOf(go, original.GetType()), original);
            return (T)(Object)GameObject.ComponentsOf(copy, original.GetType())[index];
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true, _asset;
        internal Scene _scene;
        internal Func<GameObject> _builder;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            _components.Add(transform);
            PlayerLoop.Register(this);
            foreach (var type in components) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Scene scene => transform.parent != null ? transform.root.gameObject._scene : _scene;
        public void SetActive(bool value) {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            if (!was && activeInHierarchy) PlayerLoop.Activate(this);
            else if (was && !activeInHierarchy) PlayerLoop.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (type == typeof(RectTransform)) {
                if (transform is RectTransform) return transform;
                var rt = new RectTransform();
                rt.CopyFrom(transform);
                _components[0] = transform = rt;
                return rt;
            }
            var c = Resources.Fill((Component)Activator.CreateInstance(type, true));
            c.gameObject = this;
            _components.Add(c);
            if (c is Behaviour b) PlayerLoop.Added(b);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in _components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        internal static Component[] ComponentsOf(GameObject go, Type type) => go._components.Where(type.IsInstanceOfType).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> list) {
            if (!inactive && !go.activeInHierarchy) return;
            list.AddRange(go._components.OfType<T>());
            foreach (var child in go.transform._children) Collect(child.gameObject, inactive, list);
        }

        public static GameObject Find(string name) {
            var parts = name.Trim('/').Split('/');
            foreach (var go in PlayerLoop.Roots.Where(g => g.name == parts[0])) {
                var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (parts.Length > 1) return null;
            return PlayerLoop.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Alive => !_destroyed && gameObject != null && !gameObject._destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string t) => gameObject.tag == t;
    }

    public class Behaviour : Component {
        bool _enabled = true;
        internal bool _awoken, _onEnabled, _started;
        public bool enabled {
            get => _enabled;
            set {
                if (_enabled == value) return;
                _enabled = value;
                if (value && _awoken && gameObject.activeInHierarchy && !_onEnabled) { _onEnabled = true; PlayerLoop.Send(this, "OnEnable"); }
                else if (!value && _onEnabled) { _onEnabled = false; PlayerLoop.Send(this, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled => _onEnabled && Alive;
    }

    public class MonoBehaviour : Behaviour { }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) {
            var so = Resources.Fill((ScriptableObject)Activator.CreateInstance(type, true));
            so.name = "";
            return so;
        }
    }

    public class Transform : Component, IEnumerable {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        internal void CopyFrom(Transform t) {
            gameObject = t.gameObject; localPosition = t.localPosition; localScale = t.localScale; localRotation = t.localRotation;
            _parent = t._parent;
            if (_parent != null) _parent._children[_parent._children.IndexOf(t)] = this;
            _children.AddRange(t._children);
            foreach (var c in _children) c._parent = this;
        }

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();

        public Vector3 position {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }
        public Quaternion rotation {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 TransformPoint(Vector3 p) {
            var local = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return _parent == null ? local : _parent.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p) {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays) {
            if (p == _parent) return;
            for (var t = p; t != null; t = t._parent) if (t == this) throw new InvalidOperationException("Cannot parent a transform to its own child");
            var go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (_parent == null) PlayerLoop.RemoveRoot(go); else go._scene = go.scene;
            _parent?._children.Remove(this);
            _parent = p;
            if (p != null) p._children.Add(this); else PlayerLoop.AddRoot(go);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (!was && go.activeInHierarchy) PlayerLoop.Activate(go);
            else if (was && !go.activeInHierarchy) PlayerLoop.Deactivate(go);
        }

        public Transform Find(string path) {
            var t = this;
            foreach (var part in path.Split('/')) {
                t = t._children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public int GetSiblingIndex() => _parent == null ? PlayerLoop.RootIndex(gameObject) : _parent._children.IndexOf(this);
        /// <summary>
        /// On a root transform this does nothing, whereas Unity reorders the scene's root objects.
        /// </summary>
        public void SetSiblingIndex(int index) {
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Insert(Math.Max(0, Math.Min(index, _parent._children.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    }

    public sealed class RectTransform : Transform {
        /// <summary>
        /// This stub has no anchors or size, so anchoredPosition is just the local x and y. In
        /// Unity it is the pivot's offset from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type type) { m_Type0 = type; }
        public RequireComponent(Type type, Type type2) { m_Type0 = type; m_Type1 = type2; }
    }
}
