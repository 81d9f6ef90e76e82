/*
 * Runs one chase round. Start builds the police pool, finds the camera and UI, then starts
 * coroutines that place a random stage and the player car, release police over time and raise the
 * stars. Update adds frame time to the score until the static isMobiDestroy is set. Once the
 * player car is deactivated, Update shows ads, hands the camera to a police car, scatters the
 * police and opens the end dialog. The pool must be filled before startGame.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {


	/// <summary>
	/// Stage prefabs; SelectStage places one chosen at random at the origin.
	/// </summary>
	[SerializeField]
	GameObject[] Stages;
	GameObject[] EvilPolice;
	int starCount;
	public static int evilPoliceCounter;
	/// <summary>
	/// Set by CarManager and DeActivateEveryThing when they deactivate an object; it stops score
	/// counting and police spawning.
	/// </summary>
	static public bool isMobiDestroy;

	GameObject playerCar;


	Animator _animator;

	int[] posX = new int[5];

	int[] posZ = new int[5];
	DailogController dc;

	CameraFollow cFollow;



	int EvilPoliceCount;
	/// <summary>
	/// Set by evilPoliceSeprate so the end-of-run block in Update runs once.
	/// </summary>
	bool callOneTime;
	UIController Uic;

	public void setDC(DailogController dc){

		this.dc = dc;
	}
	// Use this for initialization
	void Awake(){

		evilPoliceCounter = 0;
		EvilPolice = new GameObject[15];
		EvilPoliceCount = 0;

	}
	void Start () {
		
		// Child 4 of the UI holds the start countdown; setCounterDisable hides it after 2 s.
		_animator = FindObjectOfType<UIController> ().transform.GetChild (4).GetComponent<Animator> ();
		starCount = 0;
		StartCoroutine (setCounterDisable ());
		_animator.SetTrigger ("Counter");

		// A static flag left true by the last round would stop scoring and spawning at once.
		isMobiDestroy = false;
		callOneTime = false;
		initializingPositionArray ();	
		cFollow = FindObjectOfType<Camera> ().GetComponent<CameraFollow> ();
		Uic = FindObjectOfType<UIController> ();
		// SelectStage retargets the pooled cars at the player, so the pool is built before
		// startGame.
		EvilPolice = LoadingEvilPolice ();
		startGame ();
		dc = FindObjectOfType<DailogController> ();
		
	}
	

	// Update is called once per frame
	void Update () {

		if (playerCar) {
			// Runs when the player car has been deactivated; the camera falls back to the first
			// active police car, and the elapsed time becomes the score.
			if (!playerCar.activeSelf && !callOneTime) {
				AdsManager.Instance.ShowHeyzapInterstitial ();
				AdsManager.Instance.ShowBanner ();
				cFollow.setTarget (getActiveEvilPolice ());
				evilPoliceSeprate ();
				dc.SetScore ((int)UIController.myTime);
				dc.gameObject.SetActive (true);
				dc.playAnimation ("dailogIn", true);
				Uic.disableButton ();

			}

			if (!isMobiDestroy) {
				Uic.setScoure (Time.deltaTime);
			}

		}

	}


	void startGame(){
		StartCoroutine (SelectStage ());
		StartCoroutine (reSpawnPoliceCo());
		StartCoroutine(starIncrease());

	}



	IEnumerator SelectStage(){
		int i = Random.Range (0, Stages.Length);
		Instantiate (Stages [i], Vector3.zero, Quaternion.identity);

		yield return new WaitForSeconds (2f);
		playerCar = Instantiate (Resources.Load ("Prefab/MobiCarAkhriVersion"),new Vector3(10,-0.2f,0),Quaternion.identity)as GameObject;

		cFollow.setTarget (playerCar);

		setTarget (playerCar.transform);
	}



	void setTarget(Transform pTransform){

		for (int a = 0; a < EvilPolice.Length-1; a++) {
			EvilPolice [a].GetComponent<AIPath> ().target = pTransform;
		}
	}
		


	/// <summary>
	/// Moves the existing player car after 1 s instead of making a new one; with no car yet it does
	/// nothing.
	/// </summary>
	IEnumerator RespwanPlayer(Vector3 spwanPosition){
		
		yield return new WaitForSeconds (1f);
		if (playerCar) {
			playerCar.transform.position = spwanPosition;
		}


	}

	public void generatePlayer(Vector3 pos){
		
		StartCoroutine (RespwanPlayer (pos));



	}

	public void  reSpwnPollice(Vector3 pos,GameObject evilPoliceCar){

		evilPoliceCar.transform.position = pos;
		evilPoliceCar.SetActive (true);
	}




	/// <summary>
	/// Releases one pooled car at 2 s and then every 22 s (a 20 s wait plus the next 2 s), e.g. at
	/// 2, 24 and 46 s, each placed 20 units along x from the player. When the loop ends, the index
	/// rewinds to 0.
	/// </summary>
	IEnumerator reSpawnPoliceCo(){
		if (!isMobiDestroy) {
			while (!isMobiDestroy && EvilPoliceCount < EvilPolice.Length - 1) {

				yield return new WaitForSeconds (2f);

				EvilPolice [EvilPoliceCount].transform.position = new Vector3 (playerCar.transform.position.x + 20, 0, playerCar.transform.position.z);
				EvilPolice [EvilPoliceCount].SetActive (true);
				EvilPoliceCount++;


				yield return new WaitForSeconds (20);
			}
		}
		EvilPoliceCount = 0;


	}


	void  generatePolice(int count){
		for( int a = 0; a < count; a++){
			EvilPolice [EvilPoliceCount].transform.position = new Vector3 (playerCar.transform.position.x + 20, 0, playerCar.transform.position.z);

			EvilPolice [EvilPoliceCount].GetComponent<AIPath> ().target = playerCar.transform; 
			EvilPolice [EvilPoliceCount].SetActive (true);
			EvilPoliceCount++;
		}
	}


	IEnumerator starIncrease(){

		// Stars go from 1 to 5, shown at 0, 20, 40, 60 and 80 s.
		while (starCount < 5) {
			starCount++;
			Uic.setStar (starCount);
			yield return new WaitForSeconds (20);
		}


	}
		

	/// <summary>
	/// Makes three rounds of PoliceCar0 to PoliceCar4, 15 inactive cars in all; the cars of round a
	/// share the point (a+2, 5, a+3). Fills and returns the array made in Awake.
	/// </summary>
	GameObject[] LoadingEvilPolice(){
		int aS = 0;
		for (int a = 0; a < 3; a++) {
			EvilPolice [aS] = Instantiate (Resources.Load ("Prefab/PoliceCar0"), new Vector3 (a + 2, 5, a + 3), Quaternion.identity) as GameObject;
			EvilPolice [aS].SetActive (false);
			aS++;
			EvilPolice [aS] = Instantiate (Resources.Load ("Prefab/PoliceCar1"), new Vector3 (a + 2, 5, a + 3), Quaternion.identity) as GameObject;
			EvilPolice [aS].SetActive (false);
			aS++;
			EvilPolice [aS] = Instantiate (Resources.Load ("Prefab/PoliceCar2"), new Vector3 (a + 2, 5, a + 3), Quaternion.identity) as GameObject;
			EvilPolice [aS].SetActive (false);
			aS++;
			EvilPolice [aS] = Instantiate (Resources.Load ("Prefab/PoliceCar3"), new Vector3 (a + 2, 5, a + 3), Quaternion.identity) as GameObject;
			EvilPolice [aS].SetActive (false);
			aS++;
			EvilPolice [aS] = Instantiate (Resources.Load ("Prefab/PoliceCar4"), new Vector3 (a + 2, 5, a + 3), Quaternion.identity) as GameObject;
			EvilPolice [aS].SetActive (false);
			aS++;
		}

		return EvilPolice;

	}

	void evilPoliceSeprate(){

		for (int a = 0; a < EvilPolice.Length - 1; a++) {
			if (EvilPolice [a].activeSelf) {
				// Every target is the player car until now, so each car gets its own to scatter to.
				EvilPolice [a].GetComponent <AIPath>().target = new GameObject ("target").transform;
				// z adds the car's index to the posZ pick, so cars with the same pick still get
				// distinct z.
				EvilPolice [a].GetComponent <AIPath>().target.position = new Vector3(posX[Random.Range(0,posX.Length-1)],0,a + posZ[Random.Range(0,posZ.Length-1)]);
			}
		}
		callOneTime = true;

	
		}

	void initializingPositionArray(){
	
		int pos = 50;
		
		for (int a = 0; a < posX.Length - 1; a++) {
			posX [a] = pos + 20;
			posZ [a] = pos - 20;
		}

	
	}


	GameObject getActiveEvilPolice(){

		for (int a = 0; a < EvilPolice.Length - 1; a++) {
			if (EvilPolice [a].activeSelf) {
				return EvilPolice [a];

			}
		}
		// With no active police car, a new empty object at the origin gives the camera a target.
		return new	GameObject ("followMe");
	}










	public void pauseGame(){
		Time.timeScale = 0;

	}

	IEnumerator pauseGameCo(){

		yield return new WaitForSeconds (2f);

		Time.timeScale = 0;
	
	}





	public void resumeGame(){
		Time.timeScale = 1;
	}
	IEnumerator resumeGameCo(){
		yield return new WaitForSeconds (2f);
		Time.timeScale = 1;
	
	}

	IEnumerator setCounterDisable(){

		yield return new WaitForSeconds (2f);
		FindObjectOfType<UIController> ().transform.GetChild (4).gameObject.SetActive (false);

	
	}






}
