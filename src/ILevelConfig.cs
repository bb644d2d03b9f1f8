/*
 * Declares, for Entitas code generation, a unique level config: empty and level colours, per-shape
 * colour sets, and the level texture sprites.
 */
using Entitas.CodeGeneration.Attributes;
using GameKit;
using UnityEngine;

[Config]
[Unique]
[ComponentName("LevelConfig")]
[ScriptableConfig]
public interface ILevelConfig
{
    [ConfigHeader("Texture Color Data")]
    Color EmptyColor { get; }
    Color LevelColor { get; }
    LevelColors[] ShapeColors { get; }

    [ConfigHeader("Levels")]
    Sprite[] LevelTextures { get; }
}
