/*
 * Component carrying a list of IAnyUndoCountListener objects; the list reference is null until
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyUndoCountListenerComponent : IComponent {
  public List<IAnyUndoCountListener> value;
}
