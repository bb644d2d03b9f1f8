/*
 * Models one foldable piece as tile offsets plus a world Position, tracking both its current tiles
 * and StartTiles, the layout before folding. Fold mirrors the whole tile set across its outermost
 * edge and doubles it, while StartTiles stays unchanged, so a level can draw where a piece starts
 * and what it covers. GetFoldableDirections simulates repeated folds against a Level's grid to
 * count how far each direction can go. Setting Position recomputes TilesInWorldSpace, and
 * UpdateTiles resets Position, Bounds and StartTiles from the tiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Shape
{
    private Vector2Int _position;
    private Vector2 _localCenterOfMass;
    private Vector2Int[] _tiles;
    private readonly FoldDirection[] _foldDirections;
    public Vector2Int Position
    {
        get => _position;
        set => SetWorldPos(value);
    }

    /// <summary>
    /// Width and height are max minus min, so a single column has width 0.
    /// </summary>
    public RectInt Bounds { get; private set; }

    public Vector2 CenterOfMass => _localCenterOfMass + Position;

    /// <summary>
    /// Cached world tiles refreshed by SetWorldPos, so they are current only after Position has
    /// been set.
    /// </summary>
    public Vector2Int[] TilesInWorldSpace { get; private set; }
    public Vector2Int[] StartTiles { get; private set; }

    public Vector2Int[] StartTilesInWorldSpace
    {
        get
        {
            var shape = new Vector2Int[StartTiles.Length];
            for (int i = 0; i < StartTiles.Length; i++)
            {
                shape[i] = StartTiles[i] + Position;
            }

            return shape;
        }
    }

    public Shape(Vector2Int[] tiles)
    {
        _tiles = tiles;
        // The world-tile array must exist before UpdateTiles runs, because setting Position there
        // fills it.
        TilesInWorldSpace = new Vector2Int[_tiles.Length];
        UpdateTiles();
        _foldDirections = (FoldDirection[])Enum.GetValues(typeof(FoldDirection));
    }

    private void UpdateTiles()
    {
        _localCenterOfMass = _tiles.Average();
        Position = _localCenterOfMass.ToVector2Int();


        var minX = _tiles.Min(x => x.x);
        var minY = _tiles.Min(x => x.y);

        var width = _tiles.Max(x => x.x) - minX;
        var height = _tiles.Max(x => x.y) - minY;

        Bounds = new RectInt(minX, minY, width, height);
        StartTiles = _tiles.ToArray();
    }

    /// <summary>
    /// Copies the current, possibly folded, tiles, then restores the copy's StartTiles, which the
    /// chained constructor had reset to the folded tiles. Position is recomputed from the tiles,
    /// not copied.
    /// </summary>
    public Shape(Shape copy) : this(copy._tiles.ToArray())
    {
        StartTiles = copy.StartTiles.ToArray();
    }

    private void SetWorldPos(Vector2Int value)
    {
        _position = value;
        for (int i = 0; i < TilesInWorldSpace.Length; i++)
        {
            TilesInWorldSpace[i] = _tiles[i] + value;
        }
    }

    public void Fold(FoldDirection direction)
    {
        var tiles = _tiles.ToList();
        // Direction values of magnitude 1 act on x and magnitude 2 on y, and the sign picks the
        // edge. Each copy lands just past the outermost tile: folding tiles at x 0 and 1 in the
        // positive direction finds edge 1 and adds x 3 and 2; in the negative direction the edge
        // is 0 and the copies land at -1 and -2.
        int mirrorAxis = Math.Abs((int)direction) - 1;
        int mirrorSign = Math.Sign((int)direction);
        var extrema = tiles.OrderByDescending(t => t[mirrorAxis] * mirrorSign).First();
        int extremeWorldPosInMirrorAxis = extrema[mirrorAxis];


        foreach (var tilePos in tiles.ToArray())
        {
            var mirroredPos = tilePos;
            mirroredPos[mirrorAxis] = 2 * (extremeWorldPosInMirrorAxis) - mirroredPos[mirrorAxis] + mirrorSign;
            tiles.Add(mirroredPos);
        }

        _tiles = tiles.ToArray();
        // The tile count has doubled, so the world array is reallocated before SetWorldPos refills
        // it at the unchanged Position.
        TilesInWorldSpace = new Vector2Int[_tiles.Length];
        SetWorldPos(Position);

        var minX = _tiles.Min(x => x.x);
        var minY = _tiles.Min(x => x.y);

        var width = _tiles.Max(x => x.x) - minX;
        var height = _tiles.Max(x => x.y) - minY;

        Bounds = new RectInt(minX, minY, width, height);
    }

    /// <summary>
    /// Repeats the fold on a copy of the world tiles, leaving the shape unchanged, and returns how
    /// many complete folds fit. It stops at the first mirrored tile that is negative, lies beyond
    /// level.Bounds (the largest occupied indices) or lands on an occupied cell. Each pass doubles
    /// the simulated tile set.
    /// </summary>
    private int FoldCountInDirection(Level level, FoldDirection direction)
    {
        var tiles = TilesInWorldSpace.ToList();
        var folds = 0;

        do
        {
            int mirrorAxis = Math.Abs((int)direction) - 1;
            int mirrorSign = Math.Sign((int)direction);
            var extrema = tiles.OrderByDescending(t => t[mirrorAxis] * mirrorSign).First();
            int extremeWorldPosInMirrorAxis = extrema[mirrorAxis];

            foreach (var tilePos in tiles.ToArray())
            {
                var mirroredPos = tilePos;
                mirroredPos[mirrorAxis] = 2 * (extremeWorldPosInMirrorAxis) - mirroredPos[mirrorAxis] + mirrorSign;
                tiles.Add(mirroredPos);

                if (mirroredPos.x < 0 || mirroredPos.y < 0 || mirroredPos.x > level.Bounds.x ||
                    mirroredPos.y > level.Bounds.y || level.LevelGrid[mirroredPos.x, mirroredPos.y] > 0)
                {
                    return folds;
                }
            }

            folds++;
        } while (true);
    }

    public Dictionary<FoldDirection, int> GetFoldableDirections(Level level)
    {
        var foldableDirections = new Dictionary<FoldDirection, int>();

        foreach (FoldDirection foldDirection in _foldDirections)
        {
            foldableDirections.Add(foldDirection, FoldCountInDirection(level, foldDirection));
        }

        return foldableDirections;
    }

    /// <summary>
    /// For example, tiles (0,0) and (1,0) have width 1 and rotate to (0,1) and (0,0).
    /// </summary>
    public void Rotate(int rotations)
    {
        for (var r = 0; r < rotations; r++)
        {
            for (var t = 0; t < _tiles.Length; t++)
            {
                var tile = _tiles[t];
                // Rotates 90 degrees per step and adds the bounds width to keep coordinates from
                // going negative. UpdateTiles recomputes the bounds after each step and resets the
                // start tiles and position.
                _tiles[t] = new Vector2Int(tile.y, -tile.x + Bounds.width);
            }

            UpdateTiles();
        }
    }
}
