/*
 * Flag on a scene-loading entity that counts toward the initial preload.
 */
using UnityEngine;

[App]
public sealed class PreloadingComponent : Entitas.IComponent { }
