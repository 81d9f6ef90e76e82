/*
 * River trigger: a car tagged "MobiCar" entering it gets a water burst two units above its
 * position, is deactivated, and sets GameManager.isMobiDestroy.
 */
using UnityEngine;

public class Rever : MonoBehaviour {

	private GameManager GM;
	[SerializeField] ParticleSystem water;
	// Use this for initialization
	void Start () {
		GM = FindObjectOfType<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "MobiCar") {
			if (water) {

				Instantiate (water, new Vector3 (other.transform.position.x, other.transform.position.y+2, other.transform.position.z), Quaternion.identity);
			}
			other.gameObject.SetActive (false);
			GameManager.isMobiDestroy = true;

		}
	}
}
