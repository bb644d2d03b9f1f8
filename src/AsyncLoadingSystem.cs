/*
 * Creates the async-loading canvas view each time the async-loading flag is added to the app
 * context.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AsyncLoadingSystem : ReactiveSystem<AppEntity>
{
    private readonly Contexts _contexts;
    
    public AsyncLoadingSystem(Contexts contexts) : base(contexts.app)
    {
        _contexts = contexts;
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
    {
        return context.CreateCollector(
            AppMatcher.AsyncLoading
        );
    }

    protected override bool Filter(AppEntity entity)
    {
        // Rechecks the flag, because it may have been removed after being collected, and then no
        // view is created.
        return entity.isAsyncLoading;
    }

    protected override void Execute(List<AppEntity> entities)
    {
        _contexts.game.CreateAppCanvasView("AsyncLoading", true);
    }
}
