/*
 * Component holding an entity's IAnyProgressListener list; no list exists until code assigns one.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyProgressListenerComponent : IComponent {
  public List<IAnyProgressListener> value;
}
