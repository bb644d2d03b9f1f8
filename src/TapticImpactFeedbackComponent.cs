/*
 * Requests one impact haptic; cleanup destroys the entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Cleanup(CleanupMode.DestroyEntity)]
public sealed class TapticImpactFeedbackComponent : IComponent
{
	public ImpactFeedback Value;
}
