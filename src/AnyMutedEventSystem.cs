/*
 * Tells every registered listener when an audio entity gains the Muted flag. Filter drops entities
 * that were unmuted again before the system ran, and Execute calls each listener on each
 * listener-group entity once per remaining entity.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyMutedEventSystem : ReactiveSystem<AudioEntity> {

	readonly IGroup<AudioEntity> _listeners;
	readonly List<AudioEntity> _entityBuffer;
	readonly List<IAnyMutedListener> _listenerBuffer;

	public AnyMutedEventSystem(Contexts contexts) : base(contexts.audio) {
		_listeners = contexts.audio.GetGroup(AudioMatcher.AnyMutedListener);
		_entityBuffer = new List<AudioEntity>();
		_listenerBuffer = new List<IAnyMutedListener>();
	}

	protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context) {
		return context.CreateCollector(AudioMatcher.Muted.Added());
	}

	protected override bool Filter(AudioEntity entity) {
		return entity.isMuted;
	}

	protected override void Execute(List<AudioEntity> entities) {
		foreach (var e in entities) {
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// Listeners are copied first so a callback may change the stored list without
				// affecting this pass.
				_listenerBuffer.AddRange(listener.anyMutedListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyMuted(e);
				}
			}
		}
	}
}
