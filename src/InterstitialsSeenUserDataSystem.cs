/*
 * Keeps the interstitials-seen count in step with PlayerPrefs. Initialize loads the count into the
 * context, and each set or replacement of the count is written back.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class InterstitialsSeenUserDataSystem : ReactiveSystem<AppEntity>, IInitializeSystem
{
    private readonly Contexts _contexts;
    
    private const string Key = "GameKit.Ads.InterstitialsSeen";
    
    public InterstitialsSeenUserDataSystem(Contexts contexts)
        : base(contexts.app)
    {
        _contexts = contexts;
    }

    protected override ICollector<AppEntity> GetTrigger(
        IContext<AppEntity> context)
    {
        return context.CreateCollector(AppMatcher.InterstitialsSeen);
    }

    protected override bool Filter(AppEntity entity)
    {
        // Skips entities whose count was removed before this system ran.
        return entity.hasInterstitialsSeen;
    }

    public void Initialize()
    {
        // Defaults to 0 when nothing has been stored yet.
        var interstitialsSeen = PlayerPrefs.GetInt(Key, 0);
        // Setting the count fills the collector, so the first Execute writes the loaded value
        // straight back.
        _contexts.app.SetInterstitialsSeen(interstitialsSeen);
    }

    protected override void Execute(List<AppEntity> entities)
    {
        PlayerPrefs.SetInt(Key, _contexts.app.interstitialsSeen.Value);
    }
}
