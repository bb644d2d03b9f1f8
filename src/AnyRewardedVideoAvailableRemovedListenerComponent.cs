/*
 * Component carrying an entity's IAnyRewardedVideoAvailableRemovedListener objects in a list; the
 * field is null until something assigns it.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyRewardedVideoAvailableRemovedListenerComponent : IComponent {
  public List<IAnyRewardedVideoAvailableRemovedListener> value;
}
