/*
 * Component that stores an entity's list of IAnyVibrationEnabledRemovedListener callbacks.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[DontGenerate(false)]
public sealed class AnyVibrationEnabledRemovedListenerComponent : IComponent {
    public List<IAnyVibrationEnabledRemovedListener> value;
}
