/*
 * Component carrying a list of IAnyLevelFailedListener objects for one entity; the field starts
 * null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyLevelFailedListenerComponent : IComponent {
  public List<IAnyLevelFailedListener> value;
}
