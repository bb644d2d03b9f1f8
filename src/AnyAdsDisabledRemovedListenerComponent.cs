/*
 * Component storing a list of IAnyAdsDisabledRemovedListener objects; the field starts null until
 * code assigns it.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyAdsDisabledRemovedListenerComponent : IComponent {
  public List<IAnyAdsDisabledRemovedListener> value;
}
