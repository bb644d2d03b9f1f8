/*
 * Sets the unique Pause flag on the game context whenever its image button is clicked.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    [SerializeField] UiImageButton _button;

    private Contexts _contexts;
    
    private void Awake()
    {
        _button.AddClickListener(_ => Pause());
    }

    private void Pause()
    {
        Contexts.sharedInstance.game.isPause = true;
    }
}
