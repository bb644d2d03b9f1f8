/*
 * Notifies all registered listeners whenever an audio entity gains the OnBeat flag. Filter
 * discards entities whose flag was cleared before execution, and the rest are reported in
 * collection order to every listener on every listener entity.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyOnBeatEventSystem : ReactiveSystem<AudioEntity> {

	readonly IGroup<AudioEntity> _listeners;
	readonly List<AudioEntity> _entityBuffer;
	readonly List<IAnyOnBeatListener> _listenerBuffer;

	public AnyOnBeatEventSystem(Contexts contexts) : base(contexts.audio) {
		_listeners = contexts.audio.GetGroup(AudioMatcher.AnyOnBeatListener);
		_entityBuffer = new List<AudioEntity>();
		_listenerBuffer = new List<IAnyOnBeatListener>();
	}

	protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context) {
		return context.CreateCollector(AudioMatcher.OnBeat.Added());
	}

	protected override bool Filter(AudioEntity entity) {
		return entity.isOnBeat;
	}

	protected override void Execute(List<AudioEntity> entities) {
		foreach (var e in entities) {
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// A copy is iterated so that listener list edits made inside OnAnyOnBeat leave
				// this pass unchanged.
				_listenerBuffer.AddRange(listener.anyOnBeatListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyOnBeat(e);
				}
			}
		}
	}
}
