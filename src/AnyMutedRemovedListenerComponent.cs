/*
 * Component storing an entity's list of IAnyMutedRemovedListener objects; the list starts null
 * until set.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyMutedRemovedListenerComponent : IComponent {
  public List<IAnyMutedRemovedListener> value;
}
