/*
 * Component holding an entity's IAnyUpBeatListener objects; the list starts null until set.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyUpBeatListenerComponent : IComponent {
  public List<IAnyUpBeatListener> value;
}
