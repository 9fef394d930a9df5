/*
 * Holds a chain of cubic Bezier curves in local space and maps a global parameter t in 0..1 onto
 * the curve it falls in. Adjacent curves share an end point, so n curves use 3n+1 points, with one
 * mode per joint, one availability flag per curve and stepsPerCurve step lengths per curve in
 * magnitudes. SetControlPoint and SetControlPointMode call EnforceMode to keep the handles around
 * a joint consistent. GetTimeByLength and GetLengthByTime convert between arc length and t using
 * magnitudes and totalLength.
 */
using UnityEngine;

public class BezierSpline : MonoBehaviour {
	
	public int stepsPerCurve = 10;
	public bool showDirection;
	public bool showSteps;
	
	public float totalLength;
	
	public int CurveCount {
		get {
			// For example, 7 points give (7-1)/3 = 2 curves.
			return (points.Length - 1) / 3;
		}
	}
	public Transform tf { get; set; }
	
	public Vector3[] points;
	
	public bool[]	isCurveAavailable;

	public BezierControlPointMode[] modes;
	
	public float[]	magnitudes;


	public Vector3 GetControlPoint (int index) {
		return points[index];
	}
	
	public void SetControlPoint (int index, Vector3 point) {
		
		points[index] = point;
		
		EnforceMode(index);
		
	}

	public BezierControlPointMode GetControlPointMode (int index) {
		// Maps a point to its joint: points 2, 3 and 4 all map to mode 1, the joint at point 3
		// with its two handles.
		return modes[(index + 1) / 3];
	}
	
	public void SetControlPointMode (int index, BezierControlPointMode mode) {
		modes[(index + 1) / 3] = mode;
		
		
		EnforceMode(index);
		
	}
	
	private void EnforceMode (int index) {
		int modeIndex = (index + 1) / 3;
		BezierControlPointMode mode = modes[modeIndex];
		
		// Free joints and the two end joints are left as they are.
		if (mode == BezierControlPointMode.Free || modeIndex == 0 || modeIndex == modes.Length - 1) {
			return;
		}
	
		int middleIndex = modeIndex * 3;
		int	   fixedIndex, enforcedIndex;
		
		// The side that was just edited, or the joint point itself, stays fixed, and the handle on
		// the opposite side is recomputed.
		if(index <= middleIndex) {
			fixedIndex = middleIndex - 1;
			enforcedIndex = middleIndex + 1;
		} else {
			fixedIndex = middleIndex + 1;
			enforcedIndex = middleIndex - 1;
		}
		
		Vector3 middle = points[middleIndex];
		Vector3 v = middle - points[fixedIndex];
		
		if (mode == BezierControlPointMode.Aligned) {
			// Aligned keeps the opposite handle's own length and only matches its direction. Any
			// other constrained mode mirrors the fixed handle exactly.
			v = v.normalized * Vector3.Distance(middle, points[enforcedIndex]);			
		}
		
		points[enforcedIndex] = middle + v;
		
	}
	
	public void Reset () {
		// The default is one straight curve of four points along x, with two joint modes at the
		// enum's default value.
		points = new Vector3[] {
			new Vector3(1f, 0f, 0f),
			new Vector3(2f, 0f, 0f),
			new Vector3(3f, 0f, 0f),
			new Vector3(4f, 0f, 0f)
		};
		
		isCurveAavailable = new bool[]{ true };
		
		modes =  new BezierControlPointMode[2];
		
		magnitudes = new float[CurveCount * stepsPerCurve];
	}
	
	void Awake () {
		tf = transform;
	}
	
	public Vector3 GetPoint (float t) {
		int i;
		// A t of 1 or more selects the end of the last curve. Otherwise t is scaled by CurveCount:
		// with 2 curves, t = 0.75 gives 1.5, which selects curve 1 (starting at point 3) with a
		// local t of 0.5.
		if (t >= 1f) {
			t = 1f;
			i = points.Length - 4;
		} else {
			t = Mathf.Clamp01(t) * CurveCount;
			i = (int)t;
			t -= i;
			i *= 3;
		}
		return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
	}
	
	public Vector3 GetVelocity (float t) {
		int i;
		if (t >= 1f) {
			t = 1f;
			i = points.Length - 4;
		} else {
			t = Mathf.Clamp01(t) * CurveCount;
			i = (int)t;
			t -= i;
			i *= 3;
		}
		// Subtracting the transformed origin turns the transformed derivative into a direction
		// vector that excludes the object's translation.
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) - transform.position;
	}
	
	public Vector3 GetDirection (float t) {
		return GetVelocity(t).normalized;
	}
	
	public bool GetAvailable (float t) {
		int index = 0;
		
		if (t >= 1f) {
			index = CurveCount - 1;
		} else {
			t = Mathf.Clamp01(t) * CurveCount;
			index = (int)t;
		}
		
		return isCurveAavailable[index];
	}
	
	public void AddCurve () {
		
		Vector3 point = points[points.Length - 1];
		// The new curve continues straight along +x from the last point, one unit per point.
		System.Array.Resize(ref points, points.Length + 3);
		
		point.x += 1f;
		points[points.Length - 3] = point;
		point.x += 1f;
		points[points.Length - 2] = point;
		point.x += 1f;
		points[points.Length - 1] = point;
		
		System.Array.Resize(ref magnitudes, CurveCount * stepsPerCurve);

		System.Array.Resize(ref isCurveAavailable, CurveCount);
		isCurveAavailable[isCurveAavailable.Length - 1] = true;
		
		System.Array.Resize(ref modes, CurveCount + 1);
		// The new joint copies the previous joint's mode, and then the constraint is applied at
		// the old last joint.
		modes[modes.Length - 1] = modes[modes.Length - 2];

		
		EnforceMode(points.Length - 4);
		
	}
	
	public void AddCurve(BezierSpline bs, bool force){
		
		if(force){
			
			// Force mode replaces all data with bs's data, converting each point from bs's local
			// space to this object's local space through world space.
			System.Array.Resize(ref points, bs.points.Length);
			for(int i = 0; i < bs.points.Length; ++i){
				Vector3 target = bs.transform.TransformPoint(bs.points[i]);
				points[i] = transform.InverseTransformPoint(target);
			}
			
			System.Array.Resize(ref magnitudes, bs.magnitudes.Length);
			System.Array.Copy(bs.magnitudes, magnitudes, bs.magnitudes.Length);
			
			System.Array.Resize(ref isCurveAavailable, bs.isCurveAavailable.Length);
			System.Array.Copy(bs.isCurveAavailable, isCurveAavailable, bs.isCurveAavailable.Length);

			System.Array.Resize(ref modes, bs.modes.Length);
			System.Array.Copy(bs.modes, modes, bs.modes.Length);	
			
			totalLength = bs.totalLength;

			
		}
		else{
			
			int offset = points.Length - 1;
			System.Array.Resize(ref points, offset + bs.points.Length);
			// Appending starts at bs's second point, so this spline's last point stays as the
			// shared joint and bs's first point is dropped.
			for(int i = 1; i < bs.points.Length; ++i){
				Vector3 target = bs.transform.TransformPoint(bs.points[i]);
				points[offset + i] = transform.InverseTransformPoint(target);
			}
			
			offset = magnitudes.Length;
			System.Array.Resize(ref magnitudes,  offset + bs.magnitudes.Length  );
			System.Array.Copy(bs.magnitudes, 0, magnitudes, offset , bs.magnitudes.Length );
			
			offset = isCurveAavailable.Length;
			System.Array.Resize(ref isCurveAavailable, offset + bs.isCurveAavailable.Length );
			System.Array.Copy(bs.isCurveAavailable, 0, isCurveAavailable, offset, bs.isCurveAavailable.Length );
			
			
			
			// bs's first mode overwrites this spline's last mode, because both belong to the
			// shared joint.
			offset = modes.Length - 1;
			System.Array.Resize(ref modes, offset + bs.modes.Length);
			System.Array.Copy(bs.modes, 0, modes, offset, bs.modes.Length);
			
			totalLength += bs.totalLength;
			
			
		}

	}  
	
	public float GetTimeByLength(float length){
		int index = 0;
		
		if(length <=  0.0 ){
			return 0f;
		}
		else if(length >= totalLength){
			return 1f;
		}
		
		// Subtracts whole step lengths until the remainder fits in one step. For example, with 1
		// curve of 10 steps of 0.5 each, a length of 1.2 stops at index 2 with 0.2 left, giving
		// (0.4 + 2) / 10 = 0.24.
		while(length > magnitudes[index]){
			length -= magnitudes[index];
			++index;
		}
		
		return (length / magnitudes[index] + index ) / (stepsPerCurve * CurveCount);
		
	}
	
	public  float GetLengthByTime(float time){
		
		float deltaTime = 1f / ( stepsPerCurve * CurveCount );
		// Sums the whole steps before time and adds the elapsed fraction of the current step. Time
		// 0.24 in the same example gives 0.5 + 0.5 + 0.5 * 0.4 = 1.2.
		int index = (int)(time / deltaTime);
		
		float result = 0.0f;
		
		for(int i = 0; i < index; ++i){
			result += magnitudes[i];
		}
		
		result += magnitudes[index] * ( time - index * deltaTime ) / deltaTime ;
		
		return result;
		
	}
	
	
}
