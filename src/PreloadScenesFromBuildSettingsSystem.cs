/*
 * When an app entity gains GDPR consent and scenes are not yet all preloaded, starts additive
 * async loads for each build index from the scene config's start up to, but excluding, its end.
 * Each created entity is marked preloading so that AllScenesPreloadedSystem can track it.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine.SceneManagement;

public sealed class PreloadScenesFromBuildSettingsSystem : Entitas.ReactiveSystem<AppEntity>
{
    private readonly Contexts _contexts;

    public PreloadScenesFromBuildSettingsSystem(Contexts contexts) : base(contexts.app)
    {
        _contexts = contexts;
    }

    protected override Entitas.ICollector<AppEntity> GetTrigger(Entitas.IContext<AppEntity> context)
    {
        return context.CreateCollector(AppMatcher.ContinueWithGdprConsent);
    }

    protected override bool Filter(AppEntity entity)
    {
        return entity.hasContinueWithGdprConsent && !_contexts.app.areAllScenesPreloaded;
    }

    protected override void Execute(List<AppEntity> entities)
    {
        var sceneConfig = _contexts.config.scene;

        // StartIndex 1 and EndIndex 4 load build indexes 1, 2 and 3.
        for (int i = sceneConfig.StartIndex; i < sceneConfig.EndIndex; i++)
        {
            _contexts.app.LoadSceneAsync(i, LoadSceneMode.Additive).isPreloading = true;
        }
    }
}
