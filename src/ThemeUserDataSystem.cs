/*
 * Persists the theme id in PlayerPrefs. Initialize loads the stored id, defaulting to Default, and
 * sets the matching app theme as the unique ThemeConfig. Each time ThemeConfig is added or
 * replaced, the config theme's Id is written back.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class ThemeUserDataSystem : ReactiveSystem<ConfigEntity>, IInitializeSystem
{
	private readonly Contexts _contexts;
	private const string Key = "GameKit.Theme.Id";

	public ThemeUserDataSystem(Contexts contexts) : base(contexts.config)
	{
		_contexts = contexts;
	}

	protected override ICollector<ConfigEntity> GetTrigger(IContext<ConfigEntity> context)
	{
		return context.CreateCollector(ConfigMatcher.ThemeConfig);
	}

	protected override bool Filter(ConfigEntity entity)
	{
		return entity.hasThemeConfig;
	}

	public void Initialize()
	{
		var id = PlayerPrefs.GetString(Key, "Default");
		// A theme entity with the stored id must already exist in the app context.
		var theme = _contexts.app.GetEntityWithTheme(id).theme.Value;

		_contexts.config.SetThemeConfig(theme);
	}

	protected override void Execute(List<ConfigEntity> entities)
	{
		PlayerPrefs.SetString(Key, _contexts.config.theme.Id);
	}
}
