/*
 * Component holding a list of IAnyAllServicesInitializedListener objects for one entity; the list
 * defaults to null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyAllServicesInitializedListenerComponent : IComponent {
  public List<IAnyAllServicesInitializedListener> value;
}
