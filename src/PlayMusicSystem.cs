/*
 * Starts the unique music clip on the shared audio source whenever the music is set or replaced.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayMusicSystem : ReactiveSystem<AudioEntity>
{
    private readonly Contexts _contexts;
    
    public PlayMusicSystem(Contexts contexts) : base(contexts.audio)
    {
        _contexts = contexts;
    }

    protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context)
    {
        return context.CreateCollector(AudioMatcher.Music);
    }

    protected override bool Filter(AudioEntity entity)
    {
        // Rechecks, because the music may have been removed after it was collected.
        return entity.hasMusic;
    }

    protected override void Execute(List<AudioEntity> entities)
    {
        var audioClip = _contexts.audio.music.Value;
        // Unity's bool conversion skips a null or destroyed clip and leaves the source as it was.
        if (audioClip) {
            var audioSource = _contexts.audio.audioSource.Value;
            audioSource.clip = audioClip;
            // Play restarts from the start, even when the same clip is already playing.
            audioSource.Play();
        }
    }
}
