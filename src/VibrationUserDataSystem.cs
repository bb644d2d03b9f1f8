/*
 * Saves the vibration flag to PlayerPrefs whenever it is added or removed, and restores it at
 * initialization, defaulting to enabled when nothing is stored.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class VibrationUserDataSystem : ReactiveSystem<AppEntity>, IInitializeSystem
{
	private readonly Contexts _contexts;
	private const string Key = "GameKit.Vibration.Enabled";

	public VibrationUserDataSystem(Contexts contexts) : base(contexts.app)
	{
		_contexts = contexts;
	}

	protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context)
	{
		return context.CreateCollector(AppMatcher.VibrationEnabled.AddedOrRemoved());
	}

	protected override bool Filter(AppEntity entity)
	{
		// A removal leaves the collected entity without the flag, so filtering on the flag would
		// skip that save; Execute reads the context instead.
		return true;
	}

	public void Initialize()
	{
		var vibrationEnabled = PlayerPrefs.GetInt(Key, 1) == 1;
		_contexts.app.isVibrationEnabled = vibrationEnabled;
	}

	protected override void Execute(List<AppEntity> entities)
	{
		PlayerPrefs.SetInt(Key, _contexts.app.isVibrationEnabled ? 1 : 0);
	}
}
