/*
 * Component holding an entity's IAnyLevelFailedRemovedListener list; no list is created until code
 * assigns one.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyLevelFailedRemovedListenerComponent : IComponent {
  public List<IAnyLevelFailedRemovedListener> value;
}
