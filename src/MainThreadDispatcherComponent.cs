/*
 * Unique app-wide dispatcher, published by QueueOnMainThreadSystem for main-thread work.
 */
using DesperateDevs.Threading;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique]
public sealed class MainThreadDispatcherComponent : IComponent
{
	public Dispatcher Value;
}
