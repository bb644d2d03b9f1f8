/*
 * Links a view to a game entity and shows its game object when that entity gains the top-modal
 * flag. When the flag is lost, the view is suspended if the entity is marked suspended and hidden
 * otherwise. Show, Hide and Suspend are virtual and report completion through an optional
 * callback. OnDestroyed uses that callback to run the base teardown only after Hide completes.
 */
using System;

public class ModalUnityView : UnityView, ITopModalListener, ITopModalRemovedListener
{
    public override void Link(Contexts contexts, GameEntity entity)
    {
        base.Link(contexts, entity);

        _linkedEntity.AddTopModalListener(this);
        _linkedEntity.AddTopModalRemovedListener(this);
    }

    public virtual void OnTopModal(GameEntity entity)
    {
        Show(null);
    }

    public virtual void OnTopModalRemoved(GameEntity entity)
    {
        if (_linkedEntity.isSuspended)
            Suspend(null);
        else
            Hide(null);
    }

    public virtual void Show(Action<ModalUnityView> onComplete)
    {
        gameObject.SetActive(true);

        if (onComplete != null)
            onComplete(this);
    }

    public virtual void Hide(Action<ModalUnityView> onComplete)
    {
        gameObject.SetActive(false);

        if (onComplete != null)
            onComplete(this);
    }

    public virtual void Suspend(Action<ModalUnityView> onComplete)
    {
        gameObject.SetActive(false);

        if (onComplete != null)
            onComplete(this);
    }

    public override void OnDestroyed(GameEntity entity)
    {
        Hide(_ => base.OnDestroyed(entity));
    }
}
