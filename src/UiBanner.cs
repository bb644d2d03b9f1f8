/*
 * Shows or hides its game object to match the app's ads-disabled flag. It listens for changes
 * through an app entity created in Awake and destroyed in OnDestroy.
 */
using UnityEngine;

public class UiBanner : MonoBehaviour, IAnyAdsDisabledListener, IAnyAdsDisabledRemovedListener {
    AppEntity _listener;

    void Awake() {
        var contexts = Contexts.sharedInstance;
        _listener = contexts.app.CreateEntity();
        _listener.AddAnyAdsDisabledListener(this);
        _listener.AddAnyAdsDisabledRemovedListener(this);

        // Applies the current flag once at startup; both handlers ignore their entity argument, so
        // null is passed.
        if (contexts.app.areAdsDisabled) {
            OnAnyAdsDisabled(null);
        } else {
            OnAnyAdsDisabledRemoved(null);
        }
    }

    public void OnAnyAdsDisabled(AppEntity entity) {
        gameObject.SetActive(false);
    }

    public void OnAnyAdsDisabledRemoved(AppEntity entity) {
        gameObject.SetActive(true);
    }

    void OnDestroy() {
        _listener.Destroy();
    }
}
