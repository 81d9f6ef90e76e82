using UnityEngine;

/// <summary>
/// Removes its object 1 s after it starts, as skid marks and effects need.
/// </summary>
public class AutoDestroy : MonoBehaviour {

	void Start () {
		Destroy (gameObject, 1f);
	}
}
