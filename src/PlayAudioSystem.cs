/*
 * Plays each requested one-shot clip on the shared audio source unless audio is muted. It uses the
 * entity's volume when the entity has one.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public sealed class PlayAudioSystem : ReactiveSystem<AudioEntity>
{
    private readonly Contexts _contexts;
    
    /// <summary>
    /// Lets a clip requested by several entities in one batch play only once. It is cleared after
    /// each batch.
    /// </summary>
    private readonly HashSet<AudioClip> _alreadyPlayed = new HashSet<AudioClip>();
    
    public PlayAudioSystem(Contexts contexts) : base(contexts.audio)
    {
        _contexts = contexts;
    }

    protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context)
    {
        return context.CreateCollector(
            AudioMatcher.Audio
        );
    }

    protected override bool Filter(AudioEntity entity)
    {
        // Requests that fail while muted are discarded, not deferred.
        return entity.hasAudio && !_contexts.audio.isMuted;
    }

    protected override void Execute(List<AudioEntity> entities)
    {
        var audioSource = _contexts.audio.audioSource.Value;
        
        foreach (var entity in entities) {
            var audioClip = entity.audio.Value;
            if (_alreadyPlayed.Add(audioClip)) {
                // Volume defaults to 1 when the entity has no volume component.
                audioSource.PlayOneShot(audioClip, entity.hasVolume ? entity.volume.Value : 1);
            }
        }

        _alreadyPlayed.Clear();
    }
}
