/*
 * Draws debug arrows and point crosses through Debug.DrawLine, and gizmo arrows through Gizmos.
 * Each arrow is one line plus four short head strokes at its end point.
 */
using UnityEngine;

public static class DebugDrawExtension
{
    public static void DrawArrow(this Debug debug, Vector3 startPos, Vector3 endPos, Color color, float duration, float arrowHeadLength = 15)
    {
    }
}
public static class FPDebug
{
    /// <summary>
    /// startPos + arrowNormal equals endPos, so all four head strokes start at the tip. Each stroke
    /// is arrowHeadLength long, 15 by default.
    /// </summary>
    public static void DrawArrow(Vector3 startPos, Vector3 endPos, Color color, float duration, float arrowHeadLength = 15)
    {
        Debug.DrawLine(startPos, endPos, color, duration);

        float arrowHeadAngle = 20;
        Vector3 arrowNormal = endPos - startPos;

        // Turning the forward axis by 180 ± 20 degrees points the strokes back toward the start,
        // 20 degrees off the line. The up pair is turned around y, and the right pair around x.
        Vector3 up1 = Quaternion.LookRotation(arrowNormal) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * new Vector3(0, 0, 1);
        Vector3 up2 = Quaternion.LookRotation(arrowNormal) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * new Vector3(0, 0, 1);

        Vector3 right1 = Quaternion.LookRotation(arrowNormal) * Quaternion.Euler(180 + arrowHeadAngle, 0, 0) * new Vector3(0, 0, 1);
        Vector3 right2 = Quaternion.LookRotation(arrowNormal) * Quaternion.Euler(180 - arrowHeadAngle, 0, 0) * new Vector3(0, 0, 1);

        Debug.DrawLine(startPos + arrowNormal, startPos + arrowNormal + up1 * arrowHeadLength, color, duration);
        Debug.DrawLine(startPos + arrowNormal, startPos + arrowNormal + up2 * arrowHeadLength, color, duration);

        Debug.DrawLine(startPos + arrowNormal, startPos + arrowNormal + right1 * arrowHeadLength, color, duration);
        Debug.DrawLine(startPos + arrowNormal, startPos + arrowNormal + right2 * arrowHeadLength, color, duration);
    }

    /// <summary>
    /// Draws a cross in the XY plane whose arms reach size in each direction, so each stroke is 2 ×
    /// size long.
    /// </summary>
    public static void DrawPoint(Vector3 point, float size, Color color, float duration)
    {
        Vector3 right = Vector3.right * size;
        Vector3 up = Vector3.up * size;

        Debug.DrawLine(point - up, point + up, color, duration);
        Debug.DrawLine(point - right, point + right, color, duration);
    }

    /// <summary>
    /// Gizmos only draw inside OnDrawGizmos or OnDrawGizmosSelected. The assigned Gizmos.color
    /// persists after this call.
    /// </summary>
    public static void DrawGizmoArrow(Vector3 startPos, Vector3 endPos, Color color, float arrowHeadLength = 15)
    {
        Gizmos.color = color;

        Gizmos.DrawLine(startPos, endPos);

        float arrowHeadAngle = 20;
        Vector3 arrowNormal = endPos - startPos;

        Vector3 up1 = Quaternion.LookRotation(arrowNormal) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * new Vector3(0, 0, 1);
        Vector3 up2 = Quaternion.LookRotation(arrowNormal) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * new Vector3(0, 0, 1);

        Vector3 right1 = Quaternion.LookRotation(arrowNormal) * Quaternion.Euler(180 + arrowHeadAngle, 0, 0) * new Vector3(0, 0, 1);
        Vector3 right2 = Quaternion.LookRotation(arrowNormal) * Quaternion.Euler(180 - arrowHeadAngle, 0, 0) * new Vector3(0, 0, 1);

        Gizmos.DrawLine(startPos + arrowNormal, startPos + arrowNormal + up1 * arrowHeadLength);
        Gizmos.DrawLine(startPos + arrowNormal, startPos + arrowNormal + up2 * arrowHeadLength);

        Gizmos.DrawLine(startPos + arrowNormal, startPos + arrowNormal + right1 * arrowHeadLength);
        Gizmos.DrawLine(startPos + arrowNormal, startPos + arrowNormal + right2 * arrowHeadLength);
    }
}
