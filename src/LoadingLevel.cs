/*
 * Loads scene 2 in the background as soon as it starts.
 */
using UnityEngine;
using System.Collections;

public class LoadingLevel : MonoBehaviour {

	// Use this for initialization

	
	IEnumerator Start () {
		AsyncOperation asy = Application.LoadLevelAsync (2);
		yield return asy;
	
	}
}
