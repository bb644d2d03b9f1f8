using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public sealed class HintComponent : IComponent {
    public Dictionary<int, HashSet<Vector2Int>> Value;
}
