/*
 * Unique Entitas game flag; listeners fire when it is added (priority 2) or removed (priority 1).
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
[Event(EventTarget.Any, EventType.Added, 2), Event(EventTarget.Any, EventType.Removed, 1)]
public sealed class TutorialComponent : IComponent
{

}
