// Stand-in for Entitas (MIT ECS library): components, entities with pooled components and reference counting.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas {

    public interface IComponent {
    }

    public delegate void EntityComponentChanged(IEntity entity, int index, IComponent component);
    public delegate void EntityComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent);
    public delegate void EntityEvent(IEntity entity);

    /// <summary>
    /// Every failure in these stubs throws this base type, with the hint appended after a newline.
    /// Entitas throws specific subclasses such as EntityIsNotEnabledException or
    /// EntityAlreadyHasComponentException, so only this base type can be caught here.
    /// </summary>
    public class EntitasException : Exception {
        public EntitasException(string message, string hint) : base(hint != null ? message + "\n" + hint : message) {
        }
    }

    public class ContextInfo {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes) {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    public interface IAERC {
        int retainCount { get; }
        void Retain(object owner);
        void Release(object owner);
    }

    public sealed class SafeAERC : IAERC {
        readonly IEntity _entity;
        readonly HashSet<object> _owners = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public SafeAERC(IEntity entity) {
            _entity = entity;
        }

        public int retainCount { get { return _owners.Count; } }

        public void Retain(object owner) {
            if (!_owners.Add(owner)) {
                throw new EntitasException("'" + owner + "' cannot retain " + _entity + "!", "Entity is already retained by this object!");
            }
        }

        public void Release(object owner) {
            if (!_owners.Remove(owner)) {
                throw new EntitasException("'" + owner + "' cannot release " + _entity + "!", "Entity is not retained by this object!");
            }
        }
    }

    public interface IEntity {
        event EntityComponentChanged OnComponentAdded;
        event EntityComponentChanged OnComponentRemoved;
        event EntityComponentReplaced OnComponentReplaced;
        event EntityEvent OnEntityReleased;
        event EntityEvent OnDestroyEntity;

        int totalComponents { get; }
        int creationIndex { get; }
        bool isEnabled { get; }
        ContextInfo contextInfo { get; }
        IAERC aerc { get; }
        int retainCount { get; }

        void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc);
        void Reactivate(int creationIndex);
        void AddComponent(int index, IComponent component);
        void RemoveComponent(int index);
        void ReplaceComponent(int index, IComponent component);
        IComponent GetComponent(int index);
        IComponent[] GetComponents();
        int[] GetComponentIndices();
        bool HasComponent(int index);
        bool HasComponents(int[] indices);
        bool HasAnyComponent(int[] indices);
        void RemoveAllComponents();
        Stack<IComponent> GetComponentPool(int index);
        IComponent CreateComponent(int index, Type type);
        void Retain(object owner);
        void Release(object owner);
        void Destroy();
        void InternalDestroy();
        void RemoveAllOnEntityReleasedHandlers();
    }

    public class Entity : IEntity {
        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;
        public event EntityEvent OnEntityReleased;
        public event EntityEvent OnDestroyEntity;

        public int totalComponents { get; private set; }
        public int creationIndex { get; private set; }
        public bool isEnabled { get; private set; }
        public ContextInfo contextInfo { get; private set; }
        public IAERC aerc { get; private set; }
        public int retainCount { get { return aerc.retainCount; } }

        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        IComponent[] _componentsCache;
        int[] _componentIndicesCache;

        public void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc) {
            Reactivate(creationIndex);
            this.totalComponents = totalComponents;
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            this.contextInfo = contextInfo;
            this.aerc = aerc ?? new SafeAERC(this);
        }

        public void Reactivate(int creationIndex) {
            this.creationIndex = creationIndex;
            isEnabled = true;
        }

        public void AddComponent(int index, IComponent component) {
            if (!isEnabled) {
                throw new EntitasException("Cannot add component '" + componentName(index) + "' to " + this + "!", "You should only add components to enabled entities.");
            }
            if (HasComponent(index)) {
                throw new EntitasException("Cannot add component '" + componentName(index) + "' to " + this + "!", "You should check if an entity already has the component before adding it or use entity.Replace" + componentName(index) + "().");
            }
            _components[index] = component;
            _componentsCache = null;
            _componentIndicesCache = null;
            OnComponentAdded?.Invoke(this, index, component);
        }

        public void RemoveComponent(int index) {
            if (!isEnabled) {
                throw new EntitasException("Cannot remove component '" + componentName(index) + "' from " + this + "!", "You should only remove components from enabled entities.");
            }
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot remove component '" + componentName(index) + "' from " + this + "!", "You should check if an entity has the component before removing it.");
            }
            replaceComponent(index, null);
        }

        public void ReplaceComponent(int index, IComponent component) {
            if (!isEnabled) {
                throw new EntitasException("Cannot replace component '" + componentName(index) + "' on " + this + "!", "You should only replace components on enabled entities.");
            }
            if (HasComponent(index)) {
                replaceComponent(index, component);
            } else if (component != null) {
                AddComponent(index, component);
            }
        }

        void replaceComponent(int index, IComponent replacement) {
            var previous = _components[index];
            if (replacement == previous) {
                OnComponentReplaced?.Invoke(this, index, previous, replacement);
                return;
            }
            _components[index] = replacement;
            _componentsCache = null;
            if (replacement != null) {
                OnComponentReplaced?.Invoke(this, index, previous, replacement);
            } else {
                _componentIndicesCache = null;
                OnComponentRemoved?.Invoke(this, index, previous);
            }
            GetComponentPool(index).Push(previous);
        }

        public IComponent GetComponent(int index) {
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot get component '" + componentName(index) + "' from " + this + "!", "You should check if an entity has the component before getting it.");
            }
            return _components[index];
        }

        public IComponent[] GetComponents() {
            return _componentsCache ??= _components.Where(c => c != null).ToArray();
        }

        public int[] GetComponentIndices() {
            return _componentIndicesCache ??= Enumerable.Range(0, totalComponents).Where(i => _components[i] != null).ToArray();
        }

        public bool HasComponent(int index) {
            return _components[index] != null;
        }

        public bool HasComponents(int[] indices) {
            foreach (var index in indices) {
                if (_components[index] == null) {
                    return false;
                }
            }
            return true;
        }

        public bool HasAnyComponent(int[] indices) {
            foreach (var index in indices) {
                if (_components[index] != null) {
                    return true;
                }
            }
            return false;
        }

        public void RemoveAllComponents() {
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    replaceComponent(i, null);
                }
            }
        }

        public Stack<IComponent> GetComponentPool(int index) {
            return _componentPools[index] ??= new Stack<IComponent>();
        }

        public IComponent CreateComponent(int index, Type type) {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        public void Retain(object owner) {
            aerc.Retain(owner);
        }

        public void Release(object owner) {
            aerc.Release(owner);
            if (aerc.retainCount == 0) {
                OnEntityReleased?.Invoke(this);
            }
        }

        public void Destroy() {
            if (!isEnabled) {
                throw new EntitasException("Cannot destroy " + this + "!", "Entity is already destroyed.");
            }
            OnDestroyEntity?.Invoke(this);
        }

        public void InternalDestroy() {
            isEnabled = false;
            RemoveAllComponents();
            OnComponentAdded = null;
            OnComponentReplaced = null;
            OnComponentRemoved = null;
            OnDestroyEntity = null;
        }

        public void RemoveAllOnEntityReleasedHandlers() {
            OnEntityReleased = null;
        }

        string componentName(int index) {
            var names = contextInfo?.componentNames;
            return names != null && index < names.Length ? names[index] : index.ToString();
        }

        public override string ToString() {
            var names = GetComponentIndices().Select(componentName);
            return "Entity_" + creationIndex + "(" + string.Join(", ", names) + ")";
        }
    }
}
