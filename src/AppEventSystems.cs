/*
 * Groups the app-level event systems into one Entitas Feature, so the caller can run them all as a
 * single system. Each system gets the same Contexts instance, and Entitas runs a Feature's
 * children in the order they are added.
 */
using Entitas;

public sealed class AppEventSystems : Feature {
  /// <summary>
  /// Reordering these Add calls changes the order in which the events are raised each frame;
  /// AppDestroyedEventSystem is added last.
  /// </summary>
  public AppEventSystems(Contexts contexts) {
    Add(new AnyAdsDisabledEventSystem(contexts));
    Add(new AnyAdsDisabledRemovedEventSystem(contexts));
    Add(new AnyAppPausedEventSystem(contexts));
    Add(new AnyAppPausedRemovedEventSystem(contexts));
    Add(new AnyAsyncLoadingEventSystem(contexts));
    Add(new AnyAsyncLoadingRemovedEventSystem(contexts));
    Add(new AnyContinueWithGdprConsentEventSystem(contexts));
    Add(new AnyGameInitializedEventSystem(contexts));
    Add(new AnyLocalizationEventSystem(contexts));
    Add(new AnyProgressEventSystem(contexts));
    Add(new AnyRewardedVideoAvailableEventSystem(contexts));
    Add(new AnyRewardedVideoAvailableRemovedEventSystem(contexts));
    Add(new AnySafeAreaEventSystem(contexts));
    Add(new AnyVibrationEnabledEventSystem(contexts));
    Add(new AnyVibrationEnabledRemovedEventSystem(contexts));
    Add(new AnyAllScenesPreloadedEventSystem(contexts));
    Add(new AnyAllServicesInitializedEventSystem(contexts));
    Add(new AnyAppInitializedEventSystem(contexts));
    Add(new AppDestroyedEventSystem(contexts));
  }
}
