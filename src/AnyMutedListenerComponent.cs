/*
 * Component holding a list of IAnyMutedListener objects; the field is null until assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyMutedListenerComponent : IComponent {
  public List<IAnyMutedListener> value;
}
