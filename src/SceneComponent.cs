/*
 * Loaded Unity scene, added once its async load completes.
 */
using UnityEngine.SceneManagement;

[App]
public sealed class SceneComponent : Entitas.IComponent
{
    public Scene Value;
}
