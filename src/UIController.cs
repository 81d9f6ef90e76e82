/*
 * Drives the in-game HUD. Steering buttons set static flags that other code can read, and
 * setScoure adds time to the score label. Pausing shows the panel at child 10 and calls
 * GameManager to pause; Resume, Home and Reset hide it and call resumeGame. Start finds the
 * DailogController and GameManager and gives the controller to GM. btnPause also hands GM and this
 * UI to the dialog. Children 0 to 3 are the control buttons and are toggled together.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

	private DailogController dc;

	/// <summary>
	/// These statics are shared across all instances and scene loads; Start resets them all.
	/// </summary>
	public static int direction;
	public static bool isRight=false;
	public static bool isLeft=false;
	public static int rotations;
	public static double myTime;

	[SerializeField]
	private Text score;
	[SerializeField]
	private GameObject pausePnl;

	private GameManager GM;

	public void setScoure(double deltaTime){
		myTime += deltaTime;
		// f0 rounds to a whole number, so an accumulated time of 12.6 shows as "13".
		score.text=myTime.ToString("f0");
	}
	void Start(){
		myTime = 0;
		rotations = 0;
		direction = 0;
		isLeft = false;
		isRight = false;
		dc = FindObjectOfType<DailogController> ();
		GM = FindObjectOfType<GameManager> ();
		GM.setDC (dc);
	}

	void Update(){
	
	}
	public void btnDownLeft(){
		isLeft = true;

	}
	public void btnDownRight(){
		isRight = true;

	}
	public void btnUp(){
		// Releasing either button clears both steering flags and resets rotations.
		rotations = 0;
		isLeft = false;
		isRight = false;
	}
	public void btnRestart(){
		GM.resumeGame ();
		AdsManager.Instance.HideBanner ();
		Application.LoadLevel (Application.loadedLevel);
	}
	/// <summary>
	/// The control buttons are hidden before the panel at child 10 is shown and GM is paused.
	/// </summary>
	public void btnPause(){
		AdsManager.Instance.ShowHeyzapInterstitial ();
		AdsManager.Instance.ShowBanner ();
		disableButton ();
		gameObject.transform.GetChild (10).gameObject.SetActive (true);
		GM.pauseGame ();
		dc.setGM (GM);
		dc.setUI (this);
	}
	public void disableButton(){
		for (int i = 0; i < 4; i++)
			transform.GetChild (i).gameObject.SetActive (false);
	}
	public void enaableButton(){
		for (int i = 0; i <4; i++)
			transform.GetChild (i).gameObject.SetActive (true);
	}
	/// <summary>
	/// Stars are children 5 to 9, so i counts from 1 to 5.
	/// </summary>
	public void setStar(int i){
		transform.GetChild (i+4).gameObject.SetActive (true);
	}
	public void btnHome(string pnlName){
		
		// The string argument is not used. The panel closes and the game resumes before scene 0 is
		// loaded by build index.
		gameObject.transform.GetChild (10).gameObject.SetActive (false);
		GM.resumeGame ();
		Application.LoadLevel (0);
	}
	public void btnReset(string pName){
		// Same as btnHome, except it loads build index 1.
		gameObject.transform.GetChild (10).gameObject.SetActive (false);
		GM.resumeGame ();
		Application.LoadLevel (1);


	}
	public void tbnResume(string pnlName){
		GM.resumeGame ();
		gameObject.transform.GetChild (10).gameObject.SetActive (false);

		// This undoes btnPause: it brings back children 0 to 3.
		enaableButton ();

	}
}
