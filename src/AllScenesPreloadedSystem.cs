/*
 * Clears the preloading flag on each preloading app entity that gains its loaded Scene. Once the
 * preloading group is empty, it raises the unique all-scenes-preloaded flag, and after that it
 * ignores further scenes.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AllScenesPreloadedSystem : ReactiveSystem<AppEntity>
{
    private readonly Contexts _contexts;
    private readonly IGroup<AppEntity> _preloading;

    public AllScenesPreloadedSystem(Contexts contexts) : base(contexts.app)
    {
        _contexts = contexts;
        _preloading = contexts.app.GetGroup(AppMatcher.Preloading);
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
    {
        return context.CreateCollector(AppMatcher.Scene);
    }

    protected override bool Filter(AppEntity entity)
    {
        return entity.hasScene && entity.isPreloading && !_contexts.app.areAllScenesPreloaded;
    }

    protected override void Execute(List<AppEntity> entities)
    {
        foreach (var entity in entities)
            entity.isPreloading = false;

        // This is checked after the flags are cleared, so the last scene to finish loading is the
        // one that raises the flag.
        if (_preloading.count == 0)
            _contexts.app.areAllScenesPreloaded = true;
    }
}
