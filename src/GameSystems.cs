/// <summary>
/// The game's features, run inside the app's view barrier; a level starts before the menu and the
/// shapes react to it.
/// </summary>
public sealed class GameSystems : Feature
{
    public GameSystems(Contexts contexts)
    {
        Add(new StartLevelSystem(contexts));
        Add(new LevelSelector(contexts));
        Add(new MainMenuFeature(contexts));
        Add(new UndoSystem(contexts));
        Add(new ShapeFeature(contexts));
        Add(new NoMoreMovesSystem(contexts));
        Add(new RestartFailedLevelSystem(contexts));
    }
}
