/*
 * Optional per-entity volume, used for one-shot playback; 1 when absent.
 */
using Entitas;

[Audio]
public sealed class VolumeComponent : IComponent
{
    public float Value;
}
