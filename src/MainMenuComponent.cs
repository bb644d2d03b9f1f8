/*
 * Unique flag marking the entity that holds the main menu view.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Unique]
public sealed class MainMenuComponent : IComponent
{
}
