/*
 * View under whose transform a newly created view is placed.
 */
using Entitas;

public sealed class ParentComponent : IComponent
{
	public IView Value;
}
