/*
 * Component holding an entity's IAnyStartLevelListener list; no list is created until code assigns
 * one.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyStartLevelListenerComponent : IComponent {
  public List<IAnyStartLevelListener> value;
}
