/*
 * Extension methods that convert Unity vectors between 2D and 3D by dropping or supplying z, and
 * shift a 3D vector per axis.
 */
using UnityEngine;

public static class VectorExtensions
{
    /// <summary>
    /// Discards z, so (1, 2, 3) becomes (1, 2).
    /// </summary>
    public static Vector2 xy(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static Vector3 xyz(this Vector2 v, float z = 0f)
    {
        return new Vector3(v.x, v.y, z);
    }

    /// <summary>The vector moved by (x, y, z).</summary>
    public static Vector3 Offset(this Vector3 v, float x, float y, float z)
    {
        return new Vector3(v.x + x, v.y + y, v.z + z);
    }
}
