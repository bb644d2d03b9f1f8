/*
 * Passes the four SafeArea edges of an app entity to all registered listeners whenever that
 * component is added. Filter skips entities that no longer have it, and each remaining entity is
 * reported to every listener on the listener group's entities.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnySafeAreaEventSystem : ReactiveSystem<AppEntity> {

	readonly IGroup<AppEntity> _listeners;
	readonly List<AppEntity> _entityBuffer;
	readonly List<IAnySafeAreaListener> _listenerBuffer;

	public AnySafeAreaEventSystem(Contexts contexts) : base(contexts.app) {
		_listeners = contexts.app.GetGroup(AppMatcher.AnySafeAreaListener);
		_entityBuffer = new List<AppEntity>();
		_listenerBuffer = new List<IAnySafeAreaListener>();
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
		return context.CreateCollector(AppMatcher.SafeArea.Added());
	}

	protected override bool Filter(AppEntity entity) {
		return entity.hasSafeArea;
	}

	protected override void Execute(List<AppEntity> entities) {
		foreach (var e in entities) {
			// The component is read once before the loops, so every listener is given Top, Bottom,
			// Left and Right from this same component.
			var component = e.safeArea;
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				_listenerBuffer.AddRange(listener.anySafeAreaListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnySafeArea(e, component.Top, component.Bottom, component.Left, component.Right);
				}
			}
		}
	}
}
