/*
 * Unique app-context component holding one integer, the interstitials-seen count.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class InterstitialsSeenComponent : IComponent {
	public int Value;
}
