/*
 * Traffic car whose NavMeshAgent drives toward target. When RayCast.goBack is set, it swaps target
 * with currentTransform and heads back the other way.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(Rigidbody))]

public class TrafficeAI : MonoBehaviour {

	private NavMeshAgent Agent;
	[SerializeField] private Transform target;
	[SerializeField] private Transform currentTransform;
	void Awake(){
		gameObject.AddComponent<Rigidbody> ( );
		gameObject.AddComponent<BoxCollider> ( );
	}
	void Start () {
		Agent = GetComponent<NavMeshAgent> ();
		// With no target, Start sets no destination and does not turn the car.
		if (!target)
			return;
		Agent.SetDestination (target.position);
		gameObject.transform.LookAt (target);
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is shared by every car. The first TrafficeAI to run Update clears it, so only
		// that car swaps.
		if (RayCast.goBack) {
			RayCast.goBack = false;
			swapPos ();
		}
	}
	void OnCollisionEnter(Collision other){

	
	}
	void swapPos(){
		Debug.Log ("Target Change");
		Transform _tmp = target;
		target = currentTransform;
		currentTransform = _tmp;
		Agent.SetDestination (target.position);

	}
}
