/*
 * Marks an app entity awaiting initialization, uniquely indexed by its Value object.
 */
using Entitas.CodeGeneration.Attributes;

[App]
public sealed class PendingInitializationComponent : Entitas.IComponent
{
    [PrimaryEntityIndex]
    public object Value;
}
