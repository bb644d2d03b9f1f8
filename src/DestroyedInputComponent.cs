using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Event(EventTarget.Self), Cleanup(CleanupMode.DestroyEntity)]
public sealed class DestroyedInputComponent : IComponent {}
