/*
 * Raises the app-initialized flag once both the services-initialized flag and the scenes-preloaded
 * flag exist in the app context, in whichever order they arrive.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AppInitializedSystem : MultiReactiveSystem<AppEntity, Contexts>
{
    private readonly Contexts _contexts;
    
    public AppInitializedSystem(Contexts contexts) : base(contexts)
    {
        _contexts = contexts;
    }

    protected override ICollector[] GetTrigger(Contexts contexts)
    {
        // Adding either flag fills one of the collectors, so the check runs again each time one of
        // them arrives.
        return new ICollector[]
        {
            contexts.app.CreateCollector(AppMatcher.AllServicesInitialized),
            contexts.app.CreateCollector(AppMatcher.AllScenesPreloaded)
        };
    }

    protected override bool Filter(AppEntity entity)
    {
        // Checks the context, not the collected entity, so the first flag to arrive is filtered
        // out until the other exists.
        return _contexts.app.areAllServicesInitialized && _contexts.app.areAllScenesPreloaded;
    }

    protected override void Execute(List<AppEntity> entities)
    {
        _contexts.app.isAppInitialized = true;
    }
}
