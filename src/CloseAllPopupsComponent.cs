/*
 * Unique game flag that notifies any-listeners when set and is destroyed at cleanup.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
[Event(EventTarget.Any)]
[Cleanup(CleanupMode.DestroyEntity)]
public sealed class CloseAllPopupsComponent : IComponent
{
}
