/// <summary>
/// Runs modal removal before addition, so each pass's pops precede its pushes.
/// </summary>
public sealed class ModalSystems : Feature
{
    public ModalSystems(Contexts contexts)
    {
        Add(new RemoveModalSystem(contexts));
        Add(new AddModalSystem(contexts));
    }
}
