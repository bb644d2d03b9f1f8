// Stand-in for Entitas (MIT ECS library): contexts, matchers and the groups a context keeps per matcher.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Entitas {

    public interface IContexts {
        IContext[] allContexts { get; }
    }

    public interface IContext {
        int totalComponents { get; }
        int count { get; }
        ContextInfo contextInfo { get; }
        void AddEntityIndex(IEntityIndex entityIndex);
        IEntityIndex GetEntityIndex(string name);
        void DestroyAllEntities();
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity {
        TEntity CreateEntity();
        TEntity[] GetEntities();
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    sealed class EntityComparer<TEntity> : IEqualityComparer<TEntity> where TEntity : class, IEntity {
        public static readonly EntityComparer<TEntity> instance = new EntityComparer<TEntity>();

        public bool Equals(TEntity x, TEntity y) {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(TEntity entity) {
            return entity.creationIndex;
        }
    }

    /// <summary>
    /// Unlike the Entitas Context, this stub declares no context events. Nothing like
    /// OnEntityCreated, OnEntityWillBeDestroyed, OnEntityDestroyed or OnGroupCreated is raised when
    /// CreateEntity, onDestroyEntity or GetGroup run. Only the per-entity and per-group events
    /// report these changes here.
    /// </summary>
    public class Context<TEntity> : IContext<TEntity> where TEntity : class, IEntity {
        public int totalComponents { get; }
        public ContextInfo contextInfo { get; }
        public Stack<IComponent>[] componentPools { get; }
        public int count { get { return _entities.Count; } }

        readonly int _startCreationIndex;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly Func<TEntity> _entityFactory;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>(EntityComparer<TEntity>.instance);
        readonly HashSet<TEntity> _retainedEntities = new HashSet<TEntity>(EntityComparer<TEntity>.instance);
        readonly Stack<TEntity> _reusableEntities = new Stack<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();
        readonly EntityComponentChanged _onComponentAddedOrRemoved;
        readonly EntityComponentReplaced _onComponentReplaced;
        readonly EntityEvent _onEntityReleased;
        readonly EntityEvent _onDestroyEntity;
        int _creationIndex;
        TEntity[] _entitiesCache;

        /// <summary>
        /// A null contextInfo stays null in this stub, and ToString then falls back to the type
        /// name. Its componentNames length is also never checked against totalComponents. Entitas
        /// instead substitutes a default ContextInfo, and throws when the name count differs from
        /// totalComponents.
        /// </summary>
        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory, Func<TEntity> entityFactory) {
            this.totalComponents = totalComponents;
            this.contextInfo = contextInfo;
            componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<Group<TEntity>>[totalComponents];
            _startCreationIndex = startCreationIndex;
            _creationIndex = startCreationIndex;
            _aercFactory = aercFactory ?? (entity => new SafeAERC(entity));
            _entityFactory = entityFactory;
            _onComponentAddedOrRemoved = updateGroupsComponentAddedOrRemoved;
            _onComponentReplaced = updateGroupsComponentReplaced;
            _onEntityReleased = onEntityReleased;
            _onDestroyEntity = onDestroyEntity;
        }

        public TEntity CreateEntity() {
            TEntity entity;
            if (_reusableEntities.Count > 0) {
                entity = _reusableEntities.Pop();
                entity.Reactivate(_creationIndex++);
            } else {
                entity = _entityFactory();
                entity.Initialize(_creationIndex++, totalComponents, componentPools, contextInfo, _aercFactory(entity));
            }
            _entities.Add(entity);
            entity.Retain(this);
            _entitiesCache = null;
            entity.OnComponentAdded += _onComponentAddedOrRemoved;
            entity.OnComponentRemoved += _onComponentAddedOrRemoved;
            entity.OnComponentReplaced += _onComponentReplaced;
            entity.OnEntityReleased += _onEntityReleased;
            entity.OnDestroyEntity += _onDestroyEntity;
            return entity;
        }

        public void DestroyAllEntities() {
            foreach (var entity in GetEntities()) {
                entity.Destroy();
            }
            _entities.Clear();
            if (_retainedEntities.Count != 0) {
                throw new EntitasException("'" + this + "' detected retained entities although all entities got destroyed!",
                    "Did you release all entities? Try calling systems.DeactivateReactiveSystems() before calling context.DestroyAllEntities() to avoid memory leaks. Retained: " + string.Join(", ", _retainedEntities));
            }
        }

        public void Reset() {
            DestroyAllEntities();
            _creationIndex = _startCreationIndex;
        }

        public TEntity[] GetEntities() {
            return _entitiesCache ??= _entities.ToArray();
        }

        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher) {
            if (!_groups.TryGetValue(matcher, out var group)) {
                group = new Group<TEntity>(matcher);
                foreach (var entity in GetEntities()) {
                    group.HandleEntitySilently(entity);
                }
                _groups.Add(matcher, group);
                foreach (var index in matcher.indices) {
                    (_groupsForIndex[index] ??= new List<Group<TEntity>>()).Add(group);
                }
            }
            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex) {
            if (_entityIndices.ContainsKey(entityIndex.name)) {
                throw new EntitasException("Cannot add EntityIndex '" + entityIndex.name + "' to context '" + this + "'!", "An EntityIndex with this name has already been added.");
            }
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name) {
            if (!_entityIndices.TryGetValue(name, out var entityIndex)) {
                throw new EntitasException("Cannot get EntityIndex '" + name + "' from context '" + this + "'!", "No EntityIndex with this name has been added.");
            }
            return entityIndex;
        }

        void updateGroupsComponentAddedOrRemoved(IEntity entity, int index, IComponent component) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            var tEntity = (TEntity)entity;
            var events = new GroupChanged<TEntity>[groups.Count];
            for (int i = 0; i < events.Length; i++) {
                events[i] = groups[i].HandleEntity(tEntity);
            }
            for (int i = 0; i < events.Length; i++) {
                events[i]?.Invoke(groups[i], tEntity, index, component);
            }
        }

        void updateGroupsComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            var tEntity = (TEntity)entity;
            for (int i = 0; i < groups.Count; i++) {
                groups[i].UpdateEntity(tEntity, index, previousComponent, newComponent);
            }
        }

        void onEntityReleased(IEntity entity) {
            if (entity.isEnabled) {
                throw new EntitasException("Cannot release " + entity + "!", "Entity is not destroyed yet. Only destroyed entities can be released.");
            }
            var tEntity = (TEntity)entity;
            entity.RemoveAllOnEntityReleasedHandlers();
            _retainedEntities.Remove(tEntity);
            _reusableEntities.Push(tEntity);
        }

        void onDestroyEntity(IEntity entity) {
            var tEntity = (TEntity)entity;
            if (!_entities.Remove(tEntity)) {
                throw new EntitasException("'" + this + "' cannot destroy " + tEntity + "!", "The entity does not belong to this context.");
            }
            _entitiesCache = null;
            tEntity.InternalDestroy();
            if (tEntity.retainCount == 1) {
                tEntity.OnEntityReleased -= _onEntityReleased;
                _reusableEntities.Push(tEntity);
                tEntity.Release(this);
                tEntity.RemoveAllOnEntityReleasedHandlers();
            } else {
                _retainedEntities.Add(tEntity);
                tEntity.Release(this);
            }
        }

        public override string ToString() {
            return contextInfo != null ? contextInfo.name : GetType().Name;
        }
    }

    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : class, IEntity;
    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent previousComponent, IComponent newComponent) where TEntity : class, IEntity;

    public interface IGroup<TEntity> : IEnumerable<TEntity> where TEntity : class, IEntity {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        event GroupUpdated<TEntity> OnEntityUpdated;
        int count { get; }
        IMatcher<TEntity> matcher { get; }
        TEntity[] GetEntities();
        List<TEntity> GetEntities(List<TEntity> buffer);
        TEntity GetSingleEntity();
    }

    public class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity {
        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;
        public event GroupUpdated<TEntity> OnEntityUpdated;

        public IMatcher<TEntity> matcher { get; }
        public int count { get { return _entities.Count; } }

        readonly HashSet<TEntity> _entities = new HashSet<TEntity>(EntityComparer<TEntity>.instance);
        TEntity[] _entitiesCache;

        public Group(IMatcher<TEntity> matcher) {
            this.matcher = matcher;
        }

        internal void HandleEntitySilently(TEntity entity) {
            if (matcher.Matches(entity)) {
                addEntitySilently(entity);
            } else {
                removeEntitySilently(entity);
            }
        }

        internal GroupChanged<TEntity> HandleEntity(TEntity entity) {
            return matcher.Matches(entity)
                ? (addEntitySilently(entity) ? OnEntityAdded : null)
                : (removeEntitySilently(entity) ? OnEntityRemoved : null);
        }

        internal void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            if (_entities.Contains(entity)) {
                OnEntityRemoved?.Invoke(this, entity, index, previousComponent);
                OnEntityAdded?.Invoke(this, entity, index, newComponent);
                OnEntityUpdated?.Invoke(this, entity, index, previousComponent, newComponent);
            }
        }

        bool addEntitySilently(TEntity entity) {
            if (!entity.isEnabled || !_entities.Add(entity)) {
                return false;
            }
            _entitiesCache = null;
            entity.Retain(this);
            return true;
        }

        bool removeEntitySilently(TEntity entity) {
            if (!_entities.Remove(entity)) {
                return false;
            }
            _entitiesCache = null;
            entity.Release(this);
            return true;
        }

        public TEntity[] GetEntities() {
            return _entitiesCache ??= _entities.ToArray();
        }

        public List<TEntity> GetEntities(List<TEntity> buffer) {
            buffer.Clear();
            buffer.AddRange(_entities);
            return buffer;
        }

        public TEntity GetSingleEntity() {
            if (_entities.Count > 1) {
                throw new EntitasException("Cannot get the single entity from " + this + "!\nGroup contains " + _entities.Count + " entities:",
                    string.Join("\n", _entities));
            }
            return _entities.FirstOrDefault();
        }

        /// <summary>
        /// This enumerates the cached array from GetEntities, which is a snapshot, so adding or
        /// removing group members inside a foreach does not throw in this stub. Entitas enumerates
        /// the group's HashSet directly, where such a change invalidates the enumerator.
        /// </summary>
        public IEnumerator<TEntity> GetEnumerator() {
            return ((IEnumerable<TEntity>)GetEntities()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public override string ToString() {
            return "Group(" + matcher + ")";
        }
    }

    public interface IMatcher<TEntity> where TEntity : class, IEntity {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface INoneOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity {
    }

    public interface IAnyOfMatcher<TEntity> : INoneOfMatcher<TEntity> where TEntity : class, IEntity {
        INoneOfMatcher<TEntity> NoneOf(params int[] indices);
        INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity {
        IAnyOfMatcher<TEntity> AnyOf(params int[] indices);
        IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers);
    }

    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity {
        public int[] allOfIndices { get; private set; }
        public int[] anyOfIndices { get; private set; }
        public int[] noneOfIndices { get; private set; }
        public string[] componentNames { get; set; }

        int[] _indices;

        public int[] indices {
            get {
                return _indices ??= distinct((allOfIndices ?? new int[0]).Concat(anyOfIndices ?? new int[0]).Concat(noneOfIndices ?? new int[0]));
            }
        }

        Matcher() {
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices) {
            return new Matcher<TEntity> { allOfIndices = distinct(indices) };
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers) {
            var matcher = (Matcher<TEntity>)AllOf(merge(matchers));
            matcher.setComponentNames(matchers);
            return matcher;
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices) {
            return new Matcher<TEntity> { anyOfIndices = distinct(indices) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers) {
            var matcher = (Matcher<TEntity>)AnyOf(merge(matchers));
            matcher.setComponentNames(matchers);
            return matcher;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params int[] indices) {
            anyOfIndices = distinct(indices);
            _indices = null;
            return this;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params IMatcher<TEntity>[] matchers) {
            setComponentNames(matchers);
            return ((IAllOfMatcher<TEntity>)this).AnyOf(merge(matchers));
        }

        public INoneOfMatcher<TEntity> NoneOf(params int[] indices) {
            noneOfIndices = distinct(indices);
            _indices = null;
            return this;
        }

        public INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers) {
            setComponentNames(matchers);
            return NoneOf(merge(matchers));
        }

        public bool Matches(TEntity entity) {
            return (allOfIndices == null || entity.HasComponents(allOfIndices))
                && (anyOfIndices == null || entity.HasAnyComponent(anyOfIndices))
                && (noneOfIndices == null || !entity.HasAnyComponent(noneOfIndices));
        }

        static int[] distinct(IEnumerable<int> indices) {
            return indices.Distinct().OrderBy(index => index).ToArray();
        }

        /// <summary>
        /// This flattens every index of every sub-matcher. Entitas requires each matcher passed to
        /// AllOf, AnyOf or NoneOf to have exactly one index and throws a MatcherException
        /// otherwise. So Matcher.AllOf(Matcher.AllOf(1, 2)) gives AllOf(1, 2) here but throws in
        /// Entitas.
        /// </summary>
        static int[] merge(IMatcher<TEntity>[] matchers) {
            return matchers.SelectMany(matcher => matcher.indices).ToArray();
        }

        void setComponentNames(IMatcher<TEntity>[] matchers) {
            componentNames ??= matchers.OfType<Matcher<TEntity>>().Select(matcher => matcher.componentNames).FirstOrDefault(names => names != null);
        }

        public override bool Equals(object obj) {
            return obj is Matcher<TEntity> other && same(allOfIndices, other.allOfIndices)
                && same(anyOfIndices, other.anyOfIndices) && same(noneOfIndices, other.noneOfIndices);
        }

        static bool same(int[] a, int[] b) {
            return a == null ? b == null : b != null && a.SequenceEqual(b);
        }

        public override int GetHashCode() {
            var hash = GetType().GetHashCode();
            hash = hash * 31 + hashOf(allOfIndices);
            hash = hash * 31 + hashOf(anyOfIndices);
            return hash * 31 + hashOf(noneOfIndices);
        }

        static int hashOf(int[] indices) {
            return indices == null ? -1 : indices.Aggregate(indices.Length, (hash, index) => hash * 31 + index);
        }

        public override string ToString() {
            var text = part("AllOf", allOfIndices) + part("AnyOf", anyOfIndices) + part("NoneOf", noneOfIndices);
            return text.TrimStart('.');
        }

        string part(string name, int[] indices) {
            if (indices == null) {
                return "";
            }
            var names = indices.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString());
            return "." + name + "(" + string.Join(", ", names) + ")";
        }
    }
}
