/*
 * Button that creates a game canvas view entity named SettingsScreen on each click.
 */
using UnityEngine;

public class OpenSettingsButton : MonoBehaviour
{
    [SerializeField] UiButton _button;
    
    private Contexts _contexts;
    
    private void Awake()
    {
        // The shared contexts are cached once at Awake for later clicks.
        _contexts = Contexts.sharedInstance;
        _button.AddClickListener(_ => OpenSettingsMenu());
    }
    
    private void OpenSettingsMenu()
    {
        _contexts.game.CreateGameCanvasView("SettingsScreen");
    }
}
