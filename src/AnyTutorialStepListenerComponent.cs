/*
 * Component storing an entity's IAnyTutorialStepListener list; the field stays null until code
 * assigns it.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyTutorialStepListenerComponent : IComponent {
  public List<IAnyTutorialStepListener> value;
}
