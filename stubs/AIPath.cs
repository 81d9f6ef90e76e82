// Stand-in for the A* Pathfinding Project's AIPath: no path search; each Update drives the car
// straight at its target at a fixed speed, facing it, and does nothing without a target.
using UnityEngine;

public class AIPath : MonoBehaviour {

	public Transform target;
	float speed = 10;

	void Update () {
		if (!target)
			return;
		transform.LookAt (target);
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
	}
}
