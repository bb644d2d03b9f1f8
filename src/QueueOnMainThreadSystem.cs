/*
 * Creates a dispatcher bound to the given main thread and publishes it at initialization as the
 * app context's unique MainThreadDispatcher. It then runs its queued work on every execute tick.
 */
using System.Threading;
using DesperateDevs.Threading;
using Entitas;

public sealed class QueueOnMainThreadSystem : IInitializeSystem, IExecuteSystem
{
	private readonly Contexts _contexts;
	private readonly Dispatcher _dispatcher;

	public QueueOnMainThreadSystem(Contexts contexts, Thread mainThread)
	{
		_contexts = contexts;
		_dispatcher = new Dispatcher(mainThread);
	}

	public void Initialize()
	{
		_contexts.app.SetMainThreadDispatcher(_dispatcher);
	}

	public void Execute()
	{
		_dispatcher.Run();
	}
}
