/*
 * Component carrying a list of IAnyPauseRemovedListener objects for one entity; the field starts
 * null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyPauseRemovedListenerComponent : IComponent {
  public List<IAnyPauseRemovedListener> value;
}
