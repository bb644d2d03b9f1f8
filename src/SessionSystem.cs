/*
 * Tracks session starts and ends from the app's paused flag. Pausing reports the whole seconds
 * elapsed since SessionStart; resuming stamps a new SessionStart and reports a start.
 */
using System.Collections.Generic;
using Entitas;

public sealed class SessionSystem : ReactiveSystem<AppEntity>
{
	private readonly Contexts _contexts;

	private static TrackingService TrackingService => TrackingService.Instance;
	private static TimeService TimeService => TimeService.Instance;

	public SessionSystem(Contexts contexts) : base(contexts.app)
	{
		_contexts = contexts;
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
	{
		return context.CreateCollector(AppMatcher.AppPaused.AddedOrRemoved());
	}

	protected override bool Filter(AppEntity entity)
	{
		// Pause changes are ignored before the first session starts and while an ad or a purchase
		// is in progress.
		return _contexts.app.hasSessionStart &&
			   !_contexts.app.isShowingAd &&
			   !_contexts.app.isPurchasing;
	}

	protected override void Execute(List<AppEntity> entities)
	{
		if(_contexts.app.isAppPaused)
		{
			// The cast truncates: a start at 10:00:00 and a pause at 10:01:30.7 report 90.
			var sessionLength = (int)(TimeService.UtcNow - _contexts.app.sessionStart.Value).TotalSeconds;
			TrackingService.TrackSessionEnd(sessionLength);
		}
		else
		{
			_contexts.app.ReplaceSessionStart(TimeService.UtcNow);
			TrackingService.TrackSessionStart();
		}
	}
}
