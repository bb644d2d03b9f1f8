/*
 * Generates random shapes. For each one it picks a basic shape by weight, copies its start
 * positions, rotates it and folds it a random number of times, up to that basic shape's limit.
 * Once a shape in a batch rolls zero folds, later shapes in that batch fold at least once. A shape
 * wider or taller than four tiles folds along that dimension, and folding stops when it exceeds
 * four both ways.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class ShapeProvider
{
    private readonly BasicShape[] _basicShapes;
    private readonly FoldDirection[] _foldDirections;

    private int _minFolds;
    private readonly Vector2Int _thresholdSize = new Vector2Int(4, 4);

    public ShapeProvider(BasicShape[] basicShapes)
    {
        _basicShapes = basicShapes;
        _foldDirections = (FoldDirection[])Enum.GetValues(typeof(FoldDirection));
    }

    public Shape[] GetShapes(int amount)
    {
        // This is reset for each batch, so the zero-fold rule applies only within one call.
        _minFolds = 0;
        
        Shape[] shapes = new Shape[amount];
        
        float[] weights = _basicShapes.Select(x => x.Weight).ToArray();

        for (int i = 0; i < amount; i++)
        {   
            BasicShape basicShape = _basicShapes[weights.GetRandomWeightedIndex()];
            
            Shape shape = new Shape(basicShape.StartPositions.ToArray());
            // Integer Random.Range excludes its upper bound, so the rotation argument is 0 to 4.
            shape.Rotate(Random.Range(0, 5));
            
            // The +1 makes MaxFolds reachable: MaxFolds 2 with _minFolds 0 yields 0, 1 or 2.
            int folds = UnityEngine.Random.Range(_minFolds, basicShape.MaxFolds + 1);

            if (folds == 0)
            {
                _minFolds = 1;
            }
            
            for (int j = 0; j < folds; j++)
            {   
                var foldDirection = GetFoldDirection(shape);
                // No direction means the shape exceeds the threshold both ways, so folding ends
                // early.
                if (!foldDirection.HasValue)
                    break;
                
                shape.Fold(foldDirection.Value);
            } 
            
            shapes[i] = shape;
        }

        return shapes;
    }

    private FoldDirection? GetFoldDirection(Shape shape)
    {
        // Wider than 4 and taller than 4 together means no fold is allowed.
        if (shape.Bounds.width > _thresholdSize.x && shape.Bounds.height > _thresholdSize.y)
            return null;
        
        if (shape.Bounds.width > _thresholdSize.x)
            return Random.Range(0, 2) == 0 ? FoldDirection.Left : FoldDirection.Right;
        
        if (shape.Bounds.height > _thresholdSize.y)
            return Random.Range(0, 2) == 0 ? FoldDirection.Down : FoldDirection.Up;
        
        // Within the threshold, any FoldDirection value is picked uniformly.
        return _foldDirections[Random.Range(0, _foldDirections.Length)];
    }
}
