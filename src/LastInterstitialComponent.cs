/*
 * Unique app-context component holding the DateTime of the last interstitial.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System;

[App, Unique]
public sealed class LastInterstitialComponent : IComponent {
	public DateTime Value;
}
