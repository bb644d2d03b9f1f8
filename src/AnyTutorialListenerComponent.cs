/*
 * Component carrying an entity's IAnyTutorialListener objects in a list that starts null until
 * assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyTutorialListenerComponent : IComponent {
  public List<IAnyTutorialListener> value;
}
