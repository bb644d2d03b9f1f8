// Stand-in for Entitas (MIT ECS library): collectors, systems, reactive systems and primary entity indices.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas {

    public enum GroupEvent : byte {
        Added,
        Removed,
        AddedOrRemoved
    }

    public struct TriggerOnEvent<TEntity> where TEntity : class, IEntity {
        public readonly IMatcher<TEntity> matcher;
        public readonly GroupEvent groupEvent;

        public TriggerOnEvent(IMatcher<TEntity> matcher, GroupEvent groupEvent) {
            this.matcher = matcher;
            this.groupEvent = groupEvent;
        }
    }

    public static class TriggerOnEventMatcherExtension {
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added);
        }

        public static TriggerOnEvent<TEntity> Removed<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Removed);
        }

        public static TriggerOnEvent<TEntity> AddedOrRemoved<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.AddedOrRemoved);
        }
    }

    public static class CollectorContextExtension {
        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return context.CreateCollector(new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added));
        }

        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, params TriggerOnEvent<TEntity>[] triggers) where TEntity : class, IEntity {
            var groups = triggers.Select(trigger => context.GetGroup(trigger.matcher)).ToArray();
            return new Collector<TEntity>(groups, triggers.Select(trigger => trigger.groupEvent).ToArray());
        }
    }

    public interface ICollector {
        int count { get; }
        void Activate();
        void Deactivate();
        void ClearCollectedEntities();
        IEnumerable<TCast> GetCollectedEntities<TCast>() where TCast : class, IEntity;
    }

    public interface ICollector<TEntity> : ICollector where TEntity : class, IEntity {
        HashSet<TEntity> collectedEntities { get; }
    }

    public class Collector<TEntity> : ICollector<TEntity> where TEntity : class, IEntity {
        public HashSet<TEntity> collectedEntities { get; } = new HashSet<TEntity>(EntityComparer<TEntity>.instance);
        public int count { get { return collectedEntities.Count; } }

        readonly IGroup<TEntity>[] _groups;
        readonly GroupEvent[] _groupEvents;
        readonly GroupChanged<TEntity> _addEntity;

        public Collector(IGroup<TEntity>[] groups, GroupEvent[] groupEvents) {
            if (groups.Length != groupEvents.Length) {
                throw new EntitasException("Unbalanced count with groups (" + groups.Length + ") and group events (" + groupEvents.Length + ").",
                    "Group and group events count must be equal.");
            }
            _groups = groups;
            _groupEvents = groupEvents;
            _addEntity = addEntity;
            Activate();
        }

        public void Activate() {
            for (int i = 0; i < _groups.Length; i++) {
                var group = _groups[i];
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
                if (_groupEvents[i] != GroupEvent.Removed) {
                    group.OnEntityAdded += _addEntity;
                }
                if (_groupEvents[i] != GroupEvent.Added) {
                    group.OnEntityRemoved += _addEntity;
                }
            }
        }

        public void Deactivate() {
            foreach (var group in _groups) {
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
            }
            ClearCollectedEntities();
        }

        public IEnumerable<TCast> GetCollectedEntities<TCast>() where TCast : class, IEntity {
            return collectedEntities.Cast<TCast>();
        }

        public void ClearCollectedEntities() {
            foreach (var entity in collectedEntities) {
                entity.Release(this);
            }
            collectedEntities.Clear();
        }

        void addEntity(IGroup<TEntity> group, TEntity entity, int index, IComponent component) {
            if (collectedEntities.Add(entity)) {
                entity.Retain(this);
            }
        }
    }

    public interface ISystem {
    }

    public interface IInitializeSystem : ISystem {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem {
        void Execute();
    }

    public interface ICleanupSystem : ISystem {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem {
        void TearDown();
    }

    public interface IReactiveSystem : IExecuteSystem {
        void Activate();
        void Deactivate();
        void Clear();
    }

    /// <summary>
    /// Unlike Entitas's Systems, there are no ActivateReactiveSystems, DeactivateReactiveSystems or
    /// ClearReactiveSystems helpers here, so reactive children must be activated, deactivated or
    /// cleared one by one through their own methods.
    /// </summary>
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem {
        protected readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public virtual Systems Add(ISystem system) {
            if (system is IInitializeSystem initializeSystem) {
                _initializeSystems.Add(initializeSystem);
            }
            if (system is IExecuteSystem executeSystem) {
                _executeSystems.Add(executeSystem);
            }
            if (system is ICleanupSystem cleanupSystem) {
                _cleanupSystems.Add(cleanupSystem);
            }
            if (system is ITearDownSystem tearDownSystem) {
                _tearDownSystems.Add(tearDownSystem);
            }
            return this;
        }

        // Index loops: a system may add systems to a running Systems (they run in the same pass).
        public virtual void Initialize() {
            for (int i = 0; i < _initializeSystems.Count; i++) {
                _initializeSystems[i].Initialize();
            }
        }

        public virtual void Execute() {
            for (int i = 0; i < _executeSystems.Count; i++) {
                _executeSystems[i].Execute();
            }
        }

        public virtual void Cleanup() {
            for (int i = 0; i < _cleanupSystems.Count; i++) {
                _cleanupSystems[i].Cleanup();
            }
        }

        public virtual void TearDown() {
            for (int i = 0; i < _tearDownSystems.Count; i++) {
                _tearDownSystems[i].TearDown();
            }
        }
    }

    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity {
        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();

        protected ReactiveSystem(IContext<TEntity> context) {
            _collector = GetTrigger(context);
        }

        protected ReactiveSystem(ICollector<TEntity> collector) {
            _collector = collector;
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);
        protected abstract bool Filter(TEntity entity);
        protected abstract void Execute(List<TEntity> entities);

        public void Activate() {
            _collector.Activate();
        }

        public void Deactivate() {
            _collector.Deactivate();
        }

        public void Clear() {
            _collector.ClearCollectedEntities();
        }

        public void Execute() {
            if (_collector.count == 0) {
                return;
            }
            foreach (var entity in _collector.collectedEntities) {
                if (Filter(entity)) {
                    entity.Retain(this);
                    _buffer.Add(entity);
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count != 0) {
                try {
                    Execute(_buffer);
                } finally {
                    foreach (var entity in _buffer) {
                        entity.Release(this);
                    }
                    _buffer.Clear();
                }
            }
        }
    }

    public abstract class MultiReactiveSystem<TEntity, TContexts> : IReactiveSystem where TEntity : class, IEntity where TContexts : class, IContexts {
        readonly ICollector[] _collectors;
        readonly HashSet<TEntity> _collectedEntities = new HashSet<TEntity>(EntityComparer<TEntity>.instance);
        readonly List<TEntity> _buffer = new List<TEntity>();

        protected MultiReactiveSystem(TContexts contexts) {
            _collectors = GetTrigger(contexts);
        }

        protected abstract ICollector[] GetTrigger(TContexts contexts);
        protected abstract bool Filter(TEntity entity);
        protected abstract void Execute(List<TEntity> entities);

        public void Activate() {
            foreach (var collector in _collectors) {
                collector.Activate();
            }
        }

        public void Deactivate() {
            foreach (var collector in _collectors) {
                collector.Deactivate();
            }
        }

        public void Clear() {
            foreach (var collector in _collectors) {
                collector.ClearCollectedEntities();
            }
        }

        public void Execute() {
            foreach (var collector in _collectors) {
                if (collector.count != 0) {
                    foreach (var entity in collector.GetCollectedEntities<TEntity>()) {
                        if (_collectedEntities.Add(entity) && Filter(entity)) {
                            entity.Retain(this);
                            _buffer.Add(entity);
                        }
                    }
                    collector.ClearCollectedEntities();
                }
            }
            _collectedEntities.Clear();
            if (_buffer.Count != 0) {
                try {
                    Execute(_buffer);
                } finally {
                    foreach (var entity in _buffer) {
                        entity.Release(this);
                    }
                    _buffer.Clear();
                }
            }
        }
    }

    public interface IEntityIndex {
        string name { get; }
    }

    /// <summary>
    /// This index stays subscribed to the group for good and has no Activate, Deactivate or
    /// Dispose, unlike Entitas's entity indices.
    /// </summary>
    public class PrimaryEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity {
        public string name { get; }

        readonly Func<TEntity, IComponent, TKey> _getKey;
        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) {
            this.name = name;
            _getKey = getKey;
            var indices = group.matcher.indices;
            foreach (var entity in group.GetEntities()) {
                addEntity(entity, indices.Length == 1 ? entity.GetComponent(indices[0]) : null);
            }
            group.OnEntityAdded += (g, entity, index, component) => addEntity(entity, component);
            group.OnEntityRemoved += (g, entity, index, component) => removeEntity(entity, component);
        }

        public TEntity GetEntity(TKey key) {
            return _index.TryGetValue(key, out var entity) ? entity : null;
        }

        void addEntity(TEntity entity, IComponent component) {
            var key = _getKey(entity, component);
            if (_index.ContainsKey(key)) {
                throw new EntitasException("Entity for key '" + key + "' already exists!", "Only one entity for a primary key is allowed.");
            }
            _index.Add(key, entity);
            entity.Retain(this);
        }

        void removeEntity(TEntity entity, IComponent component) {
            if (_index.Remove(_getKey(entity, component))) {
                entity.Release(this);
            }
        }
    }
}
