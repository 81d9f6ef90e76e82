using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailogController : MonoBehaviour {

	[SerializeField]
	Sprite[] Title;

	[SerializeField]
	Text score;

	Animator _animator;


	GameManager GM;

	UIController UI;

	public void setUI(UIController ui){

		UI = ui;

	}
	public void setGM(GameManager gm){


		GM = gm;
	}
	// Use this for initialization
	void Start () {
		_animator = GetComponent<Animator> ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Shows the score as a whole number of seconds, cast from the survival timer.
	/// </summary>
	public void SetScore(int score){

		this.score.text = score.ToString();

	
	}

	/// <summary>
	/// Loads scene 0 straight away, so the panel's close animation is cut off. Time runs again first,
	/// since a pause would outlive the load.
	/// </summary>
	public void  btnHome(string pnlName){
	Debug.Log ("buttton pressed");
		playAnimation (pnlName,false);
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	public void btnReset(string pName){
		playAnimation (pName,false);
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}

	/// <summary>
	/// Needs setGM and setUI to have run first. Restores normal time and brings back the in-game
	/// buttons.
	/// </summary>
	public void tbnResume(string pnlName){
		GM.resumeGame ();
		Debug.LogError ("test");
		UI.enaableButton ();
	}




	IEnumerator disablepnl(){

		yield return new WaitForSeconds (3f);
		gameObject.SetActive (false);
	}



	IEnumerator rePlayCo(){

		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel (1);

	}


	IEnumerator goToMainMenuCo(){

		yield return new WaitForSeconds (2f);
		Application.LoadLevel (0);


	}


	/// <summary>
	/// pnlName must be a bool parameter on this animator. It only works after Start has fetched the
	/// animator.
	/// </summary>
	public void playAnimation(string pnlName,bool isShow){

		_animator.SetBool (pnlName, isShow);

	}

	/// <summary>
	/// Waits 1.5 s so the close animation can play first. The wait runs on scaled time, so time runs
	/// again first.
	/// </summary>
	public void resetGamePnl(string pnlName){
		playAnimation (pnlName, false);
		Time.timeScale = 1;
		StartCoroutine (rePlayCo ());

	}
}
