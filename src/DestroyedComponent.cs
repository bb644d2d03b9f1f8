/*
 * Adding it notifies Destroyed listeners such as UnityView, then cleanup destroys the entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Game, Event(EventTarget.Self, EventType.Added, 999), Cleanup(CleanupMode.DestroyEntity)]
public sealed class DestroyedComponent : IComponent
{
}
