/*
 * Converts the app context's safe-area insets into a screen-space Rect for a subclass's
 * UpdateLayout. This happens once in Start and again on each later safe-area event.
 */
using UnityEngine;

public abstract class AbstractSafeArea : MonoBehaviour, IAnySafeAreaListener
{
    protected Contexts _contexts;
    private AppEntity _listener;

    protected virtual void Start()
    {
        _contexts = Contexts.sharedInstance;
        // The listener entity is destroyed with this component.
        _listener = _contexts.app.CreateEntity();
        _listener.AddAnySafeAreaListener(this);
        var safeArea = _contexts.app.safeArea;
        OnAnySafeArea(_contexts.app.safeAreaEntity, safeArea.Top, safeArea.Bottom, safeArea.Left, safeArea.Right);
    }

    public void OnAnySafeArea(AppEntity entity, int top, int bottom, int left, int right)
    {
        // A 1920-pixel-high screen with top 80 and bottom 40 gives yMin 40 and yMax 1840.
        var area = new Rect
        {
            yMax = Screen.height - top,
            yMin = bottom
        };

        area.xMin = left;
        area.xMax = Screen.width - right;

        UpdateLayout(area);
    }

    private void OnDestroy()
    {
        _listener?.Destroy();
    }

    protected abstract void UpdateLayout(Rect area);
}
