/// <summary>
/// Initialize has an empty body, so calling it has no effect.
/// </summary>
public static class GameServices
{
    public static void Initialize(Contexts contexts)
    {
        
    }
}
