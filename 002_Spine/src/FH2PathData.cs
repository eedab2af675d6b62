using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One fish path of Fish Hunter 2: a cubic Bezier curve through four control points (fewer
/// points make a straight line), and a speed profile "s1,s2,..." giving the relative speed over
/// equal parts of the swim time. Fish of a formation keep their place around the leader.
/// </summary>
public class FH2PathData
{
    /// <summary>Distance between two fish of a formation.</summary>
    private const float FORMATION_SPACING = 60f;

    private List<Vector2> _points;
    private float[] _speeds;

    public FH2PathData(List<Vector2> listPathPosition, string sSpeedFunc)
    {
        _points = new List<Vector2>(listPathPosition);
        List<float> speeds = new List<float>();
        if (!string.IsNullOrEmpty(sSpeedFunc))
        {
            foreach (string part in sSpeedFunc.Split(','))
            {
                float speed;
                if (float.TryParse(part, out speed) && speed >= 0f)
                    speeds.Add(speed);
            }
        }
        _speeds = speeds.ToArray();
    }

    private Vector2 curve(float t)
    {
        if (_points.Count == 0)
            return Vector2.zero;
        if (_points.Count < 4)
        {
            Vector2 a = _points[0], b = _points[_points.Count - 1];
            return a + (b - a) * t;
        }
        float u = 1f - t;
        return u * u * u * _points[0] + 3f * u * u * t * _points[1] + 3f * u * t * t * _points[2] + t * t * t * _points[3];
    }

    /// <summary>
    /// The point at curve parameter t (0 start, 1 end) with depth z. A fish of a formation
    /// (formation 1 a line behind the leader, 2 a row beside it, others a ring around it) is moved
    /// by its token distance from the leader, turned with the fish's angle.
    /// </summary>
    public Vector3 GetCubedBezierPathPoint(float t, int z, int formation, long token, float angleZ)
    {
        Vector2 p = curve(t);
        if (formation != 0 && token != 0)
        {
            Vector2 offset;
            if (formation == 1)
                offset = new Vector2(-FORMATION_SPACING * token, 0f);
            else if (formation == 2)
                offset = new Vector2(0f, FORMATION_SPACING * token);
            else
            {
                float ring = token * 60f * Mathf.Deg2Rad;
                offset = new Vector2(Mathf.Cos(ring), Mathf.Sin(ring)) * FORMATION_SPACING;
            }
            float rad = angleZ * Mathf.Deg2Rad;
            p += new Vector2(offset.x * Mathf.Cos(rad) - offset.y * Mathf.Sin(rad), offset.x * Mathf.Sin(rad) + offset.y * Mathf.Cos(rad));
        }
        return new Vector3(p.x, p.y, z);
    }

    /// <summary>
    /// The curve parameter reached after the share t of the swim time: with speed type 0 or no
    /// profile the fish moves evenly, otherwise the distance follows the speed profile. Past the
    /// end the fish keeps the last part's speed, so the result goes past 1.
    /// </summary>
    public float GetDeltaTParm(float t, int speedType)
    {
        if (speedType == 0 || _speeds.Length == 0)
            return t;
        int n = _speeds.Length;
        float total = 0f;
        for (int i = 0; i < n; i++)
            total += _speeds[i];
        if (total <= 0f)
            return t;
        float average = total / n;
        if (t >= 1f)
            return 1f + (t - 1f) * _speeds[n - 1] / average;
        if (t <= 0f)
            return t * _speeds[0] / average;
        float scaled = t * n;
        int part = Mathf.Min((int)scaled, n - 1);
        float distance = 0f;
        for (int i = 0; i < part; i++)
            distance += _speeds[i];
        distance += (scaled - part) * _speeds[part];
        return distance / total;
    }
}
