/*
 * Unique app-context component holding one integer counter of skipped interstitials.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class SkippedInterstitialComponent : IComponent {
	public int Value;
}
