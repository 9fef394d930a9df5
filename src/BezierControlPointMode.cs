/// <summary>
/// How BezierSpline keeps the two handles of a joint: untouched, on one line, or mirrored.
/// </summary>
public enum BezierControlPointMode {
	Free,
	Aligned,
	Mirrored
}
