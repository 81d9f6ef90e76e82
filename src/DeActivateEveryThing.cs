using UnityEngine;

public class DeActivateEveryThing : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Hides whatever collides with this object and raises the crash flag, whatever the object is.
	/// </summary>
	void OnCollisionEnter(Collision other){

		Debug.LogError ("disable");
		other.gameObject.SetActive (false);
		GameManager.isMobiDestroy = true;

	
	}
}
