/*
 * Holds a generated level as an integer grid of shape codes plus the list of placed shapes, along
 * with summary numbers used to rate a placement. AddShape writes a shape's codes, then recomputes
 * the centre of mass, the occupied extent and the hole count. Overlaps tests a candidate before it
 * is added, and GetScore combines spread and holes into one number.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level
{
    private readonly Vector2Int _levelBounds;
    public Vector2 CenterOfMass { get; private set; }
    public int HoleCount { get; private set; }
    public Vector2Int Bounds { get; private set; }
    /// <summary>
    /// Cell codes: 0 is empty, shapeId + 1 is a start tile, and shapeId + 101 is a tile covered
    /// after folding.
    /// </summary>
    public int[,] LevelGrid { get; private set; }
    public List<Shape> Shapes { get; } = new List<Shape>();
    
    public Level(Vector2Int levelBounds)
    {
        _levelBounds = levelBounds;
        LevelGrid = new int[_levelBounds.x, _levelBounds.y];
    }

    /// <summary>
    /// Start tiles are written after the same shape's folded tiles, so where they coincide the
    /// start code wins. Later shapes overwrite earlier ones.
    /// </summary>
    public void UpdateGrid()
    {
        for (var shapeId = 0; shapeId < Shapes.Count; shapeId++)
        {
            var shape = Shapes[shapeId];
            foreach (var tilePos in shape.TilesInWorldSpace)
            {
                LevelGrid[tilePos.x, tilePos.y] = shapeId + 101;
            }

            foreach (var tilePos in shape.StartTilesInWorldSpace)
            {
                LevelGrid[tilePos.x, tilePos.y] = shapeId + 1;
            }
        }
    }

    public void AddShape(int shapeId, Shape shape)
    {
        foreach (var tilePos in shape.TilesInWorldSpace)
        {
            LevelGrid[tilePos.x, tilePos.y] = shapeId + 101;
        }

        foreach (var tilePos in shape.StartTilesInWorldSpace)
        {
            LevelGrid[tilePos.x, tilePos.y] = shapeId + 1;
        }

        Shapes.Add(shape);

        CenterOfMass = Vector2.zero;

        foreach (var levelShape in Shapes)
        {
            CenterOfMass += levelShape.CenterOfMass;
        }

        // A plain average of the shapes' centres, not weighted by tile count.
        CenterOfMass /= Shapes.Count;


        // Bounds ends up holding the largest occupied x and y indices, not a width and height.
        var maxX = 0;
        var maxY = 0;

        for (int y = 0; y < _levelBounds.y; y++)
        {
            for (int x = 0; x < _levelBounds.x; x++)
            {
                if (LevelGrid[x, y] > 0)
                {
                    if (x > maxX)
                    {
                        maxX = x;
                    }

                    if (y > maxY)
                    {
                        maxY = y;
                    }
                }
            }
        }

        HoleCount = 0;
        // The hole scan stops before maxX and maxY, so the last occupied column and row are never
        // counted. With maxX 3 and maxY 2, only x 0 to 2 and y 0 to 1 are checked.
        for (int y = 0; y < maxY; y++)
        {
            for (int x = 0; x < maxX; x++)
            {
                if (LevelGrid[x, y] == 0)
                {
                    HoleCount++;
                }
            }
        }

        Bounds = new Vector2Int(maxX, maxY);
    }

    /// <summary>
    /// Only the folded tile set is tested, and a tile outside the grid counts as an overlap.
    /// </summary>
    public bool Overlaps(Shape shape)
    {
        foreach (var tilePos in shape.TilesInWorldSpace)
        {
            if (IsOutsideLevelBounds(tilePos) || LevelGrid[tilePos.x, tilePos.y] > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The mean squared distance from each shape's centre to the level centre, times HoleCount, so
    /// a level with no holes scores 0. Average throws on an empty Shapes list, so call this only
    /// after at least one AddShape.
    /// </summary>
    public float GetScore()
    {
        return Shapes.Average(
                   shape => SquaredDistanceToCenter(shape)) *
               HoleCount;
    }

    private bool IsOutsideLevelBounds(Vector2Int tilePos)
    {
        return !(tilePos.x < _levelBounds.x && tilePos.x >= 0 && tilePos.y < _levelBounds.y && tilePos.y >= 0);
    }

    private float SquaredDistanceToCenter(Shape shape)
    {
        return (shape.CenterOfMass - CenterOfMass).sqrMagnitude;
    }
}
