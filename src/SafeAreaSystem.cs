/*
 * At startup, reads Unity's safe rectangle once and stores its distances from each screen edge as
 * integer insets.
 */
using UnityEngine;

public sealed class SafeAreaSystem : Entitas.IInitializeSystem
{
    private readonly Contexts _contexts;

    public SafeAreaSystem(Contexts contexts)
    {
        _contexts = contexts;
    }

    public void Initialize()
    {
        var rect = Screen.safeArea;
        _contexts.app.SetSafeArea(Screen.height - (int)rect.yMax, (int)rect.yMin, (int)rect.xMin, Screen.width - (int)rect.xMax);
    }
}
