/*
 * Police car that deals 1 damage to anything with an IReciveDamage component it collides with, and
 * deactivates itself once Health reaches 0.
 */
using UnityEngine;

public class PoliceAI : MonoBehaviour {
	private int Health;

	public Transform carTransforms;
	public Transform _trans {
		get {
			return this.transform;
		}
	}
	void Start () {
		Health = 5;	
	}
	
	// Update is called once per frame
	void Update () {
		if (Health == 0) {
			// Health is restored before deactivation because Start does not run again when the
			// object is reactivated.
			Health = 5;
			gameObject.SetActive (false);
		}

	}
	void OnCollisionEnter(Collision other){
		if (other.gameObject.GetComponent<IReciveDamage> () == null) return;
		IReciveDamage r = other.gameObject.GetComponent<IReciveDamage> ();
		r.reciveDamage (1);
	}
}
