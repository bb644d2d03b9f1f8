/// <summary>
/// Game entity flag whose addition or removal drives the modal stack.
/// </summary>
public sealed class ModalComponent : Entitas.IComponent { }
