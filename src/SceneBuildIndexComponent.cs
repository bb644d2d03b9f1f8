/*
 * Build-settings index of the scene this app entity loads.
 */
using Entitas.CodeGeneration.Attributes;

[App]
public sealed class SceneBuildIndexComponent : Entitas.IComponent
{
    public int Value;
}
