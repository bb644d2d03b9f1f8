/*
 * Beat clock that steps through a repeating sequence of note values, each giving its own period in
 * audio samples. Initialize must run before CheckBeat.
 */
using UnityEngine;

[Audio]
[CreateAssetMenu(menuName = "GameKit/Configs/PatternCounter")]
public class PatternCounter : ScriptableObject
{
    public AudioClip AudioClip;
    public float Bpm = 120;
    public BeatValue[] BeatValues;
    public int BeatScalar = 1;

    private float[] _samplePeriods;
    private int _sequenceIndex;

    private float _currentSample;
    private float _nextBeatSample;

    public void Initialize(Contexts contexts) {
        _samplePeriods = new float[BeatValues.Length];
        for (var i = 0; i < BeatValues.Length; i++) {
            // For example, entries 1 and 2 at 120 BPM and 44100 Hz give periods of 22050 and 11025
            // samples.
            _samplePeriods[i] = 60 / (Bpm * BeatDecimalValues.Values[(int)BeatValues[i]]) * AudioClip.frequency;
            _samplePeriods[i] *= BeatScalar;
        }

        // The first beat is due immediately, and each hit schedules the next one using the current
        // step's period.
        _nextBeatSample = (float) AudioSettings.dspTime * AudioClip.frequency;

        _sequenceIndex = 0;
    }

    public bool CheckBeat(float dspTime) {
        _currentSample = dspTime * AudioClip.frequency;
        if (_currentSample >= _nextBeatSample) {
            _nextBeatSample += _samplePeriods[_sequenceIndex];
            // Wraps to 0 after the last step. With 2 values the index goes 0, 1, 0.
            _sequenceIndex = ++_sequenceIndex == BeatValues.Length ? 0 : _sequenceIndex;
            return true;
        }
        return false;
    }
}
