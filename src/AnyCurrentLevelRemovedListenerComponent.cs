/*
 * Component storing a list of IAnyCurrentLevelRemovedListener objects for one entity; the list
 * stays null until code sets it.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyCurrentLevelRemovedListenerComponent : IComponent {
  public List<IAnyCurrentLevelRemovedListener> value;
}
