/*
 * Activates the scene root's GameObject once the game-initialized flag is set, listening through a
 * new app entity created in Awake and destroyed with the root.
 */
using UnityEngine;

public class GameSceneRoot : SceneRootBehaviour, IAnyGameInitializedListener
{
    Contexts _contexts;
    AppEntity _listener;

    protected override void Awake()
    {
        base.Awake();

        _contexts = Contexts.sharedInstance;

        _listener = _contexts.app.CreateEntity();
        _listener.AddAnyGameInitializedListener(this);
    }

    void OnDestroy()
    {
        _listener.Destroy();
    }

    public void OnAnyGameInitialized(AppEntity entity)
    {
        gameObject.SetActive(true);
    }
}
