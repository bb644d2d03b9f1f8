/*
 * A splash view linked to a game entity. When linked, it tints the logo from the theme config and
 * creates an app entity that listens for progress and game-initialized events. When the game
 * reports initialization, the view marks its linked entity destroyed. Its destroy callback then
 * removes the listener entity.
 */
using Entitas;
using UnityEngine;

public class SplashScreenView : UnityView, IAnyProgressListener, IAnyGameInitializedListener {
    public UiImage Logo;

    IGroup<AppEntity> _progress;
    AppEntity _appListener;

    public override void Link(Contexts contexts, GameEntity entity) {
        base.Link(contexts, entity);

        _progress = contexts.app.GetGroup(AppMatcher.Progress);

        // The listener components live on a separate app entity, so OnDestroyed must destroy it or
        // it outlives this view.
        _appListener = contexts.app.CreateEntity();
        _appListener.AddAnyProgressListener(this);
        _appListener.AddAnyGameInitializedListener(this);

        var themeConfig = contexts.config.theme;
        Logo.Color = themeConfig.SplashScreenLogoColor;
    }

    public void OnAnyProgress(AppEntity entity, float value) {
        var progress = 0f;
        foreach (var currentEntity in _progress) {
            progress += currentEntity.progress.Value;
        }
        progress /= _progress.count;
    }

    public void OnAnyGameInitialized(AppEntity entity) {
        _linkedEntity.isDestroyed = true;
    }

    public override void OnDestroyed(GameEntity entity) {
        base.OnDestroyed(entity);
        _appListener.Destroy();
    }
}
