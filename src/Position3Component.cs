/*
 * 3D position; adding or replacing it notifies the entity's own listeners.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Event(EventTarget.Self)]
public sealed class Position3Component : IComponent
{
	public Vector3 Value;
}
