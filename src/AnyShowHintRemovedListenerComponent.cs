/*
 * Component carrying a list of IAnyShowHintRemovedListener objects for one entity; the field
 * starts null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyShowHintRemovedListenerComponent : IComponent {
  public List<IAnyShowHintRemovedListener> value;
}
