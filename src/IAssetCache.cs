/// <summary>
/// Loads a Unity object by name through a cache abstraction.
/// </summary>
public interface IAssetCache
{
    UnityEngine.Object Load(string name);
}
