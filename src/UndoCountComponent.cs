/*
 * Single game-wide undo count; its Any event lets listeners hear each time the count is added or
 * replaced.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique, Event(EventTarget.Any)]
public sealed class UndoCountComponent : IComponent {
    public int Value;
}
