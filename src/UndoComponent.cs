/*
 * Flag on input entities that requests an undo; it carries no data.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public sealed class UndoComponent : IComponent {}
