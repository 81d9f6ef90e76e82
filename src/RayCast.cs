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
		// The ray starts 1 unit above the pivot and reaches 5 units; only a hit on an object
		// tagged "goBack" sets the flag.
		if (Physics.Raycast (transform.position + Vector3.up, front, out hit, 5)&&hit.collider.gameObject.tag=="goBack")
			goBack = true;
		
		// goBack is static; TrafficeAI clears it when it turns back.
		Vector3 side = transform.right + transform.right * frontSensorSideDis;
		Debug.DrawRay (transform.position + Vector3.up, side,Color.red);
		if (Physics.Raycast (transform.position + Vector3.up, side, out hit, 5)&&hit.collider.gameObject.tag=="goBack")
			goBack = true;

	}
	/// <summary>
	/// The three origins are points on the box's max-z face: one at mid-height on the min-x edge,
	/// one at mid-height on the max-x edge, and the centre between them.
	/// </summary>
	private void calculateRayOrigion(){
		
		_boxCollider = GetComponent<BoxCollider> ();
		Vector3 max = _boxCollider.bounds.max;
		Vector3 min = _boxCollider.bounds.min;

		Vector3 un = new Vector3 (min.x, min.y, max.z);
		Vector3 dn = new Vector3 (max.x, min.y, max.z);

		Vector3 du = new Vector3 (max.x, max.y, max.z);
		Vector3 uu = new Vector3 (min.x, max.y, max.z);

		Vector3 originPointUp = (un + uu) / 2; 
		org.firsrtOrigen = originPointUp;

		Vector3 originPointDown = (dn + du) / 2; 
		org.SecendOrigen = originPointDown;

		Vector3 originPointMid = (originPointUp + originPointDown) / 2; 
		org.thridOrigen = originPointMid;



	}
	private struct origens{
		public Vector3 firsrtOrigen;
		public Vector3 SecendOrigen;
		public Vector3 thridOrigen;
	}
}
