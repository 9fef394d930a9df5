/*
 * Builds a Catmull-Rom path through the local positions of the transforms in points, padded with
 * one phantom control point at each end. GetPoint and GetVelocity split a global t in 0..1 evenly
 * across the segments and return world-space results. OnDrawGizmos samples the path into
 * stepsPerCurve steps per point, stores each step's length in magnitudes and their sum in
 * totalLength. GetTimeByLength and GetLengthByTime then use these to convert between distance and
 * t.
 */
using UnityEngine;

public class CatmullRomSpline : MonoBehaviour {
	
	public int stepsPerCurve = 10;
	public bool showDirection;	
	public bool showSteps;
	
	public float totalLength;
	
	public Transform[] points;

	private Vector3[] catmullRomPoints;

	[HideInInspector]
	public float[] magnitudes;
	
	public Vector3 offset = new Vector3();
	
	private void Init(){
		
		Vector3[] positions = new Vector3[points.Length];
		for(int i = 0; i < points.Length; ++i ){
			positions[i] = points[i].localPosition;
		}
		catmullRomPoints = PathControlPointGenerator(positions);
		
		// Only x and y are shifted by offset; z is kept.
		CorrectDatum(offset);
		
	}
	
	void CorrectDatum(Vector3 step){
		
		for(int i = 0; i < catmullRomPoints.Length; ++i ){
			catmullRomPoints[i].x -= step.x;
			catmullRomPoints[i].y -= step.y;
		}
		
	}
	
	void Reset(){
		// Collects the path points from children found by the "Path_Point" name part.
		points = GenericHelper.FindChildrenByPartName(transform, "Path_Point", true);
	}
	
	void OnDrawGizmos() {
	
		Vector3[] positions = new Vector3[points.Length];
		float tl = 0.0f;
		for(int i = 0; i < points.Length; ++i ){
			positions[i] = points[i].localPosition;
		}
		
		
		// This local array is rebuilt from the transforms on every draw, so the gizmos and the
		// length table follow edits to the points.
		Vector3[] catmullRomPoints = PathControlPointGenerator(positions);				
			
		magnitudes = new float[points.Length * stepsPerCurve];
		
		
		Vector3 lastPos = GetPoint( catmullRomPoints, 0f);
		
		int maxStepsPerCurve = points.Length * stepsPerCurve;
		
		for(int i = 1; i <= maxStepsPerCurve; ++i){
			
			float t = (float)i / maxStepsPerCurve;
			Vector3 newPos = GetPoint( catmullRomPoints, t);

			if(showSteps)
			{
				Gizmos.color= Color.green;
				Gizmos.DrawLine(lastPos, lastPos + Vector3.up);
			}
			
			if(showDirection)
			{
				Gizmos.color= Color.yellow;
				Gizmos.DrawLine(lastPos, lastPos + GetDirection( catmullRomPoints, t));
			}
			
			
			// Each step length is the straight chord between consecutive samples.
			magnitudes[i - 1] = Vector3.Distance(lastPos, newPos);
			tl += magnitudes[i - 1];
			lastPos = newPos;
			
		}
		
		
		totalLength = tl;
		
	}
	
	
	public float GetTimeByLength(float length){
		
		int index = 0;
		
		if(length <=  0.0 ){
			return 0f;
		}
		else if(length >= totalLength){
			return 1f;
		}
		
		// Subtracts whole step lengths until the remainder fits in one step, then returns (step
		// index + fraction of that step) divided by the total step count.
		while(length > magnitudes[index]){
			length -= magnitudes[index];
			++index;
		}
		
		return (  length / magnitudes[index] + index ) / ( stepsPerCurve * points.Length );
		
	}
	
	public  float GetLengthByTime(float time){

		float deltaTime  = 1f / ( stepsPerCurve * points.Length );
		int offset = (int)(time / deltaTime);

		float result = 0.0f;
		
		// Clamping keeps time 1 on the last step. With 3 points and 10 steps, 1 / (1/30) = 30 is
		// clamped to 29, and the partial term then adds that whole step.
		offset = Mathf.Clamp(offset, 0, (stepsPerCurve * points.Length) - 1);

		for(int i = 0; i < offset; ++i){
			result += magnitudes[i];
		}
		
		result += magnitudes[offset] * ( time - offset * deltaTime ) / deltaTime ;
		return result;
		
	}
	
	public void AddCurve(){
		points = GenericHelper.FindChildrenByPartName(transform, "Path_Point", true);

		
	}
	
	public Vector3 GetPoint (float t) {
		if(catmullRomPoints == null){
			// The padded control points are built lazily on the first call.
			Init();
		}
		
		return GetPoint( catmullRomPoints, t);
	}

	private Vector3 GetPoint (Vector3[] pts, float t) {
		int numSections = pts.Length - 3;
		// Each section spans two real points. For example, 5 points pad to 7, giving 4 sections; t
		// = 0.6 gives 2.4, which selects section 2 with local u = 0.4, and t = 1 is clamped to
		// section 3 with u = 1.
		int tSec = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - tSec;			
		if(tSec < 0 || tSec > pts.Length){
			Debug.Log("错误" +  tSec);
		}
		
		Vector3 a = pts[tSec ];
		Vector3 b = pts[tSec + 1];
		Vector3 c = pts[tSec + 2];
		Vector3 d = pts[tSec + 3];
		
		return  transform.TransformPoint( CatmullRom.GetPoint(a, b, c, d, u) );
	}
	
	public Vector3 GetDirection (float t) {
		return  GetVelocity(t).normalized;
	}
	
	public Vector3 GetVelocity (float t) {
		return GetVelocity( catmullRomPoints, t);
	}
	
	private Vector3 GetDirection (Vector3[] pts, float t) {
		return  GetVelocity(pts, t).normalized;
	}

	private Vector3 GetVelocity (Vector3[] pts, float t) {
		int numSections = pts.Length - 3;
		int tSec = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - tSec;			

		Vector3 a = pts[tSec ];
		Vector3 b = pts[tSec + 1];
		Vector3 c = pts[tSec + 2];
		Vector3 d = pts[tSec + 3];
		
		return  transform.TransformPoint(CatmullRom.GetTangent(a, b, c, d, u)) - transform.position;
	}
	
	private Vector3[] PathControlPointGenerator (Vector3[] path) {

		Vector3[] suppliedPath = path;
		
		//create and store path points:
		Vector3[]  vector3s;
		
		//This is to hold our calculations for tangents:
		int extraPoints = 2;
		// Real points sit at indices 1..n, and the two extra slots get phantoms that reflect the
		// neighbouring real point. For example, real points (0,0,0) and (1,0,0) put the start
		// phantom at (-1,0,0).
		vector3s = new Vector3[suppliedPath.Length + extraPoints];				
		//Populate calculate path;
		System.Array.Copy(suppliedPath, 0, vector3s, 1, suppliedPath.Length);
		
		//Populate start and end control points:
		vector3s[0] = vector3s[1] + (vector3s[1] - vector3s[2]);
		vector3s[vector3s.Length - 1] = vector3s[vector3s.Length - 2] + (vector3s[vector3s.Length - 2] - vector3s[vector3s.Length - 3]);
		
		//Is this a closed, continuous loop? If so, change control point populating:
		if (vector3s[1] == vector3s[vector3s.Length - 2]) {

			Vector3[] tmpLoopSpline = new Vector3[vector3s.Length];
			System.Array.Copy(vector3s, tmpLoopSpline, vector3s.Length);
			// When the first and last real points coincide, the path is treated as a loop. The
			// phantoms become the real point before the closing point and the second real point,
			// so the tangent continues across the seam.
			tmpLoopSpline[0] = tmpLoopSpline[tmpLoopSpline.Length - 3];
			
			tmpLoopSpline[tmpLoopSpline.Length - 1] = tmpLoopSpline[2];
			vector3s = new Vector3[tmpLoopSpline.Length];
			System.Array.Copy(tmpLoopSpline, vector3s, tmpLoopSpline.Length);	
			
		}
		
		return(vector3s);		
					
	}
	
}
