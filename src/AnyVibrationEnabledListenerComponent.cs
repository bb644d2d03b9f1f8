/*
 * Component storing a list of IAnyVibrationEnabledListener objects for one entity; the field
 * defaults to null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyVibrationEnabledListenerComponent : IComponent {
  public List<IAnyVibrationEnabledListener> value;
}
