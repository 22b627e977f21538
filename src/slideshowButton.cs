/*
 * Gives a slide control press feedback and an action: pressing shrinks it to 80% scale, release or
 * exit restores it, and release either slides the carousel on the Controller object one step or,
 * for back, shows the loading screen and loads dormitorio.
 */
using UnityEngine;
using System.Collections;

public enum SlideBehaviour{next,prev,back};

[System.Serializable]
public class slideshowButton : MonoBehaviour
{
	public SlideBehaviour behaviour;
	
	private slideshowController controller;

	private Vector3 startScale;
	public AudioClip click;
	
	public void Start ()
	{
		controller = GameObject.Find("Controller").GetComponent<slideshowController>();
		startScale = transform.localScale;
	}
    
	public void MyOnMouseDown ()
	{
		transform.localScale = startScale * 0.8f;	
	}
	
	public void MyOnMouseExit ()
	{
		transform.localScale = startScale;	
	}
	
	/// <summary>
	/// Runs only when started as a coroutine; back disables the collider first so clicks during the
	/// 1.5 second exit can't start it again.
	/// </summary>
	public IEnumerator MyOnMouseUp ()
	{
		transform.localScale = startScale;
		switch(behaviour)
		{
			case SlideBehaviour.next:
				StartCoroutine(controller.SlideRight());
				break;
				
			case SlideBehaviour.prev:
				StartCoroutine(controller.SlideLeft());
				break;
			
			case SlideBehaviour.back:
				GetComponent<Collider2D>().enabled = false;
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
				yield return new WaitForSeconds(1);
                Application.LoadLevel("dormitorio");
				break;		
		}
	}
}
