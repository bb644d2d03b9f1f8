/// <summary>
/// Unique flag for the modal at the top of the stack. Adding or removing it notifies that entity's
/// own listeners.
/// </summary>
[Entitas.CodeGeneration.Attributes.Unique]
[Entitas.CodeGeneration.Attributes.Event(Entitas.CodeGeneration.Attributes.EventTarget.Self, Entitas.CodeGeneration.Attributes.EventType.Added)]
[Entitas.CodeGeneration.Attributes.Event(Entitas.CodeGeneration.Attributes.EventTarget.Self, Entitas.CodeGeneration.Attributes.EventType.Removed)]
public sealed class TopModalComponent : Entitas.IComponent { }
