/*
 * Component holding a list of IAnyBeatPatternListener objects; the list reference is null until
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyBeatPatternListenerComponent : IComponent {
  public List<IAnyBeatPatternListener> value;
}
