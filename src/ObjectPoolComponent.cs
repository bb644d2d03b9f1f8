/*
 * Pool of reusable views, found by asset name through the primary index.
 */
using DesperateDevs.Utils;
using Entitas;
using Entitas.CodeGeneration.Attributes;

public sealed class ObjectPoolComponent : IComponent
{
	[PrimaryEntityIndex] public string Id;
	public ObjectPool<IView> Value;
}
