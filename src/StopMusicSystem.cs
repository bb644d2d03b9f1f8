/*
 * Stops the shared audio source when the unique music component is removed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class StopMusicSystem : ReactiveSystem<AudioEntity>
{
    private readonly Contexts _contexts;
    
    public StopMusicSystem(Contexts contexts) : base(contexts.audio)
    {
        _contexts = contexts;
    }

    protected override ICollector<AudioEntity> GetTrigger(
        IContext<AudioEntity> context)
    {
        return context.CreateCollector(
            AudioMatcher.Music.Removed()
        );
    }

    protected override bool Filter(AudioEntity entity)
    {
        // When music was set again before this runs, the stop is skipped, so the new music is not
        // cut off.
        return !entity.hasMusic;
    }

    protected override void Execute(List<AudioEntity> entities)
    {
        _contexts.audio.audioSource.Value.Stop();
    }
}
