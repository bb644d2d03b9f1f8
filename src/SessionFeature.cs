/// <summary>
/// Adds the initial session system, then the session system, in that order.
/// </summary>
public sealed class SessionFeature : Feature
{
    public SessionFeature(Contexts contexts)
    {
        Add(new StartInitialSessionSystem(contexts));
        Add(new SessionSystem(contexts));
    }
}
