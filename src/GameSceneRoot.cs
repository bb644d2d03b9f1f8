/*
 * Activates the scene root's GameObject once the game-initialized flag is set, listening through a
 * new app entity created in Awake.
 */
using UnityEngine;

public class GameSceneRoot : SceneRootBehaviour, IAnyGameInitializedListener
{
    Contexts _contexts;

    protected override void Awake()
    {
        base.Awake();

        _contexts = Contexts.sharedInstance;

        var appEntity = _contexts.app.CreateEntity();
        appEntity.AddAnyGameInitializedListener(this);
    }

    public void OnAnyGameInitialized(AppEntity entity)
    {
        gameObject.SetActive(true);
    }
}
