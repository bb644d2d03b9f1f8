using UnityEngine;

/// <summary>
/// Popup on a canvas: Open shows it through its UiScreen, Close hides it and then destroys the
/// linked entity. Raising CloseAllPopups closes every open popup.
/// </summary>
[RequireComponent(typeof(UiScreen))]
public class PopupView : UnityView, IAnyCloseAllPopupsListener
{
    public override void Link(Contexts contexts, GameEntity entity)
    {
        base.Link(contexts, entity);
        _linkedEntity.AddAnyCloseAllPopupsListener(this);
    }

    public void Open()
    {
        GetComponent<UiScreen>().Show();
    }

    /// <summary>
    /// The entity is taken now and skipped once destroyed, so a popup destroyed while closing, or
    /// pooled and linked again, is left alone.
    /// </summary>
    public void Close()
    {
        var entity = _linkedEntity;
        GetComponent<UiScreen>().Hide(screen => {
            if (entity.isEnabled)
            {
                entity.isDestroyed = true;
            }
        });
    }

    public void OnAnyCloseAllPopups(GameEntity entity)
    {
        Close();
    }
}
