/*
 * Each frame, polls every pattern-counter entity against the DSP clock and creates a new audio
 * entity flagged as a pattern beat for each hit.
 */
using Entitas;
using UnityEngine;

public sealed class PatternCounterSystem : IExecuteSystem
{
    private readonly Contexts _contexts;
    private readonly IGroup<AudioEntity> _patternCounters; 

    public PatternCounterSystem(Contexts contexts)
    {
        _contexts = contexts;
        _patternCounters = contexts.audio.GetGroup(AudioMatcher.PatternCounter);
    }

    public void Execute()
    {
        // Read once, so all counters share the same time this frame.
        var dspTime = (float) AudioSettings.dspTime;

        foreach (var beatPatternEntity in _patternCounters) {
            var beatPattern = beatPatternEntity.patternCounter.value;
            if (beatPattern.CheckBeat(dspTime)) {
                _contexts.audio.CreateEntity().isBeatPattern = true;
            }
        }
    }
}
