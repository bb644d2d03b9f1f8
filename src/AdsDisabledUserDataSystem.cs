/*
 * Keeps the ads-disabled flag in step with PlayerPrefs. Initialize loads the stored integer into
 * the flag. After that, each addition or removal of the flag writes it back as 1 or 0.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class AdsDisabledUserDataSystem : ReactiveSystem<AppEntity>, IInitializeSystem
{
    const string Key = "GameKit.Ads.AreAdsDisabled";
    readonly Contexts _contexts;

    public AdsDisabledUserDataSystem(Contexts contexts) : base(contexts.app)
    {
        _contexts = contexts;
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
    {
        return context.CreateCollector(AppMatcher.AdsDisabled.AddedOrRemoved());
    }

    protected override bool Filter(AppEntity entity)
    {
        return true;
    }

    public void Initialize()
    {
        // A missing key or any stored value other than 1 means ads stay enabled.
        var adsDisabled = PlayerPrefs.GetInt(Key, 0) == 1;
        _contexts.app.areAdsDisabled = adsDisabled;
    }

    protected override void Execute(List<AppEntity> entities)
    {
        // This reads the current flag rather than the collected entities, so several toggles in
        // one frame end in a single write of the final state.
        PlayerPrefs.SetInt(Key, _contexts.app.areAdsDisabled
            ? 1
            : 0);
    }
}
