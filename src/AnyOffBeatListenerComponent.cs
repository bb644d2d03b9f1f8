/*
 * Component carrying an entity's IAnyOffBeatListener list, which stays null until assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyOffBeatListenerComponent : IComponent {
  public List<IAnyOffBeatListener> value;
}
