/*
 * Component storing an entity's IAnyShowHintListener objects in a list that defaults to null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyShowHintListenerComponent : IComponent {
  public List<IAnyShowHintListener> value;
}
