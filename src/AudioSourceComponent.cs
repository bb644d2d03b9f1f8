/*
 * The single AudioSource that the mute, music and one-shot systems all drive.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Audio, Unique]
public sealed class AudioSourceComponent : IComponent
{
    public AudioSource Value;
}
