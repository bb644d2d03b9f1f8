/*
 * Delivers the Progress value of app entities to every registered listener whenever that component
 * is added. Filter drops entities that lost it before execution, so the progress read below only
 * happens where the component exists.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyProgressEventSystem : ReactiveSystem<AppEntity> {

	readonly IGroup<AppEntity> _listeners;
	readonly List<AppEntity> _entityBuffer;
	readonly List<IAnyProgressListener> _listenerBuffer;

	public AnyProgressEventSystem(Contexts contexts) : base(contexts.app) {
		_listeners = contexts.app.GetGroup(AppMatcher.AnyProgressListener);
		_entityBuffer = new List<AppEntity>();
		_listenerBuffer = new List<IAnyProgressListener>();
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
		return context.CreateCollector(AppMatcher.Progress.Added());
	}

	protected override bool Filter(AppEntity entity) {
		return entity.hasProgress;
	}

	protected override void Execute(List<AppEntity> entities) {
		foreach (var e in entities) {
			// The component is read once per entity, so all listeners receive the same Value
			// alongside the entity.
			var component = e.progress;
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				_listenerBuffer.AddRange(listener.anyProgressListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyProgress(e, component.Value);
				}
			}
		}
	}
}
