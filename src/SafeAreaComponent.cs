/*
 * Unique safe-area insets, in whole pixels, from each screen edge.
 */
using Entitas.CodeGeneration.Attributes;

[App, Unique, Event(EventTarget.Any)]
public sealed class SafeAreaComponent : Entitas.IComponent
{
    public int Top;
    public int Bottom;
    public int Left;
    public int Right;
}
