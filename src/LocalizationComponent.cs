using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique, Event(EventTarget.Any)]
public sealed class LocalizationComponent : IComponent {
    public Localization value;
}
