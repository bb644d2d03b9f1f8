/*
 * A scene object that can be linked to the contexts and to one game entity.
 */
using UnityEngine;

public interface IView
{
    string name { get; set; }
    GameObject gameObject { get; }
    void Link(Contexts contexts, GameEntity entity);
}
