/*
 * Shows the current level number in a label. The label refreshes whenever the game context's
 * current level changes, and once more each time the view is enabled.
 */
using UnityEngine;
using Entitas;

public class CurrentLevelView : MonoBehaviour, IAnyCurrentLevelListener
{
    [SerializeField] private UiLabel _levelText;
    private GameEntity _gameListener;
    private Contexts _contexts;

    private void Awake()
    {
        _contexts = Contexts.sharedInstance;
        // A separate game entity holds the listener registration, so OnDestroy can remove it just
        // by destroying that entity.
        _gameListener = _contexts.game.CreateEntity();
        _gameListener.AddAnyCurrentLevelListener(this);
    }

    private void OnDestroy()
    {
        _gameListener?.Destroy();
    }

    private void OnEnable()
    {
        if (_contexts.game.hasCurrentLevel)
        {
            // Without this call, a level set while the view was disabled would not show until the
            // level changed again.
            OnAnyCurrentLevel(_contexts.game.currentLevelEntity, _contexts.game.currentLevel.Value);
        }
    }

    public void OnAnyCurrentLevel(GameEntity entity, int value)
    {
        // The stored level is zero-based, so a value of 0 shows as "1" through the localized
        // format.
        _levelText.Text = _contexts.app.localization.value.GameMenuLevel((value + 1).ToString());
    }
}
