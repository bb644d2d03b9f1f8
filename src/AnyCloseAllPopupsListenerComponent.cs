/*
 * Component storing an entity's IAnyCloseAllPopupsListener objects in a list that defaults to
 * null.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyCloseAllPopupsListenerComponent : IComponent {
  public List<IAnyCloseAllPopupsListener> value;
}
