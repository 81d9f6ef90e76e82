/*
 * Runs the main menu. Start finds the panel animator, the icons and the quit animator by child
 * index, then plays the intro and the music. Play closes the panel and loads scene 1 a second
 * later, and Escape opens the quit panel. Music and sound each flip a flag, swap an icon and
 * change audio; the other buttons open web pages.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainUIcontroller : MonoBehaviour {

	Animator ani;


	[SerializeField]
	Sprite[] SoundSprite;

	[SerializeField]
	Sprite[] MusicSprite;

	bool isPlayMusic;
	Image musicIcon;

	AudioListener _audioListner;
	Image soundIcon;
	bool isSoundPlaying;

	string AnimationName = "MainIn";
	Animator ExitAn;



	[SerializeField]
	AudioSource source;
	// Use this for initialization
	void Start () {
		
		_audioListner = FindObjectOfType<AudioListener> ();
		ani = transform.GetChild(0).GetComponent<Animator> ();

		// These child paths fix the hierarchy: under panel 0, its child 2 holds the sound icon at
		// 1 and the music icon at 2.
		musicIcon = transform.GetChild (0).GetChild (2).GetChild (2).GetComponent<Image> ();
		soundIcon = transform.GetChild (0).GetChild (2).GetChild (1).GetComponent<Image>();

		isSoundPlaying = true;

		ExitAn = transform.GetChild (1).GetComponent<Animator>();
		playAnimation (AnimationName, true);
		source = GetComponent <AudioSource>();
		source.Play ();

		isPlayMusic = true;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKey(KeyCode.Escape)){

			ExitAn.SetBool("QuitIn",true);

		}
	}


	public void btnPlay(){

		playAnimation (AnimationName, false);
		StartCoroutine (wailForAnimation ());

	
	}

	void playAnimation(string name,bool isPlay){

		ani.SetBool (name,isPlay);
	
	}


	/// <summary>
	/// Waits 1 s in scaled time so the close animation plays before the scene loads.
	/// </summary>
	IEnumerator wailForAnimation(){
 

		yield return new WaitForSeconds (1);
		Application.LoadLevel (1);

	}


	public void Music(){
		isPlayMusic = !isPlayMusic;
		if(isPlayMusic){
			musicIcon.sprite = MusicSprite [0];
		}
		if( !isPlayMusic){

			musicIcon.sprite = MusicSprite [1];

		}
			// Mute affects only this source, while sound() changes AudioListener.volume, which
			// scales all audio.
			source.mute = !isPlayMusic;


	
	}


	public void sound(){
		isSoundPlaying = !isSoundPlaying;

		if (isSoundPlaying) {
			soundIcon.sprite = SoundSprite [0];
			AudioListener.volume = 1;

		}
		if (!isSoundPlaying) {
			soundIcon.sprite = SoundSprite [1];
			AudioListener.volume = 0;

		}
			



	
	}




	public void btnQuit(bool yes){
	ExitAn.SetBool("QuitIn",false);
		if(yes){

		Application.Quit(); 

	}

	}

	public void fb(){
		Application.OpenURL("https://web.facebook.com/ExampleGamesStudio-1000000000000000");
	}

	public void rateMe(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.mobi.escape");
	}

	public void moreGame(){
		Application.OpenURL("https://play.google.com/store/apps/dev?id=1000000000000000000");
	}
}
