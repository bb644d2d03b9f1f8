/*
 * Holds a start and an end scene index as an editor-created asset, read through ISceneConfig.
 */
using UnityEngine;
using GameKit;

[CreateAssetMenu(menuName = "GameKit/Configs/Scene Config")]
public class ScriptableSceneConfig : ScriptableObject, ISceneConfig {
    [SerializeField]
    int _startIndex;

    [SerializeField]
    int _endIndex;

    public int StartIndex { get { return _startIndex; } }

    public int EndIndex { get { return _endIndex; } }
}
