/*
 * Stores four audio clips as an editor-created asset. Each clip is dragged into its slot in the
 * Inspector and read through the IAudioConfig getters. A slot left empty gives back a reference
 * that compares equal to null.
 */
using UnityEngine;
using GameKit;

[CreateAssetMenu(menuName = "GameKit/Configs/Audio Config")]
public class ScriptableAudioConfig : ScriptableObject, IAudioConfig {
    [SerializeField]
    AudioClip _sweep;

    [SerializeField]
    AudioClip _impact;

    [SerializeField]
    AudioClip _levelComplete;

    [SerializeField]
    AudioClip _levelCompleteInitial;

    public AudioClip Sweep { get { return _sweep; } }

    public AudioClip Impact { get { return _impact; } }

    public AudioClip LevelComplete { get { return _levelComplete; } }

    public AudioClip LevelCompleteInitial { get { return _levelCompleteInitial; } }
}
