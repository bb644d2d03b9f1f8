using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class PurchasingComponent : IComponent {}
