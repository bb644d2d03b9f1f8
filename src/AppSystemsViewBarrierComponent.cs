/*
 * Unique app-context holder for a single Systems instance.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class AppSystemsViewBarrierComponent : IComponent {
    public Systems Value;
}
