/*
 * Component carrying a list of IAnyContinueWithGdprConsentListener objects for one entity; the
 * field starts null until assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyContinueWithGdprConsentListenerComponent : IComponent {
  public List<IAnyContinueWithGdprConsentListener> value;
}
