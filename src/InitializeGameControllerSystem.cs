/*
 * Reacts to the app-initialized flag being set by calling Initialize on the game controller
 * singleton. The filter drops triggers where the flag was removed again before execution.
 */
using System.Collections.Generic;
using Entitas;
using GameKit;

public sealed class InitializeGameControllerSystem : ReactiveSystem<AppEntity> {
    public InitializeGameControllerSystem(Contexts contexts) : base(contexts.app) {
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AppInitialized);
    }

    protected override bool Filter(AppEntity entity) {
        return entity.isAppInitialized;
    }

    protected override void Execute(List<AppEntity> entities) {
        GameControllerBehaviour.Instance.Initialize();
    }
}
