/*
 * Component storing an entity's IAnyLevelCompleteListener objects in a list that starts null until
 * set.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyLevelCompleteListenerComponent : IComponent {
  public List<IAnyLevelCompleteListener> value;
}
