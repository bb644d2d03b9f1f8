using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public sealed class GameCanvasComponent : IComponent {}
