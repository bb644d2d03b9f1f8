/*
 * Groups the two ads user-data systems so they run as one feature.
 */
using Entitas;

public sealed class AdsFeature : Feature
{
    public AdsFeature(Contexts contexts)
    {
        Add(new AdsDisabledUserDataSystem(contexts));
        Add(new InterstitialsSeenUserDataSystem(contexts));
    }
}
