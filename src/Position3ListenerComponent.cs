/*
 * Component that stores an entity's list of IPosition3Listener callbacks.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[DontGenerate(false)]
public sealed class Position3ListenerComponent : IComponent {
    public List<IPosition3Listener> value;
}
