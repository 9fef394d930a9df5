using UnityEngine;

/// <summary>
/// One finger's swipe as ShooterInput tracks it: where and when it began and where it is now.
/// </summary>
public class Swipe {

	public bool pressed;
	public bool handled;

	public Vector2 start;
	public Vector2 end;

	public float startTime;
	public float endTime;
}
