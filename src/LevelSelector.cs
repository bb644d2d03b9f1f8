/*
 * Empty Feature whose constructor takes the contexts but adds no systems.
 */
using UnityEngine;

public sealed class LevelSelector : Feature
{
    public LevelSelector(Contexts contexts) { }
}
