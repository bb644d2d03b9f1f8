using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public sealed class PatternCounterComponent : IComponent {
    public PatternCounter value;
}
