/*
 * Flag: the view is taken from and returned to its asset's pool.
 */
using Entitas;

public sealed class PooledComponent : IComponent
{
}
