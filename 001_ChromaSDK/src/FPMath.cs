using UnityEngine;

public class FPMath : MonoBehaviour {

    public enum PivotPosition
    {
        TOP_LEFT,
        TOP_RIGHT,
        BOT_LEFT,
        BOT_RIGHT,
        CENTER
    }

	/// <summary>
	/// Wraps an angle into the range 0 to 360 degrees
	/// </summary>
	/// <returns>The wrapped angle.</returns>
	/// <param name="angle">Angle.</param>
	public static float ClampAngle(float angle) {
		// The C# remainder keeps the sign, so negatives need adding 360. Example: -30 becomes 330.
		angle %= 360;
		return (angle < 0) ? angle += 360f : angle;
	}
    /// <summary>
    /// Mirrors angles on the left half (above 90 and up to 270 degrees) around the vertical axis
    /// </summary>
    /// <returns>The angle to180.</returns>
    /// <param name="angle">Angle.</param>
    public static float ClampAngleTo180(float angle)
    {
        angle = ClampAngle(angle);
        // Reflects the left half onto the right half. Example: 120 becomes 60, and 200 becomes
        // 340.
        if (angle > 90 && angle <= 270)
            angle = ClampAngle(180 - angle);
        return angle;
    }

    /// <summary>
    /// Clamps the angle between -90 and 90 degrees.
    /// </summary>
    /// <returns>The angle90_to_ negative90.</returns>
    /// <param name="angle">Angle.</param>
    public static float ClampAngle90_to_Negative90(float angle)
    {
        angle = ClampAngleTo180(angle);
        // After the mirroring, angles from 270 to 360 are shifted negative, so the result lies
        // from -90 to 90.
        if (angle >= 270)
            angle -= 360;
        return angle;
    }

    /// <summary>
    /// Returns a angle based on a Vector2's position
    /// </summary>
    /// <returns>The from vector2.</returns>
    /// <param name="v">V.</param>
    public static float AngleFromVector2(Vector2 v) {
		// A zero vector gives Atan2(0, 0), which is 0 degrees.
		float angle = Mathf.Atan2(v.normalized.y, v.normalized.x) * Mathf.Rad2Deg;
		angle = ClampAngle(angle);
		return angle;
	}

	/// <summary>
	/// Returns a Vector2 using an angle, usefull for finding a point depending on a angle from zero.
	/// </summary>
	/// <returns>The from angle.</returns>
	/// <param name="angle">Angle.</param>
	public static Vector2 Vector2FromAngle(float angle) {
		angle *= Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
    }

	/// <summary>
	/// Returns the angle between two vectors, including if it's clockwise or not (360 degrees angle)
	/// </summary>
	/// <returns>The between two vectors.</returns>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	public static float AbsoluteAngleBetweenTwoVectors(Vector2 from, Vector2 to) {
		float angle = Vector2.Angle(from, to);
		// The dot with the left perpendicular of from is positive when to lies counter-clockwise.
		// Example: from (1,0) to (0,1) gives 270.
		if (Vector2.Dot(new Vector2(-from.y, from.x), to) > 0) {
			// anti - clockwise
			angle = 360f - angle;
		}
		return angle;
	}

	/// <summary>
	/// Rotates a vector using an angle (fast manner)
	/// </summary>
	/// <returns>The angle vector2 using cos sin.</returns>
	/// <param name="v">V.</param>
	/// <param name="angle">Angle.</param>
	public static Vector2 RotateVector2(Vector2 v, float angle) {
		float radians = angle * Mathf.Deg2Rad;
		float cos = Mathf.Cos(radians);
		float sin = Mathf.Sin(radians); 
		return new Vector2(cos * v.x - sin * v.y, sin * v.x + cos * v.y);
	}

    /// <summary>
    /// Random between two ints with a exception from the possible results.
    /// </summary>
    /// <returns>The range except.</returns>
    /// <param name="min">Minimum.</param>
    /// <param name="max">Max.</param>
    /// <param name="except">Except.</param>
    public static int RandomRangeExcept(int min, int max, int except)
    {
        int result;
        do
        {
            result = Random.Range(min, max);
        } while (result == except);
        return result;
    }

    public static Vector2 GetPointInHermiteSpline(Vector2 startPoint, Vector2 endPoint, float startingTangentAngle, float endingTangentAngle, float tangentStrenghtStart, float tangentStrenghtEnd, float time)
    {
        float t = Mathf.Clamp(time, 0, 1);

        Vector2 startTangent = FPMath.Vector2FromAngle(startingTangentAngle) * tangentStrenghtStart;
        Vector2 endTangent = FPMath.Vector2FromAngle(endingTangentAngle) * tangentStrenghtEnd;
        // This is the cubic Hermite basis: at t 0 it returns the start point, and at t 1 the end
        // point. The tangent lengths shape the curve.
        Vector2 point = (2 * Mathf.Pow(t, 3) - 3 * Mathf.Pow(t, 2) + 1) * startPoint + (Mathf.Pow(t, 3) - 2 * Mathf.Pow(t, 2) + t) * startTangent + (-2 * Mathf.Pow(t, 3) + 3 * Mathf.Pow(t, 2)) * endPoint + (Mathf.Pow(t, 3) - Mathf.Pow(t, 2)) * endTangent;
        return point;
    }

    public static Vector3 GetPointInGravityThrowCurve(Vector3 p1, Vector3 p2, Vector3 gravity, float time, float tMax)
    {
        //  (p2 - p1 - ½*g*t_max^2) / t_max
        Vector3 v0 = (p2 - p1 - 0.5f * gravity * (tMax * tMax)) / tMax;
        //p (t) = p 1 + v 0 t + ½*g*t^2
        Vector3 point = p1 + v0 * time + 0.5f * gravity * (time * time);

        return point;
    }

    public static Vector3 GetRectTransformWorldPos(RectTransform t, PivotPosition pivotToReturn)
    {
        // GetWorldCorners fills the array clockwise from the bottom-left corner: BL, TL, TR, BR.
        Vector3[] corners = new Vector3[4];

        t.GetWorldCorners(corners);

        Vector3 pos = Vector3.zero;
        switch (pivotToReturn)
        {
            case PivotPosition.BOT_LEFT:
                pos= corners[0];
                break;
            case PivotPosition.TOP_LEFT:
                pos= corners[1];
                break;
            case PivotPosition.TOP_RIGHT:
                pos = corners[2];
                break;
            case PivotPosition.BOT_RIGHT:
                pos = corners[3];
                break;
            case PivotPosition.CENTER:
                pos = (corners[0] + corners[1] + corners[2] + corners[3])/4;
                break;
        }
        return pos;
    }

    public static Vector2 ConvertLocalPosToRectTransform(RectTransform from, RectTransform to)
    {
        Vector2 fromPivotDerivedOffset = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin,
                                                 from.rect.height * from.pivot.y + from.rect.yMin);

        Vector2 screenP = RectTransformUtility.WorldToScreenPoint(Camera.main, from.position);
        screenP += fromPivotDerivedOffset;

        Vector2 localPos2;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, Camera.main, out localPos2);

        Vector2 pivotDerivedOffset = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin,
                                                 to.rect.height * to.pivot.y + to.rect.yMin);
        return localPos2 - pivotDerivedOffset;
    }
}
