using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game, Unique, Event(EventTarget.Self)]
public sealed class LevelShapeComponent : IComponent {
    public HashSet<Vector2Int> Tiles;
}
