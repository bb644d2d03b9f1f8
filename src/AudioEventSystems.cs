/*
 * Gathers the audio event systems, including the beat and mute notifications, into one Entitas
 * Feature built from a shared Contexts instance.
 */
using Entitas;

public sealed class AudioEventSystems : Feature {
  public AudioEventSystems(Contexts contexts) {
    Add(new AnyBeatPatternEventSystem(contexts));
    Add(new AnyDownBeatEventSystem(contexts));
    Add(new AnyMutedEventSystem(contexts));
    Add(new AnyMutedRemovedEventSystem(contexts));
    Add(new AnyOffBeatEventSystem(contexts));
    Add(new AnyOnBeatEventSystem(contexts));
    Add(new AnyUpBeatEventSystem(contexts));
  }
}
