/*
 * The view linked to a game entity, added once that view exists.
 */
using Entitas;

public sealed class ViewComponent : IComponent
{
	public IView Value;
}
