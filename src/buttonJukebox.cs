/*
 * Jukebox button that shrinks while pressed and, on release, makes the musicJukebox on the object
 * named Controller scroll the list, play, stop or change song, according to behaviour; the back
 * button stops the music and leaves for the dormitorio scene.
 */
using UnityEngine;
using System.Collections;

public enum JukeButton{upList,downList,play,stop,nextSong,prevSong,back};

[System.Serializable]
public class buttonJukebox : MonoBehaviour {

	//Progammaically Changeable variables
	public JukeButton behaviour;
	
	//Other scripts
	private musicJukebox controller;
	
	//Save on Start
	private Vector3 startScale;

	//Audio
	public AudioClip click;

	public void Start (){
		controller = GameObject.Find("Controller").GetComponent<musicJukebox>();
		startScale = transform.localScale;
	}

	public void MyOnMouseDown (){
		// Pressed look at 80 percent of the scale saved in Start; release and exit restore that
		// exact scale.
		transform.localScale = startScale * 0.8f;
		fxPlayer.Play(click);
	}

	public void MyOnMouseExit (){
		transform.localScale = startScale;
	}

	public IEnumerator MyOnMouseUp (){
		transform.localScale = startScale;
		
		// List and song changes run as coroutines started on this button; play and stop are direct
		// calls.
		switch (behaviour){
			case JukeButton.upList:
				StartCoroutine(controller.GoUp());
				break;
			case JukeButton.downList:
				StartCoroutine(controller.GoDown());
				break;
			case JukeButton.play:
				controller.Play();
				break;
			case JukeButton.stop:
				controller.Stop();
				break;
			case JukeButton.nextSong:
				StartCoroutine(controller.NextSong());
				break;
			case JukeButton.prevSong:
				StartCoroutine(controller.PrevSong());
				break;
			case JukeButton.back:
				// The collider goes off first so the button cannot fire again during the 1.5
				// seconds before the scene loads.
				GetComponent<Collider2D>().enabled = false;
				controller.Stop();
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
				yield return new WaitForSeconds(1);
				Application.LoadLevel("dormitorio");
			break;
		}
	}
}
