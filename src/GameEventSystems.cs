/*
 * Feature that bundles the game-context event systems into one unit. Entitas runs them in the
 * order they are added, so the listener callbacks of one execute pass arrive in this sequence.
 */
using Entitas;

public sealed class GameEventSystems : Feature {

    public GameEventSystems(Contexts contexts) {
        Add(new AnyCloseAllPopupsEventSystem(contexts));
        Add(new AnyCurrentLevelEventSystem(contexts));
        Add(new AnyCurrentLevelRemovedEventSystem(contexts));
        Add(new FoldedEventSystem(contexts));
        Add(new AnyLevelCompleteEventSystem(contexts));
        Add(new AnyLevelFailedEventSystem(contexts));
        Add(new AnyLevelFailedRemovedEventSystem(contexts));
        Add(new LevelShapeEventSystem(contexts));
        Add(new AnyLevelStepsEventSystem(contexts));
        Add(new AnyPauseEventSystem(contexts));
        Add(new AnyPauseRemovedEventSystem(contexts));
        Add(new Position3EventSystem(contexts));
        Add(new SelectedShapeEventSystem(contexts));
        Add(new SelectedShapeRemovedEventSystem(contexts));
        Add(new ShapeEventSystem(contexts));
        Add(new ShapeColorEventSystem(contexts));
        Add(new ShapeCompleteEventSystem(contexts));
        Add(new ShowHintEventSystem(contexts));
        Add(new TopModalEventSystem(contexts));
        Add(new TopModalRemovedEventSystem(contexts));
        Add(new AnyUndoCountEventSystem(contexts));
        Add(new UnfoldedEventSystem(contexts));
        // The ShowHint and Tutorial removal systems are added before their added counterparts,
        // unlike the CurrentLevel, LevelFailed, Pause, SelectedShape and TopModal pairs, so in one
        // pass their removal callbacks come first.
        Add(new AnyShowHintRemovedEventSystem(contexts));
        Add(new AnyTutorialRemovedEventSystem(contexts));
        Add(new AnyShowHintEventSystem(contexts));
        Add(new AnyTutorialEventSystem(contexts));
        Add(new AnyTutorialStepEventSystem(contexts));
        // Added last, so its callbacks follow all other game event callbacks in a pass.
        Add(new GameDestroyedEventSystem(contexts));
    }
}
