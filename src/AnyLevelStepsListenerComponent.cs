/*
 * Component storing a list of IAnyLevelStepsListener objects; the list reference is null until
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyLevelStepsListenerComponent : IComponent {
  public List<IAnyLevelStepsListener> value;
}
