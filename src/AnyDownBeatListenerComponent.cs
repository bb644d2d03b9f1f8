/*
 * Component carrying an entity's list of IAnyDownBeatListener objects; the field defaults to null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyDownBeatListenerComponent : IComponent {
  public List<IAnyDownBeatListener> value;
}
