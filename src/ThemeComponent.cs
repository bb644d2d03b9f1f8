/*
 * Theme config registered in the app context, found by Id through the primary index.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App]
public sealed class ThemeComponent : IComponent
{
	[PrimaryEntityIndex] public string Id;
	public IThemeConfig Value;
}
