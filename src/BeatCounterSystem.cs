/*
 * Each frame, checks every beat-counter entity against the shared DSP clock. On a beat, it creates
 * a new audio entity flagged with that counter's beat type, so the flag's Any events reach
 * listeners.
 */
using Entitas;
using UnityEngine;

public sealed class BeatCounterSystem : IExecuteSystem
{
    private readonly Contexts _contexts;
    private readonly IGroup<AudioEntity> _beatCounters; 

    public BeatCounterSystem(Contexts contexts)
    {
        _contexts = contexts;
        _beatCounters = contexts.audio.GetGroup(AudioMatcher.BeatCounter);
    }

    public void Execute()
    {
        // Read once, so all counters in this frame are checked against the same time.
        var dspTime = (float) AudioSettings.dspTime;

        foreach (var beatCounterEntity in _beatCounters) {
            var beatCounter = beatCounterEntity.beatCounter.value;
            if (beatCounter.CheckBeat(dspTime)) {
                // The counter has already advanced here, so a beat type with no case below is
                // consumed without creating an entity.
                switch (beatCounter.BeatType) {
                    case BeatType.OffBeat: _contexts.audio.CreateEntity().isOffBeat = true; break;
                    case BeatType.OnBeat: _contexts.audio.CreateEntity().isOnBeat = true; break;
                    case BeatType.UpBeat: _contexts.audio.CreateEntity().isUpBeat = true; break;
                    case BeatType.DownBeat: _contexts.audio.CreateEntity().isDownBeat = true; break;
                }
            }
        }
    }
}
