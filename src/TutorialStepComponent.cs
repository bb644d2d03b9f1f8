/*
 * Unique Entitas game component holding the current tutorial step; listeners fire on add with
 * priority 3.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
[Event(EventTarget.Any, EventType.Added, 3)]
public sealed class TutorialStepComponent : IComponent
{
    public int Value;
}
