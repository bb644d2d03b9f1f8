/*
 * Unique app-context flag component with no data; its presence alone marks the state.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class ShowingAdComponent : IComponent {}
