/*
 * Pops game entities that lost the modal flag from the app modal stack and clears their top and
 * suspended flags. Whatever entry is then last becomes top modal and is resumed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class RemoveModalSystem : Entitas.ReactiveSystem<GameEntity>
{
    private readonly Contexts _contexts;

    public RemoveModalSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return context.CreateCollector(
            GameMatcher.Modal.Removed()
        );
    }

    protected override bool Filter(GameEntity entity)
    {
        return !entity.isModal;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        var stack = _contexts.app.modalStack.Value;

        foreach (var entity in entities)
        {
            entity.isTopModal = false;
            entity.isSuspended = false;
            // List.Remove finds the entity anywhere in the stack, so closing a covered modal also
            // works.
            stack.Remove(entity);
        }

        if (stack.Count != 0)
        {
            var topModal = stack[stack.Count - 1];
            topModal.isTopModal = true;
            topModal.isSuspended = false;
        }
    }
}
