/*
 * Reports the Muted flag being cleared from audio entities to all registered listeners. Because
 * the trigger is the removal, Filter keeps only entities that are still unmuted at execution, so
 * muting again in between suppresses the callback.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyMutedRemovedEventSystem : ReactiveSystem<AudioEntity> {

	readonly IGroup<AudioEntity> _listeners;
	readonly List<AudioEntity> _entityBuffer;
	readonly List<IAnyMutedRemovedListener> _listenerBuffer;

	public AnyMutedRemovedEventSystem(Contexts contexts) : base(contexts.audio) {
		_listeners = contexts.audio.GetGroup(AudioMatcher.AnyMutedRemovedListener);
		_entityBuffer = new List<AudioEntity>();
		_listenerBuffer = new List<IAnyMutedRemovedListener>();
	}

	protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context) {
		return context.CreateCollector(AudioMatcher.Muted.Removed());
	}

	protected override bool Filter(AudioEntity entity) {
		return !entity.isMuted;
	}

	protected override void Execute(List<AudioEntity> entities) {
		foreach (var e in entities) {
			// For one unmuted entity and two listener entities with two listeners each, four
			// callbacks occur.
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				_listenerBuffer.AddRange(listener.anyMutedRemovedListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyMutedRemoved(e);
				}
			}
		}
	}
}
