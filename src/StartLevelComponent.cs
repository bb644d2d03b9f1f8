/*
 * Input request to start level Value, with IsRestart marking a retry. StartLevelSystem plays only
 * the last request of a frame, and the Any event lets other listeners hear of each one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Event(EventTarget.Any)]
public sealed class StartLevelComponent : IComponent {
    public int Value;
    public bool IsRestart;
}
