/*
 * Unique app list of open modals, oldest first and top modal last.
 */
using System.Collections.Generic;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class ModalStackComponent : Entitas.IComponent
{
    public List<GameEntity> Value;
}
