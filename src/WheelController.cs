/*
 * Each physics step moves _transform to the ground point of a 0.8-unit downward ray, or to this
 * object's own position if the ray misses.
 */
using UnityEngine;

public class WheelController: MonoBehaviour {


	[SerializeField]
	private Transform _transform;
	// Use this for initialization
	void Start () {
	 	
	}
	
	void FixedUpdate () {

		
		RaycastHit hit;
		if (Physics.Raycast (transform.position, Vector3.down, out hit, 0.8f)) {
			_transform.position =  hit.point;
		}
		else{
			_transform.position = transform.position;

		}
	}
}
