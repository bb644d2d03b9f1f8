/*
 * Unique app component that gives systems access to the single main camera view.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using GameKit;

[Unique, App]
public sealed class MainCameraComponent : IComponent {
    public MainCameraView Value;
}
