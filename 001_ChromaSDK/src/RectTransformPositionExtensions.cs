using UnityEngine;

/// <summary>
/// Reads and writes a RectTransform's position in the coordinate systems of CoordinateSystemEnums.
/// Every system measures from the lower-left corner of its reference, whatever the anchors and
/// pivots: IgnoreAnchorsAndPivot from the parent rect's, AsChildOfCanvas from the root canvas's
/// (as if the rect were a direct child of it), ScreenSpacePixels from the screen's (overlay
/// canvas). The ...Normalized systems divide by the reference's size. The point measured is the
/// rect's own lower-left corner, or its pivot when atPivot is set.
/// SetPosition moves the rect so that GetPosition with the same arguments returns the value given.
/// </summary>
public static class RectTransformPositionExtensions
{
    public static Vector2 GetPosition(this RectTransform rt, CoordinateSystem system, bool atPivot = false)
    {
        Vector3 world = rt.TransformPoint(atPivot ? Vector2.zero : rt.rect.min);
        if (system == CoordinateSystem.ScreenSpacePixels)
            return RectTransformUtility.WorldToScreenPoint(null, world);

        RectTransform reference = Reference(rt, system);
        Vector2 pos = (Vector2)reference.InverseTransformPoint(world) - reference.rect.min;
        return IsNormalized(system) ? Divide(pos, reference.rect.size) : pos;
    }

    public static void SetPosition(this RectTransform rt, Vector2 position, CoordinateSystem system, bool atPivot = false)
    {
        Vector3 target;
        if (system == CoordinateSystem.ScreenSpacePixels)
        {
            target = new Vector3(position.x, position.y, rt.position.z);
        }
        else
        {
            RectTransform reference = Reference(rt, system);
            Vector2 local = (IsNormalized(system) ? Vector2.Scale(position, reference.rect.size) : position) + reference.rect.min;
            target = reference.TransformPoint(new Vector3(local.x, local.y, reference.InverseTransformPoint(rt.position).z));
        }

        // Moves the rect by the distance between the measured point and the target.
        Vector3 current = rt.TransformPoint(atPivot ? Vector2.zero : rt.rect.min);
        rt.position += new Vector3(target.x - current.x, target.y - current.y, 0f);
    }

    private static bool IsNormalized(CoordinateSystem system)
    {
        return system == CoordinateSystem.IgnoreAnchorsAndPivotNormalized || system == CoordinateSystem.AsChildOfCanvasNormalized;
    }

    /// <summary>
    /// The parent rect, or the outermost Canvas above rt (rt itself when there is none).
    /// </summary>
    private static RectTransform Reference(RectTransform rt, CoordinateSystem system)
    {
        if (system == CoordinateSystem.IgnoreAnchorsAndPivot || system == CoordinateSystem.IgnoreAnchorsAndPivotNormalized)
        {
            RectTransform parent = rt.parent as RectTransform;
            return parent != null ? parent : rt;
        }

        RectTransform canvas = rt;
        for (Transform t = rt; t != null; t = t.parent)
        {
            if (t.GetComponent<Canvas>() != null && t is RectTransform)
                canvas = (RectTransform)t;
        }
        return canvas;
    }

    private static Vector2 Divide(Vector2 v, Vector2 size)
    {
        return new Vector2(size.x != 0f ? v.x / size.x : 0f, size.y != 0f ? v.y / size.y : 0f);
    }
}
