using UnityEngine;
using System.Collections;

public class Skidding : MonoBehaviour {
	public LayerMask l;
	float tyerWidth = 0.2f;
	Vector3[] lastPosition;
	int skidwidth;
	int skiding ;
	public Material skiddMat;
	private WheelHit wHit;

	private RaycastHit Hit;

	private WheelCollider _wheelCollider;

	public static bool showSkidBool;
	// Use this for initialization
	void Start () {
		showSkidBool = false;
		lastPosition = new Vector3[2];
		_wheelCollider = GetComponent<WheelCollider> ();

	}
	
	// Update is called once per frame
	void Update () {
		WheelsMarkMesh ();
	}
	/// <summary>
	/// Runs every frame and always creates a new mesh object, even when the wheel is not skidding.
	/// </summary>
	void WheelsMarkMesh(){
		bool grounded = _wheelCollider.GetGroundHit (out wHit);
		GameObject go= new GameObject ("wheelsMarks");
		go.AddComponent<MeshRenderer> ();
		go.AddComponent<MeshFilter> ();
		Mesh m = new Mesh ();
		Vector3[] v = new Vector3[4];
		int[] t = new int[6]{ 0, 1, 2, 2, 3, 0 };
			// The first quad is zero-length because both pairs sit at the same contact point; it
			// only seeds lastPosition for the next frame.
			if (skiding == 0) {
				v [0] = wHit.point + transform.rotation * new Vector3 (tyerWidth, 0.1f, 0);
				v [1] = wHit.point + transform.rotation * new Vector3 (-tyerWidth, 0.1f, 0);
				v [2] = wHit.point + transform.rotation * new Vector3 (-tyerWidth, 0.1f, 0);
				v [3] = wHit.point + transform.rotation * new Vector3 (tyerWidth, 0.1f, 0);

				lastPosition [0] = v [2];
				lastPosition [1] = v [3];
				skiding = 1;
			} else {
				// Each later quad joins the previous frame's edge to the current one, with its two
				// points swapped so the strip keeps the same winding.
				v [0] = lastPosition [1];
				v [1] = lastPosition [0];
				v [2] = wHit.point + transform.rotation * new Vector3 (-tyerWidth, 0.1f, 0);
				v [3] = wHit.point + transform.rotation * new Vector3 (tyerWidth, 0.1f, 0);

				lastPosition [0] = v [2];
				lastPosition [1] = v [3];
			}
			m.vertices = v;
			m.triangles = t;
			m.RecalculateNormals ();
			Vector2[] u = new Vector2[4];
			u [0] = new Vector2 (1, 0);
			u [1] = new Vector2 (0, 0);
			u [2] = new Vector2 (0, 1);
			u [3] = new Vector2 (1, 1);

			m.uv = u;
			go.GetComponent<MeshFilter> ().mesh = m;
			go.GetComponent<Renderer> ().material = skiddMat;
			go.AddComponent<AutoDestroy> ();
			// A mesh is not destroyed with its mark, so it goes after the mark's second.
			Destroy (m, 1f);
		// The mark is kept only while the wheel is on a surface tagged "showSkid". With no ground
		// contact the strip starts again where the wheel lands.
		if (!grounded)
			skiding = 0;
		if ((!grounded || wHit.collider && wHit.collider.gameObject.tag!="showSkid")&&go)
			Destroy (go);
		
	}
		
	/// <summary>
	/// Nothing in this class starts this coroutine.
	/// </summary>
	IEnumerator removeSkidMark(GameObject go){
		yield return new WaitForSeconds (1f);
		if (go) {
			Destroy (go);
		}
	}


}
