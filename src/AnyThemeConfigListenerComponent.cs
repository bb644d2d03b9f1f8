/*
 * Component storing a list of IAnyThemeConfigListener objects; the field is null until it is set.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyThemeConfigListenerComponent : IComponent {
  public List<IAnyThemeConfigListener> value;
}
