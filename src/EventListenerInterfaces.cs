/*
 * Listener contracts with one method each, for entity events in the App, Audio, Game, Input and
 * Config contexts; each callback is named after the entity type it takes. Under Entitas naming, an
 * IAny interface listens for a component on any entity, its Removed twin is called when that
 * component goes away, and the rest listen on a single entity. Callbacks with extra parameters
 * receive the component's fields in their declared order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Added and removed listeners are separate interfaces, so an observer that needs both must
/// implement both.
/// </summary>
public interface IAnyAdsDisabledListener
{
    void OnAnyAdsDisabled(AppEntity entity);
}

public interface IAnyAdsDisabledRemovedListener
{
    void OnAnyAdsDisabledRemoved(AppEntity entity);
}

public interface IAnyAllScenesPreloadedListener
{
    void OnAnyAllScenesPreloaded(AppEntity entity);
}

public interface IAnyAllServicesInitializedListener
{
    void OnAnyAllServicesInitialized(AppEntity entity);
}

public interface IAnyAppInitializedListener
{
    void OnAnyAppInitialized(AppEntity entity);
}

public interface IAnyAppPausedListener
{
    void OnAnyAppPaused(AppEntity entity);
}

public interface IAnyAppPausedRemovedListener
{
    void OnAnyAppPausedRemoved(AppEntity entity);
}

public interface IAnyAsyncLoadingListener
{
    void OnAnyAsyncLoading(AppEntity entity);
}

public interface IAnyAsyncLoadingRemovedListener
{
    void OnAnyAsyncLoadingRemoved(AppEntity entity);
}

/// <summary>
/// Beat callbacks take an AudioEntity, so their senders live in the audio context rather than the
/// game one.
/// </summary>
public interface IAnyBeatPatternListener
{
    void OnAnyBeatPattern(AudioEntity entity);
}

public interface IAnyCloseAllPopupsListener
{
    void OnAnyCloseAllPopups(GameEntity entity);
}

/// <summary>
/// Unlike flag listeners, this one carries the bool value, so a call can deliver false.
/// </summary>
public interface IAnyContinueWithGdprConsentListener
{
    void OnAnyContinueWithGdprConsent(AppEntity entity, bool value);
}

public interface IAnyCurrentLevelListener
{
    void OnAnyCurrentLevel(GameEntity entity, int value);
}

public interface IAnyCurrentLevelRemovedListener
{
    void OnAnyCurrentLevelRemoved(GameEntity entity);
}

public interface IAnyDownBeatListener
{
    void OnAnyDownBeat(AudioEntity entity);
}

public interface IAnyGameInitializedListener
{
    void OnAnyGameInitialized(AppEntity entity);
}

public interface IAnyLevelCompleteListener
{
    void OnAnyLevelComplete(GameEntity entity);
}

public interface IAnyLevelFailedListener
{
    void OnAnyLevelFailed(GameEntity entity);
}

public interface IAnyLevelFailedRemovedListener
{
    void OnAnyLevelFailedRemoved(GameEntity entity);
}

/// <summary>
/// The steps arrive as a Stack, and enumerating a Stack starts from the most recently pushed step.
/// </summary>
public interface IAnyLevelStepsListener
{
    void OnAnyLevelSteps(GameEntity entity, Stack<LevelStep> value);
}

public interface IAnyLocalizationListener
{
    void OnAnyLocalization(AppEntity entity, Localization value);
}

public interface IAnyMutedListener
{
    void OnAnyMuted(AudioEntity entity);
}

public interface IAnyMutedRemovedListener
{
    void OnAnyMutedRemoved(AudioEntity entity);
}

public interface IAnyOffBeatListener
{
    void OnAnyOffBeat(AudioEntity entity);
}

public interface IAnyOnBeatListener
{
    void OnAnyOnBeat(AudioEntity entity);
}

public interface IAnyPauseListener
{
    void OnAnyPause(GameEntity entity);
}

public interface IAnyPauseRemovedListener
{
    void OnAnyPauseRemoved(GameEntity entity);
}

public interface IAnyProgressListener
{
    void OnAnyProgress(AppEntity entity, float value);
}

public interface IAnyRewardedVideoAvailableListener
{
    void OnAnyRewardedVideoAvailable(AppEntity entity);
}

public interface IAnyRewardedVideoAvailableRemovedListener
{
    void OnAnyRewardedVideoAvailableRemoved(AppEntity entity);
}

/// <summary>
/// Insets come in top, bottom, left, right order; an implementation that swaps them still compiles
/// but reads the wrong values.
/// </summary>
public interface IAnySafeAreaListener
{
    void OnAnySafeArea(AppEntity entity, int top, int bottom, int left, int right);
}

public interface IAnyShowHintListener
{
    void OnAnyShowHint(GameEntity entity);
}

public interface IAnyShowHintRemovedListener
{
    void OnAnyShowHintRemoved(GameEntity entity);
}

/// <summary>
/// Takes an InputEntity, unlike most game listeners, along with the int value and a restart flag.
/// </summary>
public interface IAnyStartLevelListener
{
    void OnAnyStartLevel(InputEntity entity, int value, bool isRestart);
}

/// <summary>
/// Receives the config entity and the theme itself, the same parameter type
/// IThemeable.OnThemeChanged takes.
/// </summary>
public interface IAnyThemeConfigListener
{
    void OnAnyThemeConfig(ConfigEntity entity, IThemeConfig value);
}

public interface IAnyTutorialListener
{
    void OnAnyTutorial(GameEntity entity);
}

public interface IAnyTutorialRemovedListener
{
    void OnAnyTutorialRemoved(GameEntity entity);
}

public interface IAnyTutorialStepListener
{
    void OnAnyTutorialStep(GameEntity entity, int value);
}

public interface IAnyUndoCountListener
{
    void OnAnyUndoCount(GameEntity entity, int value);
}

public interface IAnyUpBeatListener
{
    void OnAnyUpBeat(AudioEntity entity);
}

public interface IAnyVibrationEnabledListener
{
    void OnAnyVibrationEnabled(AppEntity entity);
}

public interface IAnyVibrationEnabledRemovedListener
{
    void OnAnyVibrationEnabledRemoved(AppEntity entity);
}

/// <summary>
/// IAppDestroyedListener and IGameDestroyedListener share the method name OnDestroyed, so one class
/// implementing both gets two overloads told apart by entity type.
/// </summary>
public interface IAppDestroyedListener
{
    void OnDestroyed(AppEntity entity);
}

/// <summary>
/// An entity-side interface rather than a listener: any entity type can expose its destroyed flag
/// through it.
/// </summary>
public interface IDestroyedEntity
{
    bool isDestroyed { get; set; }
}

public interface IDestroyedInputListener
{
    void OnDestroyedInput(InputEntity entity);
}

/// <summary>
/// Mirror axis, sign and edge arrive as three ints; IUnfoldedListener takes the same trio without
/// the success flag.
/// </summary>
public interface IFoldedListener
{
    void OnFolded(GameEntity entity, bool success, int mirrorAxis, int mirrorSign, int mirrorEdge);
}

public interface IGameDestroyedListener
{
    void OnDestroyed(GameEntity entity);
}

/// <summary>
/// Tiles arrive as a HashSet, so each cell appears once and the order is not dependable.
/// </summary>
public interface ILevelShapeListener
{
    void OnLevelShape(GameEntity entity, HashSet<Vector2Int> tiles);
}

public interface IPosition3Listener
{
    void OnPosition3(GameEntity entity, Vector3 value);
}

public interface ISelectedShapeListener
{
    void OnSelectedShape(GameEntity entity);
}

public interface ISelectedShapeRemovedListener
{
    void OnSelectedShapeRemoved(GameEntity entity);
}

/// <summary>
/// The shape colour arrives as an int rather than a UnityEngine Color.
/// </summary>
public interface IShapeColorListener
{
    void OnShapeColor(GameEntity entity, int value);
}

public interface IShapeCompleteListener
{
    void OnShapeComplete(GameEntity entity);
}

public interface IShapeListener
{
    void OnShape(GameEntity entity, HashSet<Vector2Int> tiles);
}

public interface IShowHintListener
{
    void OnShowHint(GameEntity entity);
}

public interface ITopModalListener
{
    void OnTopModal(GameEntity entity);
}

public interface ITopModalRemovedListener
{
    void OnTopModalRemoved(GameEntity entity);
}

public interface IUnfoldedListener
{
    void OnUnfolded(GameEntity entity, int mirrorAxis, int mirrorSign, int mirrorEdge);
}
