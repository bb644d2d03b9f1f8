/// <summary>
/// Notifies every listener held by entities in the AnyThemeConfigListener group when a ThemeConfig
/// component is added to any config entity. Each call passes the entity and the component's value.
/// Filter keeps only entities that still have the component when the system runs, so reading
/// themeConfig in Execute finds it.
/// </summary>
public sealed class AnyThemeConfigEventSystem : Entitas.ReactiveSystem<ConfigEntity> {
    private readonly Entitas.IGroup<ConfigEntity> _listeners;
    private readonly System.Collections.Generic.List<ConfigEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyThemeConfigListener> _listenerBuffer;

    public AnyThemeConfigEventSystem(Contexts contexts) : base(contexts.config)
    {
        _listeners = contexts.config.GetGroup(ConfigMatcher.AnyThemeConfigListener);
        _entityBuffer = new System.Collections.Generic.List<ConfigEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyThemeConfigListener>();
    }

    protected override Entitas.ICollector<ConfigEntity> GetTrigger(Entitas.IContext<ConfigEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(ConfigMatcher.ThemeConfig));
    }

    protected override bool Filter(ConfigEntity entity)
    {
        return entity.hasThemeConfig;
    }

    protected override void Execute(System.Collections.Generic.List<ConfigEntity> entities)
    {
        foreach (ConfigEntity e in entities) {
            // The component is fetched once, before the listener loops, and shared by all calls
            // for this entity.
            var component = e.themeConfig;
            // Calls multiply: 1 triggering entity, 2 listener entities and 3 listeners each make 6
            // calls.
            foreach (ConfigEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // Listeners are copied first, so one that edits the list during its callback
                // cannot cause an enumeration error.
                _listenerBuffer.AddRange(listenerEntity.anyThemeConfigListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyThemeConfig(e, component.value);
                }
            }
        }
    }
}
