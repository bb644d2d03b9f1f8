/*
 * Owns the five Entitas contexts (app, audio, config, game and input) and exposes a lazily created
 * shared instance. The constructor first creates every context. It then uses reflection to invoke
 * each public method marked PostConstructor, which registers primary entity indices keyed on
 * component fields. Lookups such as GetEntityWithTheme depend on those indices, so they work only
 * on Contexts built by this constructor.
 */
using System;
using System.Linq;
using Entitas;

public class Contexts : IContexts {
  /// <summary>
  /// Created on first read of sharedInstance; the setter can replace it with any instance,
  /// including null, which makes the next read build a fresh one.
  /// </summary>
  static Contexts _sharedInstance;

  /// <summary>
  /// These names are the keys under which the entity indices are registered and later looked up;
  /// each string must match between InitializeEntityIndices and the extension lookups.
  /// </summary>
  public const string ObjectPool = "ObjectPool";
  public const string PendingInitialization = "PendingInitialization";
  public const string Theme = "Theme";

  public static Contexts sharedInstance {
    get {
      if (_sharedInstance == null) {
        _sharedInstance = new Contexts();
      }
      return _sharedInstance;
    }
    set { _sharedInstance = value; }
  }

  public AppContext app { get; set; }
  public AudioContext audio { get; set; }
  public ConfigContext config { get; set; }
  public GameContext game { get; set; }
  public InputContext input { get; set; }

  /// <summary>
  /// Builds a new array on every access, listing the current property values in the order app,
  /// audio, config, game, input.
  /// </summary>
  public IContext[] allContexts { get { return new IContext[] { app, audio, config, game, input }; } }

  public Contexts() {
    app = new AppContext();
    audio = new AudioContext();
    config = new ConfigContext();
    game = new GameContext();
    input = new InputContext();

    // Scans this type's public methods for the PostConstructor attribute and invokes each one with
    // no arguments; today that means InitializeEntityIndices.
    var postConstructors = GetType().GetMethods()
                                    .Where(method => Attribute.IsDefined(method, typeof(Entitas.CodeGeneration.Attributes.PostConstructorAttribute)));
    foreach (var postConstructor in postConstructors) {
      postConstructor.Invoke(this, null);
    }
  }

  /// <summary>
  /// Resets each context through allContexts. The entity indices stay registered because they were
  /// added in the constructor.
  /// </summary>
  public void Reset() {
    foreach (var context in allContexts) {
      context.Reset();
    }
  }

  [Entitas.CodeGeneration.Attributes.PostConstructor]
  public void InitializeEntityIndices() {
    // Each primary index allows at most one entity per key. The key comes from the component
    // passed in: ObjectPoolComponent.Id, PendingInitializationComponent.Value, or
    // ThemeComponent.Id.
    game.AddEntityIndex(new PrimaryEntityIndex<GameEntity, string>(ObjectPool, game.GetGroup(GameMatcher.ObjectPool), (e, c) => ((ObjectPoolComponent)c).Id));
    app.AddEntityIndex(new PrimaryEntityIndex<AppEntity, object>(PendingInitialization, app.GetGroup(AppMatcher.PendingInitialization), (e, c) => ((PendingInitializationComponent)c).Value));
    app.AddEntityIndex(new PrimaryEntityIndex<AppEntity, string>(Theme, app.GetGroup(AppMatcher.Theme), (e, c) => ((ThemeComponent)c).Id));
  }
}
