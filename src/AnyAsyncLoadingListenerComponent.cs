/*
 * Component storing a list of IAnyAsyncLoadingListener objects for one entity; it starts null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyAsyncLoadingListenerComponent : IComponent {
  public List<IAnyAsyncLoadingListener> value;
}
