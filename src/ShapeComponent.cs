/*
 * Holds a shape's set of grid tile coordinates and raises a self event on change.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Event(EventTarget.Self)]
public sealed class ShapeComponent : IComponent
{
    public HashSet<Vector2Int> Tiles;
}
