using UnityEngine;

public class TreeEffect : MonoBehaviour {

	[SerializeField] GameObject treePartical;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		

	}

	/// <summary>
	/// A "MobiCar" entering the trigger hides the tree and spawns leaves 6 units above it.
	/// </summary>
	void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "MobiCar") {
			gameObject.SetActive (false);
			if (treePartical) {

				Instantiate (treePartical, new Vector3 (transform.position.x, transform.position.y+6, transform.position.z), Quaternion.identity);
			}

		}
	}
}
