/*
 * Beat clock that turns BPM and a note value into a period counted in audio samples, and reports
 * when the DSP clock passes the next beat. Initialize must run before CheckBeat to set the period,
 * the offset and the start point.
 */
using UnityEngine;

[Audio]
[CreateAssetMenu(menuName = "GameKit/Configs/BeatCounter")]
public class BeatCounter : ScriptableObject
{
    public AudioClip AudioClip;
    public float Bpm = 120;
    public BeatType BeatType = BeatType.OnBeat;
    public BeatValue BeatValue = BeatValue.QuarterBeat;
    public BeatValue BeatOffset;
    public bool NegativeBeatOffset;
    public int BeatScalar = 1;

    private float _samplePeriod;
    private float _sampleOffset;

    private float _currentSample;
    private float _nextBeatSample;

    public void Initialize(Contexts contexts) {
        // Samples per beat are 60 seconds divided by beats per minute, times the sample rate. For
        // example, 120 BPM with table entry 1 at 44100 Hz gives 60/120*44100 = 22050.
        _samplePeriod = 60 / (Bpm * BeatDecimalValues.Values[(int)BeatValue]) * AudioClip.frequency;

        if (BeatOffset != BeatValue.None) {
            _sampleOffset = 60 / (Bpm * BeatDecimalValues.Values[(int)BeatOffset]) * AudioClip.frequency;
            // A negative offset becomes the rest of the period, before scaling. For example,
            // period 22050 and offset 5512.5 become 16537.5.
            if (NegativeBeatOffset) {
                _sampleOffset = _samplePeriod - _sampleOffset;
            }
        }

        _samplePeriod *= BeatScalar;
        _sampleOffset *= BeatScalar;

        // The first beat is due at the moment of initialization, so with no offset the first check
        // fires at once.
        _nextBeatSample = (float) AudioSettings.dspTime * AudioClip.frequency;
    }

    public bool CheckBeat(float dspTime) {
        _currentSample = dspTime * AudioClip.frequency;
        // Only one period is added per hit, so beats missed between calls fire one per later call.
        if (_currentSample >= _nextBeatSample + _sampleOffset) {
            _nextBeatSample += _samplePeriod;
            return true;
        }
        return false;
    }
}
