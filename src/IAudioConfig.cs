/*
 * Declares, for Entitas code generation, a unique config holding the sweep, impact and
 * level-complete audio clips.
 */
using Entitas.CodeGeneration.Attributes;
using GameKit;
using UnityEngine;

[Config]
[Unique]
[ComponentName("AudioConfig")]
[ScriptableConfig]
public interface IAudioConfig
{
    AudioClip Sweep { get; }
    AudioClip Impact { get; }
    AudioClip LevelComplete { get; }
    AudioClip LevelCompleteInitial { get; }
}
