/*
 * Unique app-wide DateTime value for the session start.
 */
using System;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class SessionStartComponent : Entitas.IComponent
{
    public DateTime Value;
}
