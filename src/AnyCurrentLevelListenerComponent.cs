/*
 * Component holding an entity's IAnyCurrentLevelListener list; no list exists until one is
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyCurrentLevelListenerComponent : IComponent {
  public List<IAnyCurrentLevelListener> value;
}
