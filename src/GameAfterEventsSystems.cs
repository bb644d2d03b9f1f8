/// <summary>
/// An empty Feature whose constructor ignores the contexts and adds no systems.
/// </summary>
public sealed class GameAfterEventsSystems : Feature
{    
    public GameAfterEventsSystems(Contexts contexts)
    {
    }
}
