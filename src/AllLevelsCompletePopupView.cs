/*
 * Popup that opens as soon as it is linked to its entity. Its continue button queues a start-level
 * input for level index 0 and marks the popup's own entity destroyed.
 */
using UnityEngine;
using Entitas;

public class AllLevelsCompletePopupView : PopupView
{
    [SerializeField] private UiButton _continueButton;

    public override void Link(Contexts contexts, GameEntity entity)
    {
        base.Link(contexts, entity);
        Open();
    }

    private void Awake()
    {
        _continueButton.AddClickListener((_) => Continue());
    }

    private void Continue()
    {
        _contexts.input.CreateEntity().AddStartLevel(0, false);
        _linkedEntity.isDestroyed = true;
    }
}
