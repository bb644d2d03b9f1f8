/*
 * Unique music clip. Setting it starts playback and removing it stops the shared source.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Audio, Unique]
public sealed class MusicComponent : IComponent
{
    public AudioClip Value;
}
