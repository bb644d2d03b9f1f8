/*
 * Component holding a list of IAnyGameInitializedListener objects; the list is null until it is
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyGameInitializedListenerComponent : IComponent {
  public List<IAnyGameInitializedListener> value;
}
