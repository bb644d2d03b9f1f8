using System.Collections.Generic;
using Entitas;

/// <summary>
/// Restarts a failed level once its NoMoreMoves view has played and destroyed itself.
/// </summary>
public sealed class RestartFailedLevelSystem : ReactiveSystem<GameEntity>
{
    private readonly Contexts _contexts;

    public RestartFailedLevelSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Asset, GameMatcher.Destroyed));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isDestroyed && entity.hasAsset && entity.asset.Value == NoMoreMovesSystem.ViewAsset &&
               _contexts.game.isLevelFailed;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        _contexts.input.CreateEntity().AddStartLevel(_contexts.game.currentLevel.Value, true);
    }
}
