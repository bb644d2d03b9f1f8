/*
 * Turns haptic request entities from the app context into at most one haptic per execution. Three
 * collectors gather selection, impact and notification requests, and the filter drops all of them
 * while vibration is disabled. Execute tries notification first, then impact, then selection, and
 * stops at the first kind that has a request. Within that kind it plays only the greatest enum
 * value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class TapticFeedbackSystem : MultiReactiveSystem<AppEntity, Contexts>
{
	private readonly Contexts _contexts;

	private static TapticFeedbackService TapticFeedbackService => TapticFeedbackService.Instance;

	public TapticFeedbackSystem(Contexts contexts) : base(contexts)
	{
		_contexts = contexts;
	}

	protected override ICollector[] GetTrigger(Contexts contexts)
	{
		return new ICollector[]
		{
			contexts.app.CreateCollector(AppMatcher.TapticSelectionFeedback),
			contexts.app.CreateCollector(AppMatcher.TapticImpactFeedback),
			contexts.app.CreateCollector(AppMatcher.TapticNotificationFeedback)
		};
	}

	protected override bool Filter(AppEntity entity)
	{
		return _contexts.app.isVibrationEnabled &&
			   (entity.hasTapticNotificationFeedback || entity.hasTapticImpactFeedback ||
				entity.isTapticSelectionFeedback);
	}

	protected override void Execute(List<AppEntity> entities)
	{
		// Example: an impact request and a selection request in the same batch play only the
		// impact.
		if(!Notification(entities))
		{
			if(!Impact(entities))
			{
				Selection(entities);
			}
		}
	}

	private bool Notification(List<AppEntity> entities)
	{
		var strongest = NotificationFeedback.None;

		foreach(var entity in entities)
		{
			if(entity.hasTapticNotificationFeedback)
			{
				var feedback = entity.tapticNotificationFeedback.Value;

				// Larger enum values win; None is the floor, so a batch holding only None values
				// plays nothing.
				if(feedback > strongest)
				{
					strongest = feedback;
				}
			}
		}

		if(strongest != NotificationFeedback.None)
		{
			TapticFeedbackService.Notification(strongest);
			return true;
		}

		return false;
	}

	private bool Impact(List<AppEntity> entities)
	{
		var strongest = ImpactFeedback.None;

		foreach(var entity in entities)
		{
			if(entity.hasTapticImpactFeedback)
			{
				var feedback = entity.tapticImpactFeedback.Value;

				if(feedback > strongest)
				{
					strongest = feedback;
				}
			}
		}

		if(strongest != ImpactFeedback.None)
		{
			TapticFeedbackService.Impact(strongest);
			return true;
		}

		return false;
	}

	private void Selection(List<AppEntity> entities)
	{
		foreach(var entity in entities)
		{
			if(entity.isTapticSelectionFeedback)
			{
				// Several selection requests collapse into a single call.
				TapticFeedbackService.Selection();
				break;
			}
		}
	}
}
