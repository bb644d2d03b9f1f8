/*
 * Announces to every registered listener that an app entity has gained the RewardedVideoAvailable
 * flag. The reactive base collects additions, Filter discards entities whose flag was removed
 * before execution, and Execute calls each listener on each listener-group entity for every
 * remaining entity.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyRewardedVideoAvailableEventSystem : ReactiveSystem<AppEntity> {

	readonly IGroup<AppEntity> _listeners;
	readonly List<AppEntity> _entityBuffer;
	readonly List<IAnyRewardedVideoAvailableListener> _listenerBuffer;

	public AnyRewardedVideoAvailableEventSystem(Contexts contexts) : base(contexts.app) {
		_listeners = contexts.app.GetGroup(AppMatcher.AnyRewardedVideoAvailableListener);
		_entityBuffer = new List<AppEntity>();
		_listenerBuffer = new List<IAnyRewardedVideoAvailableListener>();
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
		return context.CreateCollector(AppMatcher.RewardedVideoAvailable.Added());
	}

	protected override bool Filter(AppEntity entity) {
		return entity.isRewardedVideoAvailable;
	}

	protected override void Execute(List<AppEntity> entities) {
		foreach (var e in entities) {
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// The listener list is copied first so callbacks may change it without disturbing
				// this iteration.
				_listenerBuffer.AddRange(listener.anyRewardedVideoAvailableListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyRewardedVideoAvailable(e);
				}
			}
		}
	}
}
