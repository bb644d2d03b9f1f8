/*
 * Unique flag marking the game as initialized; its event attribute generates listeners that are
 * told when it changes.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Event(EventTarget.Any), Unique, App]
public sealed class GameInitializedComponent : IComponent {
}
