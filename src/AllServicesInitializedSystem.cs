/*
 * Raises the unique all-services-initialized flag when no app entity carries a
 * pending-initialization marker. It checks once at startup and again whenever a marker is removed,
 * so with nothing pending at startup the flag is set immediately.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AllServicesInitializedSystem : ReactiveSystem<AppEntity>, IInitializeSystem
{
    private readonly Contexts _contexts;
    private readonly IGroup<AppEntity> _pending;

    public AllServicesInitializedSystem(Contexts contexts) : base(contexts.app)
    {
        _contexts = contexts;
        _pending = contexts.app.GetGroup(AppMatcher.PendingInitialization);
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
    {
        return context.CreateCollector(AppMatcher.PendingInitialization.Removed());
    }

    protected override bool Filter(AppEntity entity)
    {
        // Skips entities whose marker was added back before this system ran.
        return !entity.hasPendingInitialization;
    }

    public void Initialize()
    {
        CheckAllServicesInitialized();
    }

    protected override void Execute(List<AppEntity> entities)
    {
        CheckAllServicesInitialized();
    }

    private void CheckAllServicesInitialized()
    {
        if (_pending.count == 0)
        {
            _contexts.app.areAllServicesInitialized = true;
        }
    }
}
