/*
 * Counts hits left on a car, starting at 15: reciveDamage subtracts damage and turns on both smoke
 * effects once fewer than 5 remain. A collision with an EvilPolice-tagged object spins and pushes
 * the car, and if the count is then exactly 0 it deactivates the car and sets
 * GameManager.isMobiDestroy.
 */
using UnityEngine;
using System.Collections;

public class CarManager : MonoBehaviour,IReciveDamage {



	int carHits{ get; set;}



	Rigidbody _rigBody;

	int counter;

	int carHealth; // not use

	[SerializeField]
	ParticleSystem[] smoke;
	// Use this for initialization
	void Start () {

		counter = 0;
		_rigBody = GetComponent<Rigidbody> ();
		carHits = 15;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void FixedUpdate(){

	}


	public void reciveDamage(int damage){
		// A count already at or below zero becomes 0 instead of being reduced further.
		carHits = carHits > 0 ? carHits - damage : 0;
		if (carHits < 5) {
			smoke [0].gameObject.SetActive (true);
			smoke [1].gameObject.SetActive (true);
		
		}
	}

	void OnTriggerEnter(Collider other){

	}

	void OnTriggerExit(Collider other){



	}

	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "EvilPolice") {
			_rigBody.AddRelativeTorque (new Vector3 (0, 500, 0),ForceMode.Acceleration);
			_rigBody.AddRelativeForce (new Vector3 (0, 0, 500),ForceMode.Acceleration);

			if(carHits == 0){
				gameObject.SetActive (false);
				GameManager.isMobiDestroy = true;
			}
		
		}

	}

	IEnumerator changePos() {
		
		while (counter <10) {	


			counter++;
					_rigBody.AddForce(new Vector3(5,5,5),ForceMode.Impulse);

		}
	

		yield return null;
	}


}
