// Library rules: shapes and levels, time, random, Bezier, file sizes, extensions.
using System;
using System.Linq;
using SRF;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks library types directly, with no GameHost: Shape folding and rotation, Level overlap,
/// scoring and grid values, then TimeService, RandomService, Bezier, SRFileUtil and the vector
/// extensions. Each case builds its input in place and pins exact coordinates, rounding and text.
/// </summary>
public class LibraryTests
{
    static Vector2Int V(int x, int y) => new Vector2Int(x, y);

    [Fact]
    public void FoldMirrorsTheTilesOutwardAlongTheDirection()
    {
        var shape = new Shape(new[] { V(0, 0), V(1, 0) });
        shape.Fold(FoldDirection.Right);
        // Folding right mirrors each tile across x = 1.5, so x becomes 3 - x: (0, 0) adds (3, 0)
        // and (1, 0) adds (2, 0), in the originals' order.
        Assert.Equal(new[] { V(0, 0), V(1, 0), V(3, 0), V(2, 0) }, shape.TilesInWorldSpace.Select(t => t - shape.Position));
        // Folding down mirrors all four across y = -0.5, giving eight distinct tiles, the lowest
        // one row below the position.
        shape.Fold(FoldDirection.Down);
        Assert.Equal(8, shape.TilesInWorldSpace.Distinct().Count());
        Assert.Equal(-1, shape.TilesInWorldSpace.Min(t => t.y) - shape.Position.y);
    }

    [Fact]
    public void RotateTurnsTheShapeAQuarterClockwise()
    {
        var shape = new Shape(new[] { V(0, 0), V(1, 0), V(0, 1) });
        // A clockwise quarter takes offset (x, y) to (y, -x): (1, 0) becomes (0, -1) and (0, 1)
        // becomes (1, 0).
        shape.Rotate(1);
        var tiles = shape.TilesInWorldSpace;
        Assert.Equal(new[] { V(0, -1), V(1, 0) }, new[] { tiles[1] - tiles[0], tiles[2] - tiles[0] });

        // A line wider than tall, turned once and twice, keeps its tiles at non-negative offsets,
        // and the position is the rounded centre of the turned tiles, not added to the old one.
        var line = new Shape(new[] { V(0, 0), V(1, 0), V(2, 0) }) { Position = V(5, 5) };
        line.Rotate(1);
        Assert.Equal(new[] { V(0, 2), V(0, 1), V(0, 0) }, line.TilesInWorldSpace.Select(t => t - line.Position));
        Assert.Equal(V(0, 1), line.Position);
        line.Rotate(1);
        Assert.Equal(new[] { V(2, 0), V(1, 0), V(0, 0) }, line.TilesInWorldSpace.Select(t => t - line.Position));
    }

    [Fact]
    public void LevelKeepsShapesApartAndCountsFoldsUntilBlocked()
    {
        var level = new Level(V(6, 3));
        var left = new Shape(new[] { V(0, 0) }) { Position = V(0, 0) };
        level.AddShape(0, left);
        var right = new Shape(new[] { V(0, 0) }) { Position = V(3, 1) };
        // A tile overlaps when its cell is taken or lies outside the 6 by 3 grid, whose last
        // column is x = 5.
        Assert.False(level.Overlaps(right));
        Assert.True(level.Overlaps(new Shape(new[] { V(0, 0) }) { Position = V(0, 0) }));
        Assert.True(level.Overlaps(new Shape(new[] { V(0, 0) }) { Position = V(6, 0) }));
        level.AddShape(1, right);
        Assert.Equal(V(3, 1), level.Bounds);
        Assert.Equal(2, level.HoleCount);
        Assert.Equal(2.5f * 2, level.GetScore());

        // A lone tile at (1, 0) cannot fold left onto the shape at (0, 0), nor down off the bottom
        // row.
        var folds = new Shape(new[] { V(0, 0) }) { Position = V(1, 0) }.GetFoldableDirections(level);
        Assert.Equal(0, folds[FoldDirection.Left]);
        Assert.Equal(1, folds[FoldDirection.Right]);
        Assert.Equal(0, folds[FoldDirection.Down]);
    }

    [Fact]
    public void UpdateGridMarksStartTilesOverFoldedOnes()
    {
        var level = new Level(V(4, 1));
        var shape = new Shape(new[] { V(0, 0) }) { Position = V(0, 0) };
        level.AddShape(0, shape);
        shape.Fold(FoldDirection.Right);
        level.UpdateGrid();
        // Slot 0's start tile is marked 1 and its folded copy 101; Grid in GeneratorTests shows
        // values above 100 as +.
        Assert.Equal(1, level.LevelGrid[0, 0]);
        Assert.Equal(101, level.LevelGrid[1, 0]);
    }

    [Fact]
    public void ReadableTimeSpanShowsTheTwoLargestUnits()
    {
        var service = new TimeService(new UnityTimeProvider());
        var start = new DateTime(2026, 1, 1);
        // Only the two largest units show: 29 h 3 min becomes 1d 5h with the minutes dropped, and
        // a negative span shows 0s.
        Assert.Equal("1d 5h", service.GetReadableTimeSpan(start, start.AddHours(29).AddMinutes(3)));
        Assert.Equal("2h 7m", service.GetReadableTimeSpan(start, start.AddMinutes(127)));
        Assert.Equal("1m 15s", service.GetReadableTimeSpan(start, start.AddSeconds(75)));
        Assert.Equal("0s", service.GetReadableTimeSpan(start, start.AddSeconds(-5)));
    }

    [Fact]
    public void RandomServiceRepeatsItsSeedAndStaysInRange()
    {
        var a = new RandomService(7);
        var b = new RandomService(7);
        // Equal seeds repeat the same draws; Int(3, 5) stays within 3 and 4, so its upper bound is
        // excluded.
        Assert.Equal(Enumerable.Range(0, 5).Select(_ => a.Int(10)), Enumerable.Range(0, 5).Select(_ => b.Int(10)));
        for (var i = 0; i < 100; i++)
        {
            Assert.InRange(a.Float(2, 6), 2, 6);
            Assert.InRange(a.Int(3, 5), 3, 4);
        }
        Assert.False(a.Bool(0));
        Assert.True(a.Bool(1));
        Assert.Throws<ArgumentOutOfRangeException>(() => a.Element(new int[0]));
    }

    [Fact]
    public void BezierInterpolatesAndClampsT()
    {
        Vector3 p0 = Vector3.zero, p1 = new Vector3(1, 2, 0), p2 = new Vector3(2, 0, 0), p3 = new Vector3(3, 2, 0);
        // Quadratic at t = 0.5 weighs the points 0.25, 0.5, 0.25, giving (1, 1, 0); t = 2 is
        // clamped to 1 and returns p2.
        Assert.Equal(new Vector3(1, 1, 0), Bezier.GetPoint(p0, p1, p2, 0.5f));
        Assert.Equal(p2, Bezier.GetPoint(p0, p1, p2, 2f));
        // Cubic at 0.5 weighs them 0.125, 0.375, 0.375, 0.125, giving x = 1.5 and y = 1; the
        // tangents at t = 0 are 3(p1 - p0) and 2(p1 - p0).
        Assert.Equal(new Vector3(1.5f, 1, 0), Bezier.GetPoint(p0, p1, p2, p3, 0.5f));
        Assert.Equal(new Vector3(3, 6, 0), Bezier.GetTangent(p0, p1, p2, p3, 0f));
        Assert.Equal(new Vector3(2, 4, 0), Bezier.GetTangent(p0, p1, p2, 0f));
    }

    [Fact]
    public void BytesReadableUsesBinaryUnits()
    {
        // Negative sizes stay in bytes; 1572864 is 1.5 * 1024 * 1024, and the expected text uses
        // the current culture's decimal separator.
        Assert.Equal("-5 B", SRFileUtil.GetBytesReadable(-5));
        Assert.Equal((1.5).ToString("0.### ") + "MB", SRFileUtil.GetBytesReadable(1572864));
    }

    [Fact]
    public void AverageAndToVector2Int()
    {
        Assert.Equal(new Vector2(1, 0.5f), new[] { V(0, 0), V(2, 1) }.Average());
        Assert.Throws<ArgumentOutOfRangeException>(() => new Vector2Int[0].Average());
        // The conversion truncates toward zero in these cases: 1.7 becomes 1 and -0.5 becomes 0.
        Assert.Equal(V(1, 0), new Vector2(1.7f, -0.5f).ToVector2Int());
    }
}
