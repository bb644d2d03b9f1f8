/*
 * Game scene entry: creates the GameController with the game canvas view and initializes it when
 * the app is initialized (InitializeGameControllerSystem).
 */
using UnityEngine;

public class GameControllerBehaviour : MonoBehaviour
{
    public static GameControllerBehaviour Instance;

    [SerializeField] UnityView _gameCanvas;

    GameController _gameController;

    void Awake()
    {
        Instance = this;
        _gameController = new GameController(Contexts.sharedInstance, _gameCanvas);
    }

    public void Initialize()
    {
        _gameController.Initialize();
    }

    void Update()
    {
        _gameController.Execute();
    }
}
