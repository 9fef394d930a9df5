using UnityEngine;

public static class JumpUtils {

	/// <summary>
	/// Time to reach the top of a jump of this height: sqrt(2 * height / |gravity|). JumpState
	/// passes gravity negated, so only its size counts. h = 2 and g = 9.8 give about 0.64 s.
	/// </summary>
	public static float JumpApexTime(float height, float gravity)
	{
		return Mathf.Sqrt(2f * height / Mathf.Abs(gravity));
	}
}
