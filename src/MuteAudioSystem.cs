/*
 * Mirrors the unique muted flag onto the shared AudioSource's mute property whenever the flag is
 * added or removed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class MuteAudioSystem : ReactiveSystem<AudioEntity>
{
    private readonly Contexts _contexts;
    
    public MuteAudioSystem(Contexts contexts) : base(contexts.audio)
    {
        _contexts = contexts;
    }

    protected override ICollector<AudioEntity> GetTrigger(
        IContext<AudioEntity> context)
    {
        return context.CreateCollector(
            AudioMatcher.Muted.AddedOrRemoved()
        );
    }

    /// <summary>
    /// Always true, because on removal the entity has already lost the flag.
    /// </summary>
    protected override bool Filter(AudioEntity entity) => true;

    protected override void Execute(List<AudioEntity> entities)
    {
        // Reads the context flag, not the entity, and needs the unique audio source to exist.
        _contexts.audio.audioSource.Value.mute = _contexts.audio.isMuted;
    }
}
