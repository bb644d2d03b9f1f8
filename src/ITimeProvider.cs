/*
 * Abstracts clock and frame timing, with a settable time scale.
 */
using System;

public interface ITimeProvider
{
    DateTime Now { get; }
    DateTime UtcNow { get; }
    float DeltaTime { get; }
    float TimeScale { get; set; }
}
