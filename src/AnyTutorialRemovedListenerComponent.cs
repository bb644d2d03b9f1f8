/*
 * Component holding a list of IAnyTutorialRemovedListener objects for one entity; the list
 * defaults to null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyTutorialRemovedListenerComponent : IComponent {
  public List<IAnyTutorialRemovedListener> value;
}
