/*
 * Per-entity one-shot clip request, removed during cleanup after it is handled.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Audio]
[Cleanup(CleanupMode.RemoveComponent)]
public sealed class AudioComponent : IComponent
{
    public AudioClip Value;
}
