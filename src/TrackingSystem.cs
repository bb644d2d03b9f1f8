/*
 * Once all services are initialized, passes the app's GDPR consent value to the tracking service.
 */
using System.Collections.Generic;
using Entitas;

public sealed class TrackingSystem : ReactiveSystem<AppEntity>
{
	private readonly Contexts _contexts;

	private static TrackingService TrackingService => TrackingService.Instance;

	public TrackingSystem(Contexts contexts) : base(contexts.app)
	{
		_contexts = contexts;
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
	{
		return context.CreateCollector(AppMatcher.AllServicesInitialized);
	}

	protected override bool Filter(AppEntity entity)
	{
		return entity.areAllServicesInitialized;
	}

	protected override void Execute(List<AppEntity> entities)
	{
		// The unique continueWithGdprConsent component must already exist when the flag is added.
		TrackingService.SetGdprConsent(_contexts.app.continueWithGdprConsent.Value);
	}
}
