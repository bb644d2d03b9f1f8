/*
 * Flag on game entities; its three Event attributes ask the Entitas generator for listeners on the
 * flag being added to that entity, added anywhere, and removed anywhere.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Event(EventTarget.Self), Event(EventTarget.Any), Event(EventTarget.Any, EventType.Removed)]
public sealed class ShowHintComponent : IComponent {}
