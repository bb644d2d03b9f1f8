/*
 * Keeps the main menu in step with game state: the menu should exist exactly when there is no
 * current level or the game is paused. The system checks once at Initialize and again whenever
 * CurrentLevel, Pause or MainMenu is added or removed. It then creates or destroys the menu entity
 * as needed.
 */
using Entitas;

public class MainMenuFeature : Feature
{
    public MainMenuFeature(Contexts contexts)
    {
        Add(new ToggleMainMenuSystem(contexts));
    }
}

public partial class ToggleMainMenuSystem : ReactiveSystem<GameEntity>, IInitializeSystem
{
    private readonly Contexts _contexts;
    
    public ToggleMainMenuSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }
    
    public void Initialize()
    {
        UpdateMainMenuVisible();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AnyOf(GameMatcher.CurrentLevel, GameMatcher.Pause, GameMatcher.MainMenu).AddedOrRemoved());
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        UpdateMainMenuVisible();
    }

    void UpdateMainMenuVisible() 
    {
        // Nothing is done when the wanted visibility already matches whether a menu entity exists.
        if((!_contexts.game.hasCurrentLevel || _contexts.game.isPause) == _contexts.game.isMainMenu)
            return;
        
        if (_contexts.game.isMainMenu)
        {
            // The menu exists but should not, for example after a level starts and nothing is
            // paused.
            _contexts.game.mainMenuEntity.isDestroyed = true;
            return;
        }
        
        // Creating the menu view and flagging it retriggers this system, and that pass then finds
        // nothing to change.
        _contexts.game.CreateGameCanvasView("MainMenu").isMainMenu = true;
    }
}
