/*
 * Broadcasts the DownBeat flag being set on audio entities to all registered listeners. Entities
 * collected when the flag is added pass Filter only if they are still flagged, then each one is
 * reported to every listener on every listener entity.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyDownBeatEventSystem : ReactiveSystem<AudioEntity> {

	readonly IGroup<AudioEntity> _listeners;
	readonly List<AudioEntity> _entityBuffer;
	readonly List<IAnyDownBeatListener> _listenerBuffer;

	public AnyDownBeatEventSystem(Contexts contexts) : base(contexts.audio) {
		_listeners = contexts.audio.GetGroup(AudioMatcher.AnyDownBeatListener);
		_entityBuffer = new List<AudioEntity>();
		_listenerBuffer = new List<IAnyDownBeatListener>();
	}

	protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context) {
		return context.CreateCollector(AudioMatcher.DownBeat.Added());
	}

	protected override bool Filter(AudioEntity entity) {
		return entity.isDownBeat;
	}

	protected override void Execute(List<AudioEntity> entities) {
		foreach (var e in entities) {
			// With two flagged entities and three listener entities holding one listener each,
			// this yields six callbacks.
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				_listenerBuffer.AddRange(listener.anyDownBeatListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyDownBeat(e);
				}
			}
		}
	}
}
