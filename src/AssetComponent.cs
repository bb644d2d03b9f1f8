/*
 * Prefab resource name; adding it triggers view creation and names the view.
 */
using Entitas;

public sealed class AssetComponent : IComponent
{
	public string Value;
}
