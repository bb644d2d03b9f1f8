/*
 * Component carrying an entity's IAnyLocalizationListener objects in a list that defaults to null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyLocalizationListenerComponent : IComponent {
  public List<IAnyLocalizationListener> value;
}
