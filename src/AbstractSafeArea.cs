using UnityEngine;

/// <summary>
/// Base for components that re-layout whenever the safe area changes.
/// </summary>
public abstract class AbstractSafeArea : MonoBehaviour, IAnySafeAreaListener
{
    protected Contexts _contexts;

    protected virtual void Start()
    {
        _contexts = Contexts.sharedInstance;
        // The listener entity is created but never destroyed, so each instance stays subscribed.
        _contexts.app.CreateEntity().AddAnySafeAreaListener(this);
        var safeArea = _contexts.app.safeArea;
        // Applies the current value at once, since the event only fires on later changes.
        OnAnySafeArea(_contexts.app.safeAreaEntity, safeArea.Top, safeArea.Bottom, safeArea.Left, safeArea.Right);
    }

    public void OnAnySafeArea(AppEntity entity, int top, int bottom, int left, int right)
    {
        var area = new Rect
        {
            yMax = Screen.height - top,
            yMin = bottom
        };

        // Horizontal insets are discarded; only top and bottom cutouts shape the area.
        left = right = 0;

        area.xMin = left;
        area.xMax = Screen.width - right;

        UpdateLayout(area);
    }

    protected abstract void UpdateLayout(Rect area);
}
