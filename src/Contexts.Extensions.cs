/*
 * Adds typed lookups that find a single entity by key through the primary entity indices
 * registered in Contexts.InitializeEntityIndices.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;

public static class ContextsExtensions {
  /// <summary>
  /// Casts the index named Contexts.ObjectPool to its string-keyed type and returns the entity
  /// whose ObjectPoolComponent.Id equals Id, or null if none matches; the index must already be
  /// registered.
  /// </summary>
  public static GameEntity GetEntityWithObjectPool(this GameContext context, string Id) {
    return ((PrimaryEntityIndex<GameEntity, string>)context.GetEntityIndex(Contexts.ObjectPool)).GetEntity(Id);
  }

  /// <summary>
  /// The key is an object, so lookup relies on the key's own equality, matching
  /// PendingInitializationComponent.Value.
  /// </summary>
  public static AppEntity GetEntityWithPendingInitialization(this AppContext context, object Value) {
    return ((PrimaryEntityIndex<AppEntity, object>)context.GetEntityIndex(Contexts.PendingInitialization)).GetEntity(Value);
  }

  /// <summary>
  /// Returns the app entity whose ThemeComponent.Id equals Id, using the index named
  /// Contexts.Theme.
  /// </summary>
  public static AppEntity GetEntityWithTheme(this AppContext context, string Id) {
    return ((PrimaryEntityIndex<AppEntity, string>)context.GetEntityIndex(Contexts.Theme)).GetEntity(Id);
  }
}
