/*
 * Evaluates a uniform Catmull-Rom segment between p1 and p2, with p0 and p3 shaping the tangents.
 * GetTangent is its derivative in t, and both clamp t to 0..1.
 */
using UnityEngine;

public class CatmullRom
{
	public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		t = Mathf.Clamp01(t);
		return 0.5f * ( ( -p0 + 3 * p1 - 3 * p2 + p3 ) * ( t * t * t ) + ( 2 * p0 - 5 * p1 + 4 * p2 - p3 ) * ( t * t ) + ( -p0 + p2 ) * t + 2 * p1 );
		
	}
	
	public static Vector3 GetTangent (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		t = Mathf.Clamp01(t);		
		return 0.5f * ( (-p0 + 3 * p1 - 3 * p2 + p3 ) * 3 * t * t + (2 * p0 - 5 * p1 + 4 * p2 - p3 ) * 2 * t + ( -p0 + p2 ) );
		
	}
		
}
