/*
 * Turns the stored consent into the one-time proceed decision that the init systems wait for.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class ContinueWithGdprConsentSystem : ReactiveSystem<AppEntity> {
    private readonly Contexts _contexts;

    public ContinueWithGdprConsentSystem(Contexts contexts) : base(contexts.app) {
        _contexts = contexts;
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.Gdpr);
    }

    protected override bool Filter(AppEntity entity) {
        // Passes only while no decision exists and consent is not Pending, so the decision is made
        // once and later consent changes leave it unchanged for this run.
        return entity.hasGdpr && !_contexts.app.hasContinueWithGdprConsent && entity.gdpr.Value != GdprConsent.RequiresUserInput;
    }

    protected override void Execute(List<AppEntity> entities) {
        // OptIn leads to true, and OptOut to false.
        var isOptOut = _contexts.app.gdpr.Value == GdprConsent.OptOut;
        _contexts.app.SetContinueWithGdprConsent(!isOptOut);
    }
}
