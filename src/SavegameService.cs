using UnityEngine;

/// <summary>
/// Keeps the player's progress in PlayerPrefs; the undo count is saved on every change.
/// </summary>
public class SavegameService : IAnyUndoCountListener
{
    public static SavegameService Instance;

    const string HighestLevelKey = "GameKit.Savegame.HighestLevel";
    const string UndoCountKey = "GameKit.Savegame.UndoCount";
    readonly Contexts _contexts;

    public SavegameService(Contexts contexts)
    {
        _contexts = contexts;
        _contexts.game.CreateEntity().AddAnyUndoCountListener(this);
    }

    public int HighestLevel
    {
        get => PlayerPrefs.GetInt(HighestLevelKey, 0);
        set => PlayerPrefs.SetInt(HighestLevelKey, value);
    }

    /// <summary>
    /// A new player starts with one refill of undos.
    /// </summary>
    public int UndoCount
    {
        get => PlayerPrefs.GetInt(UndoCountKey, _contexts.config.game.UndoRefillCount);
        set => PlayerPrefs.SetInt(UndoCountKey, value);
    }

    public void OnAnyUndoCount(GameEntity entity, int value)
    {
        UndoCount = value;
    }
}
