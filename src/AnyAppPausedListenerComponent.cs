/*
 * Component carrying a list of IAnyAppPausedListener objects; the field is null until it is
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyAppPausedListenerComponent : IComponent {
  public List<IAnyAppPausedListener> value;
}
