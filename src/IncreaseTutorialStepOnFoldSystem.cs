using System.Collections.Generic;
using Entitas;

/// <summary>
/// While the tutorial runs, every successful fold moves it on by one step.
/// </summary>
public sealed class IncreaseTutorialStepOnFoldSystem : ReactiveSystem<GameEntity>
{
    private readonly Contexts _contexts;

    public IncreaseTutorialStepOnFoldSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Folded);
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasFolded && entity.folded.Success && _contexts.game.isTutorial;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            _contexts.game.ReplaceTutorialStep(_contexts.game.hasTutorialStep ? _contexts.game.tutorialStep.Value + 1 : 1);
        }
    }
}
