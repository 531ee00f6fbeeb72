/// <summary>
/// How a spline joint's control points relate. BezierSpline keeps one mode a joint; nothing enforces it.
/// </summary>
public enum BezierControlPointMode
{
    Free,
    Aligned,
    Mirrored
}
