/*
 * Tries every order of the given shapes and places each shape at the free position nearest the
 * level's centre of mass. It keeps the lowest-scoring level, then folds its shapes along every
 * direction they report as foldable and refreshes the grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class Generator {
    private Shape[] _levelShapes;
    private Level _currentLevel;
    private Vector2Int[] _scanPositions;
    private Vector2Int _levelBounds;

    public Generator(Vector2Int levelBounds) {
        _levelBounds = levelBounds;
    }

    public Level GenerateLevel(Shape[] levelShapes) {
        _levelShapes = levelShapes;
        _currentLevel = null;
        
        // Scan positions run row by row, so 3 by 2 bounds give (0,0), (1,0), (2,0), (0,1) and so
        // on, and placement ties go to the earliest of them.
        var scanPos = new List<Vector2Int>();
        
        for (var y = 0; y < _levelBounds.y; y++) {
            for (var x = 0; x < _levelBounds.x; x++) {
                scanPos.Add(new Vector2Int(x, y));
            }
        }

        _scanPositions = scanPos.ToArray();

        var indices = new List<byte>();

        for (byte i = 0; i < levelShapes.Length; i++) {
            indices.Add(i);
        }

        var shapesIndices = indices.ToArray();

        GenerateForAllPermutations(shapesIndices);

        foreach (var shape in _currentLevel.Shapes) {
            var foldableDirections = shape.GetFoldableDirections(_currentLevel);

            foreach (var foldableDirection in foldableDirections) {
                for (var i = 0; i < foldableDirection.Value; i++) {
                    shape.Fold(foldableDirection.Key);
                    Debug.Log(foldableDirection.Key);
                }
            }
        }

        Debug.Log(_currentLevel.Bounds);

        _currentLevel.UpdateGrid();

        return _currentLevel;
    }

    /// <summary>
    /// With an empty array no order is visited and no level is kept.
    /// </summary>
    public void GenerateForAllPermutations(byte[] list) {
        GeneratePermutations(list, 0, list.Length - 1);
    }

    private void GeneratePermutations(byte[] list, int k, int m) {
        if (k == m) {
            var level = GenerateLevelFromShapes(list);

            // A permutation replaces the kept level only on a strictly lower score, so ties keep
            // the first order found; three shapes give six orders to compare.
            if (_currentLevel == null || level.GetScore() < _currentLevel.GetScore()) {
                _currentLevel = level;
            }
        } else {
            for (int i = k; i <= m; i++) {
                Swap(ref list[k], ref list[i]);
                GeneratePermutations(list, k + 1, m);
                Swap(ref list[k], ref list[i]);
            }
        }
    }

    private static void Swap(ref byte a, ref byte b) {
        // Besides equal values, this guard covers k equal to i, where both references point at one
        // element and the XOR swap would zero it.
        if (a == b) return;
        a ^= b;
        b ^= a;
        a ^= b;
    }

    private Level GenerateLevelFromShapes(byte[] order) {
        var level = new Level(_levelBounds);

        for (int i = 0; i < order.Length; i++) {
            var orderIndex = order[i];
            var shape = new Shape(_levelShapes[orderIndex]);
            var closestScore = float.MaxValue;
            Vector2Int? closestScorePosition = null;

            foreach (var scanPosition in _scanPositions) {
                shape.Position = scanPosition;

                if (!level.Overlaps(shape)) {
                    var centerOfMass = shape.CenterOfMass + new Vector2Int(shape.Bounds.width / 2, shape.Bounds.height / 2);
                    var distance = (level.CenterOfMass - shape.CenterOfMass).sqrMagnitude;

                    // A candidate whose centre, shifted by half the shape's size, passes
                    // level.Bounds on an axis has its distance multiplied by the overshoot, so a
                    // centre x of 7 against 5 doubles it.
                    if (centerOfMass.x > level.Bounds.x) {
                        distance *= centerOfMass.x - level.Bounds.x;
                    }

                    if (centerOfMass.y > level.Bounds.y) {
                        distance *= centerOfMass.y - level.Bounds.y;
                    }
                    
                    if (distance < closestScore) {
                        closestScore = distance;
                        closestScorePosition = scanPosition;
                    }
                }
            }
            
            // A shape with no free position is left out, and AddShape receives its place in this
            // order rather than its index in the input array.
            if (closestScorePosition != null) {
                shape.Position = closestScorePosition.Value;
                level.AddShape(i, shape);
            }
        }

        return level;
    }
}
