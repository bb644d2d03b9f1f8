/*
 * Component holding a list of IAnyOnBeatListener objects; the field defaults to null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyOnBeatListenerComponent : IComponent {
  public List<IAnyOnBeatListener> value;
}
