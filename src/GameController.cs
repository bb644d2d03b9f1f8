/*
 * Sets up the game layer. The constructor records the canvas view on a new game entity tagged as
 * the game canvas and creates both system groups. Initialize must then run once to register and
 * start them.
 */
using Entitas;
public class GameController
{
    readonly Contexts               _contexts;
    readonly GameSystems            _gameSystems;
    readonly GameAfterEventsSystems _gameAfterEventsSystems;

    public GameController(Contexts contexts, IView gameCanvas)
    {
        _contexts = contexts;

        var gameCanvasEntity = contexts.game.CreateEntity( );
        gameCanvasEntity.isGameCanvas = true;
        gameCanvasEntity.AddView(gameCanvas);

        _gameSystems            = new GameSystems(contexts);
        _gameAfterEventsSystems = new GameAfterEventsSystems(contexts);
    }

    public void Initialize()
    {
        _contexts.app.appSystemsViewBarrier.Value.Add(_gameSystems);
        _contexts.app.appSystemsAfterEventsBarrier.Value.Add(_gameAfterEventsSystems);

        _gameSystems.Initialize( );
        _gameAfterEventsSystems.Initialize( );

        // Set last, after both groups are initialized; GameSceneRoot activates itself when it is
        // notified of this flag.
        _contexts.app.isGameInitialized = true;
    }

    public void Execute()
    {
    }
}
