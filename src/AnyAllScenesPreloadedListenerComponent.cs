/*
 * Component carrying an entity's IAnyAllScenesPreloadedListener list; no list exists until one is
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyAllScenesPreloadedListenerComponent : IComponent {
  public List<IAnyAllScenesPreloadedListener> value;
}
