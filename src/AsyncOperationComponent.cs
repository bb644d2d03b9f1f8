/*
 * Holds the Unity async operation of a scene load still in progress.
 */
using UnityEngine;

[App]
public sealed class AsyncOperationComponent : Entitas.IComponent
{
    public AsyncOperation Value;
}
