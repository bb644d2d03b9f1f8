/*
 * Unique view config holding the classic and the regular shape colour arrays.
 */
using Entitas.CodeGeneration.Attributes;
using GameKit;
using UnityEngine;

[Config]
[Unique]
[ComponentName("ViewConfig")]
[ScriptableConfig]
public interface IViewConfig
{
    [ConfigHeader("Shape")]
    Color[] ClassicShapeColors { get; }
    Color[] ShapeColors { get; }
}
