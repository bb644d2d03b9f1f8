/*
 * Groups the audio systems in execution order: mute persistence and muting first, then music stop
 * before start, then one-shots.
 */
using Entitas;

public sealed class AudioSystems : Feature
{
    public AudioSystems(Contexts contexts)
    {
        Add(new MutedUserDataSystem(contexts));
        Add(new MuteAudioSystem(contexts));
        Add(new StopMusicSystem(contexts));
        Add(new PlayMusicSystem(contexts));
        Add(new PlayAudioSystem(contexts));
    }
}
