/*
 * Reacts to undo input by popping the most recent recorded level step, asking its entity to unfold
 * in the opposite direction, and lowering the undo counter. Initialize loads that counter from the
 * savegame before any undo runs.
 */
using Entitas;
using System.Collections.Generic;

public class UndoSystem : ReactiveSystem<InputEntity>, IInitializeSystem
{
    private readonly Contexts _contexts;

    public UndoSystem(Contexts contexts) : base(contexts.input)
    {
        _contexts = contexts;
    }

    public void Initialize()
    {
        _contexts.game.SetUndoCount(SavegameService.Instance.UndoCount);
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.Undo);
    }

    protected override bool Filter(InputEntity entity)
    {
        // Undo requests are ignored when no steps are recorded, so the Pop below never runs on an
        // empty stack.
        return entity.isUndo && _contexts.game.hasLevelSteps && _contexts.game.levelSteps.Value.Count > 0;
    }

    protected override void Execute(List<InputEntity> entities)
    {
        var levelStep = _contexts.game.levelSteps.Value.Pop();

        // Negating the enum's integer value reverses the fold direction. This needs each direction
        // and its opposite to be stored as n and -n.
        levelStep.Entity.AddUnfold((FoldDirection)(-(int)levelStep.Direction));
        // Replacing the component with the same stack instance fires change notifications for
        // level-step listeners.
        _contexts.game.ReplaceLevelSteps(_contexts.game.levelSteps.Value);

        var undoCount = _contexts.game.undoCount.Value - 1;
        // The count is clamped at zero, so an undo with a count of 0 still runs but leaves the
        // count at 0.
        if (undoCount < 0) undoCount = 0;
        _contexts.game.ReplaceUndoCount(undoCount);

        // Only one step is undone per run, even if several undo inputs were collected, and all of
        // them are consumed.
        foreach (var e in entities)
        {
            e.Destroy();
        }
    }
}
