/*
 * Component storing a list of IAnyRewardedVideoAvailableListener objects for one entity; the list
 * stays null until it is set.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyRewardedVideoAvailableListenerComponent : IComponent {
  public List<IAnyRewardedVideoAvailableListener> value;
}
