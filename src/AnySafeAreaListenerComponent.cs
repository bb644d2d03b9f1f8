/*
 * Component holding a list of IAnySafeAreaListener objects; the list reference is null until
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnySafeAreaListenerComponent : IComponent {
  public List<IAnySafeAreaListener> value;
}
