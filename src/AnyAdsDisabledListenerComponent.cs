/*
 * Component holding an entity's list of IAnyAdsDisabledListener objects; the list stays null until
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyAdsDisabledListenerComponent : IComponent {
  public List<IAnyAdsDisabledListener> value;
}
