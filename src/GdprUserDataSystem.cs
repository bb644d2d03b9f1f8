/*
 * Stores the consent value in PlayerPrefs: it loads the value at startup and writes it back
 * whenever the Gdpr component is set or replaced.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class GdprUserDataSystem : ReactiveSystem<AppEntity>, IInitializeSystem {
    private readonly Contexts _contexts;
    private const string Key = "GameKit.Gdpr.Consent";

    public GdprUserDataSystem(Contexts contexts) : base(contexts.app) {
        _contexts = contexts;
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.Gdpr);
    }

    protected override bool Filter(AppEntity entity) {
        return entity.hasGdpr;
    }

    public void Initialize() {
        // With nothing saved, users flagged as affected start at Pending and everyone else at
        // OptIn. The flag must already be set when Initialize runs.
        var defaultValue = _contexts.app.isUserAffectedByGdpr ? GdprConsent.RequiresUserInput : GdprConsent.OptIn;
        var consent = (GdprConsent)PlayerPrefs.GetInt(Key, (int)defaultValue);
        _contexts.app.SetGdpr(consent);
    }

    protected override void Execute(List<AppEntity> entities) {
        PlayerPrefs.SetInt(Key, (int)_contexts.app.gdpr.Value);
    }
}
