/// <summary>
/// Groups the shape systems, which run in the order they are added here.
/// </summary>
public class ShapeFeature : Feature
{
    public ShapeFeature(Contexts contexts)
    {
        Add(new CompleteShapeSystem(contexts));
        Add(new IncreaseTutorialStepOnFoldSystem(contexts));
        Add(new FoldShapeSystem(contexts));
        Add(new UnfoldShapeSystem(contexts));
    }
}
