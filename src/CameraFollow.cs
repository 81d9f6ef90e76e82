/*
 * Keeps the camera at a fixed offset from a target given through setTarget, while keeping the
 * camera's own height.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {


	Transform target;
	Transform _camTransforms;
	void Start () {

		if (target) {
			transform.position = new Vector3 (target.position.x - 5, transform.position.y, target.position.z - 50);
		}
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs after all Update calls, so the target has already moved this frame.
	/// </summary>
	void LateUpdate(){
		if (target) {
			transform.position = new Vector3 (target.position.x - 18, transform.position.y, target.position.z - 60);

		} 



	}

	public void setTarget(GameObject obj){
		target = obj.transform;
		
	}

	
}
