/*
 * Static helpers for a random yes/no, screen-to-world conversion onto the z = 0 plane, and
 * sampling points along a quadratic Bézier curve.
 */
using UnityEngine;

public class AlneLinUtils
{
    public static bool RandomBool()
    {
        // The int overload excludes the upper bound, so the result is 0 or 1 and both outcomes
        // have even odds.
        return Random.Range(0, 2) == 0;
    }

    /// <summary>
    /// 鼠标位置准换
    /// </summary>
    /// <param name="mousePos"></param>
    public static Vector3 screenToWorld(Vector3 mousePos)
    {
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
        // Zeroing z keeps the point on the 2D play plane.
        worldPos.z = 0;
        return worldPos;
    }
    public static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        // A quadratic Bezier curve is defined as follows:
        // B(t) = (1 - t)^2 * p0 + 2 * (1 - t) * t * p1 + t^2 * p2

        // Calculate the intermediate terms
        float oneMinusT = 1 - t;
        float tSquared = t * t;
        float oneMinusTSquared = oneMinusT * oneMinusT;

        // Calculate each term of the formula
        Vector3 point = oneMinusTSquared * p0;
        point += 2 * oneMinusT * t * p1;
        // At t = 0.5 the weights for p0, p1 and p2 are 0.25, 0.5 and 0.25.
        point += tSquared * p2;

        // Return the result
        return point;
    }

    public static Vector3[] GetBezierList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
        Vector3[] path = new Vector3[segmentNum];
        // Samples t from 1/n up to 1, so the start point is left out and the last entry equals
        // endPoint. With segmentNum 4 the t values are 0.25, 0.5, 0.75 and 1, and segmentNum 0
        // gives an empty array.
        for (int i = 1; i <= segmentNum; i++)
        {
            float t = i / (float)segmentNum;
            path[i - 1] = CalculateQuadraticBezierPoint(t, startPoint, controlPoint, endPoint);
            Debug.Log(path[i - 1]);
        }
        return path;
    }
}
