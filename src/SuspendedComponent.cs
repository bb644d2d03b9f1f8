/// <summary>
/// Flag for a modal covered by a newer top modal.
/// </summary>
public sealed class SuspendedComponent : Entitas.IComponent { }
