/*
 * Component carrying an entity's list of IAnyAsyncLoadingRemovedListener objects; the field is
 * null until some code assigns it.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyAsyncLoadingRemovedListenerComponent : IComponent {
  public List<IAnyAsyncLoadingRemovedListener> value;
}
