/*
 * Each physics step casts two 5-unit rays from one unit above the object, one forward and one to
 * the right, and sets the static goBack flag when either ray hits a collider tagged "goBack".
 * Nothing here clears the flag. calculateRayOrigion fills the origens struct with three points on
 * the box collider's front face (the max-z face).
 */
using UnityEngine;

public class RayCast : MonoBehaviour {
	private origens org;
	private BoxCollider _boxCollider;
	private Transform _transforms;
	public static bool goBack;
	int numberOfRays = 3;
	float SkinMask = 0.5f;
	public float frontSensorStartPoint=5f;
	public float frontSensorSideDis = 5f;
	void Start () {
		goBack = false;
	}
	void FixedUpdate(){
		// The sensor directions are locals, so the car's rotation is left alone.
		Vector3 front = transform.forward + transform.forward * frontSensorStartPoint;
		Debug.DrawRay (transform.position + Vector3.up, transform.forward,Color.blue);
		RaycastHit hit;
		// front is forward scaled by 1 + frontSensorStartPoint, so it points the same way as the
		// drawn ray; only the distance argument of 5 limits the cast.
		if (Physics.Raycast (transform.position + Vector3.up, front, out hit, 5)&&hit.collider.gameObject.tag=="goBack")
			goBack = true;
		
		// goBack is static; TrafficeAI clears it when it turns back.
		Vector3 side = transform.right + transform.right * frontSensorSideDis;
		Debug.DrawRay (transform.position + Vector3.up, side,Color.red);
		if (Physics.Raycast (transform.position + Vector3.up, side, out hit, 5)&&hit.collider.gameObject.tag=="goBack")
			goBack = true;

	}
	private void calculateRayOrigion(){
		
		_boxCollider = GetComponent<BoxCollider> ();
		Vector3 max = _boxCollider.bounds.max;
		Vector3 min = _boxCollider.bounds.min;

		Vector3 minXLow = new Vector3 (min.x, min.y, max.z);
		Vector3 maxXLow = new Vector3 (max.x, min.y, max.z);

		Vector3 maxXHigh = new Vector3 (max.x, max.y, max.z);
		Vector3 minXHigh = new Vector3 (min.x, max.y, max.z);

		// This is the midpoint of the front face's min-x edge; with min (0,0,0) and max (2,1,4) it
		// is (0,0.5,4).
		Vector3 originPointMinX = (minXLow + minXHigh) / 2; 
		org.firstOrigin = originPointMinX;

		Vector3 originPointMaxX = (maxXLow + maxXHigh) / 2; 
		org.secondOrigin = originPointMaxX;

		// With the same bounds, the face centre is (1,0.5,4).
		Vector3 originPointMid = (originPointMinX + originPointMaxX) / 2; 
		org.thirdOrigin = originPointMid;



	}
	/// <summary>
	/// org is a struct field, so assigning to its members in calculateRayOrigion writes directly
	/// into the field.
	/// </summary>
	private struct origens{
		public Vector3 firstOrigin;
		public Vector3 secondOrigin;
		public Vector3 thirdOrigin;
	}
}
