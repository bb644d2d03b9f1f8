/*
 * Wraps a seeded System.Random, so the same seed gives the same sequence. The static App and View
 * slots hold shared instances, and every method is virtual.
 */
using System;
using System.Collections.Generic;
using Entitas;

public class RandomService
{
    public static RandomService App;
    public static RandomService View;

    private readonly Random _random;

    public RandomService(int seed)
    {
        _random = new Random(seed);
    }

    public virtual bool Bool(float chance)
    {
        // Float is in [0, 1). Chance 0.25 is true about a quarter of the time, 0 or less is never
        // true, and 1 or more is always true.
        return Float() < chance;
    }

    public virtual int Int()
    {
        return _random.Next(); // [0, Int.MaxValue)
    }

    public virtual int Int(int maxValue)
    {
        return _random.Next(maxValue); // [0, maxValue)
    }

    public virtual int Int(int minValue, int maxValue)
    {
        return _random.Next(minValue, maxValue); // [minValue, maxValue)
    }

    public virtual float Float()
    {
        return (float) _random.NextDouble(); // [0.0, 1.0)
    }

    public virtual float Float(float minValue, float maxValue)
    {
        // Maps [0, 1) linearly onto [minValue, maxValue). For example, min 2 and max 6 with a draw
        // of 0.5 give 4.
        return minValue + (maxValue - minValue) * Float();
    }

    public virtual T Element<T>(IList<T> elements)
    {
        // Each index is equally likely. An empty list draws index 0, and the indexer throws.
        return elements[Int(0, elements.Count)];
    }
}
