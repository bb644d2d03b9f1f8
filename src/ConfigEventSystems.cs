/*
 * Feature whose only system is AnyThemeConfigEventSystem, built from the shared contexts.
 */
using Entitas;

public sealed class ConfigEventSystems : Feature {

    public ConfigEventSystems(Contexts contexts) {
        Add(new AnyThemeConfigEventSystem(contexts));
    }
}
