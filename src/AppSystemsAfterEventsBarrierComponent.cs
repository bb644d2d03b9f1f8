/*
 * Unique app-context holder for a single Systems instance.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class AppSystemsAfterEventsBarrierComponent : IComponent {
    public Systems Value;
}
