/*
 * Holds one BeatCounter as a component on Audio-context entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public sealed class BeatCounterComponent : IComponent {
    public BeatCounter value;
}
