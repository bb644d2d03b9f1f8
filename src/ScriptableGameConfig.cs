using UnityEngine;
using GameKit;

[CreateAssetMenu(menuName = "GameKit/Configs/Game Config")]
public class ScriptableGameConfig : ScriptableObject, IGameConfig {
    [SerializeField, Header("Undo")]
    int _undoRefillCount;

    public int UndoRefillCount { get { return _undoRefillCount; } }
}
