/*
 * Informs every registered listener when the RewardedVideoAvailable flag is cleared from an app
 * entity. Since the trigger is the removal, Filter requires the flag to remain absent at
 * execution, and an entity whose flag returns in between is skipped.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyRewardedVideoAvailableRemovedEventSystem : ReactiveSystem<AppEntity> {

	readonly IGroup<AppEntity> _listeners;
	readonly List<AppEntity> _entityBuffer;
	readonly List<IAnyRewardedVideoAvailableRemovedListener> _listenerBuffer;

	public AnyRewardedVideoAvailableRemovedEventSystem(Contexts contexts) : base(contexts.app) {
		_listeners = contexts.app.GetGroup(AppMatcher.AnyRewardedVideoAvailableRemovedListener);
		_entityBuffer = new List<AppEntity>();
		_listenerBuffer = new List<IAnyRewardedVideoAvailableRemovedListener>();
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
		return context.CreateCollector(AppMatcher.RewardedVideoAvailable.Removed());
	}

	protected override bool Filter(AppEntity entity) {
		return !entity.isRewardedVideoAvailable;
	}

	protected override void Execute(List<AppEntity> entities) {
		foreach (var e in entities) {
			// Two cleared entities and one listener entity with three listeners produce six
			// callbacks.
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// The copy keeps this iteration unaffected by list changes made in callbacks.
				_listenerBuffer.AddRange(listener.anyRewardedVideoAvailableRemovedListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyRewardedVideoAvailableRemoved(e);
				}
			}
		}
	}
}
