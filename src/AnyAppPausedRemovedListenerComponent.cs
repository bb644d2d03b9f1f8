/*
 * Component holding an entity's IAnyAppPausedRemovedListener list; no list is created until code
 * assigns one.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyAppPausedRemovedListenerComponent : IComponent {
  public List<IAnyAppPausedRemovedListener> value;
}
