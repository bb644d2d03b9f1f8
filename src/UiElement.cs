/*
 * Holds an enabled flag for a UI element. Setting IsEnabled raises OnEnabledChanged and notifies
 * each direct child UiElement through OnParentEnabledChanged. While active, the element registers
 * a config entity as a theme listener and forwards theme changes via OnThemeChanged. Static
 * helpers collect the top-level child elements and check whether an element and its chain of
 * UiElement ancestors are all enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiElement : MonoBehaviour, IAnyThemeConfigListener {
    public delegate void EnabledDelegate(UiElement uiElement, bool isEnabled);
    public delegate void ThemeDelegate(IThemeConfig themeConfig);

    ConfigEntity _listener;

    /// <summary>
    /// A scratch list shared by every instance and reused by GetTopLevelChildren; it is cleared
    /// after each copy, so calls must not overlap.
    /// </summary>
    static readonly List<UiElement> _childBuffer = new List<UiElement>();

    public event EnabledDelegate OnEnabledChanged;
    public event EnabledDelegate OnParentEnabledChanged;
    public event ThemeDelegate OnThemeChanged;

    bool _isEnabled = true;

    public bool IsEnabled {
        get { return _isEnabled; }
        set {
            if (value != _isEnabled) {
                _isEnabled = value;
                OnEnabledChanged?.Invoke(this, value);

                // Only direct children are told; ParentEnabledChanged just raises an event and
                // does not itself pass the change further down.
                var children = GetTopLevelChildren(transform);
                foreach (var child in children) {
                    child.ParentEnabledChanged(this, value);
                }
            }
        }
    }

    void OnEnable() {
        _listener = Contexts.sharedInstance.config.CreateEntity();
        _listener.AddAnyThemeConfigListener(this);
    }

    void OnDisable() {
        _listener.Destroy();
    }

    public void OnAnyThemeConfig(ConfigEntity entity, IThemeConfig value) {
        OnThemeChanged?.Invoke(value);
    }

    public void ParentEnabledChanged(UiElement uiElement, bool isEnabled) {
        OnParentEnabledChanged?.Invoke(uiElement, isEnabled);
    }

    /// <summary>
    /// Looks only at immediate children that carry a UiElement; deeper descendants are not
    /// searched.
    /// </summary>
    public static UiElement[] GetTopLevelChildren(Transform parent) {
        for (var i = 0; i < parent.childCount; i++) {
            var child = parent.GetChild(i);
            var uiElement = child.GetComponent<UiElement>();
            if (uiElement != null) {
                _childBuffer.Add(uiElement);
            }
        }

        var result = _childBuffer.ToArray();
        _childBuffer.Clear();
        return result;
    }

    public static bool IsEnabledInHierarchy(UiElement uiElement) {
        if (!uiElement.IsEnabled) {
            return false;
        }

        var parent = uiElement.transform.parent;
        // The walk stops at the first ancestor without a UiElement. For example, an enabled
        // element under a plain panel under a disabled element returns true.
        while (parent != null) {
            var parentUi = parent.GetComponent<UiElement>();
            if (parentUi != null) {
                if (!parentUi.IsEnabled) {
                    return false;
                }
                parent = parentUi.transform.parent;
            } else {
                return true;
            }
        }

        return true;
    }
}
