/*
 * Turns component changes on game entities into listener callbacks. Each class is an Entitas
 * reactive system whose collector gathers entities when one component is added, or removed for
 * TopModalRemovedEventSystem. Filter rechecks at execution that the component state still holds
 * and that the entity carries the matching listener component. Execute then calls each listener on
 * that entity. Each system owns its own reusable buffer, and the systems share no state.
 */
using System.Collections.Generic;
using Entitas;

public sealed class ShapeEventSystem : ReactiveSystem<GameEntity> {
    /// <summary>
    /// Reused across entities and executions instead of allocating a list per call; cleared before
    /// each entity's listeners are copied in.
    /// </summary>
    private readonly List<IShapeListener> _listenerBuffer;

    public ShapeEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IShapeListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Shape.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // An entity can be collected and then lose Shape or its listener component before
        // execution; both must still be present here or the entity is skipped.
        return entity.hasShape && entity.hasShapeListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            // Read once per entity, so every listener for this entity receives Tiles from the
            // component read before the first callback.
            var component = e.shape;

            _listenerBuffer.Clear();
            // Copying into the buffer means a listener that adds or removes listeners on this
            // entity during its callback does not disturb this loop.
            _listenerBuffer.AddRange(e.shapeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnShape(e, component.Tiles);
            }
        }
    }
}

public sealed class ShapeCompleteEventSystem : ReactiveSystem<GameEntity> {
    private readonly List<IShapeCompleteListener> _listenerBuffer;

    public ShapeCompleteEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IShapeCompleteListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.ShapeComplete.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // ShapeComplete is a flag component, so isShapeComplete confirms the flag is still set at
        // execution time.
        return entity.isShapeComplete && entity.hasShapeCompleteListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.shapeCompleteListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnShapeComplete(e);
            }
        }
    }
}

public sealed class UnfoldedEventSystem : ReactiveSystem<GameEntity> {
    private readonly List<IUnfoldedListener> _listenerBuffer;

    public UnfoldedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IUnfoldedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Unfolded.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasUnfolded && entity.hasUnfoldedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var unfolded = e.unfolded;

            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.unfoldedListener.value);
            foreach (var listener in _listenerBuffer) {
                // The three mirror values are passed unpacked from the component read once above
                // the loop.
                listener.OnUnfolded(e, unfolded.MirrorAxis, unfolded.MirrorSign, unfolded.MirrorEdge);
            }
        }
    }
}

public sealed class TopModalEventSystem : ReactiveSystem<GameEntity> {
    private readonly List<ITopModalListener> _listenerBuffer;

    public TopModalEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<ITopModalListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        // Collects entities when the TopModal flag is set; clearing it is handled by
        // TopModalRemovedEventSystem.
        return context.CreateCollector(GameMatcher.TopModal.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isTopModal && entity.hasTopModalListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.topModalListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTopModal(e);
            }
        }
    }
}

public sealed class TopModalRemovedEventSystem : ReactiveSystem<GameEntity> {
    private readonly List<ITopModalRemovedListener> _listenerBuffer;

    public TopModalRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<ITopModalRemovedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        // Triggers on removal rather than addition, so this system reacts to the TopModal flag
        // being cleared.
        return context.CreateCollector(GameMatcher.TopModal.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        // Skips entities that got TopModal back before execution, so listeners hear only of a flag
        // that is still cleared.
        return !entity.isTopModal && entity.hasTopModalRemovedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.topModalRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTopModalRemoved(e);
            }
        }
    }
}

public sealed class ShowHintEventSystem : ReactiveSystem<GameEntity> {
    private readonly List<IShowHintListener> _listenerBuffer;

    public ShowHintEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IShowHintListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.ShowHint.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Same add-triggered pattern as the other systems, keyed on the ShowHint flag.
        return entity.isShowHint && entity.hasShowHintListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.showHintListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnShowHint(e);
            }
        }
    }
}
