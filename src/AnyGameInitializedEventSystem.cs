/*
 * Announces the GameInitialized flag to listeners in the app context. The reactive base gathers
 * entities that gained the flag, Filter discards those that lost it again before execution, and
 * Execute hands each remaining entity to every listener on the listener group's entities.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyGameInitializedEventSystem : ReactiveSystem<AppEntity> {

	readonly IGroup<AppEntity> _listeners;
	readonly List<AppEntity> _entityBuffer;
	readonly List<IAnyGameInitializedListener> _listenerBuffer;

	public AnyGameInitializedEventSystem(Contexts contexts) : base(contexts.app) {
		_listeners = contexts.app.GetGroup(AppMatcher.AnyGameInitializedListener);
		_entityBuffer = new List<AppEntity>();
		_listenerBuffer = new List<IAnyGameInitializedListener>();
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
		return context.CreateCollector(AppMatcher.GameInitialized.Added());
	}

	protected override bool Filter(AppEntity entity) {
		return entity.isGameInitialized;
	}

	protected override void Execute(List<AppEntity> entities) {
		foreach (var e in entities) {
			// The listener group is read into the shared buffer afresh for every collected entity.
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				_listenerBuffer.AddRange(listener.anyGameInitializedListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyGameInitialized(e);
				}
			}
		}
	}
}
