/*
 * The main menu: Play resumes a paused level or starts the highest level reached; Levels opens the
 * level selector as a modal. The settings button has its own OpenSettingsButton.
 */
public class MainMenuView : UnityView
{
    public UiButton PlayButton;
    public UiButton LevelsButton;

    void Awake()
    {
        PlayButton.AddClickListener(_ => Play());
        LevelsButton.AddClickListener(_ => _contexts.game.CreateModalGameCanvasView("LevelSelector"));
    }

    void Play()
    {
        if (_contexts.game.hasCurrentLevel)
        {
            _contexts.game.isPause = false;
            return;
        }

        _contexts.input.CreateEntity().AddStartLevel(SavegameService.Instance.HighestLevel, false);
    }
}
