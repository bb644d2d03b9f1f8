/*
 * Feature running AnyStartLevelEventSystem and then DestroyedInputEventSystem, in that order.
 */
using Entitas;

public sealed class InputEventSystems : Feature {

    public InputEventSystems(Contexts contexts) {
        Add(new AnyStartLevelEventSystem(contexts));
        Add(new DestroyedInputEventSystem(contexts));
    }
}
