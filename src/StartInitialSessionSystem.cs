/*
 * Opens the first session once all services are initialized, stamping SessionStart and reporting a
 * session start. SessionSystem ignores pause changes until this stamp exists.
 */
using System.Collections.Generic;
using Entitas;

public sealed class StartInitialSessionSystem : ReactiveSystem<AppEntity>
{
	private readonly Contexts _contexts;

	private static TrackingService TrackingService => TrackingService.Instance;
	private static TimeService TimeService => TimeService.Instance;

	public StartInitialSessionSystem(Contexts contexts) : base(contexts.app)
	{
		_contexts = contexts;
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
	{
		return context.CreateCollector(AppMatcher.AllServicesInitialized);
	}

	protected override bool Filter(AppEntity entity)
	{
		// This runs again only if the flag is removed and then set once more.
		return entity.areAllServicesInitialized;
	}

	protected override void Execute(List<AppEntity> entities)
	{
		_contexts.app.ReplaceSessionStart(TimeService.UtcNow);
		TrackingService.TrackSessionStart();
	}
}
