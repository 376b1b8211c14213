/// <summary>
/// Two enums listing anchor placement modes and coordinate spaces, some of them normalized
/// variants.
/// </summary>
public enum AnchorsCoordinateSystem
{
    Default,
    AsChildOfCanvas,
    ScreenSpacePixels,
    AsRect,
    OutsideContainer,
    OutsideCanvas,
    InsideCanvas
}
public enum CoordinateSystem
{
    IgnoreAnchorsAndPivot,
    IgnoreAnchorsAndPivotNormalized,
    AsChildOfCanvas,
    AsChildOfCanvasNormalized,
    ScreenSpacePixels
}
