/*
 * Replay option bit flags; each is a distinct bit, so they combine with OR.
 */
using System;

[Flags]
public enum ReplayFlags
{
    ActiveChildSearch = 1 << 0,
    Recursive = 1 << 1,
    Dynamic = 1 << 2,
    PositionInterpolation = 1 << 3,
    RotationInterpolation = 1 << 4,
    ScaleInterpolation = 1 << 5,
    DynamicChildren = 1 << 6,
    Debug = 1 << 7,
}
