using UnityEngine;

/// <summary>
/// Cubic Bezier curves joined end to end: points holds 3 * curves + 1 control points in local
/// space, each curve sharing its last point with the next one's first.
/// </summary>
public class BezierSpline : MonoBehaviour
{
    public Vector3[] points;

    /// <summary>
    /// t runs over the whole spline, each curve taking an equal share; the point is returned in
    /// world space.
    /// </summary>
    public Vector3 GetPoint(float t)
    {
        int curveCount = (points.Length - 1) / 3;
        int i;
        if (t >= 1f)
        {
            t = 1f;
            i = (curveCount - 1) * 3;
        }
        else
        {
            t = Mathf.Clamp01(t) * curveCount;
            i = (int)t;
            t -= i;
            i *= 3;
        }
        return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
    }
}
