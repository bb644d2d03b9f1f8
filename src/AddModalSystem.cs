/*
 * Pushes game entities newly flagged modal onto the app's modal stack, which Initialize creates
 * empty and RemoveModalSystem also edits. The previous top loses top status and is suspended. New
 * entries are added in creation order: the last becomes top modal and the others are suspended.
 */
using System.Collections.Generic;
using Entitas;
using System.Linq;

public sealed class AddModalSystem : Entitas.ReactiveSystem<GameEntity>, Entitas.IInitializeSystem
{
    private readonly Contexts _contexts;

    public AddModalSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Modal);
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isModal;
    }

    public void Initialize()
    {
        _contexts.app.SetModalStack(new List<GameEntity>());
    }

    protected override void Execute(List<GameEntity> entities)
    {
        var stack = _contexts.app.modalStack.Value;

        if (stack.Count != 0)
        {
            var previousTop = stack[stack.Count - 1];
            previousTop.isTopModal = false;
            previousTop.isSuspended = true;
        }

        // Several modals flagged in one frame are pushed by creation index: indexes 7 and 5 push 5
        // then 7, and 7 becomes top.
        var sortedEntities = entities.OrderBy(e => e.creationIndex).ToArray();
        stack.AddRange(sortedEntities);

        for (int i = 0; i < sortedEntities.Length - 1; i++)
            sortedEntities[i].isSuspended = true;

        sortedEntities[sortedEntities.Length - 1].isTopModal = true;
    }
}
