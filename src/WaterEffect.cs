/*
 * Water object that, when a "MobiCar" collides with it, spawns a water particle effect four units
 * above itself and deactivates itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class WaterEffect : MonoBehaviour {

	[SerializeField] private ParticleSystem waterEffect;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "MobiCar") {
			// The effect is spawned only if one is assigned.
			if (waterEffect) {

				Instantiate (waterEffect, new Vector3 (transform.position.x, transform.position.y+4, transform.position.z), Quaternion.identity);
			}
			gameObject.SetActive (false);

		}
	}
}
