/*
 * Forwards the Localization component's value to all listeners in the app context whenever that
 * component is added to an entity. Entities whose component has been removed again are filtered
 * out, so Execute only reads localization where it exists.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyLocalizationEventSystem : ReactiveSystem<AppEntity> {

	readonly IGroup<AppEntity> _listeners;
	readonly List<AppEntity> _entityBuffer;
	readonly List<IAnyLocalizationListener> _listenerBuffer;

	public AnyLocalizationEventSystem(Contexts contexts) : base(contexts.app) {
		_listeners = contexts.app.GetGroup(AppMatcher.AnyLocalizationListener);
		_entityBuffer = new List<AppEntity>();
		_listenerBuffer = new List<IAnyLocalizationListener>();
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
		return context.CreateCollector(AppMatcher.Localization.Added());
	}

	protected override bool Filter(AppEntity entity) {
		return entity.hasLocalization;
	}

	protected override void Execute(List<AppEntity> entities) {
		foreach (var e in entities) {
			// The component is fetched before the listener loops, and each listener receives its
			// value together with the entity.
			var component = e.localization;
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				_listenerBuffer.AddRange(listener.anyLocalizationListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyLocalization(e, component.value);
				}
			}
		}
	}
}
