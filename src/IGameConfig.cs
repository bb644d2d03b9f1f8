/*
 * Declares, for Entitas code generation, a unique game config holding the number of undos a
 * rewarded video refills.
 */
using Entitas.CodeGeneration.Attributes;
using GameKit;

[Config]
[Unique]
[ComponentName("GameConfig")]
[ScriptableConfig]
public interface IGameConfig
{
    [ConfigHeader("Undo")]
    int UndoRefillCount { get; }
}
