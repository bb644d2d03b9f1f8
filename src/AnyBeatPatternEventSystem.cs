/*
 * Works on the audio context rather than the app context. When the BeatPattern flag is added to an
 * audio entity, that entity is passed to every IAnyBeatPatternListener stored on audio listener
 * entities.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyBeatPatternEventSystem : ReactiveSystem<AudioEntity> {

    readonly IGroup<AudioEntity> _listeners;
    readonly List<AudioEntity> _entityBuffer;
    readonly List<IAnyBeatPatternListener> _listenerBuffer;

    public AnyBeatPatternEventSystem(Contexts contexts) : base(contexts.audio) {
        _listeners = contexts.audio.GetGroup(AudioMatcher.AnyBeatPatternListener);
        _entityBuffer = new List<AudioEntity>();
        _listenerBuffer = new List<IAnyBeatPatternListener>();
    }

    protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context) {
        return context.CreateCollector(AudioMatcher.BeatPattern.Added());
    }

    protected override bool Filter(AudioEntity entity) {
        // Drops entities whose flag was removed after collection but before this run.
        return entity.isBeatPattern;
    }

    protected override void Execute(List<AudioEntity> entities) {
        foreach (var entity in entities) {
            // A group snapshot in a reused buffer keeps iteration stable if callbacks create or
            // destroy listener entities.
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyBeatPatternListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyBeatPattern(entity);
                }
            }
        }
    }
}
