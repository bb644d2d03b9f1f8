/*
 * Component storing an entity's IAnyPauseListener objects; the list is null until assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyPauseListenerComponent : IComponent {
  public List<IAnyPauseListener> value;
}
