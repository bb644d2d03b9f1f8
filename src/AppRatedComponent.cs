/*
 * Unique app flag with no events, saved to and restored from PlayerPrefs.
 */
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class AppRatedComponent : Entitas.IComponent {}
