using UnityEngine;

/// <summary>
/// Reads and writes a RectTransform's position in the coordinate systems of CoordinateSystemEnums:
/// - IgnoreAnchorsAndPivot: the rect's lower-left corner from the parent rect's lower-left corner;
///   ...Normalized divides by the parent's size.
/// - AsChildOfCanvas: the rect's pivot in the root canvas's local space, as if it were a direct
///   child of the canvas; ...Normalized divides by the canvas's size.
/// - ScreenSpacePixels: the pivot in screen pixels (screen-space overlay canvas).
/// SetPosition moves the rect so that GetPosition with the same system returns the value given.
/// </summary>
public static class RectTransformPositionExtensions
{
    public static Vector2 GetPosition(this RectTransform rt, CoordinateSystem system)
    {
        switch (system)
        {
            case CoordinateSystem.IgnoreAnchorsAndPivot:
            case CoordinateSystem.IgnoreAnchorsAndPivotNormalized:
            {
                RectTransform parent = rt.parent as RectTransform;
                Vector2 corner = (Vector2)rt.localPosition + rt.rect.min;
                if (parent == null)
                    return corner;
                corner -= parent.rect.min;
                return system == CoordinateSystem.IgnoreAnchorsAndPivot ? corner : Divide(corner, parent.rect.size);
            }
            case CoordinateSystem.AsChildOfCanvas:
            case CoordinateSystem.AsChildOfCanvasNormalized:
            {
                RectTransform canvas = RootCanvas(rt);
                Vector2 local = canvas.InverseTransformPoint(rt.position);
                return system == CoordinateSystem.AsChildOfCanvas ? local : Divide(local, canvas.rect.size);
            }
            default:
                return RectTransformUtility.WorldToScreenPoint(null, rt.position);
        }
    }

    public static void SetPosition(this RectTransform rt, Vector2 position, CoordinateSystem system)
    {
        switch (system)
        {
            case CoordinateSystem.IgnoreAnchorsAndPivot:
            case CoordinateSystem.IgnoreAnchorsAndPivotNormalized:
            {
                RectTransform parent = rt.parent as RectTransform;
                Vector2 corner = position;
                if (parent != null)
                {
                    if (system == CoordinateSystem.IgnoreAnchorsAndPivotNormalized)
                        corner = Vector2.Scale(corner, parent.rect.size);
                    corner += parent.rect.min;
                }
                Vector2 local = corner - rt.rect.min;
                rt.localPosition = new Vector3(local.x, local.y, rt.localPosition.z);
                break;
            }
            case CoordinateSystem.AsChildOfCanvas:
            case CoordinateSystem.AsChildOfCanvasNormalized:
            {
                RectTransform canvas = RootCanvas(rt);
                Vector2 local = system == CoordinateSystem.AsChildOfCanvas ? position : Vector2.Scale(position, canvas.rect.size);
                float z = canvas.InverseTransformPoint(rt.position).z;
                rt.position = canvas.TransformPoint(new Vector3(local.x, local.y, z));
                break;
            }
            default:
            {
                RectTransform parent = rt.parent as RectTransform;
                if (parent == null)
                {
                    rt.position = new Vector3(position.x, position.y, rt.position.z);
                    break;
                }
                Vector2 local;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, position, null, out local);
                rt.localPosition = new Vector3(local.x, local.y, rt.localPosition.z);
                break;
            }
        }
    }

    /// <summary>
    /// The outermost Canvas above rt (rt's own root when there is none).
    /// </summary>
    private static RectTransform RootCanvas(RectTransform rt)
    {
        Transform found = rt.root;
        for (Transform t = rt; t != null; t = t.parent)
        {
            if (t.GetComponent<Canvas>() != null)
                found = t;
        }
        return found as RectTransform ?? rt;
    }

    private static Vector2 Divide(Vector2 v, Vector2 size)
    {
        return new Vector2(size.x != 0f ? v.x / size.x : 0f, size.y != 0f ? v.y / size.y : 0f);
    }
}
