/*
 * Beat kinds as bit flags, where DownBeat's value 3 holds both the OnBeat and UpBeat bits.
 */
using System;

[Flags]
public enum BeatType
{
    OffBeat = 0,
    OnBeat = 1,
    UpBeat = 2,
    DownBeat = 3
}
