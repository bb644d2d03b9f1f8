/*
 * The storage system is added first, so its Initialize loads the consent before the decision
 * system reacts.
 */
using GameKit;

public sealed class GdprFeature : Feature {
    public GdprFeature(Contexts contexts) {
        Add(new GdprUserDataSystem(contexts));
        Add(new ContinueWithGdprConsentSystem(contexts));
    }
}
