/*
 * Unique flag marking the game entity whose view parents app-canvas views.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Unique]
public sealed class AppCanvasComponent : IComponent
{
}
