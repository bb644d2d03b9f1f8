/*
 * Keeps the muted flag in step with PlayerPrefs. Initialize restores it, and every later add or
 * remove writes 1 or 0 back.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class MutedUserDataSystem : 
    ReactiveSystem<AudioEntity>, 
    IInitializeSystem
{
    private readonly Contexts _contexts;
    
    private const string Key = "GameKit.Audio.Muted";

    public MutedUserDataSystem(Contexts contexts) : base(contexts.audio)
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
    /// Always true, so that removals, where the entity lacks the flag, are still saved.
    /// </summary>
    protected override bool Filter(AudioEntity entity) => true;

    public void Initialize()
    {
        // Only a stored 1 counts as muted, and a missing key reads as 0.
        var isMuted = PlayerPrefs.GetInt(Key, 0) == 1;
        _contexts.audio.isMuted = isMuted;
    }

    protected override void Execute(List<AudioEntity> entities)
    {
        PlayerPrefs.SetInt(Key, _contexts.audio.isMuted ? 1 : 0);
    }
}
