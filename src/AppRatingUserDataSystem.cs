/*
 * Keeps the app-rated flag in step with PlayerPrefs. Initialize loads the stored value into the
 * context, and every later add or remove of the flag writes 1 or 0 back.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class AppRatingUserDataSystem : ReactiveSystem<AppEntity>, IInitializeSystem
{
    private readonly Contexts _contexts;

    private const string Key = "GameKit.AppRating.IsAppRated";

    public AppRatingUserDataSystem(Contexts contexts) : base(contexts.app)
    {
        _contexts = contexts;
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
    {
        return context.CreateCollector(
            AppMatcher.AppRated.AddedOrRemoved()
        );
    }

    /// <summary>
    /// Always true, because on removal the entity no longer has the flag and a check on it would
    /// drop the change.
    /// </summary>
    protected override bool Filter(AppEntity entity) => true;

    public void Initialize()
    {
        var isAppRated = PlayerPrefs.GetInt(Key, 0) == 1;
        // When the stored value is 1, this adds the flag and fills the collector, so the first
        // Execute writes the same value back.
        _contexts.app.isAppRated = isAppRated;
    }

    protected override void Execute(List<AppEntity> entities)
    {
        PlayerPrefs.SetInt(Key, _contexts.app.isAppRated ? 1 : 0);
    }
}
